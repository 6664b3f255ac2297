/// <summary>
/// Hands grade text to the inherited ParseGrades for KldZMC with five ZMCGrade tuples, each a
/// position, length and array plus a setter for one GL_ field. SetAchievementInfo assigns GameType
/// first, then runs the base method.
/// </summary>
public class GameZMCInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<ZMCGrade>(txt, enum_GameItem.KldZMC,
            (ZMCGrade.DAPos, ZMCGrade.DALen, ZMCGrade.Arr_DA, (grade, gl) => grade.GL_DA = gl),
            (ZMCGrade.WJPos, ZMCGrade.WJLen, ZMCGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl),
            (ZMCGrade.ZDSPos, ZMCGrade.ZDSLen, ZMCGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (ZMCGrade.SFPos, ZMCGrade.SFLen, ZMCGrade.Arr_SF, (grade, gl) => grade.GL_SF = gl),
            (ZMCGrade.SZPos, ZMCGrade.SZLen, ZMCGrade.Arr_SZ, (grade, gl) => grade.GL_SZ = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.KldZMC;
        base.SetAchievementInfo(txt);
    }
}
