/*
 * Runs the QQB round: items are dragged with their physics body switched off, and a long scripted
 * build-up runs before each question. While dragged, an item follows the touch point; on release
 * DrawUI.ChangeTarget decides whether it stays, and physics is switched back on. NextGameAnimation
 * walks Taskid through exit, drawing the next question, counting down the result and target
 * drawings, rotating, adding six starting items, and finally showing the OK button and hint hand.
 * Submit reports the question total and rearms the six starting items when IsSame is set.
 */
using UnityEngine;
using System;

public class ShowQQB : ShowObjInGrid
{
    public RectTransform OkBtn;
    public MakeQQB DrawUI;
    private int _MoveType;
    /// <summary>
    /// Counts the starting items added in step CommonTaskNum + 5: counts 0 to 2 add "1", and 3 to 5
    /// add "10".
    /// </summary>
    private int _DefaultTargetIndex;
    private void setTargetPos()
    {
        try
        {
            // Move type 1 means ChangeTarget accepted the drop and the item keeps its place;
            // otherwise it returns to the press position. Physics is re-enabled in both cases.
            DrawUI.ChangeTarget(CurItem, out _MoveType);
            if (_MoveType != 1) CurItem.Trans.anchoredPosition3D = OldPos;
            ItemTool.SetItemBody2D(CurItem, true, CurItem.Trans.localScale);
            CurItem = null;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void GetTargetItem(InputParams p)
    {
        try
        {
            base.GetTargetItem(p);
            if (CurItem != null)
            {
                // The body stays switched off while the item is held; setTargetPos switches it
                // back on after release.
                ItemTool.SetItemBody2D(CurItem, false, CurItem.Trans.localScale);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #region 重载虚函数
    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void InitData()
    {
        try
        {
            // There is one shared step (exit). Taskid starts at 1 to skip it the first time, and
            // CurTime starts at 3, so the first wait for more than 5 is shorter.
            CommonTaskNum = 1;
            Global.instance.CurGameItem = enum_GameItem.DfcQQB;
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.DfcQQB) as QQBGrade;
            MakeUI = DrawUI;
            base.InitData();
            Taskid = CommonTaskNum;
            CurTime = 3;
            IsSame = true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 动画过场
    /// </summary>
    public override void CommAnimation()
    {
        try
        {
            // The exit waits until CurTime passes 2, then hides the OK button and clears the
            // board.
            if (Taskid == 0 && CurTime > 2)
            {
                OkBtn.gameObject.SetActive(false);
                DrawUI.ExitDraw();
                Taskid++;
                CurTime = 0;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 动画过场下一局
    /// </summary>
    public override void NextGameAnimation()
    {
        try
        {
            // 现有画面退出
            CommAnimation();

			if (Taskid == CommonTaskNum)
            {
				// Each step below waits on CurTime and resets it when it advances.
				if (CurTime > 5)
                {
					// 绘制下一局
					DrawNext();

                    Taskid++;
                    CurTime = 0;
                }
			}
            else if (Taskid == CommonTaskNum + 1)
            {
                if (CurTime > 3)
                {
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 2)
            {
                // Counts DrawUI.ResultNum down by one every 0.25 and redraws, so a ResultNum of 4
                // takes four ticks before moving on.
                if (DrawUI.ResultNum > 0)
                {
                    if (CurTime > 0.25f)
                    {
                        DrawUI.ResultNum--;
                        DrawUI.DrawResult();
                        CurTime = 0;
                    }
                }
                else
                {
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 3)
            {
                if (DrawUI.TargetNum > 0)
                {
                    if (CurTime > 0.25f)
                    {
                        DrawUI.TargetNum--;
                        // The same countdown runs for TargetNum, passing the new count to
                        // DrawTarget; a start of 3 draws with 2, 1 and 0.
                        DrawUI.DrawTarget(DrawUI.TargetNum);
                        CurTime = 0;
                    }
                }
                else
                {
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 4)
            {
                DrawUI.SetQQBRotation();
                Taskid++;
                CurTime = 0;
            }
            else if (Taskid == CommonTaskNum + 5)
            {
                // Adds six starting items, one per 0.25 tick: three worth "1", then three worth
                // "10".
                if (_DefaultTargetIndex < 6)
                {
                    if (CurTime > 0.25f)
                    {
                        if (_DefaultTargetIndex < 3)
                        {
                            DrawUI.AddNewTarget("1", false);
                        }
                        else
                        {
                            DrawUI.AddNewTarget("10", false);
                        }
                        _DefaultTargetIndex++;
                        CurTime = 0;
                    }
                }
                else
                {
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 6)
            {
                // 先绘制演示线
                OkBtn.gameObject.SetActive(true);
                Hand.SourcePoint = DrawUI.CorrectSourcePos;
                Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                Demonstration();

                IsSame = false;
                GameOver = false;

                // CurTime is not reset here; Taskid moves past the last step, so this method does
                // nothing more.
                Taskid++;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 触屏事件
    /// </summary>
    public override void OnTouchOpration()
    {
        try
        {
            for (int i = 0, count = InputCommand.Inputs.Length; i < count; i++)
            {
                // A press with nothing held grabs an item and ends the call, so moves and releases
                // in the same input batch wait for the next call.
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressDown) != 0 && CurItem == null)
                {
                    GetTargetItem(InputCommand.Inputs[i]);
                    return;
                }
                // 只有按下过才能滑动
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressMove) != 0 &&
                    FingerId == InputCommand.Inputs[i].FingerId && CurItem != null)
                {
                    // The item follows the touch point converted to UI coordinates instead of
                    // adding up deltas.
                    CurItem.Trans.anchoredPosition3D = CoordinateTool.Screen2UI(InputCommand.Inputs[i].InputPostion);
                }

                // 松开手指
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressUp) != 0 && FingerId == InputCommand.Inputs[i].FingerId && CurItem != null)
                {
                    Global.instance.SoundControl.PlaySound(UpSound, false, 0);
                    // The item is reparented to SourceParent before setTargetPos decides where it
                    // stays.
                    CurItem.Trans.SetParent(SourceParent);
                    setTargetPos();
                    FingerId = -1;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 绘制下一题
    /// </summary>
    public override void DrawNext()
    {
        try
        {
            DrawUI.Reset();
			DrawUI.BeginDraw();
			CurAchItem = DrawUI.CurGrade.CurAch;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void Submit()
    {
        try
        {
            ResultValue = DrawUI.CurGrade.ZDS;
            base.Submit();
            // If IsSame is set after base.Submit, the starting-item counter goes back to 0, so
            // step CommonTaskNum + 5 adds all six again.
            if (IsSame) _DefaultTargetIndex = 0;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void SetPos()
    {
        try
        {
            base.SetPos();
            // A uniform scale taken from the UI width factor keeps the game area's proportions.
            DrawUI.GameItem.localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
            // Half the screen minus half the button on each axis. Example: a 1920 × 1080 UI screen
            // and a 200 × 100 button give (860, 490), the top-right corner when the origin and the
            // button pivot are centred.
            OkBtn.anchoredPosition3D = new Vector3(ImageTool.UIScreen.x * 0.5f - OkBtn.sizeDelta.x * 0.5f, ImageTool.UIScreen.y * 0.5f - OkBtn.sizeDelta.y * 0.5f);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion
}
