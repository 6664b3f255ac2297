using System;
using System.Text.RegularExpressions;

public class GameQQBInfo : GameBaseInfo {

    public GameQQBInfo()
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
        Array.Copy(aryRow, QQBGrade.ZDSPos, QQBGrade.Arr_ZDS, 0, QQBGrade.ZDSLen);
        Array.Copy(aryRow, QQBGrade.ZHKPos, QQBGrade.Arr_ZHK, 0, QQBGrade.ZHKLen);
        Array.Copy(aryRow, QQBGrade.SFPos, QQBGrade.Arr_SF, 0, QQBGrade.SFLen);
        this.GradeInfo = new QQBGrade[aryRecord.Length - 1];
        string[] aryNew = null;
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            if (aryRow == null || aryRow.Length <= 0)
                continue;
            QQBGrade grade = new QQBGrade();
            grade.GradeType = enum_GameItem.DfcQQB;
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            aryNew = new string[QQBGrade.ZDSLen];
            Array.Copy(aryRow, QQBGrade.ZDSPos, aryNew, 0, QQBGrade.ZDSLen);
            grade.GL_ZDS = CopyS2F(aryNew);
            aryNew = new string[QQBGrade.ZHKLen];
            Array.Copy(aryRow, QQBGrade.ZHKPos, aryNew, 0, QQBGrade.ZHKLen);
            grade.GL_ZHK = CopyS2F(aryNew);
            aryNew = new string[QQBGrade.SFLen];
            Array.Copy(aryRow, QQBGrade.SFPos, aryNew, 0, QQBGrade.SFLen);
            grade.GL_SF = CopyS2F(aryNew);
            this.GradeInfo[i - 1] = grade;
        }
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.DfcQQB;
        base.SetAchievementInfo(txt);
    }
}
