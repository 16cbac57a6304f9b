/*
 * Shotgun fires a five-pellet burst. Shoot spawns one pellet and sets a counter of 4. Update then
 * spawns one more per frame with widening spread, keeping the player unable to move. ShotgunBullet
 * ends each pellet on its first wall or enemy and pushes the enemy 8 units along its flight.
 */
using UnityEngine;

public class Shotgun : MonoBehaviour
{
    // VARS
    Gun gun;

    int shooting;

    // STARTUP
    void Start()
    {
        gun = GetComponent<Gun>();
        gun.scon.AddAnimation("idle", 6, 6, true);
        gun.OnShoot += Shoot;
        gun.SetSpread(0.05f);
        gun.SetAmmo(GValues.Get(GValues.INTVALUE.shotgunAmmo));
        gun.SetShootCD(0.7f);
        gun.AutomaticFire(true);

        name = "shotgun";
    }

    // MAIN LOOP - shoot while the time is right
    void Update()
    {
        if (shooting > 0)
        {
            if (!gun.item.ONPLAYER)
            {
                // Setting -1 ends the burst when the gun leaves the player.
                shooting = -1;
                return;
            }

            // Spread per follow-up pellet: counter 4 gives 0.07, then 0.14, 0.21 and 0.28.
            gun.SetSpread((5 - shooting) * 0.07f);

            gun.SpawnBullet(25f, LifeTime(), "shotgun");

            shooting--;

            gun.PushBack(1f);

            Player pp = gun.item.player;

            pp.plat.canmove = false;

            // After the last pellet, notWrecked is cleared and movement returns unless the player
            // is wrecked.
            if (shooting == 0)
            {
                pp.notWrecked = false;

                if (!pp.WRECKED)
                {
                    pp.plat.canmove = true;
                }
            }
        }
    }

    // SHOOT LOGIC
    void Shoot()
    {
        if (gun.item.player != null)
        {
            // notWrecked stays set for the whole burst and is cleared by Update after the last
            // pellet.
            gun.item.player.notWrecked = true;

            gun.item.player.plat.canmove = false;

            gun.PushPlayer(6f);
        }

        shooting = 4;

        gun.SetSpread(0.1f);

        gun.SpawnBullet(25f, LifeTime(), "shotgun");

        gun.item.sfx.ShotgunShoot();

        PlayerControls.Rumble(0.15f, 0.7f);
    }

    // BULLET LIFETIME
    float LifeTime()
    {
        // Each pellet lives a random 0.25 to 0.65 seconds, so ranges differ.
        return Random.Range(0.25f, 0.65f);
    }
}


public class ShotgunBullet : MonoBehaviour
{
    // VARS
    Bullet b;

    // STARTUP
    void Awake()
    {
        b = GetComponent<Bullet>();
        b.scon.AddAnimation("idle", 86, 6, true);
        b.OnHitWall += Wall;
        b.OnHitSubject += Enemy;
        b.gun.MuzzleFlare();
    }

    // MAIN LOOP
    void Update()
    {
        b.RegularEnemyCheck();
    }

    //WALL
    void Wall(GameObject s)
    {
        b.WallHit(s);

        b.Die();
    }

    //HIT AN ENEMY
    void Enemy(GameObject s)
    {
        b.EnemyHit(s);

        b.Die();

        EnemyBrain e = GameControls.EnemyIn(s);

        if (e != null)
        {
            e.Push(b.velocity.normalized * 8f);
        }
    }
}
