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
        // Thrown left, away from the enemies.
        p.Hurt(Vector2.left);
        r.Step(70);
        p.Hurt(Vector2.left);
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

    // Walking into an enemy wrecks the player, thrown back from it; touched again once the hurt
    // has worn off, the player dies.
    [Fact]
    public void AnEnemysTouchWrecksThePlayerAndASecondTouchKillsIt()
    {
        Runner r = Level();
        Player p = GameControls.player;
        for (int i = 0; i < 120 && !p.WRECKED; i++)
            r.Step(1, KeyCode.RightArrow);
        Assert.True(p.WRECKED);
        Assert.False(p.life.DEAD);
        Assert.True(p.plat.VELOCITY.x < 0f);
        r.Step(90);
        r.Find<EnemyBrain>().transform.position = p.POSITION;
        r.Step(1);
        Assert.True(p.life.DEAD);
    }

    // The sixth kill in a row, the combo's second tier, leaves a ComboTierSkull; the first five do not.
    [Fact]
    public void AKillPastTheFirstComboTierLeavesAComboTierSkull()
    {
        Runner r = Level();
        for (int i = 0; i < 5; i++)
            KillOne(r);
        Assert.Null(Object.FindObjectOfType<ComboTierSkull>());
        KillOne(r);
        Assert.Equal(2, StateSaver.COMBO.TIER);
        Assert.NotNull(Object.FindObjectOfType<ComboTierSkull>());
    }
}
