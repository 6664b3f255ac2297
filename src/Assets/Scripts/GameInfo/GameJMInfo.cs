/// <summary>
/// Hands grade text to the inherited ParseGrades for MfdJM with six JMGrade tuples, each a
/// position, length and array plus a lambda that stores its value into one GL_ field.
/// SetAchievementInfo sets GameType first, so the base call runs with it already set.
/// </summary>
public class GameJMInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<JMGrade>(txt, enum_GameItem.MfdJM,
            (JMGrade.WJPos, JMGrade.WJLen, JMGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl),
            (JMGrade.DAPos, JMGrade.DALen, JMGrade.Arr_DA, (grade, gl) => grade.GL_DA = gl),
            (JMGrade.ZDSPos, JMGrade.ZDSLen, JMGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (JMGrade.ZHKPos, JMGrade.ZHKLen, JMGrade.Arr_ZHK, (grade, gl) => grade.GL_ZHK = gl),
            (JMGrade.SFPos, JMGrade.SFLen, JMGrade.Arr_SF, (grade, gl) => grade.GL_SF = gl),
            (JMGrade.SZPos, JMGrade.SZLen, JMGrade.Arr_SZ, (grade, gl) => grade.GL_SZ = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdJM;
        base.SetAchievementInfo(txt);
    }
}
