/*
 * Holds the player's audio settings, current language and user list, plus language packs parsed
 * from tab-separated text. SetLanguage registers a pack for a language from its text, and
 * GetLanguageValue looks up a code in the pack whose type matches CurLanguage. The pack list is
 * marked XmlIgnore, so it is left out of XML serialization and must be filled through SetLanguage
 * before lookups can return anything. Both methods log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

[Serializable]
public class SysConfig
{
    //声音
    public bool PlayMusic;
    //音效
    public bool PlaySound;
    //音量
    public float MusicVolume;
    //音效大小
    public float SoundVolume;
    //当前语言
    public enum_Language CurLanguage;
    //用户集合
    public List<UsrConfig> Users;
    //语言包集合列表
    [XmlIgnore]
    public List<LanguageInfo> LanguageInfoList;


    public SysConfig()
    {

    }

    // "\t" = 制表符， "\r\n" = 回车换行
    //设置语言包
    public void SetLanguage(enum_Language e, string text)
    {
        try
        {
            if (string.IsNullOrEmpty(text)) { return; }
            // Rows must be separated by "\r\n". For example "en\tEnglish\r\nK1\tHello" gives a
            // header "en", "English" and one item K1 → Hello.
            string[] lines = Regex.Split(text.Trim(), "\r\n");
            if (lines == null || lines.Length <= 0) { return; }
            //标题
            string[] titles = Regex.Split(lines[0], "\t");
            if (titles == null || titles.Length <= 0) { return; }
            //初始化语言包
            if (LanguageInfoList == null) { LanguageInfoList = new List<LanguageInfo>(); }
            //检查是否包含语言包
            for (int i = 0, count = LanguageInfoList.Count; i < count; i++)
            {
                // Only one pack per language is kept. A later call for the same language is
                // ignored, so the first text loaded wins.
                if (LanguageInfoList[i] != null && LanguageInfoList[i].LType == e)
                {
                    return;
                }
            }
            //创建语言包
            LanguageInfo li = new LanguageInfo();
            //语言类型
            li.LType = e;
            //语言编号
            li.LId = titles[0];
            //语言名称
            li.LName = titles[1];
            //初始化语言包列表
            li.ItemList = new List<LanguageItem>();
            //初始化数据项
            for (int i = 1, count = lines.Length; i < count; i++)
            {
                // Row 0 is the header, so items start at row 1.
                titles = Regex.Split(lines[i], "\t");
                // Rows with fewer than two fields are skipped. Fields after the second are
                // ignored.
                if (titles == null || titles.Length < 2) { continue; }
                LanguageItem item = new LanguageItem();
                //代码
                item.LCode = titles[0];
                //语言文本
                item.LText = titles[1];
                li.ItemList.Add(item);
            }
            // The pack is added only after every row has been parsed.
            LanguageInfoList.Add(li);
        }
        catch (Exception ex)
        {
            // Errors are only logged. Any pack not yet added is dropped.
            Debug.LogError(ex.Message);
        }
    }

    //获取对应语言包的对应值
    public string GetLanguageValue(string code)
    {
        try
        {
            if (LanguageInfoList == null || LanguageInfoList.Count <= 0) { return null; }
            for (int i = 0, count = LanguageInfoList.Count; i < count; i++)
            {
                // The first pack whose type matches CurLanguage decides the result, including a
                // null from GetItem.
                if (LanguageInfoList[i].LType == CurLanguage)
                {
                    return LanguageInfoList[i].GetItem(code);
                }
            }
            // Returns null when no pack matches the current language.
            return null;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }

}
