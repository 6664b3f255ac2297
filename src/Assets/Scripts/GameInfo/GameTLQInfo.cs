/*
 * Parses a grade table for the DfcTLQ game from tab-separated, CRLF-separated text. The trimmed
 * header row fills the type-level TLQGrade arrays Arr_SF, Arr_WJ and Arr_ZDS. Each later row
 * becomes one TLQGrade holding CurGrade from column 0 and its SF, WJ and ZDS groups converted
 * through CopyS2F. SetAchievementInfo sets the game type and then delegates.
 */
using System;
using System.Text.RegularExpressions;

public class GameTLQInfo : GameBaseInfo {

    public GameTLQInfo()
    {
    }

    public override void SetGradeInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        base.SetGradeInfo(txt);
        // After Trim, "h\r\n3\t…" yields two records and so a GradeInfo of length one; LF-only
        // text gives none.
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
        // These shared arrays are overwritten on each call, and each group range must fit in the
        // header row or Array.Copy throws.
        Array.Copy(aryRow, TLQGrade.SFPos, TLQGrade.Arr_SF, 0, TLQGrade.SFLen);
        Array.Copy(aryRow, TLQGrade.WJPos, TLQGrade.Arr_WJ, 0, TLQGrade.WJLen);
        Array.Copy(aryRow, TLQGrade.ZDSPos, TLQGrade.Arr_ZDS, 0, TLQGrade.ZDSLen);
        this.GradeInfo = new TLQGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            TLQGrade grade = new TLQGrade();
            grade.GradeType = enum_GameItem.DfcTLQ;
            // A non-integer first cell throws here, leaving later GradeInfo slots null.
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            //胜负
            aryNew = new string[TLQGrade.SFLen];
            Array.Copy(aryRow, TLQGrade.SFPos, aryNew, 0, TLQGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            aryNew = new string[TLQGrade.WJLen];
            Array.Copy(aryRow, TLQGrade.WJPos, aryNew, 0, TLQGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            //赚大赛
            aryNew = new string[TLQGrade.ZDSLen];
            Array.Copy(aryRow, TLQGrade.ZDSPos, aryNew, 0, TLQGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            // The header occupies record 0, hence the i - 1 index.
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.DfcTLQ;
        base.SetAchievementInfo(txt);
    }
}
