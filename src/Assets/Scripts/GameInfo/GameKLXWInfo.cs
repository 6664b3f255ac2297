/// <summary>
/// Hands grade text to the inherited ParseGrades for KldKLXW with six KLXWGrade tuples, each
/// pairing a position, length and array with a lambda that stores its value into one GL_ field.
/// SetAchievementInfo assigns GameType first, so the base method already sees it.
/// </summary>
public class GameKLXWInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<KLXWGrade>(txt, enum_GameItem.KldKLXW,
            (KLXWGrade.WJPos, KLXWGrade.WJLen, KLXWGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl),
            (KLXWGrade.DAPos, KLXWGrade.DALen, KLXWGrade.Arr_DA, (grade, gl) => grade.GL_DA = gl),
            (KLXWGrade.ZDSPos, KLXWGrade.ZDSLen, KLXWGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (KLXWGrade.DKWJPos, KLXWGrade.DKWJLen, KLXWGrade.Arr_DKWJ, (grade, gl) => grade.GL_DKWJ = gl),
            (KLXWGrade.SFPos, KLXWGrade.SFLen, KLXWGrade.Arr_SF, (grade, gl) => grade.GL_SF = gl),
            (KLXWGrade.SZPos, KLXWGrade.SZLen, KLXWGrade.Arr_SZ, (grade, gl) => grade.GL_SZ = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldKLXW;
        base.SetAchievementInfo(txt);
    }
}
