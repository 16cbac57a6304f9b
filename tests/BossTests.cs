/*
 * Plays the boss levels through a Runner, which loads a scene and steps it frame by frame with
 * keys held, then checks the objects it finds and the lines written to its trace. Each test finds
 * the level's bosses, snakes, doors or balls with FindObjectsOfType, then changes them or the
 * player directly instead of playing up to that point. Enemies die through Kill, which hurts them
 * until they report dead. Waits on outcomes run in loops capped at a frame count, so a behaviour
 * that never happens ends in a failed assertion rather than a hang.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>
    /// Each Runner gets its own directory from TestSetup.NewDataDir, loads the scene, and runs the
    /// given number of frames before any test code looks at the level.
    /// </summary>
    static Runner Load(string scene, int frames)
    {
        Runner r = new Runner(TestSetup.NewDataDir(), 5);
        r.Load(scene);
        r.Step(frames);
        return r;
    }

    /// <summary>
    /// Hurts from the right one hit at a time until the life reports DEAD, with no frame stepped
    /// between hits; how many hits that takes does not matter to the tests.
    /// </summary>
    static void Kill(LifeShit life)
    {
        while (!life.DEAD)
            life.Hurt(Vector2.right);
    }

    [Fact]
    public void CaveBossDoorOpensOnlyWithTheBossesDeadAndThePlayerUp()
    {
        Runner r = Load("CaveBossLevel", 120);
        CaveBoss[] bosses = Object.FindObjectsOfType<CaveBoss>();
        WorldSnakeDoorway door = Object.FindObjectsOfType<WorldSnakeDoorway>().Single(d => !d.isbutt);
        Assert.Equal(3, bosses.Length);
        Kill(bosses[0].enemy.life);
        Kill(bosses[1].enemy.life);
        // Two frames let the level react to the deaths before timeScale and the door are checked.
        r.Step(2);
        // The third argument is xUnit's decimal precision, so both sides are rounded to one place
        // and any timeScale that rounds to 0.5 passes.
        Assert.Equal(0.5f, Time.timeScale, 1);
        Assert.False(door.allowEntry);
        Kill(bosses[2].enemy.life);
        r.Step(2);
        Assert.True(door.allowEntry);
        Assert.True(r.Traced("bosses 0, snakes 0 (0 chasing, 0 staying above), exit open"));
        // The bosses are already dead here, so the door closing after the player is wrecked shows
        // that allowEntry also depends on the player being up.
        GameControls.player.GetWrecked(0f, true);
        r.Step(1);
        Assert.False(door.allowEntry);
    }

    // The last boss's sting plays from the level object: the ground stays, time comes back from
    // the freeze frame, and the open exit leads on.
    [Fact]
    public void AfterTheLastCaveBossTimeComesBackTheGroundStaysAndTheExitLeadsOn()
    {
        Runner r = Load("CaveBossLevel", 120);
        Transform ground = Object.FindObjectOfType<SurfaceVisuals>().transform;
        Vector3 at = ground.position;
        foreach (CaveBoss b in Object.FindObjectsOfType<CaveBoss>())
            Kill(b.enemy.life);
        r.Step(3);
        // Three frames after the kills timeScale is below 0.1; after 140 more it must be exactly 1
        // again.
        Assert.True(Time.timeScale < 0.1f);
        r.Step(140);
        Assert.Equal(1f, Time.timeScale);
        // xUnit compares through IEquatable, so the exact per-component Equals is used rather than
        // the tolerant ==, and the ground must not have moved at all.
        Assert.Equal(at, ground.position);
        r.Step(2, KeyCode.RightArrow);
        WorldSnakeDoorway door = Object.FindObjectsOfType<WorldSnakeDoorway>().Single(d => !d.isbutt);
        GameControls.MovePlayer((Vector2)door.transform.position + Vector2.left * 2);
        // At most 240 frames of walking right; the loop stops on the first frame the Runner
        // reports another scene.
        for (int i = 0; i < 240 && r.Scene == "CaveBossLevel"; i++)
            r.Step(1, KeyCode.RightArrow);
        Assert.NotEqual("CaveBossLevel", r.Scene);
    }

    [Fact]
    public void ACaveBossWaitsOutTheEntryThenFliesAtThePlayerAndItsTouchWrecksThem()
    {
        Runner r = Load("CaveBossLevel", 60);
        CaveBoss[] bosses = Object.FindObjectsOfType<CaveBoss>();
        Vector2 start = bosses[0].enemy.POSITION;
        r.Step(60);
        // With no input for these 60 frames, the first boss must not have moved from its start.
        Assert.Equal(start, bosses[0].enemy.POSITION);
        // Every boss's reach is zeroed before the player moves. Only the first boss gets a reach
        // of 5 back, once it is placed 1 unit right of and 2.5 units above the player.
        foreach (CaveBoss b in bosses)
            b.reach = 0f;
        r.Step(1, KeyCode.RightArrow);
        r.Step(60);
        bosses[0].reach = 5f;
        bosses[0].GetComponent<PhysicsObject>().POSITION = GameControls.player.POSITION + new Vector2(1f, 2.5f);
        float far = bosses[0].enemy.DistanceToPlayer();
        r.Step(20);
        Assert.True(bosses[0].enemy.DistanceToPlayer() < far);
        // Capped at 240 frames, so a boss that never touches the player fails the assertion
        // instead of looping forever.
        for (int i = 0; i < 240 && !GameControls.player.WRECKED; i++)
            r.Step(1);
        Assert.True(GameControls.player.WRECKED);
    }

    [Fact]
    public void SnakesChaseOncePastTheEdgeAndTheLevelEndsWithThemDead()
    {
        Runner r = Load("DownWorldBoss", 60);
        ChaserSnake[] snakes = Object.FindObjectsOfType<ChaserSnake>();
        Assert.Equal(3, snakes.Length);
        Assert.DoesNotContain(snakes, s => s.chaseStarted);
        Vector2 start = snakes[0].transform.position;
        Transform ground = Object.FindObjectOfType<SurfaceVisuals>().transform;
        Vector3 at = ground.position;
        r.Step(300, KeyCode.RightArrow);
        Assert.All(snakes, s => Assert.True(s.chaseStarted && s.stayAbove));
        Assert.NotEqual(start, (Vector2)snakes[0].transform.position);
        // LevelFloor is multiplied by LevelChunks.CELL, so the player ends up one unit above the
        // floor's height in world units.
        GameControls.player.POSITION = new Vector2(GameControls.player.POSITION.x, r.Find<LevelChunks>().LevelFloor * LevelChunks.CELL + 1f);
        r.Step(1);
        Assert.DoesNotContain(snakes, s => s.stayAbove);
        // At least one EnemyBrain has to exist before the snakes die, so the empty check after
        // them shows that the other enemies went too, not just that none were there.
        int enemies = Object.FindObjectsOfType<EnemyBrain>().Length;
        Assert.True(enemies > 0);
        foreach (ChaserSnake s in snakes)
            Kill(s.GetComponent<LifeShit>());
        r.Step(60);
        Assert.Empty(Object.FindObjectsOfType<EnemyBrain>());
        Assert.Equal(at, ground.position);
    }

    // The snakes released with the player on the bottom floor, all but one of them and the level's
    // enemies gone, and that one held at the player's place plus offset for 90 frames, so that it
    // then comes straight at the player.
    static Runner SnakeReleasedAtTheBottom(Vector2 offset, out ChaserSnake snake, out Vector2 at)
    {
        Runner r = Load("DownWorldBoss", 60);
        ChaserSnake[] snakes = Object.FindObjectsOfType<ChaserSnake>();
        r.Step(300, KeyCode.RightArrow);
        // The ground position with the lowest y is taken as the bottom floor.
        GameControls.player.POSITION = r.Find<LevelChunks>().GroundPositions().OrderBy(p => p.y).First();
        r.Step(60);
        Kill(snakes[1].GetComponent<LifeShit>());
        Kill(snakes[2].GetComponent<LifeShit>());
        foreach (EnemyBrain e in Object.FindObjectsOfType<EnemyBrain>())
            Object.Destroy(e.gameObject);
        snake = snakes[0];
        at = GameControls.player.POSITION;
        // Putting the snake back at the same spot before each of the 90 frames cancels any move it
        // makes meanwhile, so the callers release it from exactly at plus offset.
        for (int i = 0; i < 90; i++)
        {
            // The Vector2 sum converts implicitly to a Vector3 with z 0. For example, at (10, 2)
            // with offset left times 3 gives (7, 2, 0).
            snake.transform.position = at + offset;
            r.Step(1);
        }
        return r;
    }

    // A snake that runs at a standing player from three units to its left wrecks them by its touch.
    [Fact]
    public void AReleasedSnakeRunIntoAStandingPlayerFromTheSideWrecksIt()
    {
        ChaserSnake snake;
        Vector2 at;
        Runner r = SnakeReleasedAtTheBottom(Vector2.left * 3f, out snake, out at);
        for (int i = 0; i < 120 && !GameControls.player.WRECKED; i++)
            r.Step(1);
        Assert.True(GameControls.player.WRECKED);
        // The tolerance overload passes if the snake's height is within 0.5 of where the player
        // stood, so it came in along the floor rather than from above.
        Assert.Equal(at.y, snake.transform.position.y, 0.5f);
    }

    // A snake that comes down on a standing player from three units above leaves them on the floor.
    [Fact]
    public void AReleasedSnakeComingDownOnAStandingPlayerLeavesItOnTheFloor()
    {
        ChaserSnake snake;
        Vector2 at;
        Runner r = SnakeReleasedAtTheBottom(Vector2.up * 3f, out snake, out at);
        for (int i = 0; i < 120; i++)
        {
            r.Step(1);
            // This is checked on every frame, not just at the end: the player may never be more
            // than half a unit below where it stood.
            Assert.True(GameControls.player.POSITION.y > at.y - 0.5f);
        }
        Assert.True(GameControls.player.WRECKED);
    }

    [Fact]
    public void AFallingPlayerBouncesOffAFloatingFlowerBallAndItPops()
    {
        Runner r = Load("flowers", 2);
        FlowerBall ball = Object.FindObjectsOfType<FlowerBall>().OrderBy(b => b.transform.position.x).First();
        Vector2 start = ball.transform.position;
        ball.delay = 4.5f;
        r.Step(60);
        Player p = GameControls.player;
        p.POSITION = (Vector2)ball.transform.position + Vector2.up * 3f;
        int frames = 0;
        // The wait ends on the first frame the player's vertical velocity turns positive, or after
        // about 120 frames. The next check needs that velocity above 10, which a small rise would
        // not reach.
        while (p.plat.VELOCITY.y <= 0f && frames++ < 120)
            r.Step(1);
        Assert.True(p.plat.VELOCITY.y > 10f);
        Assert.True(p.plat.CANDOUBLEJUMP);
        // The cast drops z, and Vector2's exact Equals is used, so the ball must be exactly where
        // it started.
        Assert.Equal(start, (Vector2)ball.transform.position);
        Assert.True(r.Traced("flower ball pops"));
    }
}
