/*
 * Keeps a single persistent Global object that holds the active user, the shared configuration and
 * the sound and ad helpers, and gives the game scenes lookups through Global.instance. The static
 * constructor creates the object the first time the type is used. Start then attaches SysInfo,
 * GameInfo, GameSound and, on Andriod, GdtAd, so anything that reads Sysinfo must run after Start.
 * LoadUser reads the user's XML file from a per-user folder under the persistent data path and
 * switches to the main scene. AddUser and DelUser edit the user list in Sysinfo.SysCfg and save
 * it. The grade and achievement methods pass an enum_GameItem on to the per-item configuration in
 * Sysinfo or to CurUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局管理，加载和保存用户信息
/// </summary>
public class Global : MonoBehaviour
{
	// 游戏全局静态实例
	public static Global instance;

	/// 游戏配置文件
	public string CfgFile = string.Empty;

  public bool ShowGradeInfo = false;

	/// 背景音乐、音效、体感控制方式
	public bool Music = true;
	public bool Sound = true;
	public enum_InputType InputType = enum_InputType.Mouse;

  //是否在游戏中
  public bool IsPlaying = false;

  //当前用户
  public UserInfo CurUser;

  //声音管理类
  public GameSound SoundControl = null;

  //当前游戏项目
  public enum_Game CurGame;

  //当前子游戏
  public enum_GameItem CurGameItem;

  public Hashtable Achtable;

  //当前用户名与用户ID
  public string UserName;
  public string UserId;

  public GameInfo Gameinfo;

  public SysInfo Sysinfo;

  //广告管理
  public GdtAd AdManager;

  public GameObject Target;

  public string GameName;

  /// <summary>
  /// Full path of the current user's UserInfo.xml, built by LoadUser from UserDataPath.
  /// </summary>
  private string usrFilename;

  public enum_InputCommand InputCommand;

  /// <summary>
  /// Seconds added up by Update since the last forced garbage collection; set back to 0 after each
  /// collection.
  /// </summary>
  private float _CurTime;

  /// <summary>
  /// Chooses the result of deviceType: 1 gives AndriodTV, and any other value, including the
  /// default 0, gives Andriod.
  /// </summary>
  private int _SystemTag;

  //每次刷新加载游戏对象的数量（GameObject.Instianite）
  public int PerUpdateCount = 6;

  /// <summary>
  /// 设备是否是AndriodTV
  /// </summary>
  public DeviceType deviceType
  {
    get
    {
      if (_SystemTag == 1)
      {
        return DeviceType.AndriodTV;
      }
      else
      {
        return DeviceType.Andriod;
      }
    }
  }

  public string StreamingAssetsPathUrl
  {
    get
    {
      switch (deviceType)
      {
        case DeviceType.Win:
          return string.Format("file://{0}/", Application.streamingAssetsPath);
        case DeviceType.Andriod:
        case DeviceType.AndriodTV:
          return string.Format("{0}/", Application.streamingAssetsPath);
        case DeviceType.Iphone:
          return string.Format("file://{0}/", Application.streamingAssetsPath);
        case DeviceType.WP:
        case DeviceType.OSX:
          return string.Format("file://{0}/", Application.streamingAssetsPath);
        case DeviceType.BlackBerry:
        case DeviceType.Tizen:
        case DeviceType.Other:
        default:
          return string.Empty;
      }
    }
  }

  public string PersistentDataPathUrl
  {
    get
    {
      // Android kinds add a files/ subfolder, Iphone a Documents/ subfolder and Win a
      // persistentDataPath/ subfolder, each ending in a slash; every other kind ends with an empty
      // string.
      switch (deviceType)
      {
        case DeviceType.Win:
          return string.Format("{0}/persistentDataPath/", Application.persistentDataPath);
        case DeviceType.Andriod:
        case DeviceType.AndriodTV:
          return string.Format("{0}/files/", Application.persistentDataPath);
        case DeviceType.Iphone:
          return string.Format("{0}/Documents/", Application.persistentDataPath);
        case DeviceType.WP:
          break;
        case DeviceType.OSX:
          break;
        case DeviceType.BlackBerry:
          break;
        case DeviceType.Tizen:
          break;
        case DeviceType.Other:
        default:
          return string.Empty;
      }
      return string.Empty;
    }
  }

  public string UserDataPath
  {
    get
    {
      // PersistentDataPathUrl ends in a slash, so on Andriod this gives
      // <persistent>/files/<UserName>; UserName must be set first, as LoadUser does.
      return Path.Combine(this.PersistentDataPathUrl, UserName);
    }
  }

  /// <summary>
  /// 游戏开始
  /// </summary>
  static Global()
  {
    // Runs once, before the first instance of Global is made or any static member is read, so
    // reading Global.instance is enough to create the object; DontDestroyOnLoad keeps it and its
    // components across scene loads.
    GameObject o = new GameObject("Global");
    DontDestroyOnLoad(o);	// 不随场景跳转而销毁
    instance = o.AddComponent<Global>();
  }

  /// <summary>
  /// start
  /// </summary>
  void Start()
  {
    // Sysinfo, Gameinfo and SoundControl are created here and not in the static constructor, so
    // they stay null until this Start has run; GetUser, AddUser, GetGradeCfg and the other methods
    // that read Sysinfo depend on that.
    Sysinfo = this.gameObject.AddComponent<SysInfo>();
    Sysinfo.CfgFile = CfgFile;

    this.Gameinfo = this.transform.gameObject.AddComponent<GameInfo>();

    this.SoundControl = this.transform.gameObject.AddComponent<GameSound>();

    // The ad component is only created on Andriod; ShowAndroidAd returns early while it is null.
    if (deviceType == DeviceType.Andriod)
    {
      this.AdManager = this.gameObject.AddComponent<GdtAd>();
    }

    // The two child objects become GameSound's Music and Sound transforms; because they are
    // parented to Global, they survive scene changes with it.
    GameObject objBgm = new GameObject("Music");
    GameObject objSound = new GameObject("Sound");
    objBgm.transform.SetParent(this.transform);
    objSound.transform.SetParent(this.transform);
    SoundControl.Music = objBgm.transform;
    SoundControl.Sound = objSound.transform;
  }

  /// <summary>
  /// update
  /// </summary>
  void Update()
  {
    // Forces a full collection about once a second. With 0.4 s frames the total passes 1 on the
    // third frame (1.2 s); it then restarts from 0 and drops the 0.2 s overshoot.
    _CurTime += Time.deltaTime;
    if (_CurTime > 1)
    {
      GC.Collect();
      _CurTime = 0;
    }
  }

  /// <summary>
  /// 加载用户信息
  /// </summary>
  /// <param name="usrName"></param>
  /// <param name="usrId"></param>
  public void LoadUser(string usrName, string usrId)
  {
    try
    {
      // UserName is set before the path is built because UserDataPath reads it.
      UserName = usrName;
      UserId = usrId;
      this.usrFilename = Path.Combine(instance.UserDataPath, "UserInfo.xml");
      // The main scene is loaded only when the file exists. A missing file is only logged, and
      // CurUser keeps whatever value it had before.
      if (File.Exists(usrFilename))
      {
        // 用户信息
        CurUser = XmlHelper.LoadXml<UserInfo>(usrFilename);
        // 跳转
        //游戏环境设置完毕后方可跳转
        SceneManager.LoadScene("main");
      }
      else
      {
        Debug.LogError("指定用户信息不存在");
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
      return;
    }
  }

  /// <summary>
  /// 添加一个新的学生账号信息到SystemInfo.xml文件中去
  /// </summary>
  /// <param name="usrname">用户名</param>
  /// <param name="usrid">用户ID</param>
  public void AddUser(string usrname, string usrid)
  {
    try
    {
      // Names are not checked for duplicates here; a second entry with the same name is added and
      // saved, and GetUser returns only the first one.
      Sysinfo.SysCfg.Users.Add(new UsrConfig()
      {
        UserName = usrname,
        UserId = usrid
      });
      Sysinfo.SaveSysCfg();
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }


  /// <summary>
  /// 删除一个账号信息，在SystemInfo.xml文件中的相应位置删除这个账户信息；
  /// 并且删除它对应的文件夹中的游戏信息等数据
  /// </summary>
  /// <param name="usrname">用户名</param>
  /// <param name="usrid">用户ID</param>
  public void DelUser(string usrname, string usrid)
  {
    try
    {
      // The entry is matched by name only and usrid is not used; nothing happens when no entry
      // matches.
      UsrConfig usr = GetUser(usrname);
      if (usr != null)
      {
        Sysinfo.SysCfg.Users.Remove(usr);
        Sysinfo.SaveSysCfg();
        // PersistentDataPathUrl ends in a slash, so plain concatenation names the same folder that
        // UserDataPath would for this name; the file is deleted before its folder.
        string filename = Path.Combine(instance.PersistentDataPathUrl + usrname, "UserInfo.xml");
        FileHelper.DeleteFile(filename);
        FileHelper.DeleteFoler(instance.PersistentDataPathUrl + usrname);
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }

  }

  /// <summary>
  /// 得到用户
  /// </summary>
  /// <param name="username">用户名</param>
  /// <returns></returns>
  public UsrConfig GetUser(string username)
  {
    try
    {
      for (int i = 0, n = Sysinfo.SysCfg.Users.Count; i < n; i++)
      {
        // Returns the first non-null entry whose UserName equals the argument, or null when none
        // matches or the list cannot be read.
        if (Sysinfo.SysCfg.Users[i] != null && Sysinfo.SysCfg.Users[i].UserName == username)
        {
          return Sysinfo.SysCfg.Users[i];
        }
      }
      return null;
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
      return null;
    }
  }

  /// <summary>
  /// 得到游戏配置的难度等级
  /// </summary>
  /// <param name="e"></param>
  /// <returns></returns>
  public Grade GetGradeCfg(enum_GameItem e)
  {
    Grade g = GetUserGrade(e);
    // Grade 1 is used when there is no current user or no saved grade. For example, a new user on
    // MfdJM gets Sysinfo.Gamejm.GetGrade(1), while a user with CurGrade 3 gets GetGrade(3).
    int curGrade = 1;
    if (g != null)
    {
      curGrade = g.CurGrade;
    }

    switch (e)
    {
      case enum_GameItem.MfdJM:
        return Sysinfo.Gamejm.GetGrade(curGrade);
      case enum_GameItem.MfdDBC:
        return Sysinfo.Gamedbc.GetGrade(curGrade);
      case enum_GameItem.MfdXHC:
        return Sysinfo.Gamexhc.GetGrade(curGrade);

      case enum_GameItem.KldKLXW:
        return Sysinfo.Gameklxw.GetGrade(curGrade);
      case enum_GameItem.KldZMC:
        return Sysinfo.Gamezmc.GetGrade(curGrade);
      case enum_GameItem.KldFP:
        return Sysinfo.Gamefp.GetGrade(curGrade);

      case enum_GameItem.DfcQQB:
        return Sysinfo.Gameqqb.GetGrade(curGrade);
      case enum_GameItem.DfcMTT:
        return Sysinfo.Gamemtt.GetGrade(curGrade);
      case enum_GameItem.DfcTLQ:
        return Sysinfo.Gametlq.GetGrade(curGrade);

      case enum_GameItem.SzjlSZJJF:
        return Sysinfo.Gameszjjf.GetGrade(curGrade);
      case enum_GameItem.SzjlSZZH:
        return Sysinfo.Gameszzh.GetGrade(curGrade);
      case enum_GameItem.SzjlSZTK:
        return Sysinfo.Gamesztk.GetGrade(curGrade);
      default:
        return null;
    }
  }

  /// <summary>
  /// 得到游戏配置的成就项
  /// </summary>
  /// <param name="e"></param>
  /// <param name="js"></param>
  /// <param name="sf"></param>
  /// <returns></returns>
  public AchievementItem GetAchievementItemCfg(enum_GameItem e, string js, string sf)
  {
    // Uses the same mapping from item to per-item configuration as GetGradeCfg; js and sf are
    // passed through unchanged, and items not listed give null.
    switch (e)
    {
      case enum_GameItem.MfdJM:
        return Sysinfo.Gamejm.GetAch(js, sf);
      case enum_GameItem.MfdDBC:
        return Sysinfo.Gamedbc.GetAch(js, sf);
      case enum_GameItem.MfdXHC:
        return Sysinfo.Gamexhc.GetAch(js, sf);
      case enum_GameItem.KldKLXW:
        return Sysinfo.Gameklxw.GetAch(js, sf);
      case enum_GameItem.KldZMC:
        return Sysinfo.Gamezmc.GetAch(js, sf);
      case enum_GameItem.KldFP:
        return Sysinfo.Gamefp.GetAch(js, sf);

      case enum_GameItem.DfcQQB:
        return Sysinfo.Gameqqb.GetAch(js, sf);
      case enum_GameItem.DfcMTT:
        return Sysinfo.Gamemtt.GetAch(js, sf);
      case enum_GameItem.DfcTLQ:
        return Sysinfo.Gametlq.GetAch(js, sf);

      case enum_GameItem.SzjlSZJJF:
        return Sysinfo.Gameszjjf.GetAch(js, sf);
      case enum_GameItem.SzjlSZZH:
        return Sysinfo.Gameszzh.GetAch(js, sf);
      case enum_GameItem.SzjlSZTK:
        return Sysinfo.Gamesztk.GetAch(js, sf);
      default:
        return null;
    }
  }

  /// <summary>
  /// 得到游戏配置中的最大难度等级
  /// </summary>
  /// <param name="e"></param>
  /// <returns></returns>
  public int GetMaxGrade(enum_GameItem e)
  {
    switch (e)
    {
      case enum_GameItem.MfdJM:
        return Sysinfo.Gamejm.MaxGrade();
      case enum_GameItem.MfdDBC:
        return Sysinfo.Gamedbc.MaxGrade();
      case enum_GameItem.MfdXHC:
        return Sysinfo.Gamexhc.MaxGrade();

      case enum_GameItem.KldKLXW:
        return Sysinfo.Gameklxw.MaxGrade();
      case enum_GameItem.KldZMC:
        return Sysinfo.Gamezmc.MaxGrade();
      case enum_GameItem.KldFP:
        return Sysinfo.Gamefp.MaxGrade();

      case enum_GameItem.DfcQQB:
        return Sysinfo.Gameqqb.MaxGrade();
      case enum_GameItem.DfcMTT:
        return Sysinfo.Gamemtt.MaxGrade();
      case enum_GameItem.DfcTLQ:
        return Sysinfo.Gametlq.MaxGrade();

      case enum_GameItem.SzjlSZJJF:
        return Sysinfo.Gameszjjf.MaxGrade();
      case enum_GameItem.SzjlSZZH:
        return Sysinfo.Gameszzh.MaxGrade();
      case enum_GameItem.SzjlSZTK:
        return Sysinfo.Gamesztk.MaxGrade();
      default:
        // -1 is returned for any item not listed above.
        return -1;
    }
  }
  /// <summary>
  /// 得到用户的当前难度等级
  /// </summary>
  /// <param name="e"></param>
  /// <returns></returns>
  public Grade GetUserGrade(enum_GameItem e)
  {
    // Without a loaded user, this method and the user methods below return null or do nothing.
    if (CurUser != null)
    {
      return CurUser.GetGrade(e);
    }
    return null;
  }

  /// <summary>
  /// 设置用户升级
  /// </summary>
  /// <param name="e"></param>
  /// <param name="sucesscount"></param>
  public void SetGrade(enum_GameItem e, int sucesscount)
  {
    if (CurUser != null)
    {
      CurUser.SetGrade(e, sucesscount);
    }
  }

  /// <summary>
  /// 得到用户的成就项
  /// </summary>
  /// <param name="e"></param>
  /// <param name="js"></param>
  /// <param name="sf"></param>
  /// <returns></returns>
  public AchievementItem GetUserAchievementItem(enum_GameItem e, string js, string sf)
  {
    if (CurUser != null)
    {
      return CurUser.GetAchievementItem(e,js, sf);
    }
    return null;
  }

  /// <summary>
  /// 设置用户的成就项
  /// </summary>
  /// <param name="e"></param>
  /// <param name="ach"></param>
  /// <param name="sucess"></param>
  public AchievementItem SetUserAchievementItem(enum_GameItem e, AchievementItem ach, bool sucess)
  {
    // Both a user and an achievement are needed; otherwise nothing is recorded and null is
    // returned.
    if (CurUser != null && ach != null) {
      return CurUser.SetAchievementItem (e, ach, sucess);
    }
    return null;
  }

  public void SetGoods(string name, string gtype, int increase)
  {
    if (CurUser != null) {
      CurUser.SetGoods (name, gtype, increase);
    }
  }

  /// <summary>
  /// 得到指定对象的语言描述
  /// </summary>
  /// <param name="code"></param>
  /// <returns></returns>
  public string GetLanguageValue(string code)
  {
    try
    {
      // Any exception from the lookup is logged and turned into an empty string.
      return Sysinfo.SysCfg.GetLanguageValue(code);
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
      return string.Empty;
    }
  }

  /// <summary>
  /// 展示广告
  /// </summary>
  /// <param name="n"></param>
  /// <param name="pos"></param>
  public void ShowAd(int n, int pos)
  {
    try
    {
      // Only Andriod shows ads; AndriodTV and every other kind return without doing anything.
      if (this.deviceType == DeviceType.Andriod)
      {
        this.ShowAndroidAd(n, pos);
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  public void ShowAndroidAd(int n, int pos)
  {
    try
    {
      if (this.AdManager == null)
      {
        return;
      }
      // 0 shows a banner at pos, 1 an interstitial and 2 the ad wall; any other value falls back
      // to a banner at pos, and only banners use pos.
      switch (n)
      {
        case 0:
          this.AdManager.ShowBannerAd(pos);
          break;
        case 1:
          this.AdManager.ShowInterstitialAd();
          break;
        case 2:
          this.AdManager.ShowWallAd();
          break;
        default:
          this.AdManager.ShowBannerAd(pos);
          break;
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }
}
