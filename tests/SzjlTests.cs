using System;
using System.Linq;
using Xunit;

/// The three SZJL games: numbers dragged into the places of a sum, then submitted.
[Collection("game")]
public class SzjlTests
{
    static int _children;

    static ShowObjInGrid Play(string scene)
    {
        Game.Play(scene, "Szjl" + _children++);
        ShowObjInGrid show = Game.Find<ShowObjInGrid>("Canvas");
        Game.Until(() => !show.IsSame);
        return show;
    }

    /// The numbers that make the sum right, in their places (or, if not right, one place given a wrong number).
    static void Fill(ShowObjInGrid show, bool right)
    {
        ImgCBox[] numbers = show.MakeUI.TmpResultItem;
        switch (show)
        {
            case ShowSZJJF jjf:
                string answer = jjf.DrawUI.Result.ToString();
                Game.Drag(numbers.First(n => (n.ItemValue == answer) == right), jjf.DrawUI.ResultNumBox);
                break;
            case ShowSZTK tk:
                // the first three numbers are the sum's, in order; a wrong one swaps the first and the last
                int[] order = right ? new[] { 0, 1, 2 } : new[] { 2, 1, 0 };
                for (int i = 0; i < 3; i++) Game.Drag(numbers[order[i]], tk.DrawUI.SZ[i]);
                break;
            case ShowSZZH zh:
                // the missing parts are the first numbers; a wrong one takes the last, which is none of them
                int parts = zh.DrawUI.CurGrade.ZHK - 1;
                for (int i = 0; i < parts; i++) Game.Drag(right || i > 0 ? numbers[i] : numbers[numbers.Length - 1], zh.DrawUI.SZ[i]);
                break;
        }
        Game.Run("press Submit");
    }

    [Theory]
    [InlineData("SzjlSZJJF")]
    [InlineData("SzjlSZTK")]
    [InlineData("SzjlSZZH")]
    public void TheRightNumbersGiveTheRightTipAndCountTowardTheAchievement(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Fill(show, true);
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Theory]
    [InlineData("SzjlSZJJF")]
    [InlineData("SzjlSZTK")]
    [InlineData("SzjlSZZH")]
    public void AWrongNumberGivesTheWrongTipAndSetsTheAchievementBack(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Fill(show, false);
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void ASubtractionIsReadFromItsPlacesWhicheverNumberCameFirst()
    {
        MakeSZTK ui = ((ShowSZTK)Play("SzjlSZTK")).DrawUI;
        ui.CurGrade.SF = enum_Calculation.Subtraction;
        ui.TmpResultItem[0].SetValue("2");
        ui.TmpResultItem[0].MyTag = "1";
        ui.TmpResultItem[1].SetValue("5");
        ui.TmpResultItem[1].MyTag = "0";
        Assert.Equal(3, ui.Result);
    }
}
