/*
 * Tests of the GameScore screen that sits between the main screen and the games of a world. Each
 * test starts from the profile screen with "Finn" chosen. It then either presses a world or score
 * button, or sets Global's state by hand and opens GameScore directly. The Lottery helper fakes
 * the end of a world's third game and reports the scene the draw leads to. All tests share one
 * booted game in the non-parallel "game" collection, so Finn's profile and saved goods carry over
 * from one test to the next.
 */
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using LoveMath.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("game")]
public class GameScoreTests
{
    public GameScoreTests()
    {
        Game.Boot();
        // The profile is made only on the first test, because the game and its data folder last
        // for the whole process.
        if (Global.instance.GetUser("Finn") == null) Game.NewProfile("Finn");
        Game.Open("User");
        // Choosing a profile opens the main screen, and the two frames let it load before the test
        // presses anything.
        Game.Run("press Finn");
        Host.Frames(2);
    }

    /// <summary>
    /// The icon sprite names double as enum_GameItem names, which later tests parse to reach a
    /// game's grade or achievements.
    /// </summary>
    static string[] Icons()
    {
        GameItemBox box = Game.Find<GameItemBox>("GameItemBox");
        return System.Array.ConvertAll(box.Icons, i => i.sprite.name);
    }

    [Fact]
    public void AChosenWorldShowsItsThreeGamesInTheRandomOrderAndEntersTheFirst()
    {
        Game.Run("press DFC");
        Assert.Equal("GameScore", Engine.CurrentScene);
        string[] games = { "DfcQQB", "DfcMTT", "DfcTLQ" };
        // GameSort is a permutation of 0..2; for example {2, 0, 1} expects the icons DfcTLQ,
        // DfcQQB, DfcMTT.
        int[] order = Global.instance.Gameinfo.GameSort;
        Assert.Equal(new[] { games[order[0]], games[order[1]], games[order[2]] }, Icons());
        Assert.Equal("1", Game.Find<GameItemBox>("GameItemBox").Grades[0].text);
        Game.Run("wait 4");
        // After the wait the screen enters the first game of the order, games[order[0]].
        Assert.Equal(games[order[0]], Engine.CurrentScene);
    }

    [Fact]
    public void TheScoreButtonShowsTheWorldsAndAGamesAchievementsWithoutPlaying()
    {
        Game.Run("press BtnScore");
        Assert.Equal("GameScore", Engine.CurrentScene);
        Assert.Equal("Finn " + Global.instance.GetLanguageValue("101005"), Game.Find<Text>("UserText").text);
        Assert.False(Game.Shown("Marker"));
        Game.Run("press SZJL");
        Assert.Equal(enum_Game.SZJL, Global.instance.CurGame);
        Assert.All(Icons(), name => Assert.StartsWith("Szjl", name));
        Game.Run("press Game1");
        string first = Icons()[0];
        // There must be one AchItemUI row for each of Finn's achievement items of the first game
        // shown.
        int count = Global.instance.CurUser.GetAchievementItems((enum_GameItem)System.Enum.Parse(typeof(enum_GameItem), first)).Length;
        Assert.Equal(count, Engine.Live().FindAll(b => b is AchItemUI).Count);
        RectTransform box = (RectTransform)Game.Find<GameScoreBox>("GameScoreBox").transform;
        float firstRow = ((AchItemUI)Engine.Live().Find(b => b is AchItemUI)).AchRect.position.y;
        // The first row must lie inside the box, at its centre plus or minus half its scaled
        // height; a box at y 540, 400 high at scale 0.5, accepts 440 to 640.
        Assert.InRange(firstRow, box.position.y - box.sizeDelta.y * box.lossyScale.y / 2, box.position.y + box.sizeDelta.y * box.lossyScale.y / 2);
        Game.Run("wait 4");
        // Unlike a world button, the score button does not lead into a game after waiting.
        Assert.Equal("GameScore", Engine.CurrentScene);
        Game.Run("press Home");
        Assert.Equal("main", Engine.CurrentScene);
        Game.Run("press KLD");
        Game.Run("wait 4");
        Assert.StartsWith("Kld", Engine.CurrentScene);
    }

    [Fact]
    public void AfterAGameItsAchievementsShowWithTheNewOnesHighlighted()
    {
        Game.Run("press MFD");
        // A finished JM round is faked: its first achievement is marked done, Achtable holds just
        // that ID with its success count, and CurGameIndex is 1.
        Global.instance.CurGameItem = enum_GameItem.MfdJM;
        AchievementItem ach = Global.instance.Sysinfo.Gamejm.AchInfo[0];
        AchievementItem done = Global.instance.SetUserAchievementItem(enum_GameItem.MfdJM, ach, true);
        Global.instance.Achtable = new Hashtable { { done.AcID, done.AcSuccess } };
        Global.instance.Gameinfo.CurGameIndex = 1;
        Game.Open("GameScore");
        AchItemUI row = (AchItemUI)Engine.Live().Find(b => b is AchItemUI a && a.ID == done.AcID);
        Assert.Equal("1/3", row.ProgressText.text);
        Host.Frames(3);
        // Three frames later the new row's scale has left one, so it is being highlighted.
        Assert.NotEqual(Vector3.one, row.AchRect.localScale);
    }

    /// The lottery after a world's third game, each game having ended with that many stars; the scene it leads to.
    static string Lottery(string world, int stars)
    {
        Game.Open("main");
        Game.Run("press " + world);
        foreach (string g in Icons())
            Global.instance.CurUser.GetGrade((enum_GameItem)System.Enum.Parse(typeof(enum_GameItem), g)).Start = stars;
        // An index of 3 means the world's third game has ended, which GameScore answers with the
        // lottery; the 12 seconds cover the draw and the scene change.
        Global.instance.Gameinfo.CurGameIndex = 3;
        Game.Open("GameScore");
        Game.Run("wait 12");
        return Engine.CurrentScene;
    }

    [Fact]
    public void TheLotteryAfterTheThirdGameWinsAPrizeByStars()
    {
        Lottery("KLD", 3);
        // The last of Finn's goods is taken as the prize just won; its name is both the scene
        // opened and an entry in the saved UserInfo.xml.
        Goods[] prizes = Global.instance.CurUser.GetGoods("");
        Assert.NotNull(prizes);
        Assert.Equal(prizes[prizes.Length - 1].Name, Engine.CurrentScene);
        Assert.Contains(prizes[prizes.Length - 1].Name, File.ReadAllText(Path.Combine(Game.Data, "files", "Finn", "UserInfo.xml")));
    }

    [Fact]
    public void TheLotteryWithoutStarsIsLostAndReturnsToMain()
    {
        Assert.Equal("main", Lottery("SZJL", 0));
    }

    [Fact]
    public void TheLotteryAtOneStarAGameEndsWhenItWins()
    {
        // a win comes one time in three; each lottery is given 5 s before the test fails instead of hanging
        string scene = "main";
        // The scene stays "main" while lotteries are lost; at one win in three, forty losses in a
        // row have odds of (2/3)^40, about 9 in 100 million.
        for (int i = 0; i < 40 && scene == "main"; i++)
        {
            Task<string> lottery = Task.Run(() => Lottery("DFC", 1));
            Assert.True(lottery.Wait(5000));
            scene = lottery.Result;
        }
        // [^1] is the last item, the newest prize, as in the three-star test.
        Assert.Equal(Global.instance.CurUser.GetGoods("")[^1].Name, scene);
    }
}
