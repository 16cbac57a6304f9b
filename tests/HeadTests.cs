/*
 * Puts the player into a small "heads-NAME" scene, drives it frame by frame through the Runner
 * with held keys, and checks what each head changes: hovering, firing, gear returned after a
 * wreck, hits taken before breaking, and the big skull's hold on the camera. Shots are counted
 * from the Runner's trace.
 */
using UnityEngine;
using Xunit;

public class HeadTests
{
    // Scene "heads-NAME" after the player has put on the head lying at its feet.
    static Runner Worn<T>(string name) where T : Component
    {
        // A static, so it is set before the runner starts and holds for the frames the test steps.
        PlayerControls.allowInput = true;
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("heads-" + name);
        // Forty frames give the player time to reach the head at its feet and put it on; the
        // assert fails the test early if the scene did not give that head.
        r.Step(40);
        Assert.NotNull(GameControls.player.head.GetComponent<T>());
        return r;
    }

    static int Fired(Runner r)
    {
        return r.Trace.FindAll(l => l.Contains(" bullet from ")).Count;
    }

    // Walks right until the player is knocked down (by the enemy ahead) or has the head again.
    static void WalkUntil(Runner r, System.Func<bool> done)
    {
        // The limit stops a walk whose condition never comes true after 200 frames, so the
        // caller's own asserts report what went wrong.
        int end = r.Frame + 200;
        while (!done() && r.Frame < end)
            r.Step(1, KeyCode.RightArrow);
    }

    [Fact]
    public void TheAntHeadHoversWhileJumpIsHeldInTheAir()
    {
        Runner r = Worn<AntHead>("anthead");
        Player p = GameControls.player;
        r.Step(80, KeyCode.Space);
        Assert.False(p.plat.GROUNDED);
        float y = p.POSITION.y;
        // Holding jump for thirty more frames in the air, the player drops less than half a unit
        // and falls slower than one unit a second.
        r.Step(30, KeyCode.Space);
        Assert.True(y - p.POSITION.y < 0.5f);
        Assert.True(p.plat.VELOCITY.y > -1f);
        r.Step(40);
        Assert.True(p.plat.GROUNDED);
    }

    [Fact]
    public void TheGunHeadFiresOnlyWhenWornOnceACooldownAndPushesThePlayerBack()
    {
        PlayerControls.allowInput = true;
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("heads-gunhead");
        // X held before the head is worn fires nothing; no gun is carried, so any later shot comes
        // from the head.
        r.Step(25, KeyCode.X);
        Assert.Equal(0, Fired(r));
        r.Step(15);
        Player p = GameControls.player;
        Assert.NotNull(p.head.GetComponent<GunHead>());
        Assert.False(p.HASGUN);

        r.Step(1, KeyCode.X);
        Assert.Equal(1, Fired(r));
        Assert.True(p.plat.VELOCITY.x < -1f);
        // One second of held X brings the count from 1 to 4.
        r.Step(59, KeyCode.X);
        Assert.Equal(4, Fired(r));
    }

    [Fact]
    public void TheBrickHeadPutsTheLastGearBackOnAWreckedPlayerButNotADeadOne()
    {
        Runner r = Worn<BrickHead>("brickhead");
        Player p = GameControls.player;
        PlayerHead head = p.head;
        Gun gun = p.gun;
        Backpack backpack = p.backpack;
        Assert.NotNull(gun);
        Assert.NotNull(backpack);
        WalkUntil(r, () => p.WRECKED);
        Assert.False(p.HASHEAD || p.HASGUN || p.HASBACKPACK);
        // Still wrecked forty frames later, the player has the same head, gun and backpack back.
        r.Step(40);
        Assert.True(p.WRECKED);
        Assert.Same(head, p.head);
        Assert.Same(gun, p.gun);
        Assert.Same(backpack, p.backpack);

        r.Step(30);
        // A second hit kills the player, and a minute later none of the gear has come back.
        p.Hurt(Vector2.right);
        Assert.True(p.life.DEAD);
        r.Step(60);
        Assert.False(p.HASHEAD || p.HASGUN || p.HASBACKPACK);
    }

    [Fact]
    public void TheGhostHeadTakesTwoHitsToBreak()
    {
        Runner r = Worn<GhostHead>("ghosthead");
        Player p = GameControls.player;
        PlayerHead head = p.head;
        WalkUntil(r, () => p.WRECKED);
        Assert.Equal(1, head.life.health);
        Assert.False(p.HASHEAD);

        r.Step(60);
        r.Step(1, KeyCode.Space);
        Assert.False(p.WRECKED);
        WalkUntil(r, () => p.head == head);
        WalkUntil(r, () => p.WRECKED);
        // One frame lets the destroy run; Unity's == reports a destroyed object as null.
        r.Step(1);
        Assert.True(head == null);
        Assert.False(p.HASHEAD);
    }

    [Fact]
    public void TheBigSkullTakesTheCameraIsForcedOnANearPlayerAndShrinksAfterSevenSeconds()
    {
        // Cleared so the later assert shows that taking the big skull set it.
        DebugControls.controllingSally = false;
        Runner r = Worn<SkullHead>("bigskullhead");
        Player p = GameControls.player;
        PlayerHead skull = p.head;
        PlayerHead big = r.Find<BigSkullHead>().GetComponent<PlayerHead>();
        Vector2 cam = Camera.main.transform.position;
        Assert.True(Mathf.Abs(cam.x - big.transform.position.x) < 0.5f);
        Assert.True(cam.y > big.transform.position.y + 2.5f);

        float dist = 0f;
        // The distance is read before each step, so it is the gap in the last frame before the
        // swap: more than 1, under 2.2.
        while (p.head == skull && r.Frame < 200)
        {
            dist = (big.item.POSITION - p.POSITION).magnitude;
            r.Step(1, KeyCode.RightArrow);
        }
        Assert.Same(big, p.head);
        Assert.True(dist > 1f && dist < 2.2f);
        Assert.False(skull.item.ONPLAYER);
        Assert.True(DebugControls.controllingSally);
        DebugControls.controllingSally = false;

        r.Step(6 * 60);
        Assert.True(big.scon.scale.x > 0.9f);
        r.Step(2 * 60);
        Assert.True(big.scon.scale.x < 0.3f);
        Assert.Equal(1f, big.item.pickupDistanceTarget);
    }
}
