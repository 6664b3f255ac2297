/// <summary>
/// Hands grade text to the inherited ParseGrades for DfcQQB with three QQBGrade tuples of position,
/// length, array and GL_ setter. It sets GameType before passing achievement text to the base
/// method.
/// </summary>
public class GameQQBInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<QQBGrade>(txt, enum_GameItem.DfcQQB,
            (QQBGrade.ZDSPos, QQBGrade.ZDSLen, QQBGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (QQBGrade.ZHKPos, QQBGrade.ZHKLen, QQBGrade.Arr_ZHK, (grade, gl) => grade.GL_ZHK = gl),
            (QQBGrade.SFPos, QQBGrade.SFLen, QQBGrade.Arr_SF, (grade, gl) => grade.GL_SF = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.DfcQQB;
        base.SetAchievementInfo(txt);
    }
}
