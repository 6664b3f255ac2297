using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DfcQQBTests
{
    static int _children;
    readonly ShowQQB show;

    public DfcQQBTests()
    {
        Game.Play("DfcQQB", "Qqb" + (char)('A' + _children++));
        show = Game.Find<ShowQQB>("Canvas");
        Game.Until(() => !show.IsSame);
    }

    /// Balls of one dragged from the pile into the right pan until it holds that much.
    void Weigh(int value)
    {
        MakeQQB ui = show.DrawUI;
        while (int.Parse(ui.GetSelectedResult().ItemValue) < value)
        {
            ImgCBox ball = ui.TmpTargetItem.First(b => b.gameObject.activeSelf && b.ItemValue == "1" && b.MyTag.ToString() == "");
            Game.Drag(ball, ui.Box4);
        }
    }

    [Fact]
    public void ThePanBalancedWithTheLeftGivesTheRightTipAndCountsTowardTheAchievement()
    {
        AchievementItem round = show.CurAchItem;
        Weigh(show.DrawUI.CurGrade.ZDS);
        Game.Run("press OkBtn");
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void APanTooHeavyGivesTheWrongTipAndSetsTheAchievementBack()
    {
        AchievementItem round = show.CurAchItem;
        Weigh(show.DrawUI.CurGrade.ZDS + 1);
        Game.Run("press OkBtn");
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
