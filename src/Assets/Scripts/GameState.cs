/*
 * Gates the game menu behind a purchase check and loads the chosen game scene. Non-iPhone devices
 * are treated as free in Start. On iPhone, Update rereads a PlayerPrefs flag every frame, and a
 * stored "PAYOK" unlocks play and hides StateImage. LoadGame uses the unlock state that Update
 * last computed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameState : MonoBehaviour
{
    public Image StateImage;

    public bool IsFree;

    /// <summary>
    /// 游戏主界面
    /// </summary>
    public mainScreen mainui;

    /// <summary>
    /// Set only in Update, so it stays false until the first frame has run.
    /// </summary>
    private bool _IsPurchase;

    string keyvalue = string.Empty;

    void Start()
    {
        try
        {
            if (Global.instance.deviceType != DeviceType.Iphone)
            {
                IsFree = true;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    void Update()
    {
        try
        {
            if (IsFree)
            {
                StateImage.enabled = false;
                _IsPurchase = true;
            }
            else
            {
                keyvalue = PlayerPrefs.GetString("LoveMath.Allcontent", string.Empty);
                // Any stored value other than "PAYOK" counts as unpaid and keeps the lock image
                // visible.
                if (!string.IsNullOrEmpty(keyvalue) && keyvalue == "PAYOK")
                {
                    StateImage.enabled = false;
                    _IsPurchase = true;
                }
                else
                {
                    StateImage.enabled = true;
                    _IsPurchase = false;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public  void LoadGame(string game)
    {
        try
        {
            if (_IsPurchase)
            {
                // The string must be an enum_Game member name. An unknown name makes Enum.Parse
                // throw, which the catch logs, and no scene loads.
                Global.instance.CurGame = (enum_Game)Enum.Parse(typeof(enum_Game), game);
                Global.instance.CurGameItem = enum_GameItem.None;
                Global.instance.Gameinfo.RefreshGame();

                Global.instance.IsPlaying = true;
                SceneManager.LoadScene("GameScore");
            }
            else if (Global.instance.deviceType == DeviceType.Iphone)
            {
                // Locked iPhone users get prompt 1 instead of the game; locked players on other
                // devices get nothing.
                mainui.ShowQuestion(1);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

}
