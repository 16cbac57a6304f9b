/*
 * Kills the player in a loaded level and follows the score menu: the continue offer, paying runes
 * to retry, refusing and letting the leftover runes count up, the highscore, and restart or exit.
 * InLevel resets the stats and sets the rune count after the load and its 30 frames. Kill lands
 * two hits 90 frames apart. The wait loops are bounded, so a menu that never appears makes an
 * assert fail instead of the test hanging.
 */
using UnityEngine;
using Xunit;

public class ScoreTests
{
    // A level loaded by name with the player standing in it and runes in hand.
    static Runner InLevel(string level, int runes, string dataDir = null)
    {
        Runner r = new Runner(dataDir ?? TestSetup.NewDataDir());
        r.Load(level);
        r.Step(30);
        StateSaver.ResetStats();
        StateSaver.RUNECOUNT = runes;
        return r;
    }

    // Two hits: the first wrecks the player, the second (after the hurt cooldown) kills.
    static void Kill(Runner r)
    {
        GameControls.player.Hurt(Vector2.right);
        r.Step(90);
        GameControls.player.Hurt(Vector2.right);
    }

    static ContinueSkull WaitForSkull(Runner r)
    {
        // Polls for up to 600 frames. If no skull appears it returns null.
        for (int i = 0; i < 600 && Object.FindObjectOfType<ContinueSkull>() == null; i++)
            r.Step();
        return Object.FindObjectOfType<ContinueSkull>();
    }

    static void Press(Runner r, KeyCode key)
    {
        r.Step(1, key);
        r.Step(5);
    }

    // Refuses the continue (shoot counts the skull up by 3, twice bursts it) and waits out the
    // rune count until the final score shows.
    static ScoreMenu RefuseAndCount(Runner r)
    {
        ScoreMenu sm = Object.FindObjectOfType<ScoreMenu>();
        // Two X presses burst the skull, which refuses the continue.
        Press(r, KeyCode.X);
        Press(r, KeyCode.X);
        // Waits at most 900 frames for uploadedScore, then 5 more frames so the final text is
        // traced.
        for (int i = 0; i < 900 && !sm.uploadedScore; i++)
            r.Step();
        r.Step(5);
        return sm;
    }

    [Fact]
    public void DeathOpensTheScoreMenuWithAContinueOfferOfOneGlyphARune()
    {
        Runner r = InLevel("Cave", 2);
        Kill(r);
        Assert.NotNull(WaitForSkull(r));
        Assert.True(Object.FindObjectOfType<ScoreMenu>().playerdead);
        Assert.False(GameControls.god.canpause);
        // There is one Glyph for each rune of RETRYCOST. The trace gives a cost of 6 runes with 2
        // in hand.
        Assert.Equal(StateSaver.RETRYCOST, Object.FindObjectsOfType<Glyph>().Length);
        Assert.True(r.Traced("continue offered: cost 6 runes, 2 in hand"));
    }

    [Fact]
    public void WithoutRunesThereIsNoOfferAndTheScoreShowsAtOnce()
    {
        Runner r = InLevel("Cave", 0);
        Kill(r);
        for (int i = 0; i < 600 && !ScoreMenu.ScoreShowing; i++)
            r.Step();
        Assert.True(ScoreMenu.ScoreShowing);
        Assert.Null(Object.FindObjectOfType<ContinueSkull>());
    }

    [Fact]
    public void PayingTheRetryCostInRunesContinuesTheRunInTheSameWorld()
    {
        Runner r = InLevel("DownWorld", 15);
        int cost = StateSaver.RETRYCOST;
        // DownWorld costs 12. Each Space press pays one rune, so 15 runes leave 3.
        Assert.Equal(12, cost);
        Kill(r);
        ContinueSkull skull = WaitForSkull(r);
        for (int i = 0; i < cost; i++)
            Press(r, KeyCode.Space);
        Assert.Equal(15 - cost, StateSaver.RUNECOUNT);
        Assert.True(skull.DECIDED);
        for (int i = 0; i < 600 && r.Scene == "DownWorld"; i++)
            r.Step();
        // The retry reloads the world's intro scene. The retry is counted and saved under "retry",
        // and the cost rises by 3, from 12 to 15.
        Assert.Equal("DownWorldIntro", r.Scene);
        Assert.Equal(1, StateSaver.RETRIES);
        Assert.Equal(1, ES2.Load<int>("retry"));
        Assert.Equal(cost + 3, StateSaver.RETRYCOST);
        r.Step(60);
        Assert.False(GameControls.player.life.DEAD);
    }

    [Fact]
    public void LeftoverRunesAddAHundredEachToTheScore()
    {
        Runner r = InLevel("Cave", 4);
        StateSaver.AddExtraScore(50);
        Kill(r);
        WaitForSkull(r);
        // One Space press spends a rune, so 3 of the 4 remain. They count as 3 × 100 on top of the
        // 50 extra, making 350, and the count ends at 0.
        Press(r, KeyCode.Space);
        RefuseAndCount(r);
        Assert.Equal(0, StateSaver.RUNECOUNT);
        Assert.Equal(50 + 3 * 100, StateSaver.SCORE_INT);
        Assert.True(r.Traced("score : 350"));
    }

    [Fact]
    public void AScoreAboveTheSavedHighscoreIsSavedAndShownAsNewALowerOneIsNot()
    {
        string dir = TestSetup.NewDataDir();
        Runner r = InLevel("Cave", 4, dir);
        // With a saved highscore of 300, four leftover runes score 400, which is saved and shown
        // as new. The second run's 2 runes score 200, which leaves 400 in place.
        ES2.Save<LeaderboardEntry>(new LeaderboardEntry { score = 300 }, StateSaver.HIGHSCOREFILE);
        Kill(r);
        WaitForSkull(r);
        RefuseAndCount(r);
        Assert.Equal(400, StateSaver.LocalHighscore());
        Assert.True(r.Traced("ScoreMenu/statement/Text: new highscore"));

        r = InLevel("Cave", 2, dir);
        Kill(r);
        WaitForSkull(r);
        RefuseAndCount(r);
        Assert.Equal(400, StateSaver.LocalHighscore());
        Assert.False(r.Traced("new highscore"));
    }

    [Fact]
    public void RestartStartsANewRunAndExitLeadsToTheMainMenu()
    {
        Runner r = InLevel("Cave", 1);
        Kill(r);
        WaitForSkull(r);
        RefuseAndCount(r);
        Assert.Equal(100, StateSaver.SCORE_INT);
        // Return on the first button restarts at CaveIntro with the score back at 0. Two Down
        // presses followed by Return exit to the menu.
        Press(r, KeyCode.Return);
        for (int i = 0; i < 300 && r.Scene == "Cave"; i++)
            r.Step();
        Assert.Equal("CaveIntro", r.Scene);
        Assert.Equal(0, StateSaver.SCORE_INT);

        r = InLevel("Cave", 1);
        Kill(r);
        WaitForSkull(r);
        RefuseAndCount(r);
        Press(r, KeyCode.DownArrow);
        Press(r, KeyCode.DownArrow);
        Press(r, KeyCode.Return);
        for (int i = 0; i < 300 && r.Scene == "Cave"; i++)
            r.Step();
        Assert.Equal("Menu", r.Scene);
    }
}
