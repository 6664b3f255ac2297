/// <summary>
/// Hands grade text to the inherited ParseGrades for KldFP with four FPGrade tuples, each a
/// position, length, array and a setter for one GL_ field. Achievement text goes to the base method
/// after GameType is set.
/// </summary>
public class GameFPInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<FPGrade>(txt, enum_GameItem.KldFP,
            (FPGrade.DAPos, FPGrade.DALen, FPGrade.Arr_DA, (grade, gl) => grade.GL_DA = gl),
            (FPGrade.WJPos, FPGrade.WJLen, FPGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl),
            (FPGrade.ZDSPos, FPGrade.ZDSLen, FPGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (FPGrade.SZPos, FPGrade.SZLen, FPGrade.Arr_SZ, (grade, gl) => grade.GL_SZ = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldFP;
        base.SetAchievementInfo(txt);
    }
}
