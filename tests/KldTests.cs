using Xunit;

/// The three KLD games: a scene plays its animation, then the child taps the number.
[Collection("game")]
public class KldTests
{
    static int _children;

    static ShowObjInGrid Play(string scene)
    {
        Game.Play(scene, "Kld" + _children++);
        ShowObjInGrid show = Game.Find<ShowObjInGrid>("Canvas");
        Game.Until(() => !show.IsSame, 60);
        return show;
    }

    static int Result(ShowObjInGrid show)
    {
        switch (show)
        {
            case ShowKLXW klxw: return klxw.DrawUI.Result;
            case ShowZMC zmc: return zmc.DrawUI.Result;
            default: return ((ShowFP)show).DrawUI.CurGrade.ZDS;
        }
    }

    [Theory]
    [InlineData("KldKLXW")]
    [InlineData("KldZMC")]
    [InlineData("KldFP")]
    public void TheRightNumberGivesTheRightTipAndCountsTowardTheAchievement(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Game.Tap(Game.Choice(show, Result(show), true));
        Assert.True(Game.Tipped(show, true));
        Assert.Equal(1, Game.Saved(round).AcSuccess);
    }

    [Theory]
    [InlineData("KldKLXW")]
    [InlineData("KldZMC")]
    [InlineData("KldFP")]
    public void AWrongNumberGivesTheWrongTipAndSetsTheAchievementBack(string scene)
    {
        ShowObjInGrid show = Play(scene);
        AchievementItem round = show.CurAchItem;
        Game.Tap(Game.Choice(show, Result(show), false));
        Assert.True(Game.Tipped(show, false));
        Assert.Equal(0, Game.Saved(round).AcSuccess);
    }
}
