/*
 * Rifle configures a Gun as an automatic 20-round weapon with a 0.2 second cooldown that fires one
 * bullet per shot with small pushes. RifleBullet gives its bullet an animation, ends it on the
 * first wall or enemy and shoves a hit enemy along the bullet's travel.
 */
using UnityEngine;

public class Rifle : MonoBehaviour
{
    Gun gun;

    // STARTUP
    void Start()
    {
        gun = GetComponent<Gun>();
        gun.scon.AddAnimation("idle", 0, 6, true);
        gun.OnShoot += Shoot;
        gun.AutomaticFire(true);
        gun.SetSpread(0.025f);
        gun.SetAmmo(20);
        gun.SetShootCD(0.2f);

        name = "rifle";
    }

    // SHOOT BULLET
    void Shoot()
    {
        gun.SpawnBullet(25f, 15f, "rifle");

        gun.PushPlayer(1f);
        gun.PushBack(0.5f);

        gun.item.sfx.RifleShoot();

        PlayerControls.Rumble(0.1f);
    }
}


public class RifleBullet : MonoBehaviour
{
    // VARS
    Bullet b;

    // STARTUP
    void Start()
    {
        b = GetComponent<Bullet>();
        b.scon.AddAnimation("idle", 86, 6, true);
        b.OnHitWall += Wall;
        b.OnHitSubject += Enemy;

        // Bullets that have no gun set skip the muzzle flare.
        if (b.gun != null)
        {
            b.gun.MuzzleFlare();
        }
    }

    // MAIN LOOP
    void Update()
    {
        b.RegularEnemyCheck();
    }

    // BUMP INTO AN OBJECT
    void Wall(GameObject s)
    {
        b.WallHit(s);

        b.Die();
    }

    // HIT AN ENEMY
    void Enemy(GameObject s)
    {
        b.EnemyHit(s);

        b.Die();

        EnemyBrain e = GameControls.EnemyIn(s);

        if (e != null)
        {
            // The push is 4 units along the bullet's flight direction.
            e.Push(b.velocity.normalized * 4f);
        }
    }
}
