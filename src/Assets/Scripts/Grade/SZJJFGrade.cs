/*
 * Grade subclass whose MakeGrade starts a new SzjlSZJJF achievement and redraws ZDS until GetZDS
 * succeeds with a value above 1, then draws DA, SF and WJ once each. The Pos/Len constants chain
 * into ranges WJ 1–4, DA 5–7, ZDS 8–10, SF 11–12.
 */
using UnityEngine;

public class SZJJFGrade : Grade
{
    public const int WJPos = 1;
    public const int WJLen = 4;
    public float[] GL_WJ;
    public int WJ;
    public const int DAPos = WJPos + WJLen;
    public const int DALen = 3;
    public float[] GL_DA;
    public int DA;
    public const int ZDSPos = DAPos + DALen;
    public const int ZDSLen = 3;
    public float[] GL_ZDS;
    public int ZDS;
    public const int SFPos = ZDSPos + ZDSLen;
    public const int SFLen = 2;
    public float[] GL_SF;
    public enum_Calculation SF;

	public static string[] Arr_WJ = new string[WJLen];
    public static string[] Arr_DA = new string[DALen];
    public static string[] Arr_ZDS = new string[ZDSLen];
    public static string[] Arr_SF = new string[SFLen];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.SzjlSZJJF;

        while (true)
        {
            // The || short-circuits, so ZDS is checked only after a successful draw; a result of 1
            // or less loops again, with no limit on attempts.
            if (!GetZDS(GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
            {
                continue;
            }
            else
            {
                GetDA(GL_DA, Arr_DA, ref DA);
                GetSF(GL_SF, Arr_SF, ref SF);
                GetWJ(GL_WJ, Arr_WJ, ref WJ);
                break;
            }
        }
        return true;
    }
}
