using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DfcMTTTests
{
    static int _children;
    readonly ShowMTT show;

    public DfcMTTTests()
    {
        Game.Play("DfcMTT", "Mtt" + (char)('A' + _children++));
        show = Game.Find<ShowMTT>("Canvas");
        Game.Until(() => !show.IsSame);
    }

    /// The tower's top dragged up or down by whole rows (70 high) until the tower has that many rows.
    void Build(int rows)
    {
        MakeMTT ui = show.DrawUI;
        float top = ui.TATop.anchoredPosition3D.y - ui.CurGrade.DZ * 64 + 500;
        float by = (rows * 70 - top) * Screen.width / 1920f;
        Vector2 at = Engine.ScreenPoint(ui.TATop);
        Game.Run(FormattableString.Invariant($"drag {at.x} {at.y} {at.x} {at.y + by}"));
    }

    [Fact]
    public void ATowerOfTheNumberShownGivesTheRightTipAndCountsTowardTheAchievement()
    {
        AchievementItem round = show.CurAchItem;
        Build(show.DrawUI.CurGrade.ZDS / show.DrawUI.CurGrade.DZ);
        Game.Run("press BtnOK");
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void ATowerOneRowTooHighGivesTheWrongTipAndSetsTheAchievementBack()
    {
        AchievementItem round = show.CurAchItem;
        Build(show.DrawUI.CurGrade.ZDS / show.DrawUI.CurGrade.DZ + 1);
        Game.Run("press BtnOK");
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
