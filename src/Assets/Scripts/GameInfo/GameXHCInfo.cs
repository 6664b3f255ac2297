/// <summary>
/// Hands grade text to the inherited ParseGrades for MfdXHC with six XHCGrade tuples, each a
/// position, length and array plus a lambda that stores its value into one GL_ field.
/// SetAchievementInfo assigns GameType before delegating, so the base call runs with it already
/// set.
/// </summary>
public class GameXHCInfo : GameBaseInfo {

    public override void SetGradeInfo(string txt)
    {
        ParseGrades<XHCGrade>(txt, enum_GameItem.MfdXHC,
            (XHCGrade.XLCDPos, XHCGrade.XLCDLen, XHCGrade.Arr_XLCD, (grade, gl) => grade.GL_XLCD = gl),
            (XHCGrade.XLKQPos, XHCGrade.XLKQLen, XHCGrade.Arr_XLKQ, (grade, gl) => grade.GL_XLKQ = gl),
            (XHCGrade.XLQSPos, XHCGrade.XLQSLen, XHCGrade.Arr_XLQS, (grade, gl) => grade.GL_XLQS = gl),
            (XHCGrade.XLJGPos, XHCGrade.XLJGLen, XHCGrade.Arr_XLJG, (grade, gl) => grade.GL_XLJG = gl),
            (XHCGrade.XLPXPos, XHCGrade.XLPXLen, XHCGrade.Arr_XLPX, (grade, gl) => grade.GL_XLPX = gl),
            (XHCGrade.WJPos, XHCGrade.WJLen, XHCGrade.Arr_WJ, (grade, gl) => grade.GL_WJ = gl));
    }

    public override void SetAchievementInfo(string txt)
    {
        base.GameType = enum_GameItem.MfdXHC;
        base.SetAchievementInfo(txt);
    }
}
