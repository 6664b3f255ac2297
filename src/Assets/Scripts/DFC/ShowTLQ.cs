/*
 * Runs the TLQ round on top of MakeTLQ: holding Left or Right scrolls the numbered ball row, and
 * otherwise the player drags a ball to the basket. On release, setTargetPos asks DrawUI whether
 * the ball is in the basket; if so, a copy is added there and the answer is submitted, and the
 * dragged ball always returns to where it was picked up. NextGameAnimation has no transition
 * steps: it draws the next question, then shows the hint hand from the correct ball to the basket.
 */
using UnityEngine;
using System;

public class ShowTLQ : ShowObjInGrid
{
    public ButtonItem Left;
    public ButtonItem Right;
    public MakeTLQ DrawUI;
    private void setTargetPos()
    {
        try
        {
            //0.移动位置不对，还原原来位置(在目标区域外)
            //1.放在指定区域
            //2.放在篮子里
            if (DrawUI.Inbaseket(CurItem))
            {
                // The copy is made at the drop point with the ball's own value, and Submit runs
                // after Inbaseket has already set ResultNum.
                DrawUI.AddToBox(CurItem.Trans.anchoredPosition3D, CurItem.ItemValue);
                Submit();
            }
            // This runs whether or not the drop hit the basket, so row balls always go back into
            // the row.
            CurItem.Trans.anchoredPosition3D = OldPos;
            CurItem = null;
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
            // DrawUI.Init runs first, so grid points, scale and the basket position exist before
            // anything reads them.
            DrawUI.Init();
            // With no shared steps, the first NextGameAnimation call draws a question at once.
            CommonTaskNum = 0;
            Global.instance.CurGameItem = enum_GameItem.DfcTLQ;
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.DfcTLQ) as TLQGrade;
            MakeUI = DrawUI;
            base.InitData();
            Taskid = CommonTaskNum;
            CurTime = 1;
            IsSame = true;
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
            
			if (Taskid == CommonTaskNum)
            {
				// 绘制下一局
				DrawNext();

                Taskid++;
                CurTime = 0;
			}
            else if (Taskid == CommonTaskNum + 1)
            {
                // 先绘制演示线
                Hand.SourcePoint = DrawUI.CorrectSourcePos;
                Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                Demonstration();

                IsSame = false;
                GameOver = false;
                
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
    /// 触屏事件
    /// </summary>
    public override void OnTouchOpration()
    {
        try
        {
            if (!Scroll())
            {
                MoveItem();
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
            // ResultValue is the correct answer computed from the operands, not the ball the
            // player chose.
            ResultValue = DrawUI.Result;
            base.Submit();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion

    /// <summary>
    /// 滚动球
    /// </summary>
    public bool Scroll()
    {
        try
        {
            // Right alone scrolls with direction 0 (balls move left), and Left alone scrolls with
            // 1; holding both scrolls nothing.
            if (Right.SelectMode == enum_SelectMode.Select && Left.SelectMode != enum_SelectMode.Select)
            {
                DrawUI.ScrollBall(0);
            }
            else if (Right.SelectMode != enum_SelectMode.Select && Left.SelectMode == enum_SelectMode.Select)
            {
                DrawUI.ScrollBall(1);
            }
            // True while either button is held, including both, so OnTouchOpration skips dragging
            // while scrolling.
            return Right.SelectMode == enum_SelectMode.Select || Left.SelectMode == enum_SelectMode.Select;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 移动目标
    /// </summary>
    public void MoveItem()
    {
        try
        {
            for (int i = 0, count = InputCommand.Inputs.Length; i < count; i++)
            {
                // A press does not end the loop here, so a move or release for the same input can
                // be handled in the same pass.
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressDown) != 0 && CurItem == null)
                {
                    GetTargetItem(InputCommand.Inputs[i]);
                }
                // 只有按下过才能滑动
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressMove) != 0 &&
                    FingerId == InputCommand.Inputs[i].FingerId && CurItem != null)
                {
                    CurItem.Trans.anchoredPosition3D = CoordinateTool.Screen2UI(InputCommand.Inputs[i].InputPostion);
                }

                // 松开手指
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressUp) != 0 &&
                    FingerId == InputCommand.Inputs[i].FingerId && CurItem != null)
                {
                    Global.instance.SoundControl.PlaySound(UpSound, false, 0);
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
}
