/*
 * Parses a grade table for the SzjlSZZH game from tab-separated text split on CRLF. The trimmed
 * first row fills the type-level SZZHGrade arrays Arr_WJ, Arr_ZHK, Arr_DA and Arr_ZDS, which every
 * SZZHGrade shares and each parse overwrites. Each later row becomes an SZZHGrade with CurGrade
 * from column 0 and its ZHK, DA, ZDS and WJ groups converted through CopyS2F. SetAchievementInfo
 * sets the game type before the base parse.
 */
using System;
using System.Text.RegularExpressions;

public class GameSZZHInfo : GameBaseInfo {

    public GameSZZHInfo()
    {
    }

    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        // Trim removes a trailing CRLF first; the record count minus the header row sets the size
        // of GradeInfo, e.g. four records give three grades.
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
        // Every Pos + Len range must fit inside the header row, otherwise Array.Copy throws before
        // GradeInfo is replaced.
        Array.Copy(aryRow, SZZHGrade.WJPos, SZZHGrade.Arr_WJ, 0, SZZHGrade.WJLen);
        Array.Copy(aryRow, SZZHGrade.ZHKPos, SZZHGrade.Arr_ZHK, 0, SZZHGrade.ZHKLen);
        Array.Copy(aryRow, SZZHGrade.DAPos, SZZHGrade.Arr_DA, 0, SZZHGrade.DALen);
        Array.Copy(aryRow, SZZHGrade.ZDSPos, SZZHGrade.Arr_ZDS, 0, SZZHGrade.ZDSLen);
        this.GradeInfo = new SZZHGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            SZZHGrade grade = new SZZHGrade();
            grade.GradeType = enum_GameItem.SzjlSZZH;
            // Convert.ToInt32 throws on a non-numeric first cell, which ends the loop and leaves
            // the remaining GradeInfo slots null.
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            // A new array per group keeps each CopyS2F call limited to that group's Len cells; the
            // data row itself must also be long enough for every range.
            aryNew = new string[SZZHGrade.ZHKLen];
            Array.Copy(aryRow, SZZHGrade.ZHKPos, aryNew, 0, SZZHGrade.ZHKLen);
            grade.GL_ZHK = CopyS2F(aryNew);
            aryNew = new string[SZZHGrade.DALen];
            Array.Copy(aryRow, SZZHGrade.DAPos, aryNew, 0, SZZHGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            //赚大赛
            aryNew = new string[SZZHGrade.ZDSLen];
            Array.Copy(aryRow, SZZHGrade.ZDSPos, aryNew, 0, SZZHGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[SZZHGrade.WJLen];
            Array.Copy(aryRow, SZZHGrade.WJPos, aryNew, 0, SZZHGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    /// <summary>
    /// GameType must be set first so the base parser runs with the SzjlSZZH type in place.
    /// </summary>
    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.SzjlSZZH;
        base.SetAchievementInfo(txt);
    }
}
