/*
 * Tests of the data read at startup and of the profile screen. Profiles are created behind the
 * parents' question, refused for a blank or an existing name, and deleted or chosen.
 * Game.NewProfile opens the profile screen and, when the new-profile form is not already up,
 * presses BtnNewUser and answers the question right. Each test uses its own names (Anna, Ben,
 * Cleo, Dan) because the booted game and its data folder are shared across the collection.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("game")]
public class ProfileTests
{
    /// <summary>
    /// Only the boot is shared; unlike the other test classes, no profile is chosen first.
    /// </summary>
    public ProfileTests() { Game.Boot(); }

    [Fact]
    public void StartReadsEveryTableAndBothLanguagePacks()
    {
        SysInfo info = Global.instance.Sysinfo;
        foreach (GameBaseInfo game in Game.Tables())
        {
            // Each of the twelve tables has eight grades, with grade 1 present and at least one
            // achievement.
            Assert.Equal(8, game.MaxGrade());
            Assert.NotNull(game.GetGrade(1));
            Assert.NotEmpty(game.AchInfo);
        }
        Assert.Equal(2, info.SysCfg.LanguageInfoList.Count);
        Assert.True(File.Exists(Path.Combine(Game.Data, "files", "SysConfig.xml")));
        Game.Open("User");
        Assert.Equal(Global.instance.GetLanguageValue("101001"), Game.Find<Text>("CreatTipInfo").text);
        Assert.NotEmpty(Game.Find<Text>("CreatTipInfo").text);
    }

    [Fact]
    public void ANewProfileIsAskedForBehindTheQuestionAndSavedWithItsGrades()
    {
        Game.NewProfile("Anna");
        // Anna was created, so BtnNewUser is pressed again to test the question window itself.
        Game.Run("press BtnNewUser");
        Assert.True(Game.Shown("Questionwin"));
        // A wrong answer keeps the question up and the form hidden.
        Game.Answer(false);
        Assert.True(Game.Shown("Questionwin"));
        Assert.False(Game.Shown("NewUserUI"));
        Game.Answer(true);
        Assert.False(Game.Shown("Questionwin"));
        Assert.True(Game.Shown("NewUserUI"));

        // A name of only a space gives message 101003, and the existing name Anna gives 101004.
        Game.Run("type UserNameText  ");
        Game.Run("press BtnCreate");
        Assert.Equal(Global.instance.GetLanguageValue("101003"), Game.Find<Text>("ErrMsgText").text);
        Game.Run("type UserNameText Anna");
        Game.Run("press BtnCreate");
        Assert.Equal(Global.instance.GetLanguageValue("101004"), Game.Find<Text>("ErrMsgText").text);

        Game.Run("type UserNameText Ben");
        Game.Run("press BtnCreate");
        Assert.False(Game.Shown("NewUserUI"));
        UserInfo ben = XmlHelper.LoadXml<UserInfo>(Path.Combine(Game.Data, "files", "Ben", "UserInfo.xml"));
        // The new profile's file holds one grade entry for each of the twelve games and one
        // achievement item for each JM achievement in the table.
        Assert.Equal(12, ben.UserGrades.Length);
        Assert.Equal(Global.instance.Sysinfo.Gamejm.AchInfo.Length, ben.GetAchievementItems(enum_GameItem.MfdJM).Length);
        Assert.NotNull(Global.instance.GetUser("Ben"));
        Assert.Contains(Engine.Live(), b => b is UserItem item && item.UserName == "Ben");
    }

    [Fact]
    public void DeletingAProfileRemovesItsEntryAndFolder()
    {
        Game.NewProfile("Cleo");
        Game.Run("press BtnDelUser");
        // Deleting sits behind the question as well; answering it shows each profile's delete
        // button.
        Game.Answer(true);
        UserItem cleo = Engine.Live().Find(b => b is UserItem item && item.UserName == "Cleo") as UserItem;
        Assert.True(cleo.DelBtn.activeSelf);
        Vector2 at = Engine.ScreenPoint(cleo.DelBtn.transform);
        Game.Run("tap " + at.x + " " + at.y);
        // Deletion must remove the user from Global, its folder, its mention in SysConfig.xml and
        // its row on the screen.
        Assert.Null(Global.instance.GetUser("Cleo"));
        Assert.False(Directory.Exists(Path.Combine(Game.Data, "files", "Cleo")));
        Assert.DoesNotContain("Cleo", File.ReadAllText(Path.Combine(Game.Data, "files", "SysConfig.xml")));
        Assert.DoesNotContain(Engine.Live(), b => b is UserItem item && item.UserName == "Cleo");
    }

    [Fact]
    public void ChoosingAProfileLoadsItAndOpensTheMainScreen()
    {
        Game.NewProfile("Dan");
        Game.Run("press Dan");
        Assert.Equal("Dan", Global.instance.CurUser.UserName);
        Assert.Equal("main", Engine.CurrentScene);
    }
}
