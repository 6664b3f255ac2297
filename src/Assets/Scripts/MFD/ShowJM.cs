/*
 * Runs the game's round cycle as a timed Taskid state machine around the MakeJM in DrawUI.
 * CommAnimation reveals CurGrade.ZDS targets one by one, shows DrawUI.Result in NumResult, exits
 * the draw and resets the box. NextGameAnimation then builds the next round and, a second later,
 * unlocks play with a hand demonstration. Submit reports DrawUI.Result and, when IsSame is set
 * afterwards, disables the items and sorts the targets before the reveal.
 */
using System;
using UnityEngine;

/// <summary>
/// 金猫游戏
/// </summary>
public class ShowJM : ShowObjInGrid
{
    public RectTransform ResultTextRect;
    public NumItem NumResult;
    public GameObject ResultObj;
    public MakeJM DrawUI;//金猫游戏UI

    int _CountIndex;//动画参数
    /// <summary>
    /// Set to -1 when play unlocks.
    /// </summary>
    int _ResultIndex;
    private float _IntervalTime = 0;
    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void InitData()
    {
        try
        {
            // Taskid 0 to 2 belong to CommAnimation, so NextGameAnimation starts at 3.
            CommonTaskNum = 3;
            Global.instance.CurGameItem = enum_GameItem.MfdJM;//游戏游戏物体
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.MfdJM) as JMGrade;
            //启动布置游戏
            MakeUI = DrawUI;
            base.InitData();
            Taskid = CommonTaskNum;
            IsSame = true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 生成下一局游戏
    /// </summary>
    public override void DrawNext()
    {
        try
        {
            GameOver = false;
            // Hides the result number that the previous reveal showed.
            ResultObj.SetActive(false);
            DrawUI.Reset();//重置上一局
            DrawUI.BeginDraw();//开始生成
            CurAchItem = DrawUI.CurGrade.CurAch;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// 娱乐动画
    /// </summary>
    public override void NextGameAnimation()
    {
        try
        {
            CommAnimation();//公共娱乐
            if (Taskid == CommonTaskNum)
            {
                // Half a second after the box reset, the next round is built and _CountIndex is
                // cleared for the next reveal.
                if (CurTime >= 0.5)
                {
                    CurTime = 0;
                    DrawNext();
                    //进入下一阶段
                    Taskid += 1;
                    _CountIndex = 0;
                }
            }
            else if (Taskid == (CommonTaskNum + 1))
            {
                if (CurTime >= 1f)
                {
                    CurTime = 0;
                    Taskid += 1;
                    // Clearing IsSame marks the round as playable; SortGrid runs before the demo
                    // points are read from DrawUI.
                    IsSame = false;
                    _ResultIndex = -1;
                    DrawUI.SortGrid();
                    //布置演示点
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    //演示
                    Demonstration();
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
        if (Taskid == 0)//目标出现
        {
            // Shows one target every 0.25 s until ZDS are shown, then shows the result panel with
            // DrawUI.Result.
            if (_CountIndex < DrawUI.CurGrade.ZDS)
            {
                if (CurTime > 0.25f)
                {
                    DrawUI.ShowTargetNum(_CountIndex);
                    CurTime = 0;
                    _CountIndex++;
                }
            }
            else
            {
                Taskid += 1;
                CurTime = 0;
                ResultObj.SetActive(true);
                NumResult.SetNum(DrawUI.Result.ToString());
            }
        }
        else if (Taskid == 1)//补充结果
        {
            if (CurTime >= 1f)
            {
                DrawUI.ExitDraw();
                CurTime = 0;
                Taskid += 1;
            }
        }
        else if (Taskid == 2)//填空表格
        {
            if (CurTime >= 3f)
            {
                // After 3 s the box is reset, and Taskid 3 hands control back to NextGameAnimation
                // for a new round.
                DrawUI.ResetBox();//重置
                CurTime = 0;
                Taskid += 1;//锁定点击事件
            }
        }
    }
    /// <summary>
    /// 自定义位置设置
    /// </summary>
    public override void SetPos()
    {
        try
        {
            // Top-right corner with 50 units of margin on both axes; the box scales uniformly with
            // UIScale.y.
            ResultTextRect.anchoredPosition3D = new Vector3(ImageTool.UIScreen.x * 0.5f - ResultTextRect.sizeDelta.x * 0.5f - 50, ImageTool.UIScreen.y * 0.5f - ResultTextRect.sizeDelta.y * 0.5f - 50);
            DrawUI.Box.localScale = new Vector3(ImageTool.UIScale.y, ImageTool.UIScale.y, 1);
            base.SetPos();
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
            ResultValue = DrawUI.Result;
            base.Submit();
            if (IsSame)
            {
                // Restarts the target reveal at index 0 and disables the items while it plays.
                _CountIndex = 0;//先做动画(重置动画参数)
                DrawUI.SetState(false);
                DrawUI.SortTargetNum();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
