using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The twelve mini-games: a round played up to its question, then answered with touches as the child does.
[Collection("game")]
public class MiniGameTests
{
    /// <summary>
    /// Each played scene gets a new child name, since duplicate names are refused.
    /// </summary>
    static int _children;

    /// <summary>
    /// Every enum_GameItem name except None is a scene: twelve in all.
    /// </summary>
    public static TheoryData<string> Games = new TheoryData<string>(Enum.GetNames(typeof(enum_GameItem)).Where(g => g != "None"));

    /// The scene opened for a new child (at grade 1 unless given) and played until it waits for the answer.
    static ShowObjInGrid Play(string scene, int grade = 1)
    {
        Game.Play(scene, "Child" + _children++, grade);
        ShowObjInGrid show = Game.Find<ShowObjInGrid>("Canvas");
        // This waits until the items moving into place have arrived. Inactive items don't count.
        Game.Until(() => !show.IsSame && show.MakeUI.Props.TargetItem.All(t => !t.gameObject.activeSelf || t.MoveControl.IsOk), 60);
        // XHC must also wait for the dragon to stop moving.
        if (show is ShowXHC xhc) Game.Until(() => xhc.DrawUI.DragonObj.BMove.IsOk);
        return show;
    }

    /// The answer as each game takes it: right, or wrong in one place.
    static void Answer(ShowObjInGrid show, bool right)
    {
        ImgCBox[] results = show.MakeUI.TmpResultItem;
        switch (show)
        {
            case ShowJM jm: Game.Tap(Game.Choice(show, jm.DrawUI.Result, right)); break;
            case ShowKLXW klxw: Game.Tap(Game.Choice(show, klxw.DrawUI.Result, right)); break;
            case ShowZMC zmc: Game.Tap(Game.Choice(show, zmc.DrawUI.Result, right)); break;
            case ShowFP fp: Game.Tap(Game.Choice(show, fp.DrawUI.CurGrade.ZDS, right)); break;
            case ShowXHC xhc:
                // each empty car gets the number it wants; a wrong answer puts the one left over in the first
                ImgCBox[] cars = xhc.DrawUI.DragonObj.GetBody().Where(b => b.MyTag.ToString() == "KQ").ToArray();
                ImgCBox[] numbers = xhc.DrawUI.TmpTargetItem;
                for (int i = 0; i < cars.Length; i++)
                    Game.Drag(right || i > 0 ? numbers.First(n => n.ItemValue == cars[i].ItemValue) : numbers.First(n => cars.All(e => e.ItemValue != n.ItemValue)), cars[i]);
                break;
            case ShowDBC dbc:
                // boxes of one thing from the row into free places of the boat; a wrong answer is one too few
                while (dbc.DrawUI.GetResultCount() < dbc.DrawUI.Result - (right ? 0 : 1))
                {
                    Game.Drag(dbc.DrawUI.Props.TargetItem.First(t => t.gameObject.activeSelf && t.MyTag.ToString() == ""), results.First(r => r.MyTag.ToString() == ""));
                    Game.Until(() => dbc.DrawUI.Props.TargetItem.All(t => !t.gameObject.activeSelf || t.MoveControl.IsOk));
                }
                Game.Run("press BtnOK");
                break;
            case ShowQQB qqb:
                // balls of one from the pile into the right pan; a wrong answer is one too many
                while (int.Parse(qqb.DrawUI.GetSelectedResult().ItemValue) < qqb.DrawUI.CurGrade.ZDS + (right ? 0 : 1))
                    Game.Drag(qqb.DrawUI.TmpTargetItem.First(b => b.gameObject.activeSelf && b.ItemValue == "1" && b.MyTag.ToString() == ""), qqb.DrawUI.Box4);
                Game.Run("press OkBtn");
                break;
            case ShowMTT mtt:
                // the top dragged by whole rows (70 high) to the rows wanted; a wrong answer is a row too high
                float rows = mtt.DrawUI.CurGrade.ZDS / mtt.DrawUI.CurGrade.DZ + (right ? 0 : 1);
                // The distance in layout units is scaled by Screen.width / 1920: at a width of
                // 960, a 140-unit difference becomes a 70-pixel drag.
                float by = (rows * 70 - (mtt.DrawUI.TATop.anchoredPosition3D.y - mtt.DrawUI.CurGrade.DZ * 64 + 500)) * Screen.width / 1920f;
                Vector2 top = Engine.ScreenPoint(mtt.DrawUI.TATop);
                Game.Run(FormattableString.Invariant($"drag {top.x} {top.y} {top.x} {top.y + by}"));
                Game.Run("press BtnOK");
                break;
            case ShowTLQ tlq:
                Game.Drag(tlq.DrawUI.TmpTargetItem.First(b => (b.ItemValue == tlq.DrawUI.Result.ToString()) == right), tlq.DrawUI.BaseketRect);
                break;
            case ShowSZJJF jjf:
                Game.Drag(results.First(n => (n.ItemValue == jjf.DrawUI.Result.ToString()) == right), jjf.DrawUI.ResultNumBox);
                Game.Run("press Submit");
                break;
            case ShowSZTK tk:
                // the first three numbers are the sum's, in order; a wrong answer swaps the first and the last
                int[] order = right ? new[] { 0, 1, 2 } : new[] { 2, 1, 0 };
                for (int i = 0; i < 3; i++) Game.Drag(results[order[i]], tk.DrawUI.SZ[i]);
                Game.Run("press Submit");
                break;
            case ShowSZZH zh:
                // the missing parts are the first numbers; a wrong answer takes the last, which is none of them
                for (int i = 0; i < zh.DrawUI.CurGrade.ZHK - 1; i++) Game.Drag(right || i > 0 ? results[i] : results[results.Length - 1], zh.DrawUI.SZ[i]);
                Game.Run("press Submit");
                break;
        }
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void TheRightAnswerGivesTheRightTipAndCountsTowardTheAchievement(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Answer(show, true);
        Assert.True(Game.Tipped(show, true));
        // One right answer leaves the saved success at 1.
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void AWrongAnswerGivesTheWrongTipAndSetsTheAchievementBack(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Answer(show, false);
        Assert.True(Game.Tipped(show, false));
        // A wrong answer sets the success back to 0, but the game goes on.
        Assert.Equal(0, Game.Saved(round).AcSuccess);
        Assert.False(show.GameOver);
    }

    [Fact]
    public void ASubtractionIsReadFromItsPlacesWhicheverNumberCameFirst()
    {
        MakeSZTK ui = ((ShowSZTK)Play("SzjlSZTK")).DrawUI;
        ui.CurGrade.SF = enum_Calculation.Subtraction;
        // The tags set the places: 5 in place 0 and 2 in place 1 read 5 - 2 = 3, though item 0
        // holds the 2.
        ui.TmpResultItem[0].SetValue("2");
        ui.TmpResultItem[0].MyTag = "1";
        ui.TmpResultItem[1].SetValue("5");
        ui.TmpResultItem[1].MyTag = "0";
        Assert.Equal(3, ui.Result);
    }

    [Fact]
    public void AKlxwSubtractionAsksWhatIsLeftInTheHouse()
    {
        ShowKLXW show = null;
        // Subtraction comes at random, so up to 20 rounds are tried. If none comes, the assert
        // below fails.
        for (int i = 0; i < 20 && show?.DrawUI.CurGrade.SF != enum_Calculation.Subtraction; i++) show = (ShowKLXW)Play("KldKLXW", 8);
        KLXWGrade round = show.DrawUI.CurGrade;
        Assert.Equal(enum_Calculation.Subtraction, round.SF);
        Assert.Equal(round.ZDS - round.SubNum.Sum(), show.DrawUI.Result);
        Answer(show, true);
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(show.CurAchItem).AcSuccess);
    }

    [Theory]
    [InlineData(3)] // one box of twelve places, up to ten things
    [InlineData(8)] // two boxes, sums up to twenty
    public void EveryJmRoundPutsEachThingInItsOwnPlaceOfTheBoxes(int grade)
    {
        ShowJM show = (ShowJM)Play("MfdJM", grade);
        for (int i = 0; i < 300; i++)
        {
            show.DrawNext();
            Vector3[] places = show.DrawUI.TmpTargetgridPoints;
            // Counting distinct points that lie on the grid catches both a repeated place and a
            // place off the grid, over 300 random rounds.
            Assert.Equal(show.DrawUI.CurGrade.ZDS, places.Distinct().Count(p => show.DrawUI.Props.TargetgridPoints.Contains(p)));
        }
    }

    [Fact]
    public void TheTlqRowScrollsUpToBallHundredAndStops()
    {
        ShowTLQ show = (ShowTLQ)Play("DfcTLQ");
        ImgCBox[] balls = show.DrawUI.TmpTargetItem;
        // Dragging Right onto itself is a press on it. 150 presses must still stop at ball 100.
        for (int i = 0; i < 150; i++) Game.Drag(show.Right, show.Right);
        Assert.Equal(100, balls.Max(b => int.Parse(b.ItemValue)));
        Assert.Equal(100, balls.Max(b => b.Num.GetValue()));
    }
}
