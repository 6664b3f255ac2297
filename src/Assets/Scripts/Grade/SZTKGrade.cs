using System;
using UnityEngine;

public class SZTKGrade : Grade
{
    public const int WJPos = 1;
    public const int WJLen = 4;
    public float[] GL_WJ;
    public int WJ;
    public const int ZDSPos = 5;
    public const int ZDSLen = 3;
    public float[] GL_ZDS;
    public int ZDS;
    public const int SFPos = 8;
    public const int SFLen = 2;
    public float[] GL_SF;
    public enum_Calculation SF;

    public const int DAPos = 10;
    public const int DALen = 3;
    public float[] GL_DA;
    public int DA;

    public static string[] Arr_WJ = new string[4];
    public static string[] Arr_ZDS = new string[3];
    public static string[] Arr_SF = new string[2];
    public static string[] Arr_DA = new string[3];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.SzjlSZTK;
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
