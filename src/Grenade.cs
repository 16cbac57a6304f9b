/*
 * A projectile that speeds up steadily and, on striking a wall or an enemy, dies and spawns one
 * explosion effect.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    Bullet b;
    bool dead = false;

    void Start()
    {
        b = GetComponent<Bullet>();

        b.scon.AddAnimation("idle", 92, 6, true);
        b.OnHitWall += Wall;
        b.OnHitSubject += Enemy;

        if (b.gun != null)
        {
            b.gun.MuzzleFlare();
        }

        b.sfx.GrenadeShoot();
    }
    void Update()
    {
        b.RegularEnemyCheck();

        // Speed rises by 40 per second: from the GrenadeGun's start speed of 1 it reaches 21 after
        // half a second, and renormalizing changes only the magnitude.
        b.movespeed += Time.deltaTime * 40;
        b.velocity = b.velocity.normalized * b.movespeed;

        b.scon.SetRotationTarget(b.velocity, 0.2f);
    }

    void Wall(GameObject s)
    {
        b.WallHit(s);
        b.Die();

        Explode();
    }
    void Enemy(GameObject s)
    {
        b.EnemyHit(s, true);
        b.Die();

        EnemyBrain e = GameControls.EnemyIn(s);
        if (e != null)
        {
            e.Push(b.velocity.normalized * 4);
        }

        Explode();
    }

    void Explode()
    {
        // dead stops a second explosion if both hit events fire; it is set even when the effect is
        // skipped off-screen.
        if (dead)
        {
            return;
        }

        if (CAM.ONSCREEN(transform.position, Vector2.one))
        {
            DressingSpawner.PLEASE.Explosion(transform.position);
        }
        dead = true;
    }
}
