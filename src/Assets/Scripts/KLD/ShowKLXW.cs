using System;
using UnityEngine;

//抠抠小蜗
public class ShowKLXW : ShowObjInGrid
{
    public GameObject Redo;
    public MakeKLXW DrawUI;
    private int _AddIndex;
    private int _SubIndex;

    public override void SetPos()
    {
        base.SetPos();
    }

    public override void InitData()
    {
         try
        {
            this.CommonTaskNum = 1;
            Global.instance.CurGameItem = enum_GameItem.KldKLXW;//题目类型
            DrawUI.CurGrade = Global.instance.GetGradeCfg(enum_GameItem.KldKLXW) as KLXWGrade;//题目措施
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
    /// Runs DrawNext, then one AddNum every 3.5 per AddNum entry, then a 5 pause. SubNum entries
    /// run only for Subtraction. DrawResult and the demonstration come last.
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
                    // CurTime restarts at 2, not 0. The first AddNum therefore comes once it
                    // passes 3.5, which is 1.5 after DrawNext rather than 3.5.
                    CurTime = 2;
                }
            }
            else if (Taskid == CommonTaskNum + 1)
            {
                // An empty AddNum array moves straight on to the next step.
                if (_AddIndex < DrawUI.CurGrade.AddNum.Length)
                {
                    if (CurTime > 3.5f)
                    {
                        DrawUI.AddNum(_AddIndex);
                        CurTime = 0;
                        _AddIndex++;
                    }
                }
                else
                {
                    Taskid++;
                    CurTime = 0;
                }
            }
            else if (Taskid == CommonTaskNum + 2)
            {
                if (CurTime > 5f)
                {
                    // CurTime is not reset here, so it is already past 5. The first SubNum fires
                    // on the next call, and the jump to CommonTaskNum + 4 also clears its 3 wait
                    // at once.
                    if (DrawUI.CurGrade.SF == enum_Calculation.Subtraction)
                    {
                        Taskid++;
                    }
                    else
                    {
                        Taskid+=2;
                    }
                }
            }
            else if (Taskid == CommonTaskNum + 3)
            {
                if (_SubIndex < DrawUI.CurGrade.SubNum.Length)
                {
                    if (CurTime > 3.5f)
                    {
                        DrawUI.SubNum(_SubIndex);
                        CurTime = 0;
                        _SubIndex++;
                    }
                }
                else
                {
                    Taskid++;
                    CurTime =0;
                }
            }
            else if (Taskid == CommonTaskNum+4)
            {
                if(CurTime>3f)
                {
                    DrawUI.DrawResult();
                    // There is no CurTime reset or wait, so the demonstration step runs on the
                    // very next call.
                    Taskid++;
                }
            }
            else if(Taskid==CommonTaskNum+5)
            {
                Hand.SourcePoint = DrawUI.CorrectSourcePos;
                Hand.TargetPoint = new Vector3[] { DrawUI.CorrectTargetPos };
                Demonstration();
                Taskid++;
                IsSame = false;
                GameOver = false;
                Redo.SetActive(true);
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
            // The indices restart so that each new puzzle adds and subtracts from its first entry.
            this._AddIndex = 0;
            this._SubIndex = 0;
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
                _AddIndex = 0;
                _SubIndex = 0;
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
            GameOver = true;
            IsSame = true;
            DrawUI.ExitDraw();
            Redo.SetActive(false);
            // Taskid 2 is CommonTaskNum + 1, so the same puzzle replays its AddNum steps. CurTime
            // keeps its value, and the first AddNum fires once it exceeds 3.5.
            this.Taskid = 2;
            _AddIndex = 0;
            _SubIndex = 0;
            DrawUI.MoveHouse(0);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
}
}
