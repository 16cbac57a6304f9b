/*
 * Opens the Highscore scene offline and checks its buttons, its empty state without Steam, how a
 * downloaded row's icons are scaled, and that an upload is refused while cheating. Reflection sets
 * private leaderboard and Steam fields to stand in for a download or an online handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighscoreTests
{
    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    static Runner Open()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("Highscore");
        r.Step(10);
        return r;
    }

    static string Label(Runner r, string button)
    {
        return r.Find("Canvas/Buttons/" + button + "/Text").GetComponent<Text>().text;
    }

    [Fact]
    public void ButtonsSwitchTheBoardAndCycleTheSorting()
    {
        Runner r = Open();
        Assert.Equal("> All time", Label(r, "Board"));
        Assert.Equal("displaying : your score", Label(r, "Sorting"));

        // Return on the first button flips the board between all time and daily; the selected
        // button's label starts with "> ".
        r.Step(2, KeyCode.Return);
        r.Step(2);
        Assert.Equal("> Daily", Label(r, "Board"));
        Assert.Equal("daily_highscore", r.Find<HighscoreMenu>().lbname);
        r.Step(2, KeyCode.Return);
        r.Step(2);
        Assert.Equal("> All time", Label(r, "Board"));

        // Down moves to the sorting button, where each Return steps through the three modes and
        // back to the first.
        r.Step(2, KeyCode.DownArrow);
        foreach (string mode in new[] { "friend list", "top list", "your score" })
        {
            r.Step(2, KeyCode.Return);
            r.Step(2);
            Assert.Equal("> displaying : " + mode, Label(r, "Sorting"));
        }
        // A change of sorting asks for the board again, so a loading row is traced.
        Assert.True(r.Traced("Canvas/HighscoreText(Clone): loading"));
    }

    [Fact]
    public void WithoutSteamNoBoardIsFoundAndOnlyTheLabelsShow()
    {
        Runner r = Open();
        r.Step(120);
        Assert.True(SteamHandler.OFFLINE);
        LeaderboardBrain brain = StateSaver.LBBRAIN;
        Assert.False(brain.HASLEADERBOARD);
        Assert.Null(r.Find<HighscoreText>());
        Assert.False(r.Traced("loading") || r.Traced("no entries") || r.Traced("something went wrong"));
    }

    // A downloaded row's head and boss icons stay mirrored once grown in; the header's continue skull is not mirrored.
    [Fact]
    public void RowIconsStayMirrored()
    {
        Runner r = Open();
        LeaderboardEntry e = new LeaderboardEntry { name = "me", score = 10, levelindex = 250, retries = 1 };
        e.usedHeads[0] = 0;
        // Filling the private entries and setting hasentries passes this one entry off as a
        // download; 60 frames let the rows grow in.
        typeof(LeaderboardBrain).GetField("entries", Private).SetValue(StateSaver.LBBRAIN, new List<LeaderboardEntry> { e });
        typeof(LeaderboardBrain).GetField("hasentries", Private).SetValue(StateSaver.LBBRAIN, true);
        r.Step(60);
        List<Vector3> icons = new List<Vector3>();
        foreach (HighscoreText t in Object.FindObjectsOfType<HighscoreText>())
            if (t.anim != null)
                icons.Add(t.anim.transform.localScale);
        Assert.Equal(3, icons.Count);
        // Two of the three icons are mirrored at full size, the row's head and boss; the third is
        // the header's skull at half height, not mirrored.
        Assert.Equal(2, icons.FindAll(s => s.x < -0.9f && s.y > 0.9f).Count);
        Assert.Single(icons.FindAll(s => s.x > 0.45f && s.y > 0.45f && s.y < 0.55f));
    }

    [Fact]
    public void UploadIsRefusedWhileCheating()
    {
        Runner r = new Runner(TestSetup.NewDataDir(), 0, true);
        r.Load("Highscore");
        Scenes.Obj("DebugControls", null, typeof(DebugControls));
        r.Step(2);
        r.Step(2, KeyCode.Tab, KeyCode.L);
        Assert.True(DebugControls.CHEATING);
        // With offlineonly cleared the upload gets as far as the cheat check and is stopped there.
        typeof(SteamHandler).GetField("offlineonly", Private).SetValue(r.Find<SteamHandler>(), false);
        StateSaver.LBBRAIN.UploadScore(100, LeaderboardBrain.GLOBAL);
        r.Step(2);
        Assert.True(r.Traced("not uploading cheater scores... :)"));
    }
}
