/*
 * Plays, stops, mutes and sets the volume of audio on two separate channels through SoundTools:
 * background music under the Music transform and effects under the Sound transform. Clips are
 * looked up under the SoundSource prefix. The user's music and sound switches in Sysinfo.SysCfg
 * are read at play time, so a switch changed later applies to the next sound that starts.
 */
using System;
using UnityEngine;

public class GameSound : MonoBehaviour
{
    public static string SoundSource = "Sound/Prefabs/";
    public Transform Music;
    public Transform Sound;
    public void PlayMusic(string name, bool loop, float delaytime)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        // The mute argument is the negation of the PlayMusic setting, so music still starts when
        // disabled but silent; music plays at volume 0.5.
        SoundTools.Play(Music, SoundSource, name, loop, 0, !Global.instance.Sysinfo.SysCfg.PlayMusic, 0.5f, 0, delaytime);
    }
    public void StopMusic()
    {
        try
        {
            SoundTools.StopALL(Music, false);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 静音 背景音乐 
    /// </summary>
    /// <param name="mute"></param>
    public void MuteMusic(bool mute)
    {
        try
        {
            // Affects only the music channel; sound effects are not muted here.
            SoundTools.MuteALL(Music, mute);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 音量控制
    /// </summary>
    public void SetMusicVolume()
    {
        try
        {
            SoundTools.SetVolume(Music, Global.instance.Sysinfo.SysCfg.MusicVolume);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 音效处理 
    /// </summary>
    /// <param name="name"></param>
    /// <param name="loop"></param>
    public void PlaySound(string name, bool loop = false, float delaytime = 0)
    {
        try
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // Effects play at full volume and start muted when the PlaySound setting is off.
            SoundTools.Play(Sound, SoundSource, name, loop, 0, !Global.instance.Sysinfo.SysCfg.PlaySound, 1f, 0, delaytime);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }


    public void StopSound()
    {
        try
        {
            SoundTools.StopALL(Sound, false);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }

    /// <summary>
    /// 停止指定名称的声音
    /// </summary>
    /// <param name="sound">声音名称</param>
    public void StopSound(string sound)
    {
        try
        {
            SoundTools.Stop(Sound, sound, false);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message);
        }
    }
}
