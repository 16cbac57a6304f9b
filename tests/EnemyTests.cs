using UnityEngine;
using Xunit;

public class EnemyTests
{
    static Runner Level()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("enemies");
        r.Step(2);
        return r;
    }

    // Hurts one live enemy (each dies of one hit), as a boss level does by name.
    static void KillOne(Runner r)
    {
        EnemyBrain e = r.Find<EnemyBrain>();
        e.Invoke("Hurt", 0f);
        r.Step(1);
    }

    [Fact]
    public void KillsInTimeRaiseComboAndTierUntilTheTimeRunsOut()
    {
        Runner r = Level();
        for (int i = 0; i < 6; i++)
        {
            KillOne(r);
            r.Step(60);
        }
        Assert.Equal(6, StateSaver.inst.killcount);
        Assert.Equal(6, StateSaver.COMBO.CURRENT);
        Assert.Equal(2, StateSaver.COMBO.TIER);
        Assert.True(r.Traced("text Canvas/StreakSkull/Text: x6"));
        // Two seconds after the last kill it runs on; by five it has ended.
        r.Step(60);
        Assert.Equal(6, StateSaver.COMBO.CURRENT);
        r.Step(60 * 3);
        Assert.Equal(0, StateSaver.COMBO.CURRENT);
        Assert.Contains(r.Trace, l => l.EndsWith("text Canvas/StreakSkull/Text: "));
    }

    [Fact]
    public void KillScoresOnlyWithRunesByRunesAndTier()
    {
        Runner r = Level();
        StateSaver.RUNECOUNT = 0;
        KillOne(r);
        Assert.Equal(0, StateSaver.SCORE_INT);
        StateSaver.RUNECOUNT = 2;
        for (int i = 0; i < 4; i++)
            KillOne(r);
        // Kills 2 to 5 are tier 1: 2 points each.
        Assert.Equal(8, StateSaver.SCORE_INT);
        KillOne(r);
        // The sixth is tier 2: (2 + 3) points.
        Assert.Equal(13, StateSaver.SCORE_INT);
    }

    [Fact]
    public void PlayerDeathRunsTheDeathEffectAndReachesItsListeners()
    {
        Runner r = Level();
        Player p = GameControls.player;
        bool seen = false;
        p.life.OnDeath += () => seen = true;
        p.Hurt(Vector2.right);
        r.Step(70);
        p.Hurt(Vector2.right);
        Assert.True(p.life.DEAD);
        Assert.True(seen);
        Assert.True(LevelSettings.SETTINGS.blackAndWhite);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("deathcounter", r.SavedKeys());
        r.Step(3);
        Assert.Equal(0f, Time.timeScale);
        r.Step(60 * 3);
        Assert.Equal(1f, Time.timeScale);
    }
}
