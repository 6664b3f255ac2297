/*
 * Runs the MTT round: it takes the draggable item from MakeMTT, lets the player slide it up and
 * down, and steps through the animation between rounds. OnTouchOpration handles press, move and
 * release by finger, moving the item along y with x fixed at 0 inside DrawUI's top and bottom
 * limits, and asks DrawUI.ShowTA where the item would land. On release, setTargetPos either keeps
 * that landing position or restores the position recorded at the press. NextGameAnimation runs the
 * shared exit, number and result steps, then draws the next question and shows the hint hand.
 */
using UnityEngine;
using System;

public class ShowMTT : ShowObjInGrid
{
    public MakeMTT DrawUI;
    /// <summary>
    /// _TaMove is the item being dragged and is null when nothing is held; _tmpPos adds up the
    /// drag; _newPos and _MoveType hold the last answer from DrawUI.ShowTA.
    /// </summary>
    private BaseItem _TaMove;
    private Vector3 _tmpPos;
    private Vector3 _newPos;
    private int _MoveType;

    private void setTargetPos()
    {
        try
        {
            // Move type 1 keeps the position ShowTA returned, and any other value restores the
            // press position. Clearing _TaMove and _MoveType ends the drag, so the next press can
            // grab again.
            if (_MoveType == 1)
            {
                _TaMove.Trans.anchoredPosition3D = _newPos;
            }
            else
            {
                _TaMove.Trans.anchoredPosition3D = OldPos;
            }
            _TaMove = null;
            _MoveType = 0;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    // 拿取要拖动的物体
    public override void GetTargetItem(InputParams p)
    {
        try
        {
            if (DrawUI != null)
            {
                // The item comes from DrawUI.GetTAMove, not from the touch position; a null result
                // starts no drag and records no finger.
                _TaMove = DrawUI.GetTAMove();
                if (_TaMove != null)
                {
                    Global.instance.SoundControl.PlaySound(DownSound, false, 0f);
                    OldPos = _TaMove.Trans.anchoredPosition3D;
                    FingerId = p.FingerId;
                }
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
            DrawUI.Init();
            // CommAnimation has three shared steps (0–2); starting Taskid at 3 skips them for the
            // first question.
            CommonTaskNum = 3;
            Global.instance.CurGameItem = enum_GameItem.DfcMTT;
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.DfcMTT) as MTTGrade;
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
    /// 动画过场
    /// </summary>
    public override void CommAnimation()
    {
        try
        {
            // Step 0 runs at once; steps 1 and 2 each wait until CurTime passes 3, then advance
            // and reset CurTime, giving exit, number display and result display in that order.
            if (Taskid == 0)
            {
                DrawUI.ExitDraw();
                Taskid++;
                CurTime = 0;
            }
            else if (Taskid == 1)
            {
                if (CurTime > 3)
                {
                    DrawUI.ShowNum();
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == 2)
            {
                if (CurTime > 3)
                {
                    DrawUI.ShowResult();
                    Taskid++;
                    CurTime = 0;
                }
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
            // The shared steps run first; the steps below start once Taskid reaches CommonTaskNum.
            CommAnimation();
            if (Taskid == CommonTaskNum)
            {
                if (CurTime > 1)
                {
                    DrawNext();
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 1)
            {
                if (CurTime > 1)
                {
                    // The hint hand runs from DrawUI's source position to its target; then IsSame
                    // and GameOver are cleared, and Taskid moves past the last step so this method
                    // does nothing more.
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    Demonstration();
                    IsSame = false;
                    GameOver = false;
                    Taskid++;
                    CurTime = 0;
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

    /// <summary>
    /// 触屏事件
    /// </summary>
    public override void OnTouchOpration()
    {
        try
        {
            for (int i = 0, count = InputCommand.Inputs.Length; i < count; i++)
            {
                // A press grabs only when nothing is held; _tmpPos starts from the press position,
                // so moves add up from there.
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressDown) != 0 && _TaMove == null)
                {
                    GetTargetItem(InputCommand.Inputs[i]);
                    _tmpPos = OldPos;
                }
                // 只有按下过才能滑动
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressMove) != 0 &&
                    InputCommand.Inputs[i].MoveDelta != Vector2.zero &&
                    FingerId == InputCommand.Inputs[i].FingerId && _TaMove != null)
                {
                    // Only the vertical delta is used, scaled by ImageTool.Scale.y. _tmpPos keeps
                    // adding up even outside the limits, so the item stays at its last in-range
                    // spot until the running sum comes back between BottomPos and TopPos.
                    _tmpPos.y += InputCommand.Inputs[i].MoveDelta.y * ImageTool.Scale.y;
                    _tmpPos.x = 0;
                    if (_tmpPos.y < DrawUI.TopPos.y && _tmpPos.y > DrawUI.BottomPos.y)
                    {
                        _TaMove.Trans.anchoredPosition3D = _tmpPos;
                        _newPos = DrawUI.ShowTA(_tmpPos, out _MoveType);
                    }
                    // Returning here handles at most one move per call and skips later inputs in
                    // the array.
                    return;
                }
                // 松开手指
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressUp) != 0 &&
                    FingerId == InputCommand.Inputs[i].FingerId && _TaMove != null)
                {
                    Global.instance.SoundControl.PlaySound(UpSound, false, 0f);
                    setTargetPos();
                    FingerId = -1;
                    return;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 提交
    /// </summary>
    public override void Submit()
    {
        try
        {
            // The value comes from DrawUI.MakeResult before the base class handles the submission.
            ResultValue = DrawUI.MakeResult;
            base.Submit();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion
}
