using System;

/// <summary>
/// 语言包中的一项：代码与文本
/// </summary>
[Serializable]
public class LanguageItem
{
    /// <summary>
    /// Key matched by LanguageInfo.GetItem, whose LText is then returned.
    /// </summary>
    public string LCode;
    public string LText;
}
