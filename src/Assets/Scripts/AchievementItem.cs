/*
 * Serializable achievement record; AcID is computed on each read as AcJS, a colon, then AcSF, e.g.
 * "x:y".
 */
using System;
/// <summary>
/// 成就
/// </summary>
[Serializable]
public class AchievementItem
{
    public int AcNo;
    public enum_GameItem AcType;
    public string AcID
    {
        get { return string.Format("{0}:{1}", this.AcJS, this.AcSF); }
    }
    public string AcJS;
    public string AcSF;
    public string AcName;
    public int AcSuccess;
}
