using System;

/// <summary>
/// 图片项：生成 ImgCBox 的名称、标题、值与显示方式
/// </summary>
[Serializable]
public class PicItem
{
    public string Name;
    public string Caption;
    public string Value;
    public enum_ImageMode ImgMode;
}
