/*
 * Exercises the game rules after each test's constructor calls Game.Boot. It covers achievement
 * progress on a fresh user, grade changes driven by star results, round generation for every table
 * and grade, and the DataTool number helpers. The "game" collection keeps xUnit from running these
 * tests in parallel with other classes in that collection.
 */
using System.Linq;
using Xunit;

[Collection("game")]
public class RuleTests
{
    public RuleTests() { Game.Boot(); }

    [Fact]
    public void AchievementProgressCountsRightAnswersResetsOnAWrongOneAndStaysDone()
    {
        // A random suffix gives each run its own user name.
        UserInfo user = new UserInfo("Rules" + System.Guid.NewGuid().ToString("N"), "id");
        AchievementItem cfg = Global.instance.Sysinfo.Gamezmc.AchInfo[0];
        // Expected AcSuccess values are 1 while counting, 0 after a wrong answer resets, and -1
        // once done. Here, three right answers in a row finish the first configured achievement,
        // and later answers of either kind keep -1.
        Assert.Equal(1, user.SetAchievementItem(enum_GameItem.KldZMC, cfg, true).AcSuccess);
        Assert.Equal(0, user.SetAchievementItem(enum_GameItem.KldZMC, cfg, false).AcSuccess);
        user.SetAchievementItem(enum_GameItem.KldZMC, cfg, true);
        user.SetAchievementItem(enum_GameItem.KldZMC, cfg, true);
        Assert.Equal(-1, user.SetAchievementItem(enum_GameItem.KldZMC, cfg, true).AcSuccess);
        Assert.Equal(-1, user.SetAchievementItem(enum_GameItem.KldZMC, cfg, false).AcSuccess);
        // The test expects null for an achievement with AcJS "7777", which it treats as unknown.
        Assert.Null(user.SetAchievementItem(enum_GameItem.KldZMC, new AchievementItem { AcJS = "7777", AcSF = "Count" }, true));
    }

    [Fact]
    public void ThreeStarsRaiseTheGradeUpToTheTablesHighest()
    {
        UserInfo user = new UserInfo("Rules" + System.Guid.NewGuid().ToString("N"), "id");
        // Star results 0 then 2 give grade 1, and ten three-star results stop at 8 with Start
        // reading 3.
        user.SetGrade(enum_GameItem.DfcMTT, 0);
        user.SetGrade(enum_GameItem.DfcMTT, 2);
        Assert.Equal(1, user.GetGrade(enum_GameItem.DfcMTT).CurGrade);
        for (int i = 0; i < 10; i++) user.SetGrade(enum_GameItem.DfcMTT, 3);
        Assert.Equal(8, user.GetGrade(enum_GameItem.DfcMTT).CurGrade);
        Assert.Equal(3, user.GetGrade(enum_GameItem.DfcMTT).Start);
    }

    [Fact]
    public void EveryGradeOfEveryTableMakesARoundWithAKnownAchievement()
    {
        // For grades 1 to 8 on every table, each of five generated rounds must find its current
        // achievement through GetAch.
        foreach (GameBaseInfo game in Game.Tables())
            for (int g = 1; g <= 8; g++)
                for (int round = 0; round < 5; round++)
                {
                    Grade grade = game.GetGrade(g);
                    Assert.True(grade.MakeGrade());
                    Assert.NotNull(game.GetAch(grade.CurAch.AcJS, grade.CurAch.AcSF));
                }
    }

    [Fact]
    public void NumbersAreSplitAndDrawnAsTheGamesAskForThem()
    {
        int[] nums;
        // The first two parts must sum to 9, with the first not below the second and the second at
        // least 1.
        DataTool.SplitNum(9, enum_Calculation.Subtraction, false, out nums);
        Assert.Equal(9, nums.Sum());
        Assert.True(nums[0] >= nums[1] && nums[1] >= 1);
        Assert.Equal(10, DataTool.SplitNums(10, 3).Sum());
        Assert.All(DataTool.SplitNums(10, 3), n => Assert.True(n >= 1));
        // Drawing 4 from 1 to 5 with 2 excluded must leave exactly 1, 3, 4 and 5.
        int[] drawn = DataTool.RandomArrar(4, 1, 5, new[] { 2 }, true);
        Assert.Equal(new[] { 1, 3, 4, 5 }, drawn.OrderBy(n => n));
        Assert.Equal(6, DataTool.RandomArrar(9, 0, 6).Length);
        // Digits come back as strings in written order.
        Assert.Equal(new[] { "4", "2" }, DataTool.NumToStr(42));
    }
}
