using System;
using System.IO;
using LoveMath.Player;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MfdJMTests
{
    static int _children;
    readonly ShowJM show;

    public MfdJMTests()
    {
        Game.Play("MfdJM", "Jm" + (char)('A' + _children++));
        show = Game.Find<ShowJM>("Canvas");
    }

    ImgCBox Answer(bool right)
    {
        return Game.Choice(show, show.DrawUI.Result, right);
    }

    [Fact]
    public void ARoundAtGradeOneIsShownByTheHandAndTheRightAnswerCountsTowardItsAchievement()
    {
        Assert.True(Game.Shown("Hand"));
        AchievementItem round = show.CurAchItem;
        Game.Tap(Answer(true));
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void AWrongAnswerGivesTheWrongTipAndSetsTheAchievementBackWithTheGradeOverlayShown()
    {
        Global.instance.ShowGradeInfo = true;
        AchievementItem round = show.CurAchItem;
        Game.Tap(Answer(true));
        Game.Until(() => !show.IsSame && !show.GameOver);
        round = show.CurAchItem;
        Game.Tap(Answer(false));
        Global.instance.ShowGradeInfo = false;
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
        Assert.Contains(Engine.GuiLabels, l => l.Contains(round.AcSF));
        Assert.False(show.GameOver);
    }

    [Fact]
    public void SixRightAnswersShowThreeStarsRaiseTheGradeAndReturnToGameScore()
    {
        for (int i = 0; i < 6; i++)
        {
            Game.Until(() => !show.IsSame && !show.GameOver);
            Game.Tap(Answer(true));
        }
        Game.Until(() => Game.Shown("Score"));
        Assert.All(show.ScoreStar.Stars, star => Assert.Null(star.material));
        string saved = File.ReadAllText(Path.Combine(Global.instance.UserDataPath, "UserInfo.xml"));
        Assert.Matches(@"<GradeType>MfdJM</GradeType>\s*<CurGrade>2</CurGrade>", saved);
        Game.Until(() => Engine.CurrentScene == "GameScore");
    }

    [Fact]
    public void TheBackKeyReturnsToTheMainScreen()
    {
        Game.Run("back");
        Host.Frames(1);
        Assert.Equal("main", Engine.CurrentScene);
    }
}
