/*
 * Turns a worn head into a gun that fires its own rifle bullet on a shoot press, with a 0.267
 * second cooldown. It never fires in levels that CurrentLevelCounter.LevelContains matches to
 * "sally". It follows the player's current gun through the player's gun events and the head's own
 * pickup and drop events. It hooks DelayedShoot to that gun's shots and unhooks it on gun drop,
 * head drop or destruction. Each shot kicks the sprite offset back by 0.3, which Update eases back
 * toward 0.2. Each shot also pushes the wearer away from the shot.
 */
using UnityEngine;

public class GunHead : MonoBehaviour
{
    // VARS
    Gun currentGun;
    PlayerHead head;

    // STARTUP
    void Start()
    {
        head = GetComponent<PlayerHead>();

        head.SetAnimation(116);
        head.SetLife(1);

        name = "gunhead";

        GameControls.player.onGunPickup += PickupGun;
        GameControls.player.onGunDrop += DropGun;

        head.item.OnPickup += PickupHead;
        // Dropping the head reuses DropGun, so the head stops listening to the held gun once taken
        // off.
        head.item.OnDrop += DropGun;

        // Passing null hooks into a gun already held if the head starts on the player.
        PickupGun(null);

        head.mType = PlayerHead.HeadType.gun;
    }

    // MAIN LOOP
    void Update()
    {
        xoffset = Mathf.Lerp(xoffset, 0.2f, 12f * Time.deltaTime);

        head.SetSpriteOffset(0.24f, xoffset);

        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }

        if (head.item.ONPLAYER)
        {
            bool shoot = false;

            if (PlayerControls.ShootPressed())
            {
                shoot = true;
            }

            if (CurrentLevelCounter.LevelContains("sally"))
            {
                shoot = false;
            }

            if (cooldown > 0)
            {
                shoot = false;
            }

            if (shoot)
            {
                Shoot();
            }
        }
    }

    // PICK UP HEAD
    void PickupHead()
    {
        if (GameControls.player.HASGUN)
        {
            currentGun = GameControls.player.gun;
            // This checks HASGUN directly instead of whether the head is worn.
            currentGun.OnShoot += DelayedShoot;
        }
    }

    // PICK UP GUN
    void PickupGun(GameObject g)
    {
        if (head.item.ONPLAYER)
        {
            currentGun = GameControls.player.gun;

            if (currentGun != null)
            {
                currentGun.OnShoot += DelayedShoot;
            }
        }
    }

    // DROP GUN
    void DropGun()
    {
        DropGun(null);
    }

    // OVERLOAD TO WORK WITH EVENTS
    void DropGun(GameObject g)
    {
        if (currentGun != null)
        {
            currentGun.OnShoot -= DelayedShoot;

            currentGun = null;
        }
    }

    // REMOVE EVENTS ON DESTROY
    void OnDestroy()
    {
        // The gun handler and both player handlers are removed so the destroyed component gets no
        // further callbacks.
        DropGun(null);

        GameControls.player.onGunPickup -= PickupGun;
        GameControls.player.onGunDrop -= DropGun;
    }

    // WAIT A BIT BEFORE FIRING
    void DelayedShoot()
    {
        loadingup = true;

        // Half the gun's reload length, capped at 0.1: a length of 0.3 gives min(0.15, 0.1) = 0.1.
        timer = Mathf.Min(GameControls.player.gun.reloadCD.LENGTH * 0.5f, 0.1f);
    }

    // SHOOT
    void Shoot()
    {
        loadingup = false;

        if (head.item.ONPLAYER)
        {
            Vector2 r = head.scon.ROTATION;

            // Turns the head's facing vector a quarter turn against lookdir. With lookdir 1 and
            // ROTATION (0,1), the angle is 90 minus 90 degrees, so the shot goes along +x.
            float angle = Mathf.Atan2(r.y, r.x) + -Mathf.PI * 0.5f * head.item.lookdir;

            Vector2 dir = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));

            Vector2 origin = new Vector2(transform.position.x + r.x * 0.2f + head.item.lookdir * 0.1f, transform.position.y + r.y * 0.24f);

            // Up to 0.05 of random jitter goes into the bullet only. The camera push, flare and
            // recoil use the clean direction.
            Vector2 actualDir = dir + Random.insideUnitCircle * 0.05f;

            GameObject g = Instantiate(bullet_prefab);

            Bullet b = g.GetComponent<Bullet>();
            b.Setup(origin, actualDir, 25f, 15f);
            CAM.PUSH(dir * 0.5f);
            StateSaver.AddShot();

            g.AddComponent<RifleBullet>();

            head.item.sfx.RifleShoot();

            Vector2 partVelOffset = dir;

            if (head.item.player != null)
            {
                // The player's horizontal speed is added to the flare only when moving with the
                // shot, so the particles keep pace.
                if (Vector2.Dot(dir, head.item.player.plat.VELOCITY) > 0)
                {
                    partVelOffset += new Vector2(head.item.player.plat.VELOCITY.x, 0);
                }
            }

            ParticleBank.SPAWN.MuzzleFlare(head.scon, partVelOffset, head.scon.ROTATION * 0.3f + dir * 0.64f);

            xoffset -= 0.3f;
            cooldown = 0.267f;

            float force = 1f;
            Player pp = head.item.player;

            Vector2 vel = pp.plat.VELOCITY;

            if (pp.ISDUCKING)
            {
                force *= 0.1f;
            }

            // Recoil is 3 against the shot, or 0.3 while ducking. Any negative y is then cleared,
            // so a shot also halts a fall.
            vel += dir.normalized * -force * 3f;

            if (vel.y < 0)
            {
                vel.y = 0;
            }

            pp.plat.VELOCITY = vel;
        }
    }

    // VARS
    public GameObject bullet_prefab;
    int ammo = -1;
    bool loadingup;

    float timer;
    float xoffset;
    float cooldown;
}
