/*
 * Holds one game's difficulty and achievement tables, parsed from tab-separated text with CRLF
 * line breaks. Subclasses override SetGradeInfo and can pass their column layout to ParseGrades,
 * which fills a typed Grade array. SetAchievementInfo fills AchInfo. GetGrade, GetAch and MaxGrade
 * read these arrays and return null or 0 while they are unset.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// 游戏配置：难度等级表与成就表
/// </summary>
public class GameBaseInfo
{
    public enum_GameItem GameType;

    public Grade[] GradeInfo;

    public AchievementItem[] AchInfo;

    /// <summary>
    /// 难度等级表：第一行是各列的取值，其后每行一个等级的概率；各子类解析自己的列
    /// </summary>
    public virtual void SetGradeInfo(string txt)
    {
        // The base version only clears the table, so GetGrade returns null and MaxGrade returns 0
        // until a subclass fills it.
        this.GradeInfo = null;
    }

    /// <summary>
    /// 成就表：每行一个成就，基数、算法、名称的语言代码
    /// </summary>
    public virtual void SetAchievementInfo(string txt)
    {
        if (string.IsNullOrEmpty(txt))
            return;
        List<AchievementItem> list = new List<AchievementItem>();
        string[] aryRecord = Regex.Split(txt.Trim(), "\r\n");
        for (int i = 0, count = aryRecord.Length; i < count; i++)
        {
            string[] aryRow = Regex.Split(aryRecord[i], "\t");
            // Rows with fewer than three fields are skipped, and AcNo counts only kept rows, so
            // the numbering stays consecutive.
            if (aryRow.Length < 3)
                continue;
            list.Add(new AchievementItem()
            {
                AcNo = list.Count + 1,
                AcType = this.GameType,
                AcJS = aryRow[0].Trim(),
                AcSF = aryRow[1].Trim(),
                AcName = aryRow[2].Trim(),
            });
        }
        this.AchInfo = list.ToArray();
    }

    /// <summary>
    /// 解析难度等级表：第一行写入各列组的取值数组，其后每行一个等级；每个列组是位置、长度、取值数组与概率字段
    /// </summary>
    protected void ParseGrades<T>(string txt, enum_GameItem e, params (int pos, int len, string[] values, Action<T, float[]> setGL)[] columns) where T : Grade, new()
    {
        if (string.IsNullOrEmpty(txt))
            return;
        string[] aryRecord = Regex.Split(txt.Trim(), "\r\n");
        // The first row fills each column group's values array in place, starting at field pos for
        // len entries, so each array needs at least len slots.
        string[] aryRow = Regex.Split(aryRecord[0], "\t");
        foreach (var column in columns)
        {
            for (int i = 0; i < column.len; i++)
            {
                column.values[i] = aryRow[column.pos + i].Trim();
            }
        }
        T[] grades = new T[aryRecord.Length - 1];
        for (int i = 1, count = aryRecord.Length; i < count; i++)
        {
            aryRow = Regex.Split(aryRecord[i], "\t");
            T grade = new T();
            grade.GradeType = e;
            // Field 0 of every later row is the grade number. Each column group's fields are
            // copied out, parsed to floats and passed to its setter; e.g. pos 1 and len 3 take
            // fields 1 to 3.
            grade.CurGrade = Convert.ToInt32(aryRow[0]);
            foreach (var column in columns)
            {
                string[] aryNew = new string[column.len];
                Array.Copy(aryRow, column.pos, aryNew, 0, column.len);
                column.setGL(grade, CopyS2F(aryNew));
            }
            grades[i - 1] = grade;
        }
        this.GradeInfo = grades;
    }

    /// <summary>
    /// 概率字符串转为数字
    /// </summary>
    public float[] CopyS2F(string[] ary)
    {
        float[] result = new float[ary.Length];
        for (int i = 0; i < ary.Length; i++)
        {
            // The invariant culture makes a decimal point parse the same way on every device
            // locale.
            result[i] = Convert.ToSingle(ary[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }
        return result;
    }

    /// <summary>
    /// 指定等级的配置
    /// </summary>
    public Grade GetGrade(int n)
    {
        if (this.GradeInfo == null)
            return null;
        return Array.Find(this.GradeInfo, (Grade element) => { return element != null && element.CurGrade == n; });
    }

    /// <summary>
    /// 指定基数与算法的成就配置
    /// </summary>
    public AchievementItem GetAch(string js, string sf)
    {
        if (this.AchInfo == null)
            return null;
        // Both keys are trimmed so they match the trimmed stored values.
        return Array.Find(this.AchInfo, (AchievementItem element) => { return element.AcJS == js.Trim() && element.AcSF == sf.Trim(); });
    }

    /// <summary>
    /// 最高等级
    /// </summary>
    public int MaxGrade()
    {
        int max = 0;
        for (int i = 0; this.GradeInfo != null && i < this.GradeInfo.Length; i++)
        {
            if (this.GradeInfo[i] != null && this.GradeInfo[i].CurGrade > max)
                max = this.GradeInfo[i].CurGrade;
        }
        return max;
    }
}
