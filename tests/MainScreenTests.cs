/*
 * Tests of the main screen with the profile "Eva" chosen. They cover the music and sound switches,
 * which are saved in SysConfig.xml; the games' music tracks; choosing a world; the purchase gate;
 * ads; and the language pack. Saved reloads SysConfig.xml from disk on each call, so the
 * assertions check what was written rather than the config in memory. Tests that change shared
 * settings put them back, or set them to the state they need first, because the booted game is
 * shared by every test.
 */
using System.IO;
using LoveMath.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("game")]
public class MainScreenTests
{
    public MainScreenTests()
    {
        Game.Boot();
        if (Global.instance.GetUser("Eva") == null) Game.NewProfile("Eva");
        Game.Open("User");
        Game.Run("press Eva");
        Host.Frames(2);
    }

    static SysConfig Saved()
    {
        return XmlHelper.LoadXml<SysConfig>(Path.Combine(Game.Data, "files", "SysConfig.xml"));
    }

    [Fact]
    public void MusicAndSoundFlipAreSavedAndShown()
    {
        Assert.Equal("main", Engine.CurrentScene);
        // The starting flags are recorded because earlier tests in the same process may have left
        // them either way.
        bool music = Global.instance.Sysinfo.SysCfg.PlayMusic, sound = Global.instance.Sysinfo.SysCfg.PlaySound;
        Game.Run("press BtnSound");
        Assert.Equal(Global.instance.GetLanguageValue("101007"), Game.Find<Text>("MusicText").text);
        // A Bgm track is started so that there is a music source whose mute can be checked.
        Global.instance.SoundControl.PlayMusic("Bgm", true, 0);
        Game.Run("press BtnMusic");
        Assert.Equal(!music, Saved().PlayMusic);
        // After the flip, PlayMusic is !music, while the image is enabled and Bgm is muted exactly
        // when music is now off.
        Assert.Equal(music, Game.Find<Image>("MusicImg").enabled);
        Assert.Equal(music, Global.instance.SoundControl.Music.Find("Bgm").GetComponent<AudioSource>().mute);
        Game.Run("press BtnSoundFx");
        Assert.Equal(!sound, Saved().PlaySound);
        Assert.Equal(sound, Game.Find<Image>("SoundImg").enabled);
        // The sound is played after the flip so that its new source must take the current setting.
        Global.instance.SoundControl.PlaySound("Ok1");
        Assert.Equal(sound, Global.instance.SoundControl.Sound.Find("Ok1").GetComponent<AudioSource>().mute);
        // Pressing both switches again restores the starting flags on disk for later tests.
        Game.Run("press BtnMusic");
        Game.Run("press BtnSoundFx");
        Assert.Equal(music, Saved().PlayMusic);
        Assert.Equal(sound, Saved().PlaySound);
    }

    [Fact]
    public void AGamesTrackReplacesTheLastAndPlaysMutedWhileMusicIsOff()
    {
        Game.Run("press BtnSound");
        // Music is forced off whatever earlier tests left.
        if (Global.instance.Sysinfo.SysCfg.PlayMusic) Game.Run("press BtnMusic");
        Game.Open("MfdJM");
        Game.Open("KldFP");
        Transform music = Global.instance.SoundControl.Music;
        AudioSource track = music.Find("MusicFP").GetComponent<AudioSource>();
        // The newer game's track plays looped but muted, and the last game's track has stopped.
        Assert.True(track.isPlaying && track.loop && track.mute);
        Assert.False(music.Find("MusicJM").GetComponent<AudioSource>().isPlaying);
        Game.Open("main");
        Game.Run("press BtnSound");
        Game.Run("press BtnMusic");
        // Turning music back on unmutes the track already playing.
        Assert.False(track.mute);
    }

    [Fact]
    public void AWorldIsChosenWithAFreshOrderOfItsGames()
    {
        Game.Run("press KLD");
        Assert.Equal(enum_Game.KLD, Global.instance.CurGame);
        Assert.Equal(enum_GameItem.None, Global.instance.CurGameItem);
        Assert.True(Global.instance.IsPlaying);
        // The sorted order must be 0, 1, 2, so GameSort is a permutation of the world's three
        // games; index 0 means none has been played yet.
        Assert.Equal(new[] { 0, 1, 2 }, System.Linq.Enumerable.OrderBy(Global.instance.Gameinfo.GameSort, n => n));
        Assert.Equal(0, Global.instance.Gameinfo.CurGameIndex);
        Assert.Equal("GameScore", Engine.CurrentScene);
    }

    [Fact]
    public void TheGateStaysShutWhenNotFreeUntilTheContentIsBought()
    {
        GameState state = Game.Find<GameState>("GameState");
        state.IsFree = false;
        // With IsFree false and no purchase key, the gate is shut; the frame lets GameState update
        // its image.
        PlayerPrefs.DeleteKey("LoveMath.Allcontent");
        Host.Frames(1);
        Assert.True(state.StateImage.enabled);
        Game.Run("press SZJL");
        Assert.Equal("main", Engine.CurrentScene);
        PlayerPrefs.SetString("LoveMath.Allcontent", "PAYOK");
        Host.Frames(1);
        Assert.False(state.StateImage.enabled);
        Game.Run("press SZJL");
        // The key is deleted before the assertions, so a failing assertion still leaves later
        // tests unbought.
        PlayerPrefs.DeleteKey("LoveMath.Allcontent");
        Assert.Equal(enum_Game.SZJL, Global.instance.CurGame);
        Assert.Equal("GameScore", Engine.CurrentScene);
    }

    [Fact]
    public void AdsReachTheAdComponentOnAndroid()
    {
        // The first argument picks the kind (1 interstitial, 0 banner at the position given
        // second, 2 wall), and LastAd records the latest request.
        Global.instance.ShowAd(1, 0);
        Assert.Equal("interstitial", Global.instance.AdManager.LastAd);
        Global.instance.ShowAd(0, 2);
        Assert.Equal("banner at position 2", Global.instance.AdManager.LastAd);
        Global.instance.ShowAd(2, 0);
        Assert.Equal("wall", Global.instance.AdManager.LastAd);
    }

    [Fact]
    public void TextsComeFromTheCurrentLanguagePack()
    {
        SysConfig cfg = Global.instance.Sysinfo.SysCfg;
        cfg.CurLanguage = enum_Language.en_US;
        Game.Open("main");
        Game.Run("press BtnSound");
        Assert.Equal("Music", Game.Find<Text>("MusicText").text);
        // Changing the language takes effect in GetLanguageValue at once, with no scene reopened.
        cfg.CurLanguage = enum_Language.zh_CN;
        Assert.Equal("音乐", Global.instance.GetLanguageValue("101007"));
    }
}
