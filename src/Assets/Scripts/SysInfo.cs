/*
 * Loads the app's settings and per-game text data at start-up. Start creates twelve game info
 * objects and loads SysConfig.xml from the persistent data folder, or writes a default one. It
 * then launches three coroutines that read text files from streaming assets: grade tables,
 * achievement tables and two language files. The coroutines run side by side, but each fetches its
 * own files one at a time and hands each file's text to the matching info object or to SysCfg. A
 * failed read is logged, the text is still passed on, and the later files keep loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.Networking;

public class SysInfo : MonoBehaviour {
    /// <summary>
    /// Holds the loaded or default settings; SaveSysCfg writes this object back to SysConfig.xml.
    /// </summary>
    public SysConfig SysCfg;
    public PicSource[] PList;
    public string CfgFile;
    /// <summary>
    /// Set by getSysCfg and SaveSysCfg to the full path of SysConfig.xml.
    /// </summary>
    public string Filename;
    public string CfgText;

    public GameJMInfo Gamejm;
    public GameDBCInfo Gamedbc;
    public GameXHCInfo Gamexhc;

    public GameKLXWInfo Gameklxw;
    public GameZMCInfo Gamezmc;
    public GameFPInfo Gamefp;

    public GameQQBInfo Gameqqb;
    public GameMTTInfo Gamemtt;
    public GameTLQInfo Gametlq;

    public GameSZZHInfo Gameszzh;
    public GameSZJJFInfo Gameszjjf;
    public GameSZTKInfo Gamesztk;
    /// <summary>
    /// Set at the end of Start; once true, Start returns early so the info objects and SysCfg are
    /// not replaced.
    /// </summary>
    bool isInit;
    // Use this for initialization
    void Start () {
        if(isInit)return;
        // The info objects are created before the coroutines start, because the coroutines write
        // grade and achievement text straight into them.
        Gamejm = new GameJMInfo();
        Gamedbc = new GameDBCInfo();
        Gamexhc = new GameXHCInfo();

        Gameklxw = new GameKLXWInfo();
        Gamezmc = new GameZMCInfo();
        Gamefp = new GameFPInfo();

        Gameqqb = new GameQQBInfo();
        Gamemtt = new GameMTTInfo();
        Gametlq = new GameTLQInfo();

        Gameszzh = new GameSZZHInfo();
        Gameszjjf = new GameSZJJFInfo();
        Gamesztk = new GameSZTKInfo();
        // getSysCfg runs synchronously, so SysCfg is in place before the language coroutine calls
        // SetLanguage on it.
        getSysCfg();
        StartCoroutine(GetGradeConfig());
        StartCoroutine(GetAchievement());
        LoadLanguage();
        isInit = true;
    }
    /// <summary>
    /// Reads the settings file when it exists. Otherwise SaveSysCfg builds defaults and writes
    /// them, so the next start finds a file. Any error is logged and SysCfg is left as it was.
    /// </summary>
    void getSysCfg(){
        try{
            Filename = System.IO.Path.Combine(Global.instance.PersistentDataPathUrl,"SysConfig.xml");
            if(System.IO.File.Exists(Filename)){
                SysCfg = XmlHelper.LoadXml<SysConfig>(Filename);
            }else{
                SaveSysCfg();
            }
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
    /// <summary>
    /// Public so callers can persist changed settings. Defaults are filled in only when SysCfg is
    /// null; otherwise the current object is written as it is.
    /// </summary>
    public  void SaveSysCfg(){
        try{
            Filename = System.IO.Path.Combine(Global.instance.PersistentDataPathUrl,"SysConfig.xml");
            if(SysCfg == null){
                // Defaults are music and sound on at volume 1, zh_CN as the current language, and
                // empty user and language lists.
                SysCfg = new SysConfig();
                SysCfg.PlayMusic = true;
                SysCfg.MusicVolume = 1;
                SysCfg.PlaySound = true;
                SysCfg.SoundVolume = 1;
                SysCfg.CurLanguage = enum_Language.zh_CN;
                SysCfg.Users = new List<UsrConfig>();
                SysCfg.LanguageInfoList = new List<LanguageInfo>();
            }
            // Creates the persistent data folder first so the file has a directory to be written
            // into.
            FileHelper.CreateFoler(Global.instance.PersistentDataPathUrl);
            XmlHelper.SaveXml<SysConfig>(Filename,SysCfg); 
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Returns at once. The language texts reach SysCfg only after the coroutine's downloads
    /// finish, so callers cannot read them right after this call.
    /// </summary>
    public void LoadLanguage(){
        try{
            StartCoroutine(GetLanguageConfig());
        }catch(System.Exception ex){
            Debug.LogError(ex.Message);
        }
    }
    IEnumerator GetLanguageConfig(){
        string confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"language/zh_CN.txt");
        // Each yield suspends until its request completes, so zh_CN is always applied before en_US
        // is requested.
        WWW www = new WWW(confile);
        yield return www;
        // The success branch is empty: only failure has an effect, a log entry, and the text is
        // applied either way.
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("语言文件读取错误");
        }
        SysCfg.SetLanguage(enum_Language.zh_CN,www.text);
        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"language/en_US.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("语言文件读取错误");
        }
        SysCfg.SetLanguage(enum_Language.en_US,www.text);
    }

    /// <summary>
    /// Pairs each grade file with its info object in a fixed order; the KLD-HLW file feeds
    /// Gameklxw. Adding a game means adding a field, creating it in Start, and adding one block
    /// here and one in GetAchievement.
    /// </summary>
    IEnumerator GetGradeConfig(){
        string confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-JMgrade.txt");
        WWW www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("JMgrade读取错误");
        }
        // Applied even after a failed read, so SetGradeInfo receives whatever text the failed
        // request returned.
        Gamejm.SetGradeInfo(www.text);
        
        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-DBCgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("DBCgrade读取错误");
        }
        Gamedbc.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-XHCgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("XHCgrade读取错误");
        }
        Gamexhc.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-HLWgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("HLWgrade读取错误");
        }
        Gameklxw.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-ZMCgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("ZMCgrade读取错误");
        }
        Gamezmc.SetGradeInfo(www.text);
        

        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-FPgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("FPgrade读取错误");
        }
        Gamefp.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-QQBgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("QQBgrade读取错误");
        }
        Gameqqb.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-MTTgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("MTTgrade读取错误");
        }
        Gamemtt.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-TLQgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("TLQgrade读取错误");
        }
        Gametlq.SetGradeInfo(www.text);

        // The SZJL files are read in ZH, JJF, TK order, which differs from the order the fields
        // are declared in. Each block is independent, so the order only affects timing.
        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-ZHgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("ZHgrade读取错误");
        }
        Gameszzh.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-JJFgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("JJFgrade读取错误");
        }
        Gameszjjf.SetGradeInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-TKgrade.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("TKgrade读取错误");
        }
        Gamesztk.SetGradeInfo(www.text);
    }

    /// <summary>
    /// Mirrors GetGradeConfig for the achievement files, whose names end in cj, and calls
    /// SetAchievementInfo on the same twelve objects in the same order. It runs alongside
    /// GetGradeConfig, so for a given game either the grade data or the achievement data may arrive
    /// first.
    /// </summary>
    IEnumerator GetAchievement(){
        string confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-JMcj.txt");
        WWW www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("JMcj读取错误");
        }
        Gamejm.SetAchievementInfo(www.text);
        
        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-DBCcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("DBCcj读取错误");
        }
        Gamedbc.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"MFD-XHCcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("XHCcj读取错误");
        }
        Gamexhc.SetAchievementInfo(www.text);


        // As with the grades, the KLD-HLW achievement file is applied to Gameklxw.
        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-HLWcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("HLWcj读取错误");
        }
        Gameklxw.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-ZMCcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("ZMCcj读取错误");
        }
        Gamezmc.SetAchievementInfo(www.text);
        

        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"KLD-FPcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("FPcj读取错误");
        }
        Gamefp.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-QQBcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("QQBcj读取错误");
        }
        Gameqqb.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-MTTcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("MTTcj读取错误");
        }
        Gamemtt.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"DFC-TLQcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("TLQcj读取错误");
        }
        Gametlq.SetAchievementInfo(www.text);

        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-ZHcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("ZHcj读取错误");
        }
        Gameszzh.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-JJFcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("JJFcj读取错误");
        }
        Gameszjjf.SetAchievementInfo(www.text);


        confile = Path.Combine(Global.instance.StreamingAssetsPathUrl,"SZJL-TKcj.txt");
        www = new WWW(confile);
        yield return www;
        if(www != null && www.bytes != null && www.bytes.Length > 0){
        }else{
            Debug.LogError("TKcj读取错误");
        }
        // This is the last file in the sequence. Once it is applied, every info object has
        // received both grade and achievement text, provided GetGradeConfig has also finished.
        Gamesztk.SetAchievementInfo(www.text);
    }
}
