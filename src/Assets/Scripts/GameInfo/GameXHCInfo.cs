using System;
using System.Text.RegularExpressions;

public class GameXHCInfo : GameBaseInfo {

    public GameXHCInfo()
    {
    }

    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        string[] aryRecord = Regex.Split(txt.Trim(), "\r\n");
        if (aryRecord == null || aryRecord.Length <= 0)
            return;
        string[] aryRow = Regex.Split(aryRecord[0], "\t");
        if (aryRow == null || aryRow.Length <= 0)
            return;
        for (int i = 0, count = aryRow.Length; i < count; i++)
        {
            aryRow[i] = aryRow[i].Trim();
        }
        Array.Copy(aryRow, XHCGrade.XLCDPos, XHCGrade.Arr_XLCD, 0, XHCGrade.XLCDLen);
        Array.Copy(aryRow, XHCGrade.XLKQPos, XHCGrade.Arr_XLKQ, 0, XHCGrade.XLKQLen);
        Array.Copy(aryRow, XHCGrade.XLQSPos, XHCGrade.Arr_XLQS, 0, XHCGrade.XLQSLen);
        Array.Copy(aryRow, XHCGrade.XLJGPos, XHCGrade.Arr_XLJG, 0, XHCGrade.XLJGLen);
        Array.Copy(aryRow, XHCGrade.XLPXPos, XHCGrade.Arr_XLPX, 0, XHCGrade.XLPXLen);
        Array.Copy(aryRow, XHCGrade.WJPos, XHCGrade.Arr_WJ, 0, XHCGrade.WJLen);
        this.GradeInfo = new XHCGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            XHCGrade grade = new XHCGrade();
            grade.GradeType = enum_GameItem.MfdXHC;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[XHCGrade.XLCDLen];
            Array.Copy(aryRow, XHCGrade.XLCDPos, aryNew, 0, XHCGrade.XLCDLen);
            grade.GL_XLCD = CopyS2F(aryNew);
            aryNew = new string[XHCGrade.XLKQLen];
            Array.Copy(aryRow, XHCGrade.XLKQPos, aryNew, 0, XHCGrade.XLKQLen);
            grade.GL_XLKQ = CopyS2F(aryNew);
            aryNew = new string[XHCGrade.XLQSLen];
            Array.Copy(aryRow, XHCGrade.XLQSPos, aryNew, 0, XHCGrade.XLQSLen);
            grade.GL_XLQS = CopyS2F(aryNew);
            aryNew = new string[XHCGrade.XLJGLen];
            Array.Copy(aryRow, XHCGrade.XLJGPos, aryNew, 0, XHCGrade.XLJGLen);
            grade.GL_XLJG = CopyS2F(aryNew);
            aryNew = new string[XHCGrade.XLPXLen];
            Array.Copy(aryRow, XHCGrade.XLPXPos, aryNew, 0, XHCGrade.XLPXLen);
            grade.GL_XLPX = CopyS2F(aryNew);
            aryNew = new string[XHCGrade.WJLen];
            Array.Copy(aryRow, XHCGrade.WJPos, aryNew, 0, XHCGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdXHC;
        base.SetAchievementInfo(txt);
    }
}
