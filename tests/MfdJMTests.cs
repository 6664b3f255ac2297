/*
 * Tests of what the mini-games share, run through MfdJM. Each test gets a new child, JmA, JmB and
 * so on from a static counter, so its grade and achievements start fresh. The child's game is
 * played up to its first question before the test begins, and show is the ShowJM found on Canvas.
 */
using System.IO;
using LoveMath.Player;
using UnityEngine;
using Xunit;

/// What the mini-games share, through MfdJM: the demonstrating hand, the grade overlay, the end of a game, the way back.
[Collection("game")]
public class MfdJMTests
{
    static int _children;
    readonly ShowJM show;

    public MfdJMTests()
    {
        // 'A' plus the counter gives a new letter for each test instance.
        Game.Play("MfdJM", "Jm" + (char)('A' + _children++));
        show = Game.Find<ShowJM>("Canvas");
    }

    [Fact]
    public void AtGradeOneTheHandShowsTheFirstRound()
    {
        Assert.Equal(1, show.DrawUI.CurGrade.CurGrade);
        Assert.True(Game.Shown("Hand"));
    }

    [Fact]
    public void TheGradeOverlayShowsTheRoundsAchievementWhenAskedFor()
    {
        // The overlay is asked for during one frame only; that frame's labels include the round's
        // AcSF, and the next frame draws none.
        Global.instance.ShowGradeInfo = true;
        Host.Frames(1);
        Global.instance.ShowGradeInfo = false;
        Assert.Contains(Engine.GuiLabels, l => l.Contains(show.CurAchItem.AcSF));
        Host.Frames(1);
        Assert.Empty(Engine.GuiLabels);
    }

    [Fact]
    public void SixRightAnswersShowThreeStarsRaiseTheGradeAndReturnToGameScore()
    {
        for (int i = 0; i < 6; i++)
        {
            // Each answer waits until the last one has been handled and a new question stands.
            Game.Until(() => !show.IsSame && !show.GameOver);
            Game.Tap(Game.Choice(show, show.DrawUI.Result, true));
        }
        Game.Until(() => Game.Shown("Score"));
        // No star has a material, which the test takes as all three stars lit.
        Assert.All(show.ScoreStar.Stars, star => Assert.Null(star.material));
        string saved = File.ReadAllText(Path.Combine(Global.instance.UserDataPath, "UserInfo.xml"));
        Assert.Matches(@"<GradeType>MfdJM</GradeType>\s*<CurGrade>2</CurGrade>", saved);
        Game.Until(() => Engine.CurrentScene == "GameScore");
    }

    [Fact]
    public void AFingerLiftedWhoseTouchWasNotSeenLeavesTheAnswersTappable()
    {
        Game.Until(() => !show.IsSame && !show.GameOver);
        // Finger 5 ends without ever having begun; the next tap must still reach the answers.
        Engine.Touches.Add(new Touch { fingerId = 5, phase = TouchPhase.Ended });
        Host.Frames(1);
        Game.Tap(Game.Choice(show, show.DrawUI.Result, true));
        Assert.True(Game.Tipped(show, true));
    }

    [Fact]
    public void TheBackKeyReturnsToTheMainScreen()
    {
        Game.Run("back");
        Host.Frames(1);
        Assert.Equal("main", Engine.CurrentScene);
    }
}
