/*
 * Core weapon behind every gun type: it tracks ammo and a shot cooldown, reads fire input while
 * carried, and raises events that weapon scripts such as BouncerGun and Lasergun subscribe to. A
 * weapon script configures the Gun with spread, ammo, cooldown and automatic fire, and handles
 * OnShoot by calling SpawnBullet with a mod string that attaches the matching bullet behaviour.
 * Awake wires the Gun into its CarryItem's pickup, drop, bounce and positioning events.
 * FixedUpdate keeps shootdir in line with the carried sprite, and Update counts the cooldown,
 * drops shells and fires.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    public delegate void GunEvent ();
    public event GunEvent OnShoot;
    public event GunEvent OnShootEmpty;
    public event GunEvent OnCanShoot;
    public event GunEvent OnReload;
    public event GunEvent OnReloadStart;
    public event GunEvent OnDrop;
    public event GunEvent OnPickup;

    public enum Type
    {
        rifle = 1,
        shotgun = 2,
        laser = 3,
        rocket = 4,
        lightning = 5,
        scythe = 6,
        nothing = 0
    }

    public Type mType;
    public GameObject pre_bullet;
    public GameObject pre_laser;
    public LayerMask enemymask;

    public SCON scon;
    public CarryItem item;
    public Vector2 shootdir;

    public Cooldown shootCD;
    public Cooldown reloadCD;

    public HUDAmmo hud;

    /// <summary>
    /// spread scales a random point in the unit circle that SpawnBullet adds to shootdir, so 0.25
    /// lets a shot stray by up to a quarter of the aim vector's length.
    /// </summary>
    [SerializeField]
    private float spread = 0.25f;
    [SerializeField]
    private bool dropsshells = true;

    private int ammo = 5;
    private int ammomax = 5;
    /// <summary>
    /// ammocost is subtracted per shot: with cost 2 and 3 rounds, one shot leaves 1 and OUTOFAMMO
    /// becomes true.
    /// </summary>
    private int ammocost = 1;

    private float lowergunDelay = 0;
    private bool automaticfire = false;
    private bool infiniteammo = false;
    /// <summary>
    /// shootingCooldown is separate from shootCD: while it is zero or above, Update reads no fire
    /// input at all; SetCooldown sets it.
    /// </summary>
    private float shootingCooldown = 0;

    public bool OUTOFAMMO
    {
        get
        {
            // True when a shot needs more rounds than remain, e.g. ammo 0 with cost 1.
            return ammo < ammocost;
        }
    }
    public bool AMMOFULL
    {
        get
        {
            return ammo == ammomax;
        }
    }
    public int MAXAMMO
    {
        get
        {
            return ammomax;
        }
        set
        {
            ammomax = value;
        }
    }
    public int AMMO
    {
        get
        {
            return ammo;
        }
        set
        {
            ammo = value;
        }
    }
    public int AMMOCOST
    {
        get
        {
            return ammocost;
        }
    }

    public bool ISRELOADING
    {
        get
        {
            return false;
        }
    }

    public bool ISSHOOTING
    {
        get
        {
            // True while the shot cooldown is still running on a held gun; the deadland
            // auto-reload waits for this to clear.
            return !shootCD.DONE && item.ONPLAYER;
        }
    }
    public Vector2 ShootDir
    {
        get
        {
            return shootdir;
        }
    }

    public void SetReloadCD(float length)
    {
        reloadCD.LENGTH = length;
        reloadCD.Stop();
    }
    public void SetShootCD(float length)
    {
        shootCD.LENGTH = length;
        shootCD.Stop();
    }

    public void SetAmmo(int value)
    {
        // Fills the magazine and sets its size in one step, then refreshes the HUD, which Awake
        // creates if none is assigned.
        ammo = ammomax = value;
        hud.ResetHUD();
    }
    public void SetAmmoCost(int value)
    {
        ammocost = value;
    }

    public void SetSpread(float value = 0.25f)
    {
        spread = value;
    }
    public void AutomaticFire(bool value = true)
    {
        automaticfire = value;
    }

    public void DropShells(bool value = true)
    {
        dropsshells = value;
    }

    void Awake()
    {
        if (hud == null)
        {
            hud = gameObject.AddComponent<HUDAmmo>();
        }

        scon = GetComponentInChildren<SCON>();

        item = GetComponent<CarryItem>();

        // Default timers are 0.15 s between shots and 0.5 s for reloading, both stopped until a
        // shot or a setter changes them.
        shootCD = new Cooldown(0.15f, false);
        shootCD.Stop();
        reloadCD = new Cooldown(0.5f, false);
        reloadCD.Stop();

        // Pickup registers this gun with the player and drop unregisters it; ReloadAnim runs on
        // OnBeforeSetLocPos to set the held pose.
        item.OnPickup += OnPickupFunc;
        item.OnDrop += OnDropFunc;
        item.OnBounce += OnBounce;
        item.OnBeforeSetLocPos += ReloadAnim;
        item.OnBeforePickup += OnBeforePickup;

        shootdir = new Vector2(1, 0);
    }

    void FixedUpdate()
    {
        if (item.ONPLAYER)
        {
            int side = 1;

            // When the player's sprite is flipped (negative x scale), the x part of the rotation
            // is negated: rotation (0.8, 0.6) then gives shootdir (-0.8, 0.6).
            if (item.player.scon.Scale.x < 0)
            {
                side = -1;
            }

            shootdir = new Vector2(side * item.scon.ROTATION.x, item.scon.ROTATION.y);
        }
    }

    void Update()
    {
        if (item.ONPLAYER)
        {
            if (item.player.WRECKED == false)
            {
                // The layer side follows the look direction and flips again while walldir is
                // non-zero, so looking right against a wall gives -1.
                int side = 1;
                if (item.player.plat.LOOKDIR < 0)
                {
                    side = -1;
                }
                if (item.player.plat.walldir != 0)
                {
                    side *= -1;
                }

                item.layeroffset = side;

                // Records whether the cooldown was still running before this frame's Count, so the
                // block below runs only on the frame it finishes.
                bool firstcooled = !shootCD.DONE;
                shootCD.Count();
                
                if (GameControls.BackpackIsActive(Backpack.Type.fastShot))
                {
                    // The fastShot backpack counts the cooldown a second time in the same frame.
                    shootCD.Count();
                }

                if (firstcooled && shootCD.DONE)
                {
                    if (OnCanShoot != null)
                    {
                        OnCanShoot();
                    }
                    item.sfx.GunOnCanShoot();
                    if (dropsshells)
                    {
                        // The shell drops when the cooldown ends rather than at the shot, using
                        // the aim's x for its side.
                        ParticleBank.SPAWN.BulletShell(item.scon, shootdir.x);
                    }
                }

                if (shootingCooldown < 0)
                {
                    if (item.player.GODBOXACTIVATED == false)
                    {
                        // Holding fire repeats shots only for automatic guns with ammo left; for
                        // other guns, or once empty, each press fires once, so an empty automatic
                        // gun clicks once per press.
                        if (automaticfire && !OUTOFAMMO)
                        {
                            if (PlayerControls.ShootPressed())
                            {
                                Shoot();
                            }
                        }
                        else
                        {
                            if (PlayerControls.ShootOnDown())
                            {
                                Shoot();
                            }
                        }
                    }
                    else
                    {
                        // With the GODBOX active, a press shows a speech bubble over the player
                        // instead of firing.
                        if (PlayerControls.ShootOnDown())
                        {
                            ParticleBank.SPAWN.SpeechBubble(item.player.scon, SpeechSubjectBubble.SpeechBubbleType.pface);
                        }
                    }
                }
                else
                {
                    shootingCooldown -= Time.deltaTime;
                }


                // In the level named "deadland" the gun refills itself whenever it is not full and
                // the shot cooldown has finished.
                if (CurrentLevelCounter.IsLevel("deadland") && (!AMMOFULL && !ISSHOOTING))
                {
                    
                    ActuallyReload(true);
                }
            }

            // Eases any recoil or reload offset back to zero at 6×deltaTime per frame.
            item.positionoffset = Vector2.Lerp(item.positionoffset, Vector2.zero, 6 * Time.deltaTime);
        }
    }

    public void SetCooldown(float val = 0.25f)
    {
        shootingCooldown = val;
    }

    void OnBeforePickup()
    {
        // If a gun is already held, it is dropped when ALLOWPICKUP is set; otherwise this pickup
        // is blocked and a reload prompt appears at the item.
        if (item.player.HASGUN)
        {
            if (item.player.ALLOWPICKUP)
            {
                item.player.pickedSomethingUp = true;
                item.onAltar = false;
                if (item.player.HASGUN)
                {
                    item.player.gun.item.Drop();
                }
            }
            else
            {
                item.PreventPickup();
                GameControls.ShowInputPromptReload(item.physics.POSITION);
            }
        }
    }

    void OnPickupFunc()
    {
        item.rotateWithCarrier = false;
        if (OnPickup != null)
        {
            OnPickup();
        }

        if (item.player != null)
        {
            item.player.GetGun(this);
        }

        // Unlocks the gun type in PlayerItemSpawner by the lowercased GameObject name that each
        // weapon script assigns, e.g. "rocketgun" from GrenadeGun.
        if (name.ToLower() == "rifle")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.rifle, "rifle");
        }
        if (name.ToLower() == "shotgun")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.shotgun, "shotgun");
        }
        if (name.ToLower() == "lightninggun")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.lightninggun, "lightninggun");
        }
        if (name.ToLower() == "rocketgun")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.rocketgun, "rocketgun");
        }
        if (name.ToLower() == "lasergun")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.lasergun, "lasergun");
        }
        if (name.ToLower() == "scythe")
        {
            PlayerItemSpawner.Unlock(ref PlayerItemSpawner.inst.scythe, "scythe");
        }

        // Blocks fire input for 0.25 seconds after pickup.
        SetCooldown(0.25f);
    }
    void OnDropFunc()
    {
        if (OnDrop != null)
        {
            OnDrop();
        }

        // Tells the carrier it no longer holds this gun, stops the reload timer and clears the
        // held offset.
        item.player.LoseGun();

        InteruptReload();

        item.positionoffset = Vector2.zero;
    }
    void OnBounce()
    {
        item.sfx.GunBounce();
    }

    void BounceShot()
    {
        shootdir = item.scon.ROTATION;
        // A loose gun fires itself when it moves faster than 3 with its barrel facing away from
        // the last surface touched (positive dot with the normal), and is then thrown along that
        // normal with jitter, times 10.
        if (item.physics.VELOCITY.magnitude > 3 && Vector2.Dot(shootdir, item.physics.LATESTSURFACE.surfacenormal) > 0)
        {
            item.physics.VELOCITY = (item.physics.LATESTSURFACE.surfacenormal + Random.insideUnitCircle * 0.5f) * 10;
            if (OnShoot != null)
            {
                OnShoot();
            }
            if (!infiniteammo)
            {
                ammo -= ammocost;
            }
        }
    }

    /// <summary>
    /// force allows firing without a carrier. An empty shot tells the carrier, when there is one
    /// (OnEmptyGun).
    /// </summary>
    public void Shoot(bool force = false)
    {
        // Without a carrier, a shot happens only with force; when the item is not ONPLAYER the
        // cooldown check is skipped.
        if (item.player == null && !force)
        {
            return;
        }

        if (shootCD.DONE || !item.ONPLAYER)
        {
            if (OUTOFAMMO)
            {
                item.sfx.GunShootEmpty();
                // An empty shot turns the sprite toward (1,0) and notifies the carrier and
                // OnShootEmpty listeners; it spends no ammo and does not restart the cooldown.
                item.scon.SetRotation(new Vector2(1, 0), 180);
                if (item.player != null)
                {
                    item.player.OnEmptyGun();
                }
                if (OnShootEmpty != null)
                {
                    OnShootEmpty();
                }
            }
            else
            {
                // OnShoot runs before ammo is subtracted, so handlers see the count from before
                // the shot.
                if (OnShoot != null)
                {
                    OnShoot();
                }
                if (!infiniteammo)
                {
                    ammo -= ammocost;
                }
                shootCD.Reset(-1);
            }
        }
    }
    public void InfShoot()
    {
        // Checks only the cooldown: it spends no ammo and needs no carrier.
        if (shootCD.DONE)
        {
            if (OnShoot != null)
            {
                OnShoot();
            }
            shootCD.Reset(-1);
        }
    }
    public void MuzzleFlare()
    {
        Vector2 playervelfactor = shootdir;
        // Adds the player's horizontal speed when the player moves the way the gun points, so the
        // flare carries the shooter's motion.
        if(item.player != null && Vector2.Dot(shootdir, item.player.plat.VELOCITY) > 0)
        {
            playervelfactor += new Vector2(item.player.plat.VELOCITY.x, 0);
        }

        ParticleBank.SPAWN.MuzzleFlare(item.scon, playervelfactor, shootdir * 0.64f);
    }

    void ReloadAnim()
    {
        if (ISRELOADING)
        {
            item.defaultrotation = new Vector2(1, -0.75f);
            item.locposoffset = new Vector2(-0.2f, -0.05f);
        }
        else
        {
            if (OUTOFAMMO)
            {
                lowergunDelay += Time.deltaTime;
                // The gun lowers only after 0.25 seconds empty; lowergunDelay goes back to 0 once
                // ammo returns.
                if (lowergunDelay > 0.25f)
                {
                    if (GameControls.player.SHARKFINACTIVATED)
                    {
                        // With SHARKFIN active, the empty gun jitters by up to 0.8 around (1,0) on
                        // each call instead of drooping.
                        item.defaultrotation = Vector2.right + Random.insideUnitCircle*0.8f;
                    }
                    else
                    {
                        item.defaultrotation = new Vector2(1, -0.5f);
                    }
                    item.locposoffset = new Vector2(0, -0.05f);
                }
            }
            else
            {
                lowergunDelay = 0;
                item.defaultrotation = new Vector2(1, 0);
                item.locposoffset = Vector2.zero;
            }
        }
    }
    public void ActuallyReload(bool makesounds = true)
    {
        // Reloading from exactly zero also blocks fire input for 0.25 seconds; the magazine is
        // filled to MAXAMMO whatever it held.
        if (ammo == 0)
        {
            SetCooldown(0.25f);
        }
        ammo = MAXAMMO;
        if (makesounds)
        {
            item.sfx.GunReload();
        }

        if (OnReload != null)
        {
            OnReload();
        }

        DPrtcls.Spawn(3, DPrtcls.Type.sweat, transform.position, scon, -shootdir + Vector2.up);

        StateSaver.AddReload();

        // Kicks the gun using shootdir with x and y swapped: aiming (1,0) with lookdir 1 gives
        // offset (0, -0.2), which Update eases back to zero.
        item.positionoffset = new Vector2(shootdir.y, shootdir.x) * -0.2f * item.lookdir;
    }
    public int PutInAmmo(int amount)
    {
        // OnReload fires whenever the gun was not full before adding, even if amount is 0.
        if (!AMMOFULL)
        {
            if (OnReload != null)
            {
                OnReload();
            }
        }

        ammo += amount;

        // Overflow is returned: with MAXAMMO 5, ammo 3 and amount 4 the total is 7, so 2 is
        // returned and ammo is capped at 5.
        if (MAXAMMO - ammo < 0)
        {
            int wasted = ammo - MAXAMMO;
            ammo = MAXAMMO;
            return wasted;
        }
        return 0;
    }
    public void Reload(float time = 0.5f)
    {
        // Only plays the start sound and raises OnReloadStart when not full; ammo changes only
        // through ActuallyReload or PutInAmmo.
        if (!AMMOFULL)
        {
            item.sfx.GunStartReloading();
            if (OnReloadStart != null)
            {
                OnReloadStart();
            }
        }
    }
    public void InteruptReload()
    {
        reloadCD.Stop();
    }

    public Bullet SpawnBullet(float speed = 25, float lifetime = 5, string mod = "none")
    {
        return SpawnBullet(transform.position, speed, lifetime, mod);
    }
    public Bullet SpawnBullet(Vector2 p, float speed = 25, float lifetime = 5, string mod = "none", bool playerVelAffected = false)
    {
        // dir is shootdir plus a random point within radius spread, not normalized, and
        // playerVelAffected adds the player's velocity; Setup receives this raw vector along with
        // speed.
        Vector2 dir = shootdir + Random.insideUnitCircle * spread;

        if (playerVelAffected)
        {
            dir += item.player.plat.VELOCITY;
        }

        GameObject b = Instantiate(pre_bullet) as GameObject;

        Bullet bs = b.GetComponent<Bullet>();
        bs.gun = this;
        bs.Setup(p, dir, speed, lifetime);

        StateSaver.AddShot();

        bs.gun = this;
        // The mod string picks the behaviour component; any other value, including the default
        // "none", leaves a plain Bullet.
        if (mod == "rifle")
        {
            b.AddComponent<RifleBullet>();
        }
        if (mod == "shotgun")
        {
            b.AddComponent<ShotgunBullet>();
        }
        if (mod == "laser")
        {
            b.AddComponent<LaserBullet>();
        }
        if (mod == "bouncer")
        {
            b.AddComponent<BouncerBullet>();
        }
        if (mod == "lightning")
        {
            b.AddComponent<LightningBullet>();
        }
        if (mod == "grenade")
        {
            b.AddComponent<Grenade>();
        }
        if (mod == "scythe")
        {
            b.AddComponent<ScytheBullet>();
        }

        return bs;
    }

    public void PushPlayer(float force = 1)
    {
        if(item.ONPLAYER)
        {
            Vector2 vel = item.player.plat.VELOCITY;
            if (item.player.ISDUCKING)
            {
                // Ducking cuts recoil to a tenth.
                force *= 0.1f;
            }
            // Recoil is force×3 opposite the aim, and any negative y, falling speed included, is
            // then set to 0; force 2 aimed straight down adds (0, 6).
            vel += shootdir.normalized * -force * 3;
            if (vel.y < 0)
            {
                vel.y = 0;
            }
            item.player.plat.VELOCITY = vel;
        }
    }
    public void PushBack(float amount = 1)
    {
        // Amount 1 squashes the sprite to 1.5 by 0.7, shifts the gun back by 0.2 along the aim and
        // pushes the camera by shootdir×4.
        item.scon.SetScale(1 + amount * 0.5f, 1 - amount * 0.3f, -1);
        item.positionoffset = shootdir * amount * -0.2f;
        CAM.PUSH(shootdir * amount*4);
    }
    public void InfiniteAmmo()
    {
        // After this call Shoot and BounceShot stop subtracting ammo.
        infiniteammo = true;
    }
}
