/*
 * LightningBullet is a homing bolt. Every 0.5 seconds it retargets to the nearest visible,
 * unstunned, non-invincible enemy within 15 units that is close or ahead. Each frame it probes
 * around itself for enemies and walls. It draws its path as a chain of segment objects. A wall hit
 * kills it at once. Each enemy hit restarts its death timer and shortens the delay, so a chain of
 * hits dies faster after the last one. LightningGun spawns one bolt per trigger pull and keeps it
 * alive while ShootPressed holds or during the first 0.3 seconds, braking the player meanwhile.
 */
using UnityEngine;

public class LightningBullet : MonoBehaviour
{
    // VARS
    Bullet b;
    LightningSegment[] segs;
    LightningSegment last;
    int n;

    IndependentFlickerColor flicker;

    /// <summary>
    /// Shared by every bolt; segments are parented here rather than to the bolt, so they can
    /// outlive it.
    /// </summary>
    static GameObject container;
    public SoundEffectsBank sfx;

    // LOGIC VARS
    float lifetime;
    float deadtimer;
    float dieDelay;

    float seekDelay;
    EnemyBrain target;
    int enemyHits;
    float newLineTimer;

    // STARTUP
    void Start()
    {
        sfx = GetComponent<SoundEffectsBank>();
        b = GetComponent<Bullet>();
        b.multipleHitter = true;

        flicker = gameObject.AddComponent<IndependentFlickerColor>();
        flicker.myColor = FlickeringColor.GameColors.BULLET;

        n = 128;

        if (container == null)
        {
            container = new GameObject("lightningSegments");
        }

        segs = new LightningSegment[n];

        b.OnHitWall += Wall;
        b.OnHitSubject += Enemy;

        SeekTargets();

        sfx.LightningGunShoot();

        // Start has already searched once; the next search waits a random 0 to 0.5 seconds.
        seekDelay = Random.Range(0f, 0.5f);

        dieDelay = 0.6f;
    }

    // MAIN LOOP
    void Update()
    {
        // A bolt that fails the on-screen test is destroyed at once.
        if (!CAM.ONSCREEN(transform.position, Vector2.one))
        {
            Destroy(gameObject);
        }

        if (!GameControls.PAUSED)
        {
            UpdateVisuals();
        }

        EnemyCheck();

        // SeekTargets sets the delay back to 0.5, so searches repeat every half second.
        if (seekDelay < 0)
        {
            SeekTargets();
        }
        else
        {
            seekDelay -= Time.deltaTime;
        }

        if (target != null)
        {
            Vector2 dir = (target.BODYCENTER - b.position).normalized;

            float ms = b.movespeed;

            if (GameControls.player.SHARKFINACTIVATED)
            {
                ms *= 2f;
            }

            // A lerp at rate 12 steers the velocity toward the target instead of snapping to it.
            b.velocity = Vector2.Lerp(b.velocity, dir * ms, 12f * Time.deltaTime);
        }

        // The first segment is pinned 0.5 units ahead of the gun along its shoot direction,
        // keeping the bolt anchored at the muzzle.
        if (segs[0] != null)
        {
            Vector2 cp = b.gun.transform.position;
            cp += b.gun.shootdir.normalized * 0.5f;
            segs[0].transform.position = cp;
        }

        lifetime += Time.deltaTime;

        // The time is compared before it grows, and EnemyCheck may reset it earlier in the same
        // frame.
        if (deadtimer > dieDelay)
        {
            b.Die();
        }

        deadtimer += Time.deltaTime;
    }

    // ENEMY CHECK
    void EnemyCheck()
    {
        // CHECKS --------------------------------------------
        float width = 0.5f;

        Vector2 dir = b.velocity.normalized;
        Vector2 pos = b.position;

        // Three random axes per frame. Each is checked from both sides of the bolt with width 0.5.
        for (int j = 0; j < 3; j++)
        {
            Vector2 r = Random.insideUnitCircle;
            b.CheckEnemies(pos - r * width * 0.5f, r, width);
            b.CheckEnemies(pos + r * width * 0.5f, -r, width);
        }

        // Wall checks wait 0.01 seconds and start one width behind the bolt.
        if (lifetime > 0.01f)
        {
            pos -= dir * width;
            b.CheckWalls(pos - dir * width * 0.5f, dir, width);

            b.CheckWalls(pos, Random.insideUnitCircle, width);
        }
    }

