using System;
using System.Linq;
using LoveMath.Player;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MfdXHCTests
{
    static int _children;
    readonly ShowXHC show;

    public MfdXHCTests()
    {
        Game.Play("MfdXHC", "Xhc" + (char)('A' + _children++));
        show = Game.Find<ShowXHC>("Canvas");
        Game.Until(() => !show.IsSame && show.DrawUI.DragonObj.BMove.IsOk);
    }

    /// The dragon's empty cars, each filled with the number it wants (or, if wrong, the first with the one left over).
    void Fill(bool right)
    {
        ImgCBox[] empty = show.DrawUI.DragonObj.GetBody().Where(b => b.MyTag.ToString() == "KQ").ToArray();
        ImgCBox[] numbers = show.DrawUI.TmpTargetItem;
        for (int i = 0; i < empty.Length; i++)
        {
            string wanted = empty[i].ItemValue;
            ImgCBox number = right || i > 0 ? numbers.First(n => n.ItemValue == wanted) : numbers.First(n => empty.All(e => e.ItemValue != n.ItemValue));
            Game.Drag(number, empty[i]);
        }
    }

    [Fact]
    public void TheRightNumbersInTheEmptyCarsGiveTheRightTipAndCountTowardTheAchievement()
    {
        AchievementItem round = show.CurAchItem;
        Fill(true);
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void AWrongNumberGivesTheWrongTipAndSetsTheAchievementBack()
    {
        AchievementItem round = show.CurAchItem;
        Fill(false);
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
