/*
 * Parses a grade table for the SzjlSZTK game from tab-separated, CRLF-separated text. The trimmed
 * header row is sliced into the type-level SZTKGrade arrays Arr_WJ, Arr_SF, Arr_ZDS and Arr_DA by
 * each group's Pos and Len. Every following row becomes one SZTKGrade whose four groups of cells
 * are each converted through CopyS2F. SetAchievementInfo fixes the game type before the base parse
 * runs.
 */
using System;
using System.Text.RegularExpressions;

public class GameSZTKInfo : GameBaseInfo {

    public GameSZTKInfo()
    {
    }

    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        // Only CRLF splits records; the earlier Trim removes a final line break so no empty
        // trailing record is produced.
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
        Array.Copy(aryRow, SZTKGrade.WJPos, SZTKGrade.Arr_WJ, 0, SZTKGrade.WJLen);
        Array.Copy(aryRow, SZTKGrade.SFPos, SZTKGrade.Arr_SF, 0, SZTKGrade.SFLen);
        Array.Copy(aryRow, SZTKGrade.ZDSPos, SZTKGrade.Arr_ZDS, 0, SZTKGrade.ZDSLen);
        // Header cells are trimmed but data cells are not, and every group range must lie within
        // the header row or Array.Copy throws.
        Array.Copy(aryRow, SZTKGrade.DAPos, SZTKGrade.Arr_DA, 0, SZTKGrade.DALen);
        // GradeInfo is assigned before the rows are parsed, so an exception on a later row leaves
        // it partly filled with null slots.
        this.GradeInfo = new SZTKGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            SZTKGrade grade = new SZTKGrade();
            grade.GradeType = enum_GameItem.SzjlSZTK;
            // Column 0 must hold an integer; a non-numeric value makes Convert.ToInt32 throw and
            // stops the parse at that row.
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            //胜负
            aryNew = new string[SZTKGrade.SFLen];
            Array.Copy(aryRow, SZTKGrade.SFPos, aryNew, 0, SZTKGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            //赚大赛
            aryNew = new string[SZTKGrade.ZDSLen];
            Array.Copy(aryRow, SZTKGrade.ZDSPos, aryNew, 0, SZTKGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[SZTKGrade.WJLen];
            Array.Copy(aryRow, SZTKGrade.WJPos, aryNew, 0, SZTKGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[SZTKGrade.DALen];
            Array.Copy(aryRow, SZTKGrade.DAPos, aryNew, 0, SZTKGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            // Row i is stored at i - 1 since record 0 is the header.
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.SzjlSZTK;
        base.SetAchievementInfo(txt);
    }
}
