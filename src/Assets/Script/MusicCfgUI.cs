/*
 * Settings panel for the music and sound-effect switches. On enable it fills the localized labels
 * and shows each indicator image only when its option is off. SetPlayMode flips an option, saves
 * the settings and refreshes the images. Only the music switch takes effect at once, through
 * MuteMusic; the effect switch is read by GameSound when the next effect plays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class MusicCfgUI : MonoBehaviour
{
    public RectTransform btnReturn;
    public RectTransform MusicGroup;
    public GameObject MusicUI;//声音控制ui 
    public Image MusicImg;//播放音乐的图片
    public Image SoundImg;//播放声音效果图片 
    public Text TipText;
    public Text MusicText;
    public Text SoundText;
    // Use this for initialization
    void Start()
    {
        try
        {
            setPos();
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
    void OnEnable()
    {
        try
        {
            TipText.text = Global.instance.GetLanguageValue("101006");
            MusicText.text = Global.instance.GetLanguageValue("101007");
            SoundText.text = Global.instance.GetLanguageValue("101008");
            setValue();
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    private void setValue()
    {
        // Each image is visible exactly when the matching option is switched off.
        MusicImg.enabled = !Global.instance.Sysinfo.SysCfg.PlayMusic;
        SoundImg.enabled = !Global.instance.Sysinfo.SysCfg.PlaySound;
    }
    private void setPos()
    {
        // Scales uniformly by the UI's x scale so the group keeps its proportions.
        MusicGroup.localScale = new Vector3(ImageTool.UIScale.x, ImageTool.UIScale.x, 1);
    }
    /// <summary>
    /// 显示语音功能 
    /// </summary>
    /// <param name="show"></param>
    public void ShowSoundUI(bool show)
    {
        try
        {
            MusicUI.SetActive(show);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 设置播放模式  ，关闭开启声音
    /// </summary>
    /// <param name="e"></param>
    public void SetPlayMode(int e)
    {
        try
        {
            switch (e)
            {
                case 1://背景音乐
                    // Flips music and immediately mutes or unmutes music that is already playing.
                    Global.instance.Sysinfo.SysCfg.PlayMusic = !Global.instance.Sysinfo.SysCfg.PlayMusic;
                    Global.instance.SoundControl.MuteMusic(!Global.instance.Sysinfo.SysCfg.PlayMusic);
                    break;
                case 2://音效处理   
                    Global.instance.Sysinfo.SysCfg.PlaySound = !Global.instance.Sysinfo.SysCfg.PlaySound;
                    break;
            }
            // Runs for every mode value, so an unknown value changes nothing but still saves and
            // refreshes.
            Global.instance.Sysinfo.SaveSysCfg();
            setValue();
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
}
