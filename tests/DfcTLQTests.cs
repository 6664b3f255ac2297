using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DfcTLQTests
{
    static int _children;
    readonly ShowTLQ show;

    public DfcTLQTests()
    {
        Game.Play("DfcTLQ", "Tlq" + (char)('A' + _children++));
        show = Game.Find<ShowTLQ>("Canvas");
        Game.Until(() => !show.IsSame);
    }

    /// The ball with the answer (or another) dragged into the basket.
    void Throw(bool right)
    {
        string answer = show.DrawUI.Result.ToString();
        ImgCBox ball = show.DrawUI.TmpTargetItem.First(b => (b.ItemValue == answer) == right);
        Game.Drag(ball, show.DrawUI.BaseketRect);
    }

    [Fact]
    public void TheAnswerInTheBasketGivesTheRightTipAndCountsTowardTheAchievement()
    {
        AchievementItem round = show.CurAchItem;
        Throw(true);
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void AnotherNumberInTheBasketGivesTheWrongTipAndSetsTheAchievementBack()
    {
        AchievementItem round = show.CurAchItem;
        Throw(false);
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
