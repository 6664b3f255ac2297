/*
 * Holds one player's profile: name, id, and arrays of grades, achievement progress and goods, each
 * looked up by linear scan and grown one slot at a time with Array.Resize. SetGrade,
 * SetAchievementItem and SetGoods each change the matching entry or append a new one, then call
 * SaveUser, which writes the whole object to UserInfo.xml in a folder named after the player.
 * Global.instance supplies the grade cap and achievement configuration. Any array may be null, and
 * the lookups return null in that case.
 */
using System;
using System.IO;

public class UserInfo {

    public string UserName;

    public string UserId;

    /// <summary>
    /// SetGrade appends only when GetGrade finds no entry, so it adds at most one grade per game
    /// type.
    /// </summary>
    public Grade[] UserGrades;

    /// <summary>
    /// Entries are keyed by game type plus trimmed AcJS and AcSF; AcSuccess counts consecutive
    /// successes, with -1 marking a finished item.
    /// </summary>
    public AchievementItem[] UserAchs;

    /// <summary>
    /// Keyed by Name together with GoodType.
    /// </summary>
    public Goods[] UserGoods;

    /// <summary>
    /// Leaves every field null; the lookup methods treat null arrays as empty.
    /// </summary>
    public UserInfo()
    {
    }

    /// <param name="username">昵称</param>
    /// <param name="userid">唯一编码</param>
    public UserInfo(string username, string userid)
    {
        this.UserName = username;
        this.UserId = userid;
    }

    /// <summary>
    /// 获取指定游戏的等级信息
    /// </summary>
    public Grade GetGrade(enum_GameItem e)
    {
        if (this.UserGrades == null || this.UserGrades.Length <= 0)
            return null;
        for (int i = 0, count = this.UserGrades.Length; i < count; i++)
        {
            // Null slots are skipped and the first match wins.
            if (this.UserGrades[i] != null && this.UserGrades[i].GradeType == e)
                return this.UserGrades[i];
        }
        return null;
    }

    /// <summary>
    /// 重置或新增指定游戏的等级
    /// </summary>
    public void SetGrade(enum_GameItem e,int sucesscount)
    {
        Grade grade = GetGrade(e);
        if (grade == null)
        {
            if (this.UserGrades == null || this.UserGrades.Length <= 0)
            {
                this.UserGrades = new Grade[1];
            }
            else
            {
                Array.Resize<Grade>(ref this.UserGrades, this.UserGrades.Length + 1);
            }
            // A new grade starts at level 1 with no level-up or clamping, whatever sucesscount is.
            this.UserGrades[this.UserGrades.Length - 1] = new Grade() { GradeType = e, CurGrade = 1,Score=0,Start=sucesscount };
        }
        else
        {
            // Three or more successes raise the level by one; Start is then overwritten with the
            // new count.
            if (sucesscount>=3)
            {
                grade.CurGrade++;
            }
            
            grade.Start = sucesscount;
            grade.CurGrade = grade.CurGrade < 1 ? 1 : grade.CurGrade;
            // Clamps to [1, GetMaxGrade(e)], e.g. level 5 with cap 5 and sucesscount 3 goes to 6,
            // then back to 5.
            grade.CurGrade = grade.CurGrade > Global.instance.GetMaxGrade(e) ? Global.instance.GetMaxGrade(e) : grade.CurGrade;
        }
        SaveUser();
    }

    /// <summary>
    /// 某游戏成就信息
    /// </summary>
    public AchievementItem GetAchievementItem(enum_GameItem e,string js,string sf)
    {
        if (this.UserAchs == null || this.UserAchs.Length <= 0)
            return null;
        for (int i = 0, count = this.UserAchs.Length; i < count; i++)
        {
            // js and sf are trimmed here, so they must not be null.
            if (this.UserAchs[i] != null && this.UserAchs[i].AcType == e &&
                this.UserAchs[i].AcJS.Trim() == js.Trim() &&
                this.UserAchs[i].AcSF.Trim() == sf.Trim())
                return this.UserAchs[i];
        }
        return null;
    }

    /// <summary>
    /// 某游戏成就信息
    /// </summary>
    public AchievementItem[] GetAchievementItems(enum_GameItem e)
    {
        if (this.UserAchs == null || this.UserAchs.Length <= 0)
            return null;
        int count = 0;
        int i2 = 0;
        // The first pass counts matches so the result array is sized exactly; a type with no items
        // yields an empty array, not null.
        for (int i = 0, len = this.UserAchs.Length; i < len; i++)
        {
            if (this.UserAchs[i].AcType == e)
                count++;
        }
        AchievementItem[] result = new AchievementItem[count];
        for (int i = 0, len = this.UserAchs.Length; i < len; i++)
        {
            if (this.UserAchs[i].AcType == e)
            {
                result[i2] = this.UserAchs[i];
                i2++;
            }
        }
        return result;
    }

