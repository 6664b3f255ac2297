using System;
using System.Text.RegularExpressions;

public class GameKLXWInfo : GameBaseInfo {

    public GameKLXWInfo()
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
        Array.Copy(aryRow, KLXWGrade.WJPos, KLXWGrade.Arr_WJ, 0, KLXWGrade.WJLen);
        Array.Copy(aryRow, KLXWGrade.DAPos, KLXWGrade.Arr_DA, 0, KLXWGrade.DALen);
        Array.Copy(aryRow, KLXWGrade.ZDSPos, KLXWGrade.Arr_ZDS, 0, KLXWGrade.ZDSLen);
        Array.Copy(aryRow, KLXWGrade.DKWJPos, KLXWGrade.Arr_DKWJ, 0, KLXWGrade.DKWJLen);
        Array.Copy(aryRow, KLXWGrade.SFPos, KLXWGrade.Arr_SF, 0, KLXWGrade.SFLen);
        Array.Copy(aryRow, KLXWGrade.SZPos, KLXWGrade.Arr_SZ, 0, KLXWGrade.SZLen);
        this.GradeInfo = new KLXWGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            KLXWGrade grade = new KLXWGrade();
            grade.GradeType = enum_GameItem.KldKLXW;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[KLXWGrade.WJLen];
            Array.Copy(aryRow, KLXWGrade.WJPos, aryNew, 0, KLXWGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[KLXWGrade.DALen];
            Array.Copy(aryRow, KLXWGrade.DAPos, aryNew, 0, KLXWGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            aryNew = new string[KLXWGrade.ZDSLen];
            Array.Copy(aryRow, KLXWGrade.ZDSPos, aryNew, 0, KLXWGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[KLXWGrade.DKWJLen];
            Array.Copy(aryRow, KLXWGrade.DKWJPos, aryNew, 0, KLXWGrade.DKWJLen);
            grade.GL_DKWJ = CopyS2F(aryNew);
            aryNew = new string[KLXWGrade.SFLen];
            Array.Copy(aryRow, KLXWGrade.SFPos, aryNew, 0, KLXWGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            aryNew = new string[KLXWGrade.SZLen];
            Array.Copy(aryRow, KLXWGrade.SZPos, aryNew, 0, KLXWGrade.SZLen);
            grade.GL_SZ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldKLXW;
        base.SetAchievementInfo(txt);
    }
}
