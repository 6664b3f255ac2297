/*
 * Runs the boat game's round loop as a timed state machine on Taskid and CurTime, and leaves
 * layout and answer tracking to the MakeDBC in DrawUI. In CommAnimation, Taskid 0 and 1 reveal the
 * answer count one item at a time and send the boat off. In NextGameAnimation, Taskid 2 to 4 build
 * the next round, bring the boat in, restore the targets and then unlock play with a hand
 * demonstration. During play, OnTouchOpration drags items, and setTargetPos settles each drop from
 * the move code that DrawUI.ChangeResult returns. Submit passes DrawUI.GetResultCount to the base
 * class and, when IsSame is set after that call, sorts and clears the board for the reveal.
 */
using System;
using UnityEngine;

/// <summary>
/// 多棒船游戏
/// </summary>
public class ShowDBC : ShowObjInGrid
{
    public string BoatInSound;//船进入声音
    public RectTransform ResultMsgRect;
    public MakeDBC DrawUI;
    Vector3 _CurPos;//当前目标位置
    Vector3 _ResultPoint;//正确位置
    /// <summary>
    /// Written by DrawUI.ChangeResult on release and read only by setTargetPos.
    /// </summary>
    int _MoveType;//1 箱子移动到目标位置；0：目标回到原位置   -1：正常移动
    /// <summary>
    /// Next answer index to reveal in CommAnimation; Submit resets it to 0 so each reveal starts
    /// from the first item.
    /// </summary>
    int _CountIndex = 0;//运动船数量
    int _TargetIndex;//目标编号
    /// <summary>
    /// 自动选择放置点
    /// </summary>
    private void setTargetPos()
    {
        try
        {
            // Code 1 slides the item to the chosen point and records it there with its tag. Code 0
            // sends it back to OldPos and records that. Code -1 only releases it. Any other code
            // leaves CurItem held.
            if (_MoveType == 1)//选择摆放位置
            {
                ItemTool.AutoMove(CurItem.MoveControl, _ResultPoint, false, true, 0.5f, 0);
                DrawUI.ResultMaker(CurItem, _ResultPoint, CurItem.Trans.rect, CurItem.MyTag.ToString());
                CurItem = null;
            }
            else if (_MoveType == 0)//不是选择的位置
            {
                ItemTool.AutoMove(CurItem.MoveControl, OldPos, false, true, 0.5f, 0);
                DrawUI.ResultMaker(CurItem, OldPos, CurItem.Trans.rect, CurItem.MyTag.ToString());
                CurItem = null;
            }
            else if (_MoveType == -1)
            {
                CurItem = null;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    public override void InitData()
    {
        try
        {
            // CommonTaskNum is 2 because CommAnimation owns Taskid 0 and 1. Starting at Taskid 2
            // with CurTime 3 lets the first NextGameAnimation pass clear its 2-second wait at
            // once.
            CommonTaskNum = 2;
            Global.instance.CurGameItem = enum_GameItem.MfdDBC;//游戏游戏物体
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.MfdDBC) as DBCGrade;
            //启动布置游戏
            MakeUI = DrawUI;
            base.InitData();
            // IsSame and GameOver stay true through the intro and are cleared only at the Taskid 4
            // step, when play starts.
            IsSame = true;
            GameOver = true;
            Taskid = CommonTaskNum;
            CurTime = 3;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    public override void DrawNext()
    {
        try
        {
            DrawUI.Reset();//重置上一局
            DrawUI.BeginDraw();//开始生成
            CurAchItem = DrawUI.CurGrade.CurAch;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    public override void Submit()
    {
        try
        {
            ResultValue = DrawUI.GetResultCount();
            base.Submit();
            if (IsSame)
            {
                // Runs only when IsSame still holds after base.Submit has processed ResultValue.
                DrawUI.SortResultNum();
                DrawUI.ExitDraw();
                _CountIndex = 0;//重置结果
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    public override void SetPos()
    {
        // Places the message box in the top-right corner, 50 units in from the right. Example: a
        // 1024x768 screen and a 200x100 box give (362, 334).
        ResultMsgRect.anchoredPosition3D = new Vector3(ImageTool.UIScreen.x * 0.5f - ResultMsgRect.sizeDelta.x * 0.5f - 50, ImageTool.UIScreen.y * 0.5f - ResultMsgRect.sizeDelta.y * 0.5f);
        DrawUI.BoatRect.localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
        base.SetPos();
    }
    /// <summary>
    /// 娱乐动画
    /// </summary>
    public override void NextGameAnimation()
    {
        try
        {
            CommAnimation();
            // CurTime is zeroed at each step, so every wait is measured from the previous step.
            if (Taskid == CommonTaskNum)
            {
                if (CurTime > 2f)
                {
                    DrawNext();
                    DrawUI.BoatObj.Enter();
                    Global.instance.SoundControl.PlaySound(BoatInSound, false);
                    CurTime = 0;
                    Taskid += 1;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 1)
            {
                if (CurTime > 1f)
                {
                    // One second after the boat enters, targets get back their order and sibling
                    // state before the demonstration.
                    DrawUI.RestTaget();//恢复order，sibling
                    CurTime = 0;
                    Taskid += 1;
                }
            }
            else if (Taskid == (CommonTaskNum + 2))
            {
                if (CurTime > 1f)
                {
                    IsSame = false;
                    GameOver = false;
                    ResultMsgRect.gameObject.SetActive(true);
                    //布置演示点
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    //演示
                    Demonstration();

                    CurTime = 0;
                    Taskid += 1;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void CommAnimation()
    {
        if (Taskid == 0)
        {
            // Reveals one answer item every 0.25 s until DrawUI.Result items are shown, then moves
            // on.
            if (_CountIndex < DrawUI.Result)
            {
                if (CurTime > 0.25f)
                {
                    DrawUI.ShowResultNum(_CountIndex);
                    CurTime = 0;
                    _CountIndex++;
                }
            }
            else
            {
                Taskid += 1;
                CurTime = 0;
            }
        }
        else if (Taskid == 1)
        {
            if (CurTime > 1.0f)
            {
                // The boat leaves with the same sound as its entry, and the message box stays
                // hidden until the next round is ready.
                DrawUI.BoatObj.Exit();
                Global.instance.SoundControl.PlaySound(BoatInSound, false);
                ResultMsgRect.gameObject.SetActive(false);
                Taskid += 1;
                CurTime = 0;
            }
        }
    }
    public override void OnTouchOpration()
    {
        try
        {
            for (int i = 0, max = InputCommand.Inputs.Length; i < max; i++)
            {
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressDown) != 0)
                {
                    if (CurItem == null)
                    {
                        GetTargetItem(InputCommand.Inputs[i]);
                        // Picking up an item that already carries a tag clears its recorded
                        // placement, by re-recording it with an empty tag before it is dragged.
                        if (CurItem != null && CurItem.MyTag.ToString() != string.Empty)
                        {
                            DrawUI.ResultMaker(CurItem, CurItem.Trans.anchoredPosition3D, CurItem.Trans.rect, string.Empty);
                            break;
                        }
                    }
                }
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressMove) != 0)
                {
                    // Only input whose FingerId matches the stored one can move or drop the item;
                    // setting FingerId to -1 on release frees it for the next touch.
                    if (FingerId == InputCommand.Inputs[i].FingerId)
                    {
                        if (CurItem != null)
                        {
                            CurItem.Trans.anchoredPosition3D = CoordinateTool.Screen2UI(InputCommand.Inputs[i].InputPostion);
                            break;
                        }
                    }
                }
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressUp) != 0)
                {
                    if (FingerId == InputCommand.Inputs[i].FingerId)
                    {
                        if (CurItem != null)
                        {
                            Global.instance.SoundControl.PlaySound(UpSound, false);
                            //是否在选择框内
                            DrawUI.ChangeResult(CurItem, CurItem.Trans.anchoredPosition3D, out _ResultPoint, out _MoveType);
                            // The item is reparented to SourceParent before setTargetPos starts
                            // the follow-up move.
                            CurItem.Trans.SetParent(SourceParent);
                            setTargetPos();
                            FingerId = -1;
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
