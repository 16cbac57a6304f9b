using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // The level's ground cells and where everything spawned went, as one text.
    static string Layout(Runner r)
    {
        LevelChunks lc = r.Find<LevelChunks>();
        List<string> parts = lc.GroundPositions().Select(p => p.ToString()).ToList();
        foreach (GameObject go in Engine.Roots(false))
            if (go.name.EndsWith("(Clone)"))
                parts.Add(go.name + go.transform.position);
        return string.Join(";", parts);
    }

    static Runner Level(string scene, int difficulty, int seed = 7)
    {
        Runner r = new Runner(TestSetup.NewDataDir(), seed);
        CurrentLevelCounter.DIFFICULTY = difficulty;
        r.Load(scene);
        r.Step(2);
        return r;
    }

    [Fact]
    public void SameSeedBuildsTheSameLevel()
    {
        string first = Layout(Level("Cave", 2, 11));
        string again = Layout(Level("Cave", 2, 11));
        string other = Layout(Level("Cave", 2, 12));
        Assert.Equal(first, again);
        Assert.NotEqual(first, other);
    }

    [Fact]
    public void PlayerDropsFromTheEntryAndStandsOnTheGround()
    {
        Runner r = Level("Corridor", 1);
        Player p = GameControls.player;
        Assert.True(ButtHoleEntry.STUCKINABUTT);
        r.Step(2, KeyCode.RightArrow);
        r.Step(120);
        Assert.False(ButtHoleEntry.STUCKINABUTT);
        Assert.True(p.plat.GROUNDED);
        LevelChunks lc = r.Find<LevelChunks>();
        // Standing on a ground cell: its centre is half a unit above the floor, the player's 0.4.
        Assert.Contains(lc.GroundPositions(), c => Mathf.Abs(c.x - p.POSITION.x) <= 0.5f && Mathf.Abs(c.y - p.POSITION.y) < 0.5f);
    }

    [Fact]
    public void CaveGrowsWithDifficultyAndCapsTheFirstAtSixEnemies()
    {
        Runner r = Level("Cave", 1);
        int width1 = r.Find<LevelChunks>().LevelWidth;
        Assert.InRange(width1, 15, 29);
        Assert.InRange(Object.FindObjectsOfType<EnemyBrain>().Length, 0, 6);
        r = Level("Cave", 3);
        Assert.InRange(r.Find<LevelChunks>().LevelWidth, 45, 59);
    }

    [Fact]
    public void FloorIsLavaRaisesDifficultyAndKeepsItThroughItsDoor()
    {
        Runner r = Level("FloorIsLava", 2);
        Assert.Equal(3, CurrentLevelCounter.DIFFICULTY);
        WorldSnakeDoorway exit = Object.FindObjectsOfType<WorldSnakeDoorway>().First(d => !d.isbutt);
        Assert.False(exit.resetDif);
    }

    [Fact]
    public void CaveSecretDropsOneRewardPerClearedRoom()
    {
        Runner r = Level("CaveSecret", 1);
        int before = Object.FindObjectsOfType<EnemyBrain>().Length;
        // Kill every enemy in the first room's columns (x 7 to 12), then count what lies there.
        foreach (EnemyBrain e in Object.FindObjectsOfType<EnemyBrain>())
            if (e.POSITION.x < 13f)
                Object.Destroy(e.gameObject);
        r.Step(3);
        Assert.True(Object.FindObjectsOfType<EnemyBrain>().Length < before);
        int rewards = Object.FindObjectsOfType<CarryItem>().Count(c => Mathf.Abs(c.transform.position.x - 11.5f) < 1f);
        Assert.Equal(1, rewards);
        r.Step(30);
        Assert.Equal(1, Object.FindObjectsOfType<CarryItem>().Count(c => Mathf.Abs(c.transform.position.x - 11.5f) < 3f));
    }
}
