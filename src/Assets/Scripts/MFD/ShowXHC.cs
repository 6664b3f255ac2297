/*
 * Runs the game's round cycle as a timed Taskid state machine around the MakeXHC in DrawUI and its
 * DragonObj. CommAnimation reveals items through ShowResultNum, counting CurGrade.XLCD down, and
 * then sends the dragon out. NextGameAnimation brings the dragon back in, builds the next round
 * and, after 1.5 s, shows the target box and a hand demonstration. During play, getResult settles
 * each dragged item using DrawUI.ChangeResult, and a completed board triggers Submit with a fixed
 * ResultValue.
 */
using System;
using UnityEngine;

/// <summary>
/// 叠虾船游戏
/// </summary>
public class ShowXHC : ShowObjInGrid
{
    public string DragonInSound;//出现并缩小伸出
    public MakeXHC DrawUI;//虾火车游戏UI

    int _MoveType;
    Vector3 _ResultPoint;
    int _CountIndex = 0;//初始化状态
    /// <summary>
    /// 与选择结果比较
    /// </summary>
    private void getResult()
    {
        try
        {
            // Code 1 moves the item to the chosen point over 1 s and submits as soon as
            // DrawUI.IsComplete reports the board done. Code 0 sends it back to OldPos. Any other
            // code leaves CurItem held.
            if (_MoveType == 1)//有替换,1-准备替换，0-不能
            {
                ItemTool.AutoMove(CurItem.MoveControl, _ResultPoint, false, true, 1f, 0);
                if (DrawUI.IsComplete())
                {
                    Submit();
                }
                CurItem = null;
            }
            else if (_MoveType == 0)
            {
                ItemTool.AutoMove(CurItem.MoveControl, OldPos, false, true, 1f, 0);
                CurItem = null;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void InitData()
    {
        try
        {
            CommonTaskNum = 2;
            // InitDragon runs before the grade is loaded and before base.InitData.
            DrawUI.DragonObj.InitDragon();
            Global.instance.CurGameItem = enum_GameItem.MfdXHC;//游戏游戏物体
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.MfdXHC) as XHCGrade;
            //启动布置游戏
            MakeUI = DrawUI;
            base.InitData();
            // Starting at Taskid 2 with CurTime 2 puts the first round's wait right at its
            // 2-second threshold.
            Taskid = CommonTaskNum;
            CurTime = 2;
            IsSame = true;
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
            // The dragon's entry animation and sound start in the same call that builds the new
            // round.
            GameOver = false;
            //做虾进入动画
            DrawUI.DragonObj.Enter();
            Global.instance.SoundControl.PlaySound(DragonInSound, false);
            //初始化布置
            DrawUI.Reset();//重置上一局
            DrawUI.BeginDraw();//开始生成
            CurAchItem = DrawUI.CurGrade.CurAch;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    public override void NextGameAnimation()
    {
        try
        {
            CommAnimation();
            if (Taskid == CommonTaskNum)
            {
                if (CurTime > 2f)
                {
                    DrawNext();
                    Taskid += 1;
                    CurTime = 0;
                }
            }
            else if (Taskid == (CommonTaskNum + 1))
            {
                if (CurTime > 1.5f)
                {
                    // The target box is shown only now, 1.5 s after DrawNext, together with the
                    // demo and with IsSame cleared to allow play.
                    DrawUI.TargetBox.gameObject.SetActive(true);
                    //布置演示点
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    //演示
                    Demonstration();
                    IsSame = false;
                    Taskid += 1;
                    CurTime = 0;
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
            // Each reveal decrements CurGrade.XLCD itself, so the grade's value is used up.
            // Example: a start of 4 gives three reveals, at 4, 3 and 2, before it reaches 1 and
            // Taskid moves on.
            if (DrawUI.CurGrade.XLCD > 1)
            {
                if (CurTime > 0.25f)
                {
                    // _CountIndex starts from the GetXLQSBodyIndex value set in Submit and
                    // advances by one per reveal.
                    DrawUI.ShowResultNum(_CountIndex);
                    _CountIndex++;
                    CurTime = 0;
                    DrawUI.CurGrade.XLCD--;
                }
            }
            else
            {
                Taskid++;
                CurTime = 0;
            }

        }
        else if (Taskid == 1)
        {
            if (CurTime > 2f)
            {
                //做虾退出动画
                DrawUI.DragonObj.Exit();
                // After 2 s the dragon exits and the draw is cleared, which leads to Taskid 2 in
                // NextGameAnimation.
                DrawUI.ExitDraw();
                Taskid += 1;
                CurTime = 0;
            }
        }
    }

    public override void SetPos()
    {
        DrawUI.DragonRect.localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
        base.SetPos();
    }

    public override void OnTouchOpration()
    {
        try
        {
            for (int i = 0, max = InputCommand.Inputs.Length; i < max; i++)
            {
                // Unlike the drag and release branches, a press does not break, so later inputs in
                // the same frame are still checked.
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressDown) != 0)//按下
                {
                    if (CurItem == null)
                    {
                        GetTargetItem(InputCommand.Inputs[i]);
                    }
                }
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressMove) != 0)//拖动
                {
                    if (FingerId == InputCommand.Inputs[i].FingerId)
                    {
                        if (CurItem != null)
                        {
                            CurItem.Trans.anchoredPosition3D = CoordinateTool.Screen2UI(InputCommand.Inputs[i].InputPostion);
                            break;
                        }
                    }
                }
                if ((InputCommand.Inputs[i].InputFlag & enum_InputCommand.PressUp) != 0)//弹起
                {
                    if (FingerId == InputCommand.Inputs[i].FingerId)
                    {
                        if (CurItem != null)
                        {
                            Global.instance.SoundControl.PlaySound(UpSound, false);
                            //是否在选择框内
                            DrawUI.ChangeResult(CurItem, out _ResultPoint, out _MoveType);
                            CurItem.Trans.SetParent(SourceParent);
                            getResult();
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
    public override void Submit()
    {
        try
        {
            // A fixed value is passed to base.Submit instead of a count read from DrawUI.
            ResultValue = 999;//特定值
            base.Submit();
            if (IsSame)
            {
                DrawUI.SetState(false);
                // The reveal in CommAnimation continues from the index DrawUI returns.
                _CountIndex = DrawUI.GetXLQSBodyIndex();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
