using System;
using UnityEngine;

public class QQBGrade : Grade {

    public const int ZDSPos = 1;
    public const int ZDSLen = 5;
    public float[] GL_ZDS;
    public int ZDS;
    public const int ZHKPos = 6;
    public const int ZHKLen = 3;
    public float[] GL_ZHK;
    public int ZHK;
    public const int SFPos = 9;
    public const int SFLen = 3;

    public float[] GL_SF;
    public enum_Calculation SF;
	public static string[] Arr_ZDS = new string[5];
	public static string[] Arr_ZHK = new string[3];
    public static string[] Arr_SF = new string[3];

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

                if(ZDS <= 10)
                {
                    ZHK = 1;
                }
                else if (ZDS > 10)
                {
                    ZHK = 101;
                }

                GetSF(GL_SF, Arr_SF, ref SF);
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
