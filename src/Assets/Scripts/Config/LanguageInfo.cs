using System;
using System.Collections.Generic;

/// <summary>
/// 语言包
/// </summary>
[Serializable]
public class LanguageInfo
{
    public enum_Language LType;
    public string LId;
    public string LName;
    public List<LanguageItem> ItemList;

    /// <summary>
    /// 得到代码对应的文本，没有则为空
    /// </summary>
    public string GetItem(string code)
    {
        if (ItemList == null)
        {
            return string.Empty;
        }
        // Returns the first entry whose LCode matches. A null list and an unknown code both give
        // an empty string.
        LanguageItem item = ItemList.Find(element => element.LCode == code);
        return item == null ? string.Empty : item.LText;
    }
}
