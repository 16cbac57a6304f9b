using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlowTests
{
    // A run started as the menu's start button starts it, stepped until its first level stands.
    static Runner NewRun()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("LevelLoader");
        r.Step(60);
        return r;
    }

    static WorldSnakeDoorway Exit()
    {
        foreach (WorldSnakeDoorway d in Object.FindObjectsOfType<WorldSnakeDoorway>())
            if (!d.isbutt && d.leveltoload == "none") return d;
        return null;
    }

    // Out of the entry, set down two steps left of the door, then walking right into it until
    // the scene changes or the frames run out.
    static void WalkInto(Runner r, WorldSnakeDoorway door, int frames = 60 * 4)
    {
        string from = r.Scene;
        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer((Vector2)door.transform.position + Vector2.left * 2);
        for (int i = 0; i < frames && r.Scene == from; i++)
            r.Step(1, KeyCode.RightArrow);
    }

    // The menu hides behind the scene transition before the new run loads.
    [Fact]
    public void StartGameInTheMenuLoadsTheFirstLevel()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("menu");
        r.Step(30);
        r.Step(1, KeyCode.Return);
        r.Step(5);
        Assert.Equal("Menu", r.Scene);
        Assert.True(r.Find("Canvas/MenuMain/Interface").GetComponent<InterfaceBrain>().Hidden);
        r.Step(120);
        Assert.Equal("CaveIntro", r.Scene);
        Assert.NotNull(Object.FindObjectOfType<Player>());
    }

    // The door asks for the next level each frame until it loads: the run moves on once.
    [Fact]
    public void WalkingIntoTheExitDoorLoadsTheNextLevelWithThePlayer()
    {
        Runner r = NewRun();
        Player p = GameControls.player;
        WalkInto(r, Exit());
        Assert.Equal("Corridor", r.Scene);
        r.Step(60);
        Assert.Same(p, Object.FindObjectOfType<Player>());
        Assert.True(r.Traced("player swallowed"));
        Assert.True(ButtHoleEntry.STUCKINABUTT);
        GameControls.god.LoadLevel("none");
        r.Step(60);
        Assert.Equal("Cave", r.Scene);
        Assert.Equal(1, CurrentLevelCounter.DIFFICULTY);
    }

    // CaveBossLevel keeps its door shut until its bosses die; FloorIsLava's door hands the
    // difficulty it raised on to the next level.
    [Fact]
    public void AShutDoorWaitsAndADoorThatKeepsDifficultyHandsItOn()
    {
        Runner r = NewRun();
        WorldSnakeDoorway exit = Exit();
        exit.allowEntry = false;
        exit.resetDif = false;
        CurrentLevelCounter.DIFFICULTY = 7;
        WalkInto(r, exit, 120);
        Assert.Equal("CaveIntro", r.Scene);
        exit.allowEntry = true;
        WalkInto(r, exit);
        Assert.Equal("Corridor", r.Scene);
        Assert.Equal(7, CurrentLevelCounter.DIFFICULTY);
    }

    // The music is muffled while paused in a level.
    [Fact]
    public void CancelPausesAndThePauseMenusBackResumes()
    {
        Runner r = NewRun();
        r.Step(1, KeyCode.Escape);
        Assert.True(GameControls.PAUSED);
        Assert.Equal(0f, Time.timeScale);
        r.Step(1);
        AudioLowPassFilter lowpass = r.Find("StemHandler").GetComponent<AudioLowPassFilter>();
        Assert.Equal(1100f, lowpass.cutoffFrequency);
        r.Step(1, KeyCode.Return);
        Assert.False(GameControls.PAUSED);
        Assert.Equal(1f, Time.timeScale);
        r.Step(1);
        Assert.Equal(22000f, lowpass.cutoffFrequency);
    }

    [Fact]
    public void ExitToMenuEndsTheRunInTheMenuScene()
    {
        Runner r = NewRun();
        r.Step(1, KeyCode.Escape);
        r.Step(1);
        r.Step(1, KeyCode.DownArrow);
        r.Step(1, KeyCode.Return);
        r.Step(60);
        Assert.Equal("Menu", r.Scene);
        Assert.Null(Object.FindObjectOfType<Player>());
    }

    // The run's order: the cave levels count DIFFICULTY up, limbo leads back into the level died
    // in, and a retry starts the world over.
    [Fact]
    public void TheRunsOrderAndDifficulty()
    {
        Runner r = NewRun();
        foreach (string level in new[] { "Corridor", "Cave", "Cave", "Cave" })
        {
            GameControls.god.LoadLevel("none");
            r.Step(60);
            Assert.Equal(level, r.Scene);
        }
        Assert.Equal(3, CurrentLevelCounter.DIFFICULTY);
        CurrentLevelCounter.GoToDeath();
        r.Step(60);
        Assert.Equal("LimboMerchant", r.Scene);
        GameControls.god.LoadLevel("none");
        r.Step(60);
        Assert.Equal("Cave", r.Scene);
        Assert.Equal(3, CurrentLevelCounter.DIFFICULTY);
        GameControls.god.LoadLevel("none");
        r.Step(60);
        Assert.Equal("FloorIsLava", r.Scene);
        CurrentLevelCounter.RetryWorld(CurrentLevelCounter.LEVELNAME);
        r.Step(60);
        Assert.Equal("CaveIntro", r.Scene);
        Assert.Equal(1, CurrentLevelCounter.DIFFICULTY);
    }

    // In showcase mode with a pool of three, new games start in the first level of those worlds.
    [Fact]
    public void AShowcaseNewGameStartsInAWorldOfThePool()
    {
        HashSet<string> starts = new HashSet<string>();
        for (int seed = 0; seed < 6; seed++)
        {
            Runner r = new Runner(TestSetup.NewDataDir(), seed);
            ES2.Save(true, "showcasing");
            ES2.Save(3, "showcaselevels");
            r.Load("LevelLoader");
            r.Step(60);
            starts.Add(r.Scene);
        }
        Assert.Subset(new HashSet<string> { "CaveIntro", "RobotLands", "DownWorldIntro" }, starts);
        Assert.True(starts.Count > 1);
    }

    // A showcase restart names its world; a name no world holds starts the first.
    [Fact]
    public void ANewGameInANamedWorldStartsThere()
    {
        Runner r = NewRun();
        CurrentLevelCounter.StartNewGame("DownWorld", true);
        r.Step(60);
        Assert.Equal("DownWorldIntro", r.Scene);
        CurrentLevelCounter.StartNewGame("whatever bruv", true);
        r.Step(60);
        Assert.Equal("CaveIntro", r.Scene);
    }

    // Come down past the exit, against the level's end wall, a player holding right is still
    // swallowed.
    [Fact]
    public void APlayerAgainstTheEndWallBesideTheExitIsSwallowed()
    {
        Runner r = NewRun();
        float wall = r.Find<LevelChunks>().LevelRight * LevelChunks.CELL;
        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer(new Vector2(wall - 0.5f, Exit().transform.position.y + 2f));
        r.Step(240, KeyCode.RightArrow);
        Assert.Equal("Corridor", r.Scene);
    }

    // Killed beside the exit, a dead player's body set down on it is not swallowed: no next level
    // loads.
    [Fact]
    public void ADeadPlayerOnTheExitIsNotSwallowed()
    {
        Runner r = NewRun();
        Player p = GameControls.player;
        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer((Vector2)Exit().transform.position + Vector2.left * 3);
        r.Step(60);
        p.Hurt(Vector2.left);
        r.Step(90);
        p.Hurt(Vector2.left);
        Assert.True(p.life.DEAD);
        p.POSITION = Exit().transform.position;
        // Past the death's stop of time, when a door's opening would have run and gulped.
        r.Step(400);
        Assert.Equal("CaveIntro", r.Scene);
    }
}
