/*
 * Grade subclass whose MakeGrade starts a new DfcTLQ achievement, redraws until GetZDS succeeds
 * with ZDS above 1, then draws WJ and SF, rejecting Subtraction when ZDS is 2. Ranges from the
 * Pos/Len chain: WJ 1–4, ZDS 5–9, SF 10–11.
 */
using UnityEngine;

public class TLQGrade : Grade
{
    public const int WJPos = 1;
    public const int WJLen = 4;
    public float[] GL_WJ;
    public int WJ;

    public const int ZDSPos = WJPos + WJLen;
    public const int ZDSLen = 5;
    public float[] GL_ZDS;
    public int ZDS;

    public const int SFPos = ZDSPos + ZDSLen;
    public const int SFLen = 2;
    public float[] GL_SF;
    public enum_Calculation SF;

	public static string[] Arr_WJ = new string[WJLen];
    public static string[] Arr_ZDS = new string[ZDSLen];
    public static string[] Arr_SF = new string[SFLen];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.DfcTLQ;

        while (true)
        {
            if (!GetZDS(GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
            {
                continue;
            }
            else
            {
                GetWJ(GL_WJ, Arr_WJ, ref WJ);
                GetSF(GL_SF, Arr_SF, ref SF);
                // A rejection restarts the whole loop, so ZDS and WJ are redrawn along with SF.
                if (ZDS <= 2)
                {
                    if (SF == enum_Calculation.Subtraction) { continue; }
                }
                // 条件符合退出循环
                break;
            }
        }
        return true;
    }
}