    // FIND A TARGET
    void SeekTargets()
    {
        Vector2 bestPos = Vector2.zero;
        Vector2 bestDir = Vector2.zero;
        float bestDist = 15f;

        // Cleared first, so a search with no valid candidate leaves the bolt unguided.
        target = null;

        foreach (EnemyBrain e in FindObjectsOfType<EnemyBrain>())
        {
            if (!e.life.STUNNED && !e.life.invincible)
            {
                Vector2 diff = e.BODYCENTER - b.position;
                float dist = diff.magnitude;

                // Enemies within 2 units count from any side. Farther ones need a direction cosine
                // above 0.25, about 75 degrees off the heading.
                if (dist < 2f || Vector2.Dot(diff.normalized, b.velocity.normalized) > 0.25f)
                {
                    if (dist < bestDist && CanSeeObject(e.BODYCENTER))
                    {
                        bestDist = dist;
                        bestDir = e.BODYCENTER - b.position;
                        bestPos = e.BODYCENTER;

                        target = e;
                    }
                }
            }
        }

        seekDelay = 0.5f;
    }

    // CAN SEE OBJECT
    public bool CanSeeObject(Vector2 target)
    {
        float maxView = 999f;

        Vector2 start = b.position;

        // If the bolt fails the on-screen test with a 2-unit margin, no target counts as visible.
        if (!CAM.ONSCREEN(start, Vector2.one * 2f))
        {
            return false;
        }

        Vector2 dif = target - start;

        GameControls.DrawCross(start, Color.cyan, 0.05f, 0.1f);

        float dist = dif.magnitude;

        if (dist > maxView)
        {
            return false;
        }

        // Any surface-mask collider between bolt and target blocks the view.
        RaycastHit2D ray = Physics2D.Raycast(start, dif, dist, GameSettings.SETTINGS.surfacemask);

        if (ray)
        {
            return false;
        }

        return true;
    }

    // BUMP INTO AN OBJECT
    void Wall(GameObject s)
    {
        b.WallHit(s);

        b.Die();

        sfx.LightningBulletHit();
    }

    // HIT AN ENEMY
    void Enemy(GameObject s)
    {
        b.EnemyHit(s, false);

        // Searching right after a hit lets the bolt jump on to another enemy.
        SeekTargets();

        Vector2 pos = transform.position;

        if (last != null)
        {
            // Sparks appear at the tip of the newest segment when one exists.
            pos = last.CONNECTIONPOINT;
        }

        ParticleBank.SPAWN.Spark(pos, flicker.GenColor(), Random.insideUnitCircle, 3);

        sfx.LightningBulletHit();

        enemyHits++;

        deadtimer = 0f;
        // Starting at 0.6, the delay becomes about 0.4, then 0.266, after successive hits.
        dieDelay *= 0.666f;

        PlayerControls.Rumble(0.05f, 0.7f);
    }

    // ON DESTROY (don't wait for me)
    void OnDestroy()
    {
        // Live segments are flagged to carry on by themselves once the bolt is gone.
        for (int j = 0; j < segs.Length; j++)
        {
            if (segs[j] != null)
            {
                segs[j].onyourown = true;
            }
        }
    }

