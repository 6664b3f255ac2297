using System;
using System.Text.RegularExpressions;

public class GameFPInfo : GameBaseInfo {

    public GameFPInfo()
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
        Array.Copy(aryRow, FPGrade.DAPos, FPGrade.Arr_DA, 0, FPGrade.DALen);
        Array.Copy(aryRow, FPGrade.WJPos, FPGrade.Arr_WJ, 0, FPGrade.WJLen);
        Array.Copy(aryRow, FPGrade.ZDSPos, FPGrade.Arr_ZDS, 0, FPGrade.ZDSLen);
        Array.Copy(aryRow, FPGrade.SZPos, FPGrade.Arr_SZ, 0, FPGrade.SZLen);
        this.GradeInfo = new FPGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            FPGrade grade = new FPGrade();
            grade.GradeType = enum_GameItem.KldFP;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[FPGrade.DALen];
            Array.Copy(aryRow, FPGrade.DAPos, aryNew, 0, FPGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            aryNew = new string[FPGrade.WJLen];
            Array.Copy(aryRow, FPGrade.WJPos, aryNew, 0, FPGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[FPGrade.ZDSLen];
            Array.Copy(aryRow, FPGrade.ZDSPos, aryNew, 0, FPGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[FPGrade.SZLen];
            Array.Copy(aryRow, FPGrade.SZPos, aryNew, 0, FPGrade.SZLen);
            grade.GL_SZ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldFP;
        base.SetAchievementInfo(txt);
    }
}
