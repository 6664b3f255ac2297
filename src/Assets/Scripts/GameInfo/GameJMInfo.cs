using System;
using System.Text.RegularExpressions;

public class GameJMInfo : GameBaseInfo {

    public GameJMInfo()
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
        Array.Copy(aryRow, JMGrade.WJPos, JMGrade.Arr_WJ, 0, JMGrade.WJLen);
        Array.Copy(aryRow, JMGrade.DAPos, JMGrade.Arr_DA, 0, JMGrade.DALen);
        Array.Copy(aryRow, JMGrade.ZDSPos, JMGrade.Arr_ZDS, 0, JMGrade.ZDSLen);
        Array.Copy(aryRow, JMGrade.ZHKPos, JMGrade.Arr_ZHK, 0, JMGrade.ZHKLen);
        Array.Copy(aryRow, JMGrade.SFPos, JMGrade.Arr_SF, 0, JMGrade.SFLen);
        Array.Copy(aryRow, JMGrade.SZPos, JMGrade.Arr_SZ, 0, JMGrade.SZLen);
        this.GradeInfo = new JMGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            JMGrade grade = new JMGrade();
            grade.GradeType = enum_GameItem.MfdJM;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[JMGrade.WJLen];
            Array.Copy(aryRow, JMGrade.WJPos, aryNew, 0, JMGrade.WJLen);
            grade.GL_WJ = CopyS2F(aryNew);
            aryNew = new string[JMGrade.DALen];
            Array.Copy(aryRow, JMGrade.DAPos, aryNew, 0, JMGrade.DALen);
            grade.GL_DA = CopyS2F(aryNew);
            aryNew = new string[JMGrade.ZDSLen];
            Array.Copy(aryRow, JMGrade.ZDSPos, aryNew, 0, JMGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[JMGrade.ZHKLen];
            Array.Copy(aryRow, JMGrade.ZHKPos, aryNew, 0, JMGrade.ZHKLen);
            grade.GL_ZHK = CopyS2F(aryNew);
            aryNew = new string[JMGrade.SFLen];
            Array.Copy(aryRow, JMGrade.SFPos, aryNew, 0, JMGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            aryNew = new string[JMGrade.SZLen];
            Array.Copy(aryRow, JMGrade.SZPos, aryNew, 0, JMGrade.SZLen);
            grade.GL_SZ = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdJM;
        base.SetAchievementInfo(txt);
    }
}
