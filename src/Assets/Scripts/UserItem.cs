/*
 * Each row stores a user's name and id from SetUserInfo. SelectUser passes that pair to
 * Global.instance.LoadUser, and DeleteUser hands it to the nearest UserUI up the hierarchy, so
 * SetUserInfo must run before either click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用户列表中的一项（"User" 预制体）：点击进入游戏，删除按钮删除该用户
/// </summary>
public class UserItem : MonoBehaviour
{
    public RectTransform Trans;
    public Text NameText;
    public GameObject DelBtn;

    /// <summary>
    /// NonSerialized, so a freshly instantiated row has no name or id until SetUserInfo sets them.
    /// </summary>
    [NonSerialized]
    public string UserName;
    [NonSerialized]
    public string UserId;

    public void SetUserInfo(string username, string userid)
    {
        UserName = username;
        UserId = userid;
        NameText.text = username;
    }

    public void ShowDelBtn(bool show)
    {
        DelBtn.SetActive(show);
    }

    /// <summary>
    /// 点击用户：加载该用户
    /// </summary>
    public void SelectUser()
    {
        try
        {
            Global.instance.LoadUser(UserName, UserId);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 点击删除按钮
    /// </summary>
    public void DeleteUser()
    {
        try
        {
            GetComponentInParent<UserUI>().DeleteUser(UserName, UserId);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}
