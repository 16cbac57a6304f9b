/*
 * Scythe builds a melee weapon on Gun. Each shot flips the swing side, spawns an arc bullet half a
 * unit ahead and plays a swing sound. It queues a -3 player push for 0.1 seconds later, which an
 * enemy hit in that window replaces with a +3 push. It holds 3 charges, refilled while the carrier
 * is grounded or on a wall and after each enemy hit. ScytheBullet copies the flipped state at
 * start to mirror its sprite. It sweeps a fan of probes each physics step until frame 160 and
 * damages each hit object once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scythe : MonoBehaviour
{
    // VARS
    Gun gun;

    float dir
    {
        get
        {
            // True gives 1, false -1; ScytheBullet's dir uses the opposite signs.
            return flipped ? 1 : -1;
        }
    }

    bool pushing;
    public bool flipped;

    float scaleanim;

    SFX tail;

    // STARTUP
    void Start()
    {
        gun = GetComponent<Gun>();
        gun.scon.AddAnimation("idle", 30, 6, true);
        gun.OnShoot += Shoot;

        flipped = true;

        // The starting side is a 50/50 random pick.
        if (Random.Range(0, 100) < 50)
        {
            flipped = !flipped;
        }

        gun.SetSpread(0.6f);
        gun.SetAmmo(3);
        gun.SetAmmoCost(1);
        gun.SetShootCD(0.1f);
        gun.AutomaticFire(false);
        gun.DropShells(false);

        name = "scythe";

        scaleanim = 1f;
    }

    // MAIN LOOP
    void Update()
    {
        float d = dir;

        // The x scale carries the pulse from scaleanim, which Push sets to 1.3 to 1.6 and which
        // eases back to 1 at rate 8.
        gun.scon.SetScaleFully(d * scaleanim, d);

        scaleanim = Mathf.Lerp(scaleanim, 1f, 8f * Time.deltaTime);

        gun.scon.SetSpritePositions(new Vector2(-0.3f * dir, 0.2f));

        if (gun.item.ONPLAYER)
        {
            if (gun.item.player.plat.GROUNDED || gun.item.player.plat.ONWALL)
            {
                if (!gun.AMMOFULL)
                {
                    Refill();
                }
            }
        }
        else
        {
            // A scythe off the player returns to the default side.
            flipped = true;
        }
    }

    // SHOOT THE SCYTHE
    void Shoot()
    {
        flipped = !flipped;

        Vector2 originPos = transform.position;
        originPos += gun.shootdir.normalized * 0.5f;

        gun.SpawnBullet(originPos, 0.5f, 0.75f, "scythe", false);

        gun.PushBack(-1f);

        // The previous swing sound is stopped before the new one starts.
        if (tail != null)
        {
            tail.STOP();
        }

        tail = gun.item.sfx.ScytheShoot(flipped, gun.item.player != null && gun.item.player.SHARKFINACTIVATED);

        // Only one delayed Push is queued at a time. If a hit clears pushing first, that Push only
        // sets the scale pulse.
        if (!pushing)
        {
            Invoke("Push", 0.1f);
        }

        pushing = true;

        PlayerControls.Rumble(0.1f, 0.7f);
    }

    // TYPE OF RECOIL
    void Push()
    {
        if (pushing)
        {
            gun.PushPlayer(-3f);
        }

        pushing = false;

        scaleanim = Random.Range(1.3f, 1.6f);
    }

    // HIT AN ENEMY
    public void EnemyHit()
    {
        // A hit inside the 0.1 second window takes the pending -3 push and applies +3 instead.
        if (pushing)
        {
            pushing = false;
            gun.PushPlayer(3f);
        }

        if (tail != null)
        {
            tail.STOP();
        }

        Refill();
    }

    // REFILL THE GUN
    public void Refill()
    {
        gun.ActuallyReload();
    }
}


public class ScytheBullet : MonoBehaviour
{
    // VARS
    Bullet b;
    bool flipped;

    float dir
    {
        get
        {
            return flipped ? -1 : 1;
        }
    }

    /// <summary>
    /// Instance ids already hit, so each object is damaged once per swing.
    /// </summary>
    List<int> enemyIds = new List<int>();

    // STARTUP
    void Start()
    {
        b = GetComponent<Bullet>();
        b.scon.SetupScon("bigsprites6");
        b.scon.AddAnimation("idle", 156, 9, false);
        b.scon.LOOPING = false;

        b.shouldExplode = false;

        // FORWARD OR NAH
        flipped = b.gun.GetComponent<Scythe>().flipped;

        // SET THE SCALE
        float convenientScale = Random.Range(1.2f, 1.4f);

        // The x scale follows the player's look direction and the y scale mirrors by swing side.
        b.scon.SetScaleFully(b.gun.item.player.plat.LOOKDIR * convenientScale, dir * convenientScale);

        b.scon.SetRotationFully(b.velocity.normalized * -dir + Random.insideUnitCircle * 0.1f);

        b.OnHitSubject += Enemy;
    }

    // SWEEP FOR ENEMIES WHILE SWAPPING ARC SO AS TO AVOID THE END TIMING
    void FixedUpdate()
    {
        // Sweeping stops at animation frame 160; the bullet dies on the last frame.
        if (b.scon.FRAMEINDEX < 160)
        {
            Vector2 pos = transform.position;

            float ld = b.gun.item.player.plat.LOOKDIR;

            Vector2 l = b.velocity.normalized;

            // Starts a quarter turn to the look side of the velocity and steps 36 degrees back
            // each pass. The six rays span from +90 to -90 degrees, each probed from both ends at
            // length 1.6.
            float angle = Mathf.Atan2(l.y, l.x) + Mathf.PI * 0.5f * ld;

            for (int j = 0; j < 6; j++)
            {
                Vector2 dir = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));

                b.CheckEnemies(pos, dir, 1.6f);
                b.CheckEnemies(pos + dir, -dir, 1.6f);

                Debug.DrawRay(pos, dir);

                angle -= Mathf.PI * 0.2f * ld;
            }
        }

        if (b.scon.ONLASTFRAME)
        {
            b.Die();
        }
    }

    // HIT THE ENEMY
    void Enemy(GameObject s)
    {
        int hitId = s.GetInstanceID();

        if (!enemyIds.Contains(hitId))
        {
            enemyIds.Add(hitId);

            if (b.EnemyHit(s))
            {
                b.EnemyHit(s);
            }

            EnemyBrain e = GameControls.EnemyIn(s);

            if (e != null)
            {
                e.Push(b.velocity.normalized * 4f);
            }

            // Tells the scythe to refill and settle the pending push.
            b.gun.GetComponent<Scythe>().EnemyHit();

            b.gun.item.sfx.ScytheHit();
        }
    }
}
