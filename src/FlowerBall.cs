/*
 * Runs a flower that grows at its start position, floats upward as a ball, and pops back to the
 * ground state in a timed cycle. Update advances the shared delay timer: the ball regrows after 1
 * second, floats after 4 seconds and pops once delay passes a random lifetime of 18 to 23 seconds.
 * While floating, FixedUpdate checks for player contact, and so do the surface and boss-collision
 * callbacks; each of them can pop it early. StopFloating is the single reset path: it snaps the
 * object back to startpos, rerolls lifetime and speed, and plays effects only when the ball was
 * floating on screen.
 */
using UnityEngine;

public class FlowerBall : MonoBehaviour
{
    SCON scon;
    PhysicsObject phys;
    LightCreator lights;
    Vector2 startpos;
    SoundEffectsBank sfx;

    bool floating;
    public float delay;
    float lifetime, speed, dimdelay;
    /// <summary>
    /// Horizontal scale sign, either 1 or -1; each reset flips it with 50% chance, which mirrors
    /// the sprite.
    /// </summary>
    int ld = 1;
    public float movementspeed = 1f;

    void Start()
    {
        sfx = gameObject.AddComponent<SoundEffectsBank>();
        scon = GetComponentInChildren<SCON>();
        phys = GetComponent<PhysicsObject>();
        scon.AddAnimation("ball", 243, 6, true);
        scon.AddAnimation("grounded", 249, 6, true);
        // Starts at zero scale and grows toward (ld, 1), so each flower pops into view.
        scon.SetScale(0f, 0f, -1);
        scon.SetScaleTarget(ld, 1f, -1f);
        startpos = transform.position;
        // The reset runs first, while delay is still at its initial value, so its delay reroll is
        // skipped; the next line then staggers instances by starting each between 20 and 0 seconds
        // before the grow threshold.
        StopFloating();
        delay = Random.Range(-20f, 0f);
        phys.OnHitSurface += phys_OnHitSurface;
        lights = GetComponent<LightCreator>();

        if (CurrentLevelCounter.IsLevel("SpaceSally"))
        {
            scon.SetSortingLayers(-2100, 1);
        }
    }

    void phys_OnHitSurface()
    {
        // A normal with y below 0.2 means a wall or ceiling rather than a floor, so only those
        // hits pop the ball.
        if (phys.LATESTSURFACE.surfacenormal.y < 0.2f)
        {
            StopFloating();
        }
    }
    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.CompareTag(BigBossHitbox.BOSSTAG))
            StopFloating();
    }
    /// <summary>
    /// Shared by every flower ball and advanced once per on-screen pop; grow sounds use this index
    /// plus 7.
    /// </summary>
    static int flowerballpopindex = 0;

    void Update()
    {
        if (floating)
        {
            // Damps toward zero at rate 0.25 and pulls toward the upward target at rate 0.75, so
            // for small frame times the speed settles near 0.75 of the target. With speed 1 and
            // movementspeed 1, it rises at about 0.75 units per second.
            phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, Vector2.zero, 0.25f * Time.deltaTime);
            phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, Vector2.up * speed * movementspeed, 0.75f * Time.deltaTime);
        }
        else if (GameControls.player.WRECKED)
        {
            lights.Dim();
            dimdelay = Random.Range(0f, 2f);
            return;
        }
        if (dimdelay > 0f)
        {
            lights.Dim();
            dimdelay -= Time.deltaTime;
        }
        // The checks run from the highest threshold down, so only one stage acts each frame.
        if (delay > lifetime)
        {
            if (floating) 
                StopFloating();
        }
        else if (delay > 4f)
        {
            if (!floating)
                StartFloating();
        }
        else if (delay > 1f)
        {
            if (!floating)
                scon.SetScaleTarget(ld, 1f, -1f);
        }
        delay += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (floating)
        {
            PlayerBopping();
        }
    }

    void PlayerBopping()
    {
        if (GameControls.OnPlayer(gameObject, 0.25f))
        {
            // A grounded or rising player shoves the ball; only a player falling onto it gets
            // bounced.
            if (GameControls.player.plat.GROUNDED || GameControls.player.plat.VELOCITY.y > 0f)
            {
                GetPushed();
            }
            else
            {
                PushPlayer();
            }
        }
    }

    void GetPushed()
    {
        // Eases the ball toward half the player's velocity at rate 12 per second.
        phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, GameControls.player.plat.VELOCITY * 0.5f, 12 * Time.deltaTime);
    }
    void PushPlayer()
    {
        if (!GameControls.player.WRECKED)
        {
            // The bounce sets 15 units per second upward and restores the double jump; the ball
            // pops even when the player is wrecked.
            GameControls.player.plat.VELOCITY = Vector2.up * 15f;
            GameControls.player.plat.CANDOUBLEJUMP = true;
        }
        StopFloating();
        DPrtcls.Spawn(3, DPrtcls.Type.blood, transform.position, scon, Vector2.down * 0.5f);
    }

    void StartFloating()
    {
        scon.LoadAnimation("ball", true);
        phys.SetWeight(0f);
        // Squashes to 1.4 by 0.7 (mirrored by ld) as floating begins.
        scon.SetScale(ld * 1.4f, 0.7f, -1);
        floating = true;

        sfx.FlowerGrow(flowerballpopindex + 7);
    }
    void StopFloating()
    {
        // Particles and the pop sound need a floating ball on screen, so the shared index only
        // advances then.
        if (floating && CAM.ONSCREEN(transform.position, Vector2.one))
        {
            Vector2 pos = transform.position;
            DPrtcls.Spawn(DPrtcls.Type.sweat, pos, scon, Vector2.down * 0.5f);
            DPrtcls.Spawn(DPrtcls.Type.sweat, pos, scon, Random.insideUnitCircle * 0.25f);
            DPrtcls.Spawn(3, DPrtcls.Type.flare, pos, scon, Vector2.down * 2f);
            DPrtcls.Spawn(DPrtcls.Type.smallexplosion, pos, scon);

            sfx.FlowerBop(flowerballpopindex);
            flowerballpopindex++;
        }

        floating = false;
        scon.LoadAnimation("grounded", true);
        phys.SetWeight(3f);
        scon.SetScaleFully(0f, 0f);
        phys.POSITION = startpos;
        phys.VELOCITY = Vector2.zero;
        // Only a positive delay is reset to around zero, which puts the next float about 4 seconds
        // away.
        if (delay > 0f)
        {
            delay = Random.Range(-0.5f, 0.5f);
        }
        if (Random.Range(0, 100) < 50)
            ld *= -1;
        
        lifetime = Random.Range(18f, 23f);
        speed = Random.Range(0.8f, 1.2f);
    }
}
