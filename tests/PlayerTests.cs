/*
 * Loads the "ground" scene and gives it 60 frames to settle, then checks walking, jumping, the
 * two-hit death with its hurt cooldown, and picking up heads. Movement is measured against the
 * position taken before the keys are held. The head tests call Scenes.ItemSpawner before PreHead
 * and place the head just behind the player.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static Runner Ground()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("ground");
        r.Step(60);
        return r;
    }

    [Fact]
    public void HeldRightWalksTheRightWayOnTheGround()
    {
        Runner r = Ground();
        Player p = GameControls.player;
        float x = p.POSITION.x;
        // 60 frames holding right must cover more than 3 units. The next 60 frames holding left
        // must bring the player back below that mark.
        r.Step(60, KeyCode.RightArrow);
        Assert.True(p.POSITION.x > x + 3f);
        Assert.True(p.plat.GROUNDED);
        r.Step(60, KeyCode.LeftArrow);
        Assert.True(p.POSITION.x < x + 3f);
    }

    [Fact]
    public void JumpLeavesTheGroundAndLands()
    {
        Runner r = Ground();
        Player p = GameControls.player;
        float y = p.POSITION.y;
        // Ten frames of Space lift the player more than 1 unit. Within 90 frames it is grounded
        // again at the starting y, compared to one decimal place.
        r.Step(10, KeyCode.Space);
        Assert.False(p.plat.GROUNDED);
        Assert.True(p.POSITION.y > y + 1f);
        r.Step(90);
        Assert.True(p.plat.GROUNDED);
        Assert.Equal(y, p.POSITION.y, 1);
    }

    [Fact]
    public void AHitWrecksTheStandingPlayerAndAHitWhileDownKills()
    {
        Runner r = Ground();
        Player p = GameControls.player;
        bool died = false;
        // The handler records whether OnDeath fired.
        p.life.OnDeath += () => died = true;
        p.Hurt(Vector2.right);
        Assert.True(p.WRECKED);
        Assert.False(p.life.DEAD);
        p.Hurt(Vector2.right);
        Assert.False(p.life.DEAD); // a second hit within the hurt cooldown is ignored
        // Waiting 90 frames outlasts the cooldown, so the next hit lands on a wrecked player and
        // kills it.
        r.Step(90);
        p.Hurt(Vector2.right);
        Assert.True(p.life.DEAD);
        Assert.True(died);
    }

    [Fact]
    public void APlayerPicksUpAHeadAtItsFeetAndAHitCostsTheHeadALifePoint()
    {
        Runner r = Ground();
        Player p = GameControls.player;
        Scenes.ItemSpawner();
        GameObject head = Object.Instantiate(Scenes.PreHead(1));
        head.transform.position = p.POSITION + new Vector2(-1f, -0.1f); // a loose item is thrown forward at its start
        r.Step(60);
        Assert.True(p.HASHEAD);
        Assert.Same(head.GetComponent<PlayerHead>(), p.head);
        // The hit lowers the head's health by one while the player itself stays alive.
        int life = p.head.life.health;
        p.Hurt(Vector2.right);
        Assert.Equal(life - 1, head.GetComponent<PlayerHead>().life.health);
    }

    [Fact]
    public void ASecondHeadIsRefusedAndTakenOnlyWithTheReloadPress()
    {
        Runner r = Ground();
        Player p = GameControls.player;
        Scenes.ItemSpawner();
        GameObject first = Object.Instantiate(Scenes.PreHead(1));
        first.transform.position = p.POSITION + new Vector2(-1f, -0.1f);
        r.Step(60);
        // A second head at the same spot is ignored while the first is worn.
        GameObject second = Object.Instantiate(Scenes.PreHead(2));
        second.transform.position = p.POSITION + new Vector2(-1f, -0.1f);
        r.Step(60);
        Assert.Same(first.GetComponent<PlayerHead>(), p.head);
        // Holding C for 5 frames swaps the heads, and the first one is no longer ONPLAYER.
        r.Step(5, KeyCode.C);
        r.Step(30);
        Assert.Same(second.GetComponent<PlayerHead>(), p.head);
        Assert.False(first.GetComponent<CarryItem>().ONPLAYER);
    }
}