    // UPDATE VISUALS
    void UpdateVisuals()
    {
        float dd = 0.02f;

        newLineTimer += Time.deltaTime;

        bool newLine = true;

        // A new segment is due at most every 0.02 seconds. Subtracting keeps the leftover time, so
        // the rate holds across uneven frames.
        if (newLineTimer < dd)
        {
            newLine = false;
        }
        else
        {
            newLineTimer -= dd;
        }

        // The color's intensity, measured at full saturation, becomes the exposure, then
        // saturation drops to zero. The result is grey at matching brightness.
        if (LevelSettings.SETTINGS.blackAndWhite)
        {
            flicker.sat = 0.7f;
            flicker.exp = 1f;
            flicker.exp = COLBOT.ColorIntensity(flicker.GenColor());
            flicker.sat = 0f;
        }
        else
        {
            flicker.sat = 0.7f;
            flicker.exp = 1f;
        }

        // Creates at most one missing segment per frame and stops there. Before that point, the
        // first dead segment revives at the bolt when a line is due. The previous tip is ended
        // here and linked to it, and every live segment gets the current color.
        for (int j = 0; j < n; j++)
        {
            if (segs[j] == null)
            {
                GameObject ss = new GameObject("seg");
                ss.transform.SetParent(container.transform);
                segs[j] = ss.AddComponent<LightningSegment>();
                break;
            }
            else if (segs[j] != null)
            {
                if (!segs[j].ALIVE && newLine)
                {
                    segs[j].ComeAlive(transform.position);

                    if (last != null)
                    {
                        last.SetEnd(transform.position);
                        last.SetChild(segs[j]);
                    }

                    last = segs[j];

                    newLine = false;
                }

                if (segs[j].ALIVE)
                {
                    segs[j].SetColor(flicker.COLOR);
                }
            }
            else
            {
                break;
            }
        }
    }
}


public class LightningGun : MonoBehaviour
{
    // VARS
    Gun gun;

    LightningBullet bullet;

    Vector2 shootpos;
    bool shooting;

    float shootingTimer;
    float flaretimer;

    // STARTUP
    void Start()
    {
        gun = GetComponent<Gun>();
        gun.scon.AddAnimation("idle", 24, 6, true);
        gun.OnShoot += Shoot;
        gun.SetSpread(0.1f);
        gun.SetAmmo(9);
        gun.SetShootCD(0.35f);
        gun.AutomaticFire(true);

        name = "lightninggun";
        gun.OnDrop += OnDrop;
    }
    
    // MAIN LOOP
    void Update()
    {
        bool shootpast = shooting;

        if (shooting)
        {
            CAM.SHAKE(0.25f);

            shootingTimer += Time.deltaTime;

            gun.shootCD.Reset();

            if (bullet != null && gun.item.ONPLAYER)
            {
                // The beam continues while ShootPressed is true, or regardless during the first
                // 0.3 seconds.
                if (PlayerControls.ShootPressed() || shootingTimer < 0.3f)
                {
                    if (flaretimer > 0.2f)
                    {
                        gun.MuzzleFlare();

                        flaretimer = 0;

                        shootpos += Random.insideUnitCircle * 0.1f;
                    }
                    else
                    {
                        flaretimer += Time.deltaTime;
                    }

                    Player pp = gun.item.player;

                    Vector2 vel = pp.plat.VELOCITY;

                    // Vertical speed is zeroed and horizontal speed eased toward zero, so the
                    // player hangs in place while firing.
                    vel.y = 0;
                    vel.x = Mathf.Lerp(vel.x, 0f, 6f * Time.deltaTime);

                    pp.plat.VELOCITY = vel;

                    // Returning skips the cleanup below while the beam continues.
                    return;
                }
            }
            // Reached after release past 0.3 seconds, when the gun leaves the player, or when the
            // bolt is gone. Only the LightningBullet component is destroyed.
            if (bullet != null)
            {
                Destroy(bullet);
                bullet = null;
            }

            shooting = false;
            shootingTimer = 0f;
        }
    }

    // ON DROP
    void OnDrop()
    {
    }

    // PULL THE TRIGGER
    void Shoot()
    {
        // Pulls during an active beam are ignored.
        if (!shooting)
        {
            shootpos = gun.item.player.POSITION;

            gun.PushBack(1f);

            bullet = gun.SpawnBullet(20f, 5f, "lightning").GetComponent<LightningBullet>();

            gun.PushPlayer(4f);

            shooting = true;

            PlayerControls.Rumble(0.15f, 0.7f);
        }
    }
}
