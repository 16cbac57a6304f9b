using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GunTests
{
    // Scene "guns-NAME" with the gun picked up by the player, past the pickup's quarter second
    // without input.
    static Runner Carry(string name)
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("guns-" + name);
        r.Step(50);
        Assert.Equal(name, GameControls.player.gun.name);
        return r;
    }

    // The shoot key pressed for a frame, then time for the gun to cool down.
    static void Tap(Runner r, int wait = 44)
    {
        r.Step(1, KeyCode.X);
        r.Step(wait);
    }

    static int Fired(Runner r)
    {
        return r.Trace.FindAll(l => l.Contains(" bullet from ")).Count;
    }

    static GameObject Block(Vector2 pos, Vector2 size)
    {
        GameObject b = new GameObject("Block");
        b.layer = Scenes.SurfaceLayer;
        b.transform.position = pos;
        b.AddComponent<BoxCollider2D>().size = size;
        return b;
    }

    static EnemyBrain FloatingEnemy(Vector2 pos)
    {
        GameObject e = Object.Instantiate(Scenes.EnemyPrefab());
        e.transform.position = pos;
        e.GetComponent<Rigidbody2D>().gravityScale = 0;
        return e.GetComponent<EnemyBrain>();
    }

    [Theory]
    [InlineData("rifle")]
    [InlineData("shotgun")]
    [InlineData("lasergun")]
    [InlineData("lightninggun")]
    [InlineData("rocketgun")]
    [InlineData("bouncer")]
    public void CarriedGunShootsOnTheKeySpendsAmmoRefusesWhenEmptyAndReloads(string name)
    {
        Runner r = Carry(name);
        Gun gun = GameControls.player.gun;
        int max = gun.MAXAMMO;
        for (int shot = 1; shot <= max; shot++)
        {
            int before = Fired(r);
            Tap(r);
            Assert.True(Fired(r) > before);
            Assert.Equal(max - shot, gun.AMMO);
            Assert.True(r.Traced("ammo: " + (max - shot) + "/" + max));
        }

        int fired = Fired(r);
        Tap(r);
        Assert.Equal(fired, Fired(r));
        Assert.Equal(0, gun.AMMO);

        // Refilled from empty, the gun takes no input for a quarter second.
        gun.ActuallyReload();
        Assert.Equal(max, gun.AMMO);
        r.Step(20);
        Tap(r);
        Assert.True(Fired(r) > fired);
        Assert.Equal(max - 1, gun.AMMO);
    }

    [Fact]
    public void ScytheSwingsOnlyWhileAmmoLastsInTheAirAndRefillsOnLanding()
    {
        Runner r = Carry("scythe");
        Gun gun = GameControls.player.gun;
        r.Step(8, KeyCode.Z);
        for (int i = 0; i < 4; i++)
            Tap(r, 6);
        Assert.False(GameControls.player.plat.GROUNDED);
        Assert.Equal(3, Fired(r));
        Assert.Equal(0, gun.AMMO);
        r.Step(60);
        Assert.True(GameControls.player.plat.GROUNDED);
        Assert.Equal(3, gun.AMMO);
    }

    // With a gun carried, others at the feet are refused (the reload prompt shows) until the reload
    // key: then one is taken in its place, and the dropped one comes to rest by the player.
    [Fact]
    public void AnotherGunIsTakenOnTheReloadKeyAndTheCarriedOneIsDropped()
    {
        Runner r = Carry("rifle");
        Gun rifle = GameControls.player.gun;
        Object.Instantiate(Scenes.Prefabs["shotgun"]).transform.position = new Vector3(-1f, 0.3f, 0f);
        Object.Instantiate(Scenes.Prefabs["lasergun"]).transform.position = new Vector3(-1f, 0.3f, 0f);
        r.Step(40);
        Assert.Same(rifle, GameControls.player.gun);
        Assert.True(InputPrompt.RELOADSHOWING);

        r.Step(1, KeyCode.C);
        Assert.Single(Object.FindObjectsOfType<Gun>(), g => g.item.ONPLAYER);
        Assert.True(GameControls.player.gun.item.ONPLAYER);
        r.Step(120);
        Assert.False(rifle.item.ONPLAYER);
        Assert.InRange(rifle.transform.position.x, -2f, 2f);
    }

    [Fact]
    public void BulletStopsAtAWallAndHurtsTheEnemyInItsPath()
    {
        Runner r = Carry("rifle");
        EnemyBrain enemy = r.Find<EnemyBrain>();
        enemy.life.SetHealth(2);
        enemy.life.health = 2;
        GameObject wall = Block(new Vector2(4f, 2f), new Vector2(1f, 4f));

        r.Step(1, KeyCode.X);
        float reach = 0f;
        for (int i = 0; i < 44; i++)
        {
            Bullet b = r.Find<Bullet>();
            if (b != null)
                reach = Mathf.Max(reach, b.position.x);
            r.Step(1);
        }
        Assert.Null(r.Find<Bullet>());
        Assert.InRange(reach, 3f, 3.5f);
        Assert.Equal(2, enemy.life.health);

        Object.Destroy(wall);
        Tap(r);
        Assert.Equal(1, enemy.life.health);
    }

    // The bouncer's rebound off the enemy it hits turns its flight by a right angle, give or take
    // ten degrees, and pushes the enemy that way.
    [Fact]
    public void BouncerPushesTheEnemyItHitsAtARightAngleToItsFlight()
    {
        Runner r = Carry("bouncer");
        EnemyBrain enemy = FloatingEnemy(new Vector2(3f, 0.4f));
        enemy.life.SetHealth(3);
        enemy.life.health = 3;
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();

        r.Step(1, KeyCode.X);
        Vector2 flight = Vector2.zero;
        for (int i = 0; i < 40 && enemy.life.health == 3; i++)
        {
            Bullet b = r.Find<Bullet>();
            if (b != null)
                flight = b.velocity.normalized;
            r.Step(1);
        }
        Assert.Equal(2, enemy.life.health);
        Assert.InRange(body.velocity.magnitude, 3.5f, 4.5f);
        Assert.InRange(Vector2.Dot(body.velocity.normalized, flight), -0.25f, 0.25f);
    }

    [Fact]
    public void LightningGoesToTheNearestEnemyInSight()
    {
        Runner r = Carry("lightninggun");
        // Hidden: nearest, but behind a ledge all the way to where Seen is the nearer. Seen: the
        // next nearest, level with the shot. The scene's own enemy lies farther, on the ground.
        EnemyBrain hidden = FloatingEnemy(new Vector2(2.5f, 5.5f));
        Block(new Vector2(2.5f, 4.4f), new Vector2(4f, 0.6f));
        EnemyBrain seen = FloatingEnemy(new Vector2(6f, 3.2f));
        List<EnemyBrain> all = new List<EnemyBrain>(Object.FindObjectsOfType<EnemyBrain>());

        // Shot near the top of a jump; the lightning holds the player up.
        r.Step(16, KeyCode.Z);
        r.Step(1, KeyCode.Z, KeyCode.X);
        EnemyBrain first = null;
        for (int i = 0; i < 40 && first == null; i++)
        {
            r.Step(1, KeyCode.X);
            first = all.Find(e => e.life.health < e.life.MAXHEALTH);
        }
        Assert.Same(seen, first);
        Assert.Equal(1, hidden.life.health);
    }
}
