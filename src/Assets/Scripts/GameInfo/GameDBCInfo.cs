/// <summary>
/// Hands grade and achievement text to the inherited parsers for MfdDBC. Five DBCGrade tuples go to
/// ParseGrades, each a position, length and array plus a lambda storing its value into one GL_
/// field. SetAchievementInfo sets GameType before the base call.
/// </summary>
public class GameDBCInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<DBCGrade>(txt, enum_GameItem.MfdDBC,
            (DBCGrade.WJPos, DBCGrade.WJLen, DBCGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl),
            (DBCGrade.DKWJPos, DBCGrade.DKWJLen, DBCGrade.Arr_DKWJ, (grade, gl) => grade.GL_DKWJ = gl),
            (DBCGrade.ZDSPos, DBCGrade.ZDSLen, DBCGrade.Arr_ZDS, (grade, gl) => grade.GL_ZDS = gl),
            (DBCGrade.ZHKPos, DBCGrade.ZHKLen, DBCGrade.Arr_ZHK, (grade, gl) => grade.GL_ZHK = gl),
            (DBCGrade.SFPos, DBCGrade.SFLen, DBCGrade.Arr_SF, (grade, gl) => grade.GL_SF = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdDBC;
        base.SetAchievementInfo(txt);
    }
}
