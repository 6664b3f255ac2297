using System;
using System.Text.RegularExpressions;

public class GameSZJJFInfo : GameBaseInfo {

    public GameSZJJFInfo()
    {
    }

    /// <summary>
    /// Parses a tab-separated grade table: line one is the header and each later line is one grade.
    /// Null or empty input changes nothing.
    /// </summary>
    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        // Trimming removes a trailing line break first, so no empty record comes last.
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
        // Trimmed header cells go into the static SZJJFGrade arrays, so this parse replaces the
        // column names seen by every SZJJFGrade.
        Array.Copy(aryRow, SZJJFGrade.WJPos, SZJJFGrade.Arr_WJ, 0, SZJJFGrade.WJLen);
        Array.Copy(aryRow, SZJJFGrade.SFPos, SZJJFGrade.Arr_SF, 0, SZJJFGrade.SFLen);
        Array.Copy(aryRow, SZJJFGrade.DAPos, SZJJFGrade.Arr_DA, 0, SZJJFGrade.DALen);
        Array.Copy(aryRow, SZJJFGrade.ZDSPos, SZJJFGrade.Arr_ZDS, 0, SZJJFGrade.ZDSLen);
        // Sized for every line after the header.
        this.GradeInfo = new SZJJFGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            SZJJFGrade grade = new SZJJFGrade();
            grade.GradeType = enum_GameItem.SzjlSZJJF;
            // A non-numeric first column makes Convert.ToInt32 throw and ends the parse.
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            //胜负
            aryNew = new string[SZJJFGrade.SFLen];
            // Each data row needs at least Pos + Len columns per group, or Array.Copy throws.
            Array.Copy(aryRow, SZJJFGrade.SFPos, aryNew, 0, SZJJFGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            aryNew = new string[SZJJFGrade.DALen];
            Array.Copy(aryRow, SZJJFGrade.DAPos, aryNew, 0, SZJJFGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            //赚大赛
            aryNew = new string[SZJJFGrade.ZDSLen];
            Array.Copy(aryRow, SZJJFGrade.ZDSPos, aryNew, 0, SZJJFGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[SZJJFGrade.WJLen];
            Array.Copy(aryRow, SZJJFGrade.WJPos, aryNew, 0, SZJJFGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.SzjlSZJJF;
        base.SetAchievementInfo(txt);
    }
}
