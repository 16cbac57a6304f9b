/*
 * Steers a fired bullet toward the nearest enemy and sends it off at a new angle each time it hits
 * one. Start hooks the Bullet's wall and subject events and caches the enemies present at that
 * moment. Update re-runs SeekTargets every 0.05–0.1 seconds and bends the velocity toward the
 * chosen target. Enemy deals the damage, sets the new velocity and pushes the enemy, with a 0.1
 * second gap between hits.
 */
using UnityEngine;

public class BouncerBullet : MonoBehaviour
{
    Bullet b;
    float cooldown = 0;

    EnemyBrain[] enemies;
    Vector2 dir;

    Vector2 targetpos;
    float targetCooldown = 0;

    int hits = 0;
    bool hastarget = false;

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

        // Only enemies that exist when the bullet starts are tracked; SeekTargets skips the
        // entries of enemies destroyed since then.
        enemies = FindObjectsOfType<EnemyBrain>();
        dir = b.velocity.normalized;
        hits = 0;
    }
    void Update()
    {
        b.RegularEnemyCheck();


        if (targetCooldown < 0f)
        {
            SeekTargets();
            targetCooldown = Random.Range(0.05f, 0.1f);
        }
        else
        {
            targetCooldown -= Time.deltaTime;
        }


        Vector2 checkdir = b.velocity;
        if (hastarget)
        {
            checkdir = (targetpos - b.position);
        }

        // Moves the velocity by 3×deltaTime per frame toward full movespeed along the target
        // direction, so the bullet curves instead of snapping; with no target it keeps its heading
        // and its speed eases toward movespeed.
        b.velocity = Vector2.Lerp(b.velocity, checkdir.normalized * b.movespeed, 3f * Time.deltaTime);

        b.scon.SetRotationTarget(b.velocity, 0.2f);

        if (cooldown >= 0)
        {
            cooldown -= Time.deltaTime;
        }
    }

    void SeekTargets()
    {
        Vector2 totalSeek = Vector2.zero;
        // Search radius is 5: an enemy at 4 beats one at 4.5, and nothing farther than 5 can
        // become the target.
        float closestdist = 5f;
        foreach(var e in enemies)
        {
            if (e != null)
            {
                float dist = (e.BODYCENTER - b.position).magnitude;
                if (dist < closestdist)
                {
                    closestdist = dist;
                    totalSeek = e.BODYCENTER - b.position;
                    targetpos = e.BODYCENTER;
                }
            }
        }

        // hastarget is cleared on every search, so a target that dies or leaves the radius stops
        // steering the bullet.
        hastarget = false;
        if (totalSeek.magnitude > 0.1f)
        {
            dir = totalSeek.normalized;
            hastarget = true;
        }
    }


    void Wall(GameObject s)
    {
        b.WallHit(s);
        b.Die();
    }
    void Enemy(GameObject s)
    {
        if (cooldown < 0)
        {
            hits = 100;
            hits++;
            b.timealive = 0;
            cooldown = 0.1f;
            b.EnemyHit(s, true);

            // Trace: dir (1,0) gives Atan2(-1,0) = -90°, and cos/sin times -movespeed give (0,
            // movespeed) before the ±10° jitter.
            float angle = Mathf.Atan2(-dir.x, dir.y) * Mathf.Rad2Deg;
            angle += Random.Range(-10f, 10f);

            b.velocity = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * -b.movespeed;


            if (hits > 3)
            {
                b.Die();
            }

            EnemyBrain e = GameControls.EnemyIn(s);
            if (e != null)
            {
                e.Push(b.velocity.normalized * 4);
            }
        }
    }
}
