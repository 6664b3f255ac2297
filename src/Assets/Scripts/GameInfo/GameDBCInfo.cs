using System;
using System.Text.RegularExpressions;

public class GameDBCInfo : GameBaseInfo {

    public GameDBCInfo()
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
        Array.Copy(aryRow, DBCGrade.WJPos, DBCGrade.Arr_WJ, 0, DBCGrade.WJLen);
        Array.Copy(aryRow, DBCGrade.DKWJPos, DBCGrade.Arr_DKWJ, 0, DBCGrade.DKWJLen);
        Array.Copy(aryRow, DBCGrade.ZDSPos, DBCGrade.Arr_ZDS, 0, DBCGrade.ZDSLen);
        Array.Copy(aryRow, DBCGrade.ZHKPos, DBCGrade.Arr_ZHK, 0, DBCGrade.ZHKLen);
        Array.Copy(aryRow, DBCGrade.SFPos, DBCGrade.Arr_SF, 0, DBCGrade.SFLen);
        this.GradeInfo = new DBCGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            DBCGrade grade = new DBCGrade();
            grade.GradeType = enum_GameItem.MfdDBC;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[DBCGrade.WJLen];
            Array.Copy(aryRow, DBCGrade.WJPos, aryNew, 0, DBCGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[DBCGrade.DKWJLen];
            Array.Copy(aryRow, DBCGrade.DKWJPos, aryNew, 0, DBCGrade.DKWJLen);
            grade.GL_DKWJ = CopyS2F(aryNew);
            aryNew = new string[DBCGrade.ZDSLen];
            Array.Copy(aryRow, DBCGrade.ZDSPos, aryNew, 0, DBCGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[DBCGrade.ZHKLen];
            Array.Copy(aryRow, DBCGrade.ZHKPos, aryNew, 0, DBCGrade.ZHKLen);
            grade.GL_ZHK = CopyS2F(aryNew);
            aryNew = new string[DBCGrade.SFLen];
            Array.Copy(aryRow, DBCGrade.SFPos, aryNew, 0, DBCGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdDBC;
        base.SetAchievementInfo(txt);
    }
}