    /// <summary>
    /// 重置指定游戏的某一项成就
    /// </summary>
    public AchievementItem SetAchievementItem(enum_GameItem e, AchievementItem achitem, bool sucess)
    {
        AchievementItem aitem = GetAchievementItem(e, achitem.AcJS, achitem.AcSF);
        if (aitem == null)
        {
            // A new item copies its fields from the configuration into a fresh object, so progress
            // is never written into the configuration entry.
            aitem = Global.instance.GetAchievementItemCfg(e, achitem.AcJS, achitem.AcSF);
            if (aitem == null)
            {
                UnityEngine.Debug.LogError(string.Format("未能找到相关成就的配置信息,基数{0}，算法{1}", achitem.AcJS, achitem.AcSF));
                // Returns without saving when no configuration exists.
                return null;
            }
            if (this.UserAchs == null)
            {
                this.UserAchs = new AchievementItem[1];
            }
            else
            {
                Array.Resize<AchievementItem>(ref this.UserAchs, this.UserAchs.Length + 1);
            }
            this.UserAchs[this.UserAchs.Length - 1] = aitem = new AchievementItem()
            {
                AcType = e,
                AcName = aitem.AcName,
                AcJS = aitem.AcJS,
                AcSF = aitem.AcSF,
                AcSuccess = sucess ? 1 : 0,
            };
        }
        else
        {
            // -1 is terminal: the item is returned unchanged and SaveUser is skipped.
            if (aitem.AcSuccess == -1)
                return aitem;
            if (sucess)
            {
                // A third success in a row becomes -1, e.g. 2 plus a success gives 3 ≥ 3, so
                // AcSuccess becomes -1; any failure resets it to 0.
                aitem.AcSuccess = aitem.AcSuccess + 1 >= 3 ? (aitem.AcSuccess = -1) : (aitem.AcSuccess + 1);
            }
            else
            {
                aitem.AcSuccess = 0;
            }
        }
        SaveUser();
        return aitem;
    }

    /// <summary>
    /// 获取背包里某项物品
    /// </summary>
    /// <param name="name">物品名称</param>
    public Goods GetGoods(string name,string gtype)
    {
        if (this.UserGoods == null || this.UserGoods.Length <= 0)
            return null;
        for (int i = 0, count = this.UserGoods.Length; i < count; i++)
        {
            if (this.UserGoods[i] != null && this.UserGoods[i].Name == name && this.UserGoods[i].GoodType==gtype)
                return this.UserGoods[i];
        }
        return null;
    }

    /// <summary>
    /// 获取背包里对应类型的物品
    /// </summary>
    public Goods[] GetGoods(string gtype)
    {
        if (this.UserGoods == null || this.UserGoods.Length <= 0)
            return null;
        // Returns an empty array when goods exist but none match gtype, and null when there are no
        // goods.
        return Array.FindAll(this.UserGoods, (Goods element) => { return element.GoodType == gtype; });
    }

    /// <summary>
    /// 获取制定类型数量
    /// 不足则添加至规定长度并补齐默认值字符串
    /// </summary>
    public string[] GetGoods(int count, string gtype, string defaultname)
    {
        // Every slot starts as defaultname, so slots without a good keep it.
        string[] result = new string[count];
        for (int i = 0; i < count; i++)
        {
            result[i] = defaultname;
        }
        Goods[] goods = this.GetGoods(gtype);
        if (goods != null && goods.Length > 0)
        {
            if (goods.Length < count)
            {
                // With fewer goods than count, DataTool.RandomArrar supplies one slot index per
                // good, requested with bounds 0 and result.Length, e.g. count 4 with 2 goods puts
                // two names into slots and leaves two defaults.
                int[] indexs = DataTool.RandomArrar(goods.Length,  0, result.Length, false);
                for (int i = 0; i < goods.Length; i++)
                {
                    result[indexs[i]] = goods[i].Name;
                }
            }
            else
            {
                // Otherwise count indices into goods pick which names fill result in order.
                int[] indexs = DataTool.RandomArrar(count, 0, goods.Length, false);
                for (int i = 0; i < indexs.Length; i++)
                {
                    result[i] = goods[indexs[i]].Name;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 处理指定的物品
    /// </summary>
    public void SetGoods(string name, string gtype, int increase)
    {
        Goods goods = GetGoods(name, gtype);
        if (goods == null)
        {
            if (this.UserGoods == null || this.UserGoods.Length <= 0)
            {
                this.UserGoods = new Goods[1];
            }
            else
            {
                Array.Resize<Goods>(ref this.UserGoods, this.UserGoods.Length + 1);
            }
            // A new entry starts with Count equal to increase; neither branch bounds Count.
            this.UserGoods[this.UserGoods.Length - 1] = new Goods() { Name = name, GoodType = gtype, Count = increase };
        }
        else
        {
            goods.Count += increase;
        }
        SaveUser();
    }

    public GameItem GetGameInfo(enum_GameItem e)
    {
        // Either part may be null when the player has no data for e.
        return new GameItem() { GradeInfo = GetGrade(e), Achs = GetAchievementItems(e) };
    }

    /// <summary>
    /// 持久化 
    /// </summary>
    public string SaveUser()
    {
        try
        {
            // UserName is appended directly to PersistentDataPathUrl, and the same joined string
            // is used for both the folder and the file path.
            string local = Path.Combine(Global.instance.PersistentDataPathUrl + this.UserName, "UserInfo.xml");
            FileHelper.CreateFoler(Global.instance.PersistentDataPathUrl + this.UserName);
            XmlHelper.SaveXml<UserInfo>(local, this);
            return local;
        }
        catch (Exception ex)
        {
            // Any failure is logged and reported as an empty path, so callers that ignore the
            // return value lose the save silently.
            UnityEngine.Debug.LogError(ex.Message);
            return string.Empty;
        }
    }
}

/// <summary>
/// 配置
/// </summary>
[Serializable]
public class UsrConfig
{
    public string UserName;

    public string UserId;
}
