using System;
using UnityEngine;

//找房子
public class ShowZMC : ShowObjInGrid
{
    public GameObject Redo;
    public MakeZMC DrawUI;

    public override void InitData()
    {
         try
        {
            this.CommonTaskNum = 2;
            Global.instance.CurGameItem = enum_GameItem.KldZMC;//题目类型
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.KldZMC) as ZMCGrade;//题目措施
            MakeUI = DrawUI;
            base.InitData();
            // Starting at CommonTaskNum skips the Taskid 0 and 1 steps of CommAnimation on the
            // first puzzle.
            this.Taskid = CommonTaskNum;
            this.CurTime = 2f;
            this.IsSame = true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

}

    /// <summary>
    /// Taskid 0 and 1 form a lead-in: ShowNumInfo, then ExitDraw once CurTime passes (ZDS + 2) *
    /// IntervalTime. For example, ZDS 5 with IntervalTime 0.5 waits 3.5. After that Taskid equals
    /// CommonTaskNum.
    /// </summary>
    public override void CommAnimation()
    {
        try
        {
            //动画
            if (Taskid == 0)
            {
                DrawUI.ShowNumInfo();
                Redo.SetActive(false);
                Taskid++;
                CurTime = 0;
            }
            else if (Taskid == 1)
            {
                if (CurTime > (DrawUI.CurGrade.ZDS + 2) * DrawUI.IntervalTime)
                {
                    DrawUI.ExitDraw();
                    Taskid++;
                    CurTime = 0;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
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
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 1)
            {
                if (CurTime > 2f)
                {
                    DrawUI.HideInBox();
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 2)
            {
                // This waits one interval longer than the lead-in: ZDS 5 with IntervalTime 0.5
                // gives 4.
                if (CurTime > (DrawUI.CurGrade.ZDS + 3) * DrawUI.IntervalTime)
                {
                    DrawUI.DrawResult();
                    Hand.SourcePoint = DrawUI.CorrectSourcePos;
                    Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                    Demonstration();
                    Taskid++;
                    CurTime = 0;
                    Redo.SetActive(true);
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
            this.ResultValue = DrawUI.Result;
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
            // Replays the same puzzle from the HideInBox step after a 2 wait. DrawTarget redraws
            // ZDS targets first.
            this.Taskid = CommonTaskNum + 1;
            GameOver = true;
            IsSame = true;
            DrawUI.ShowResult(false);
            DrawUI.DrawTarget( DrawUI.CurGrade.ZDS);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
}
}
