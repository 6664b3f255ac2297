/*
 * Runs one round of the SZTK fill-in exercise on top of ShowObjInGrid, with MakeSZTK building the
 * board. InitData hands DrawUI to the base as MakeUI and sets the step counter. NextGameAnimation
 * then draws the board, slides the calculation box in and plays a hand demonstration from the
 * answer card to the target. Touch input drags a card, and on release ChangeResult decides whether
 * it lands in a slot or returns. Submit sends the value of the equation the player built.
 */
using UnityEngine;
using System;

public class ShowSZTK : ShowObjInGrid
{
	public RectTransform SubmitRect;
	public MakeSZTK DrawUI;
	
	/// <summary>
	/// _MoveType = 0:位置归位
	/// _MoveType = 1:更改对象位置
	/// </summary>
	private Vector3 _NewPos;
	private int _MoveType;

	/// <summary>
	/// When the move type is 1, the card takes the position ChangeResult returned; otherwise it
	/// goes back to OldPos. Clearing CurItem lets the next press pick up a card.
	/// </summary>
	private void setTargetPos ()
	{
		try {
			_NewPos = DrawUI.ChangeResult (CurItem, out _MoveType);
			
			if (_MoveType == 1)
				CurItem.Trans.anchoredPosition3D = _NewPos;
			else
				CurItem.Trans.anchoredPosition3D = OldPos;
			
			CurItem = null;
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	/// <summary>
	/// 初始化游戏数据
	/// </summary>
	public override void InitData ()
	{
		try {
			CommonTaskNum = 1;
			Global.instance.CurGameItem = enum_GameItem.SzjlSZTK;
			// The as cast gives null when the stored grade config is not a SZTKGrade.
			DrawUI.CurGrade = Global.instance.GetGradeCfg (enum_GameItem.SzjlSZTK) as SZTKGrade;
			this.MakeUI = DrawUI;
			base.InitData ();

			// Taskid 1 with CurTime 2 skips the Taskid 0 step, so the first NextGameAnimation call
			// draws the board at once.
			this.Taskid = this.CommonTaskNum;
			this.CurTime = 2f;
			this.IsSame = true;
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}
	
	/// <summary>
	/// 设置UI坐标位置
	/// </summary>
	public override void SetPos ()
	{
		try {
			// Anchors the submit button at the top-right. For example, a 1024x768 screen and a
			// 100x60 button give (462, 354).
			SubmitRect.anchoredPosition3D = new Vector3 (ImageTool.UIScreen.x * 0.5f - SubmitRect.sizeDelta.x * 0.5f, ImageTool.UIScreen.y * 0.5f - SubmitRect.sizeDelta.y * 0.5f);
			base.SetPos ();
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}
	
	/// <summary>
	/// 游戏开始基础动画
	/// </summary>
	public override void CommAnimation ()
	{
		try {
			if (this.Taskid == 0 && this.CurTime > 2f) {
				DrawUI.ExitDraw ();
				Taskid++;
				CurTime = 0f;
			}
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	/// <summary>
	/// 下一个游戏动画
	/// </summary>
	public override void NextGameAnimation ()
	{
		try {
			CommAnimation ();

			// Each step fires once CurTime passes 1 and resets it. Taskid 1 draws the board, 2
			// shows the calculation box, and 3 demonstrates the drag from CorrectSourcePos to
			// CorrectTargetPos.
			if (this.Taskid == this.CommonTaskNum) {
				if (this.CurTime > 1f) {
					DrawNext ();
					Taskid++;
					CurTime = 0f;
				}
			} else if (this.Taskid == (this.CommonTaskNum + 1)) {
				if (this.CurTime > 1f) {
					DrawUI.ShowCalBox (true);
					Taskid++;
					CurTime = 0f;
				}
			} else if (this.Taskid == (this.CommonTaskNum + 2)) {
				if (this.CurTime > 1f) {
					Hand.SourcePoint = DrawUI.CorrectSourcePos;
          Hand.TargetPoint = new Vector3[]{DrawUI.CorrectTargetPos};
					Demonstration ();
					
					Taskid++;
					CurTime = 0f;
					// After the demonstration, IsSame is false, so Submit no longer disables the
					// cards.
					IsSame = false;
					GameOver = false;
				}
			}
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	/// <summary>
	/// 处理触屏操作
	/// </summary>
	public override void OnTouchOpration ()
	{
		try {	
			for (int i=0,_Count=InputCommand.Inputs.Length; i<_Count; i++) {
				if ((InputCommand.Inputs [i].InputFlag & enum_InputCommand.PressDown) != 0 && CurItem == null) {
					GetTargetItem (InputCommand.Inputs [i]);
				}
				
				// Only the finger that picked up the card moves it.
				if ((InputCommand.Inputs [i].InputFlag & enum_InputCommand.PressMove) != 0 && FingerId == InputCommand.Inputs [i].FingerId && CurItem != null) {
					CurItem.Trans.anchoredPosition3D =CoordinateTool.Screen2UI (InputCommand.Inputs [i].InputPostion);
				}
				
				if ((InputCommand.Inputs [i].InputFlag & enum_InputCommand.PressUp) != 0 && FingerId == InputCommand.Inputs [i].FingerId && CurItem != null) {
					
					Global.instance.SoundControl.PlaySound (UpSound, false, 0f);
					// The card is reparented first so that setTargetPos writes its position in
					// SourceParent's space.
					CurItem.Trans.SetParent (SourceParent);
					setTargetPos ();
					// Setting FingerId to -1 makes further events from that finger ignored until a
					// new press.
					FingerId = -1;
				}
			}
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	/// <summary>
	/// 绘制下一个游戏
	/// </summary>
	public override void DrawNext ()
	{
		try {
			DrawUI.Reset ();
			DrawUI.BeginDraw ();
			// Read after BeginDraw, when the grade has been rebuilt.
			CurAchItem = DrawUI.CurGrade.CurAch;
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}

	/// <summary>
	/// 提交结果
	/// </summary>
	public override void Submit ()
	{
		try {
			// For addition, cards 3 and 4 in slots 0 and 1 give 7.
			base.ResultValue = DrawUI.Result;
			base.Submit ();
			
			if (IsSame) {
				DrawUI.SetState (false);
			}
		} catch (Exception ex) {
			Debug.LogError (ex.Message);
		}
	}
}
