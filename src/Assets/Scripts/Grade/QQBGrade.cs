/*
 * Grade subclass whose MakeGrade starts a new DfcQQB achievement, then redraws ZDS, ZHK and SF
 * through the base getters, each given its GL_ array and its shared static Arr_ array, until ZDS
 * and SF agree. The Pos/Len constants chain into consecutive ranges: ZDS 1–5, ZHK 6–8, SF 9–11.
 */
using System;
using UnityEngine;

public class QQBGrade : Grade {

    public const int ZDSPos = 1;
    public const int ZDSLen = 5;
    public float[] GL_ZDS;
    public int ZDS;
    public const int ZHKPos = ZDSPos + ZDSLen;
    public const int ZHKLen = 3;
    public float[] GL_ZHK;
    public int ZHK;
    public const int SFPos = ZHKPos + ZHKLen;
    public const int SFLen = 3;

    public float[] GL_SF;
    public enum_Calculation SF;
	public static string[] Arr_ZDS = new string[ZDSLen];
	public static string[] Arr_ZHK = new string[ZHKLen];
    public static string[] Arr_SF = new string[SFLen];

    public override bool MakeGrade()
    {
        this.CurAch = new AchievementItem();
        this.CurAch.AcType = enum_GameItem.DfcQQB;

        while (true)
        {
            if (!GetZDS(GL_ZDS, Arr_ZDS, ref ZDS))
            {
                continue;
            }
            else
            {
                GetZHK(GL_ZHK, Arr_ZHK, ref ZHK);

                // Whatever GetZHK produced is replaced: ZHK becomes 1 when ZDS is 10 or less and
                // 101 above that.
                if(ZDS <= 10)
                {
                    ZHK = 1;
                }
                else if (ZDS > 10)
                {
                    ZHK = 101;
                }

                GetSF(GL_SF, Arr_SF, ref SF);
                // ZDS of 5 or less requires SF to be Count, and a larger ZDS forbids it; e.g. ZDS
                // 3 with any other SF restarts the loop.
                if (ZDS <= 5)
                {
                    if (SF != enum_Calculation.Count) { continue; }
                }
                else if (ZDS > 5)
                {
                    if (SF == enum_Calculation.Count) { continue; }
                }
                // 条件符合退出循环
                break;
            }
        }
        return true;
    }
}
