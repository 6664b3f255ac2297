using System;
using UnityEngine;

//数心想
public class ShowFP : ShowObjInGrid
{
    public GameObject Redo;
    public MakeFP DrawUI;

    /// <summary>
    /// Taskid and CurTime are assigned after base.InitData, so they override whatever it set.
    /// CurTime starts at 2, so the first step fires as soon as CurTime exceeds 2.
    /// </summary>
    public override void InitData()
    {
         try
        {
            this.CommonTaskNum = 1;
            Global.instance.CurGameItem = enum_GameItem.KldFP;//题目类型
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.KldFP) as FPGrade;//题目措施
            MakeUI = DrawUI;
            base.InitData();
            this.Taskid = 1;
            this.CurTime = 2f;
            this.IsSame = true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

}

    /// <summary>
    /// Taskid 0 is the entry step. It clears the old drawing, hides Redo and moves to Taskid 1,
    /// which equals CommonTaskNum.
    /// </summary>
    public override void CommAnimation()
    {
        try
        {
            //动画
            if (Taskid == 0)
            {
                DrawUI.ExitDraw();
                Redo.SetActive(false);
                Taskid++;
                CurTime = 0;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    /// <summary>
    /// Each step waits on its own CurTime since the previous one: DrawNext after 2, Turning after
    /// 4, ShowTarget after 0.5, then result and demonstration after 1. After that Taskid matches no
    /// branch, so nothing runs until ReDoit or a reset to 0.
    /// </summary>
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
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 1)
            {
                if (CurTime > 4f)
                {
                    DrawUI.Turning(false);
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 2)
            {
                if (CurTime > 0.5f)
                {
                    DrawUI.ShowTarget(false);
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 3)
            {
                if (CurTime > 1f)
                {
                    DrawUI.DrawResult();
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    Demonstration();
                    Taskid++;
                    CurTime = 0;
                    Redo.SetActive(true);
                    // IsSame stays false until ReDoit or InitData, so Submit calls SetState only
                    // before the demonstration has run.
                    IsSame = false;
                    GameOver = false;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public override void DrawNext()
    {
        try
        {
            DrawUI.Reset();
            DrawUI.BeginDraw();
            CurAchItem = DrawUI.CurGrade.CurAch;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public override void Submit()
    {
        try
        {
            this.ResultValue = DrawUI.CurGrade.ZDS;
            base.Submit();
            if (IsSame)
            {
                DrawUI.SetState(false);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public void ReDoit()
    {
         try
        {
            Redo.SetActive(false);
            this.CurTime = 0;
            // Taskid 2 is CommonTaskNum + 1. The same puzzle replays from the Turning step and
            // skips DrawNext.
            this.Taskid = 2;
            GameOver = true;
            IsSame = true;
            DrawUI.ShowResult(false);
            DrawUI.ShowTarget(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
}
}
