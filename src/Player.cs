using UnityEngine;

/// <summary>
/// The player: a body (plat) that walks and jumps, its life, and the head and backpack it carries.
/// A hit knocks it down (WRECKED) and costs the worn head a point of its life; a hit while down
/// kills. A wrecked player that may get up stands up on jump (OnYourFeet).
/// </summary>
public class Player : MonoBehaviour
{
    public LifeShit life;
    public bool WRECKED;
    public SCON scon;
    public PlatformerBrain plat;
    public PlayerControls controls;
    public SoundEffectsBank sfx;
    public PlayerHead head;
    public Backpack backpack;
    public bool controllable = true;
    public bool notWrecked;
    public bool pickedSomethingUp;
    public bool ankhed;
    public bool GODBOXACTIVATED;
    public bool SHARKFINACTIVATED;

    Cooldown hurtCD = new Cooldown(1);

    /// <summary>
    /// The player has the ankh, which brings it back once after dying.
    /// </summary>
    public static bool ANKHED
    {
        get { return GameControls.player != null && GameControls.player.ankhed; }
    }
    public Vector2 POSITION
    {
        get { return plat.POSITION; }
        set { plat.POSITION = value; }
    }
    public bool HASHEAD
    {
        get { return head != null; }
    }
    public bool HASBACKPACK
    {
        get { return backpack != null; }
    }
    public bool ISDUCKING
    {
        get { return plat.ducking && !WRECKED; }
    }
    /// <summary>
    /// True for the rest of the frame in which something was picked up.
    /// </summary>
    public bool JUSTPICKEDSOMETHING
    {
        get { return pickedSomethingUp; }
    }
    /// <summary>
    /// Swapping for an item of a kind already carried needs the reload button, one item a press.
    /// </summary>
    public bool ALLOWPICKUP
    {
        get { return PlayerControls.ReloadOnDown() && !pickedSomethingUp; }
    }

    public Gun gun;

    public delegate void PlayerItemEvent(GameObject item);
    public event PlayerItemEvent onGunPickup;
    public event PlayerItemEvent onGunDrop;

    public bool HASGUN
    {
        get { return gun != null; }
    }
    public bool HASNOTHING
    {
        get { return !HASHEAD && !HASGUN && !HASBACKPACK; }
    }

    public void GetGun(Gun g)
    {
        gun = g;
        if (onGunPickup != null)
            onGunPickup(g.gameObject);
    }

    public void LoseGun()
    {
        GameObject g = gun != null ? gun.gameObject : null;
        gun = null;
        if (onGunDrop != null)
            onGunDrop(g);
    }

    /// <summary>
    /// The gun clicked empty: the player sweats.
    /// </summary>
    public void OnEmptyGun()
    {
        DPrtcls.Spawn(DPrtcls.Type.sweat, POSITION + Vector2.up * 0.5f, scon, Vector2.up);
    }

    void Awake()
    {
        GameControls.player = this;
        life = GetComponent<LifeShit>();
        plat = GetComponent<PlatformerBrain>();
        controls = GetComponent<PlayerControls>();
        sfx = GetComponent<SoundEffectsBank>();
        scon = GetComponentInChildren<SCON>();
        hurtCD.Stop();
    }

    void Start()
    {
        // The sprite's animations that others play on it: idle, and the death's (DeathEffect).
        scon.AddAnimation("idle", 0, 6);
        scon.AddAnimation("dead", 6, 1);
        scon.AddAnimation("deaddrop", 7, 4, false);
        scon.AddAnimation("deadfalling", 11, 2);
    }

    void Update()
    {
        // The shotgun sets notWrecked while it holds the player still itself.
        if (!notWrecked)
            plat.canmove = controllable && !WRECKED && !life.DEAD;
        if (WRECKED && !life.DEAD && controllable && plat.GROUNDED && PlayerControls.JumpOnDown())
        {
            if (controls.canGetUp)
                OnYourFeet();
            else
                plat.AirJump(0.3f, true);
        }
        scon.SetScaleFully(plat.LOOKDIR, 1);
        hurtCD.Count();
    }

    void LateUpdate()
    {
        pickedSomethingUp = false;
    }

    /// <summary>
    /// Makes the player ready for a new level: standing, still, and in control.
    /// </summary>
    public void DefaultSetup(int index)
    {
        if (index == 0)
            GameControls.player = this;
        plat.VELOCITY = Vector2.zero;
        controllable = true;
        notWrecked = false;
        pickedSomethingUp = false;
        sfx.PlayerSpawn();
    }

    /// <summary>
    /// A hit from dir. Ignored while dead or for a second after the last hit; an invincible player
    /// only raises its life's OnHurtButInvincible.
    /// </summary>
    public void Hurt(Vector2 dir)
    {
        if (life.DEAD || !hurtCD.DONE)
            return;
        if (life.invincible)
        {
            life.Hurt(dir);
            return;
        }
        hurtCD.Reset(-1);
        if (WRECKED)
        {
            life.Hurt(dir);
            if (life.DEAD)
                sfx.PlayerDeath();
            return;
        }
        if (HASHEAD)
            head.life.Hurt(dir);
        GetWrecked(dir.x, false);
    }

    /// <summary>
    /// Knocks the player down, thrown sideways by dir (-1 to 1) and up; silent leaves out the sound
    /// and the throw.
    /// </summary>
    public void GetWrecked(float dir, bool silent)
    {
        WRECKED = true;
        plat.canmove = false;
        StateSaver.AddWrecked();
        // Everything carried falls off; the head and the backpack too.
        if (HASGUN)
            gun.item.Drop(true, dir);
        if (HASBACKPACK)
            backpack.item.Drop(true, dir);
        if (HASHEAD)
            head.item.Drop(true, dir);
        if (!silent)
        {
            plat.VELOCITY = new Vector2(Mathf.Clamp(dir, -1, 1) * 6, 8);
            sfx.PlayerHurt();
        }
    }

    /// <summary>
    /// Meeting item while carrying held of its kind: with the reload press held drops and item is
    /// taken, as a gun is; otherwise item stays and the reload prompt shows.
    /// </summary>
    public void SwapOrRefuse(CarryItem item, CarryItem held)
    {
        if (ALLOWPICKUP)
        {
            pickedSomethingUp = true;
            held.Drop();
        }
        else
        {
            item.PreventPickup();
            GameControls.ShowInputPromptReload(item.physics.POSITION);
        }
    }

    /// <summary>
    /// Stands the player back up after being wrecked or brought back to life.
    /// </summary>
    public void OnYourFeet()
    {
        WRECKED = false;
        scon.SetRotationFully(Vector2.up);
        sfx.PlayerGetBackUp();
    }

    public void LoseHead()
    {
        head = null;
    }

    public void LoseBackpack()
    {
        backpack = null;
    }
}
