/*
 * Parses a grade table for the DfcMTT game from tab-separated text with CRLF line breaks. The
 * first row is a header whose trimmed cells fill MTTGrade's type-level Arr_DZ, Arr_SF and Arr_ZDS
 * arrays. Each later row becomes one MTTGrade in GradeInfo. SetAchievementInfo sets the game type
 * before handing the text to the base parser.
 */
using System;
using System.Text.RegularExpressions;

public class GameMTTInfo : GameBaseInfo {

    public GameMTTInfo()
    {
    }

    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        // Trimming first drops a trailing line break, so "h\r\n1\t…\r\n2\t…\r\n" gives three
        // records and a GradeInfo of length two; text with LF-only breaks stays one record and
        // yields an empty GradeInfo.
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
        // These arrays are reached through the type, so each parse overwrites the header labels
        // for every MTTGrade; each Pos + Len range must fit inside the header row or Array.Copy
        // throws.
        Array.Copy(aryRow, MTTGrade.DZPos, MTTGrade.Arr_DZ, 0, MTTGrade.DZLen);
        Array.Copy(aryRow, MTTGrade.SFPos, MTTGrade.Arr_SF, 0, MTTGrade.SFLen);
        Array.Copy(aryRow, MTTGrade.ZDSPos, MTTGrade.Arr_ZDS, 0, MTTGrade.ZDSLen);
        this.GradeInfo = new MTTGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            MTTGrade grade = new MTTGrade();
            grade.GradeType = enum_GameItem.DfcMTT;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            //对战
            aryNew = new string[MTTGrade.DZLen];
            Array.Copy(aryRow, MTTGrade.DZPos, aryNew, 0, MTTGrade.DZLen);
            grade.GL_DZ = CopyS2F(aryNew);
            //胜负
            aryNew = new string[MTTGrade.SFLen];
            Array.Copy(aryRow, MTTGrade.SFPos, aryNew, 0, MTTGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            //赚大赛
            aryNew = new string[MTTGrade.ZDSLen];
            Array.Copy(aryRow, MTTGrade.ZDSPos, aryNew, 0, MTTGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            // Record i lands at i - 1 because record 0 is the header.
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.DfcMTT;
        base.SetAchievementInfo(txt);
    }
}
