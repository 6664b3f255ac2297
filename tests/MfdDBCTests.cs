using System;
using System.Linq;
using LoveMath.Player;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MfdDBCTests
{
    static int _children;
    readonly ShowDBC show;

    public MfdDBCTests()
    {
        Game.Play("MfdDBC", "Dbc" + (char)('A' + _children++));
        show = Game.Find<ShowDBC>("Canvas");
        Game.Until(() => !show.IsSame && show.DrawUI.Props.TargetItem.All(t => t.MoveControl.IsOk));
    }

    /// Boxes dragged from the row into free places of the boat until it holds that many things.
    void Load(int count)
    {
        MakeDBC ui = show.DrawUI;
        while (ui.GetResultCount() < count)
        {
            ImgCBox box = ui.Props.TargetItem.First(t => t.gameObject.activeSelf && t.MyTag.ToString() == "");
            ImgCBox place = ui.TmpResultItem.First(r => r.MyTag.ToString() == "");
            Game.Drag(box, place);
            Game.Until(() => ui.Props.TargetItem.All(t => t.MoveControl.IsOk));
        }
    }

    [Fact]
    public void TheBoatLoadedWithTheNumberShownGivesTheRightTipAndCountsTowardTheAchievement()
    {
        AchievementItem round = show.CurAchItem;
        Load(show.DrawUI.Result);
        Game.Run("press BtnOK");
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Fact]
    public void ABoatLoadedWithTooFewGivesTheWrongTipAndSetsTheAchievementBack()
    {
        AchievementItem round = show.CurAchItem;
        Load(show.DrawUI.Result - 1);
        Game.Run("press BtnOK");
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
