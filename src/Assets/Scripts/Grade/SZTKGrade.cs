/*
 * Grade subclass whose MakeGrade starts a new SzjlSZTK achievement with AcSF preset, redraws ZDS
 * until GetZDS succeeds with a value above 1, then draws WJ through GetDKWJ, SF and DA once each.
 * Ranges from the Pos/Len chain: WJ 1–4, ZDS 5–7, SF 8–9, DA 10–12.
 */
using System;
using UnityEngine;

public class SZTKGrade : Grade
{
    public const int WJPos = 1;
    public const int WJLen = 4;
    public float[] GL_WJ;
    public int WJ;
    public const int ZDSPos = WJPos + WJLen;
    public const int ZDSLen = 3;
    public float[] GL_ZDS;
    public int ZDS;
    public const int SFPos = ZDSPos + ZDSLen;
    public const int SFLen = 2;
    public float[] GL_SF;
    public enum_Calculation SF;

    public const int DAPos = SFPos + SFLen;
    public const int DALen = 3;
    public float[] GL_DA;
    public int DA;

    public static string[] Arr_WJ = new string[WJLen];
    public static string[] Arr_ZDS = new string[ZDSLen];
    public static string[] Arr_SF = new string[SFLen];
    public static string[] Arr_DA = new string[DALen];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.SzjlSZTK;
        // Enum.GetName yields the member's name, so AcSF holds the text "Count" before any
        // drawing.
        this.CurAch.AcSF = Enum.GetName(typeof(enum_Calculation), enum_Calculation.Count);
        while (true)
        {
            if (!GetZDS(GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
            {
                continue;
            }
            else
            {
                GetDKWJ(GL_WJ, Arr_WJ, ref WJ);
                GetSF(GL_SF, Arr_SF, ref SF);
                GetDA(GL_DA, Arr_DA, ref DA);
                break;
            }
        }
        return true;
    }
}
