using System;
using System.IO;
using System.Text.RegularExpressions;
using LoveMath.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// The game booted once for the test run, as the player boots it (the engine and Global are one per process).
public static class Game
{
    /// <summary>
    /// A new folder for every run, so no run finds the profiles or settings that an earlier run
    /// saved.
    /// </summary>
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "lovemath-tests-" + Guid.NewGuid().ToString("N"));
    static bool _booted;

    public static void Boot()
    {
        // Every test class's constructor calls this, but only the first call boots.
        if (_booted) return;
        _booted = true;
        Host.Boot(Data);
    }

    public static void Run(string command)
    {
        string output = Host.Run(command);
        // The host marks a failed command by output that starts with "no " or "bad ". Null output
        // passes, and the failing output becomes the assert message.
        Assert.False(output != null && (output.StartsWith("no ") || output.StartsWith("bad ")), output);
    }

    public static void Open(string scene)
    {
        Engine.LoadScene(scene);
        Host.Frames(3);
    }

    public static T Find<T>(string name) where T : Component { return Host.Find<T>(name); }

    public static bool Shown(string name)
    {
        foreach (var (go, _) in Engine.Walk()) if (go.name == name) return true;
        return false;
    }

    /// A mini-game opened for a new child (grade 1 everywhere, or the grade given for that game), waited for up to its first question.
    public static void Play(string scene, string child, int grade = 1)
    {
        Boot();
        NewProfile(child);
        Open("User");
        Run("press " + child);
        // The scene name must be an enum_GameItem name, or Enum.Parse throws. The grade is set
        // after the profile is chosen and before the scene opens.
        Global.instance.CurUser.GetGrade((enum_GameItem)Enum.Parse(typeof(enum_GameItem), scene)).CurGrade = grade;
        Open(scene);
        Run("wait 2");
    }

    /// Runs frames until the condition holds (at most the given game seconds).
    public static void Until(Func<bool> done, float seconds = 30)
    {
        // The frame budget is seconds / deltaTime: 30 s at a deltaTime of 0.02 allows at most 1500
        // frames. The assert then checks the condition, not the count.
        for (int i = 0; i < seconds / Time.deltaTime && !done(); i++) Host.Frames(1);
        Assert.True(done());
    }

    /// A finger put down on the object and lifted.
    public static void Tap(Component c)
    {
        Vector2 p = Engine.ScreenPoint(c.transform);
        // Invariant formatting keeps a dot as the decimal mark whatever the culture.
        Run(FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    /// A finger put down on one object, moved onto the other and lifted.
    public static void Drag(Component from, Component to)
    {
        Vector2 a = Engine.ScreenPoint(from.transform), b = Engine.ScreenPoint(to.transform);
        Run(FormattableString.Invariant($"drag {a.x} {a.y} {b.x} {b.y}"));
    }

    /// The profile's saved progress of the achievement that a round counts toward.
    public static AchievementItem Saved(AchievementItem round)
    {
        return Global.instance.GetUserAchievementItem(round.AcType, round.AcJS, round.AcSF);
    }

    /// The answer shown for the result (or, if not right, another one).
    public static ImgCBox Choice(ShowObjInGrid show, int result, bool right)
    {
        foreach (ImgCBox item in show.MakeUI.TmpResultItem)
            if ((item.ItemValue == result.ToString()) == right) return item;
        return null;
    }

    /// Whether the tip plays the right (or the wrong) pictures.
    public static bool Tipped(ShowObjInGrid show, bool right)
    {
        // This compares the arrays by reference, not by content.
        return show.Tip.PlayAimator.Sprites == (right ? show.Tip.RightPic : show.Tip.WrongPic);
    }

    /// The twelve games' configuration tables.
    public static GameBaseInfo[] Tables()
    {
        SysInfo info = Global.instance.Sysinfo;
        return new GameBaseInfo[] { info.Gamejm, info.Gamedbc, info.Gamexhc, info.Gameklxw, info.Gamezmc, info.Gamefp,
            info.Gameqqb, info.Gamemtt, info.Gametlq, info.Gameszjjf, info.Gameszzh, info.Gamesztk };
    }

    /// Types the answer of the parents' question and submits it.
    public static void Answer(bool right)
    {
        // The question reads "a × b + c": "3 × 4 + 5" gives 17, and a wrong answer types 18.
        Match m = Regex.Match(Find<Text>("QuestionText").text, @"(\d+) × (\d+) \+ (\d+)");
        int answer = int.Parse(m.Groups[1].Value) * int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[3].Value);
        Run("type Result " + (right ? answer : answer + 1));
        Run("press BtnSubmit");
    }

    /// A new profile made through the profile screen.
    public static void NewProfile(string name)
    {
        Open("User");
        // The parents' question only comes when the new-profile form isn't already open.
        if (!Shown("NewUserUI"))
        {
            Run("press BtnNewUser");
            Answer(true);
        }
        Run("type UserNameText " + name);
        Run("press BtnCreate");
    }
}

/// <summary>
/// All tests share one booted engine and one Global, so none may run in parallel.
/// </summary>
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }
