using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // The statics a daily run leans on: the merchant's random seeds off, no run under way.
    static Runner Fresh(int seed = 0)
    {
        typeof(DailyBrain).GetField("randomSeed", Private).SetValue(null, false);
        CurrentLevelCounter.DIFFICULTY = 0;
        return new Runner(TestSetup.NewDataDir(), seed);
    }

    // The daily level built at this index (the level tracer's lines), from a differently seeded start.
    static List<string> Build(int index, int seed)
    {
        Runner r = Fresh(seed);
        r.Load("DailyLevel");
        StateSaver.SetLevelIndex(index);
        r.Step(2);
        return r.Trace.FindAll(l => l.Contains("level DailyLevel") || l.Contains("(Clone)"));
    }

    // Walks out of the entry, then stands in the exit door until the next scene is in.
    static void ThroughTheDoor(Runner r)
    {
        int loads = r.Trace.FindAll(l => l.Contains(" scene ")).Count;
        r.Step(20, KeyCode.RightArrow);
        foreach (WorldSnakeDoorway d in Object.FindObjectsOfType<WorldSnakeDoorway>())
            if (!d.isbutt)
                GameControls.player.POSITION = d.transform.position + Vector3.up * 0.5f;
        for (int i = 0; i < 400 && r.Trace.FindAll(l => l.Contains(" scene ")).Count == loads; i++)
            r.Step();
        r.Step(2);
    }

    [Fact]
    public void TheSameDayAndIndexBuildTheSameLevelTheNextIndexAnother()
    {
        List<string> level = Build(2, 1);
        Assert.Contains(level, l => l.Contains("(exit to DailyLevel)"));
        Assert.Equal(level, Build(2, 2));
        Assert.NotEqual(level, Build(3, 1));
    }

    // Outside the editor the menu's corner shows the daily seed: today's date, so each day builds its own levels.
    [Fact]
    public void TheDailySeedIsTodaysDate()
    {
        Runner r = Fresh();
        r.Load("Menu");
        string today = System.DateTimeOffset.UtcNow.AddHours(2).ToString("yyMMdd");
        r.Step(2);
        Assert.StartsWith(today + "01 ", r.Find("Canvas/MenuMain/Interface/CornerInfo").GetComponent<Text>().text);
    }

    // With the merchant hurt the seeds are random; this one gives a level of goblins only, past index 2.
    [Fact]
    public void AOneKindLevelKeepsItsKindPastIndexTwo()
    {
        Runner r = Fresh(30);
        typeof(DailyBrain).GetField("randomSeed", Private).SetValue(null, true);
        r.Load("DailyLevel");
        StateSaver.SetLevelIndex(3);
        r.Step(2);
        string[] kinds = { "bat", "dropper", "ghost", "bitefly", "boxbot", "ballerbot", "goblin", "deathTomb", "devilrunner", "slug" };
        List<string> monsters = r.Trace.FindAll(l => System.Array.Exists(kinds, k => l.Contains(" " + k + "(Clone) at ")));
        Assert.True(monsters.Count > 6);
        Assert.All(monsters, l => Assert.Contains(" goblin(Clone) at ", l));
    }

    [Fact]
    public void TheIntroStartsAtIndexZeroAndEachDoorRaisesIt()
    {
        Runner r = Fresh();
        r.Load("DailyIntro");
        StateSaver.SetLevelIndex(4);
        r.Step(2);
        Assert.Equal(0, StateSaver.LEVELINDEX);
        Assert.True(r.Traced("(exit to DailyLevel)"));
        ThroughTheDoor(r);
        Assert.Equal("DailyLevel", r.Scene);
        Assert.Equal(1, StateSaver.LEVELINDEX);
        ThroughTheDoor(r);
        Assert.Equal("DailyLevel", r.Scene);
        Assert.Equal(2, StateSaver.LEVELINDEX);
        Assert.True(r.Find<ScoreMenu>().dailyrun);
    }

    // Offline the daily counts as done: the button counts down to the next one, and still starts it.
    [Fact]
    public void TheMenuButtonCountsDownToTheNextDailyAndStartsTheIntro()
    {
        Runner r = Fresh();
        r.Load("Menu");
        r.Step(2);
        string label = r.Find("Canvas/MenuMain/Main/daily challenge/Text").GetComponent<Text>().text;
        Assert.Matches(new Regex(@"^not ranked Daily challenge \(\d+ (hours|minutes|seconds)\)\(loading\)$"), label);
        r.Step(2, KeyCode.DownArrow);
        r.Step(2);
        r.Step(2, KeyCode.Return);
        r.Step(40);
        Assert.Equal("DailyIntro", r.Scene);
    }

    // Not yet done today: the death uploads to the daily board, and exit shows that board.
    [Fact]
    public void TheRunsScoreGoesToTheDailyBoard()
    {
        Runner r = Fresh();
        r.Load("DailyIntro");
        r.Step(30);
        typeof(SteamHandler).GetField("doneDaily", Private).SetValue(r.Find<SteamHandler>(), false);
        GameControls.player.Hurt(Vector2.right);
        r.Step(90);
        GameControls.player.Hurt(Vector2.right);
        ScoreMenu sm = r.Find<ScoreMenu>();
        for (int i = 0; i < 900 && !sm.uploadedScore; i++)
            r.Step();
        r.Step(30);
        Assert.True(r.Traced("first daily!!!"));
        Assert.True(r.Traced("ScoreMenu/exit/Text: > highscore"));
        Assert.False(r.Traced(" exception "));
        r.Step(1, KeyCode.Return);
        for (int i = 0; i < 300 && r.Scene == "DailyIntro"; i++)
            r.Step();
        r.Step(2);
        Assert.Equal("Highscore", r.Scene);
        Assert.Equal(LeaderboardBrain.DAILY, r.Find<HighscoreMenu>().lbname);
    }
}
