/*
 * Builds levels through Runner with a fixed seed and difficulty, then checks that a seed always
 * gives the same layout, that the player drops out of the entry onto a ground cell, that the
 * cave's width grows with difficulty, that FloorIsLava raises the difficulty, and that a cleared
 * room drops one reward. Layout turns a level into one string, so two builds compare with a single
 * equality. Level sets the static DIFFICULTY before Load, so the value is in place when the scene
 * is built.
 */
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
        // Ground cells come first, then the clones in the order Engine.Roots gives them, so the
        // string also depends on that order.
        List<string> parts = lc.GroundPositions().Select(p => p.ToString()).ToList();
        foreach (GameObject go in Engine.Roots(false))
            if (go.name.EndsWith("(Clone)"))
                parts.Add(go.name + go.transform.position);
        return string.Join(";", parts);
    }

    static Runner Level(string scene, int difficulty, int seed = 7)
    {
        // The seed goes to the Runner; when no seed is given it is 7.
        Runner r = new Runner(TestSetup.NewDataDir(), seed);
        CurrentLevelCounter.DIFFICULTY = difficulty;
        r.Load(scene);
        r.Step(2);
        return r;
    }

    [Fact]
    public void SameSeedBuildsTheSameLevel()
    {
        // Seeds 11 and 12 at difficulty 2: the same seed must give the same string, and the
        // neighbouring seed a different one.
        string first = Layout(Level("Cave", 2, 11));
        string again = Layout(Level("Cave", 2, 11));
        string other = Layout(Level("Cave", 2, 12));
        Assert.Equal(first, again);
        Assert.NotEqual(first, other);
    }

    [Fact]
    public void PlayerDropsFromTheEntryOntoTheGround()
    {
        Runner r = Level("Cave", 1);
        Player p = GameControls.player;
        // Right after loading, the player is held in the entry until input arrives.
        Assert.True(ButtHoleEntry.STUCKINABUTT);
        r.Step(2, KeyCode.RightArrow);
        // The 120 frames leave time to fall and land.
        r.Step(120);
        Assert.False(ButtHoleEntry.STUCKINABUTT);
        Assert.True(p.plat.GROUNDED);
        // On a ground cell: its centre is half a cell above the floor, the player's 0.4.
        List<Vector2> ground = r.Find<LevelChunks>().GroundPositions();
        float half = LevelChunks.CELL * 0.5f;
        // The player's y is expected at c.y − half + 0.4, the floor of the cell plus the player's
        // 0.4, within 0.5; its x must lie within half a cell of the centre.
        Assert.Contains(ground, c => Mathf.Abs(c.x - p.POSITION.x) <= half && Mathf.Abs(c.y - half + 0.4f - p.POSITION.y) < 0.5f);
    }

    [Fact]
    public void CaveGrowsWithDifficultyAndCapsTheFirstAtSixEnemies()
    {
        Runner r = Level("Cave", 1);
        // Difficulty 1 gives a width of 15 to 29 and difficulty 3 gives 45 to 59, so two steps of
        // difficulty raise both bounds by 30.
        Assert.InRange(r.Find<LevelChunks>().LevelWidth, 15, 29);
        Assert.InRange(Object.FindObjectsOfType<EnemyBrain>().Length, 0, 6);
        r = Level("Cave", 3);
        Assert.InRange(r.Find<LevelChunks>().LevelWidth, 45, 59);
    }

    [Fact]
    public void FloorIsLavaRaisesDifficultyAndKeepsItThroughItsDoor()
    {
        Level("FloorIsLava", 2);
        // Loaded at difficulty 2, the counter reads 3 afterwards.
        Assert.Equal(3, CurrentLevelCounter.DIFFICULTY);
        // The exit is the first doorway whose isbutt is false.
        WorldSnakeDoorway exit = Object.FindObjectsOfType<WorldSnakeDoorway>().First(d => !d.isbutt);
        Assert.False(exit.resetDif);
    }

    [Fact]
    public void CaveSecretDropsOneRewardWhenARoomIsCleared()
    {
        Runner r = Level("CaveSecret", 1);
        // The first room's enemies stand in columns 7 to 12; its reward comes down in column 11.
        List<EnemyBrain> first = Object.FindObjectsOfType<EnemyBrain>().Where(e => e.POSITION.x < 13 * LevelChunks.CELL).ToList();
        Assert.NotEmpty(first);
        Assert.Empty(Object.FindObjectsOfType<CarryItem>());
        foreach (EnemyBrain e in first)
            if (e != null)
                Object.Destroy(e.gameObject);
        r.Step(30);
        CarryItem reward = Assert.Single(Object.FindObjectsOfType<CarryItem>());
        // The reward must land between 11 and 12 cells, which is column 11.
        Assert.InRange(reward.transform.position.x, 11 * LevelChunks.CELL, 12 * LevelChunks.CELL);
    }
}
