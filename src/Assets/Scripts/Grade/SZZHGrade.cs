/*
 * Grade subclass whose MakeGrade starts a new SzjlSZZH achievement with AcSF set to "Count", then
 * draws ZDS (which must succeed and exceed 1), DA and ZHK, and finally WJ once ZDS is at least
 * ZHK. Ranges from the Pos/Len chain: WJ 1–4, DA 5–7, ZDS 8–12, ZHK 13–14.
 */
using System;
using UnityEngine;

public class SZZHGrade : Grade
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
    public const int ZDSLen = 5;
    public float[] GL_ZDS;
    public int ZDS;
    public const int ZHKPos = ZDSPos + ZDSLen;
    public const int ZHKLen = 2;
    public float[] GL_ZHK;
    public int ZHK;

    public static string[] Arr_WJ = new string[WJLen];
    public static string[] Arr_DA = new string[DALen];
    public static string[] Arr_ZDS = new string[ZDSLen];
    public static string[] Arr_ZHK = new string[ZHKLen];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.SzjlSZZH;
        this.CurAch.AcSF = Enum.GetName(typeof(enum_Calculation), enum_Calculation.Count);
        while (true)
        {
            if (!GetZDS(GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
            {
                continue;
            }
            else
            {
                GetDA(GL_DA, Arr_DA, ref DA);

                GetZHK(GL_ZHK, Arr_ZHK, ref ZHK);
                // A failed check restarts the whole loop, so ZDS and DA are drawn again too; e.g.
                // ZDS 2 with ZHK 3 retries.
                if (ZDS < ZHK)
                {
                    continue;
                }
                else
                {
                    GetWJ(GL_WJ, Arr_WJ, ref WJ);
                    break;
                }
            }
        }
        return true;
    }
}
