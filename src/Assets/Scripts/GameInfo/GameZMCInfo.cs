using System;
using System.Text.RegularExpressions;

public class GameZMCInfo : GameBaseInfo {

    public GameZMCInfo()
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
        Array.Copy(aryRow, ZMCGrade.DAPos, ZMCGrade.Arr_DA, 0, ZMCGrade.DALen);
        Array.Copy(aryRow, ZMCGrade.WJPos, ZMCGrade.Arr_WJ, 0, ZMCGrade.WJLen);
        Array.Copy(aryRow, ZMCGrade.ZDSPos, ZMCGrade.Arr_ZDS, 0, ZMCGrade.ZDSLen);
        Array.Copy(aryRow, ZMCGrade.SFPos, ZMCGrade.Arr_SF, 0, ZMCGrade.SFLen);
        Array.Copy(aryRow, ZMCGrade.SZPos, ZMCGrade.Arr_SZ, 0, ZMCGrade.SZLen);
        this.GradeInfo = new ZMCGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            ZMCGrade grade = new ZMCGrade();
            grade.GradeType = enum_GameItem.KldZMC;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[ZMCGrade.DALen];
            Array.Copy(aryRow, ZMCGrade.DAPos, aryNew, 0, ZMCGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            aryNew = new string[ZMCGrade.WJLen];
            Array.Copy(aryRow, ZMCGrade.WJPos, aryNew, 0, ZMCGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[ZMCGrade.ZDSLen];
            Array.Copy(aryRow, ZMCGrade.ZDSPos, aryNew, 0, ZMCGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[ZMCGrade.SFLen];
            Array.Copy(aryRow, ZMCGrade.SFPos, aryNew, 0, ZMCGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            aryNew = new string[ZMCGrade.SZLen];
            Array.Copy(aryRow, ZMCGrade.SZPos, aryNew, 0, ZMCGrade.SZLen);
            grade.GL_SZ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldZMC;
        base.SetAchievementInfo(txt);
    }
}
