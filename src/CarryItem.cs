/*
 * Lets an object be picked up by the player, follow them with sway and rotation, and be dropped or
 * thrown off again. While not carried, Update picks the item up once the player is within
 * pickupDistance, provided pickup is allowed and pickupCD reports DONE. While carried, Update
 * copies the player's visual state, computes a rotation and places the item through
 * StayOnPosition. Every Drop overload ends in Drop(bool, float), which fires OnDrop or OnHurtDrop,
 * resets pickupCD and pops the item off through its PhysicsObject. Pickup resets throwCD, and
 * drops are ignored until it reports DONE, so an item cannot be dropped in the same moment it is
 * grabbed. The public events let other components react to, or veto, each step.
 */
using UnityEngine;

public class CarryItem : MonoBehaviour
{
    public delegate void CarryItemEvent();
    public event CarryItemEvent OnBeforePickup;
    public event CarryItemEvent OnPickup;
    public event CarryItemEvent OnDrop;
    public event CarryItemEvent OnHurtDrop;
    public event CarryItemEvent OnBounce;
    public event CarryItemEvent OnBeforeSetLocPos;

    #region setup
    [Header("Settings")]
    public float pickupDistance = 1.0f;
    public float pickupDistanceTarget = 1.0f;
    public int layeroffset = -1;
    public float shakeamount = 1;
    public float rotationmod = 1;
    public bool rotateWithCarrier = false;
    public Vector2 defaultrotation = new Vector2(0, 1);
    public Vector2 locposoffset = Vector2.zero;
    public Vector2 offset = Vector2.zero;
    public Vector2 shakespeed = new Vector2(35, 20);
    public float dropthrowmod = 1;

    [Header("dont touch these")]
    public SCON scon;
    public Player player;
    public Vector2 locpos;
    public Vector2 positionoffset;
    public PhysicsObject physics;
    public SoundEffectsBank sfx;
    public Cooldown pickupCD;
    public Cooldown rumbleCD;
    public Cooldown throwCD;
    public int lookdir;
    public bool onAltar = false;
    LightCreator lights;
    private bool canpickup = true;
    private bool underLevel = false;
    private bool onPlayer = false;
    private bool beenOnPlayer = false;
    public Vector2 POSITION
    {
        get { return transform.position; }
    }
    public bool ONPLAYER
    {
        get { return onPlayer; }
    }
    public bool BEENONPLAYER
    {
        get { return beenOnPlayer; }
    }
    public bool UNDERLEVEL
    {
        get
        {
            return underLevel;
        }
    }
    #endregion
    private void Awake()
    {
        physics = GetComponent<PhysicsObject>();
        scon = GetComponentInChildren<SCON>();
        sfx = gameObject.AddComponent<SoundEffectsBank>();
        lights = GetComponent<LightCreator>();
        pickupCD = new Cooldown(0.5f, false);
        canpickup = true;
        rumbleCD = new Cooldown(0.2f, false);
        throwCD = new Cooldown(0.1f, false);
        throwCD.Stop();

        pickupCD.Reset(-1);
    }
    void Start()
    {
        // A player death drops whatever is carried; the handler is removed again in OnDestroy.
        GameControls.player.life.OnDeath += Drop;
        physics.OnHitSurface += HitSurface;
        shaketimer = -323;
        // An item that starts without an assigned carrier is popped loose into the world straight
        // away.
        if (player == null)
        {
            Drop();
        }
        lookdir = UnityEngine.Random.Range(0, 100) < 50 ? 1 : -1;
        lookdir = -1;
        scon.SetScaleFully(lookdir, 1);
    }
    private void OnDestroy()
    {
        GameControls.player.life.OnDeath -= Drop;
    }
    private void FixedUpdate()
    {
        if (ONPLAYER)
        {
            // Mirrors the item to match the sign of the carrier's horizontal scale.
            lookdir = 1;
            if (player.scon.Scale.x < 0)
                lookdir = -1;
            transform.localScale = new Vector3(lookdir, 1, 1);
        }
    }
    public void SetLookdir(int ld)
    {
        lookdir = ld;
        transform.localScale = new Vector3(lookdir, 1, 1);
    }
    void Update()
    {
        if (ONPLAYER)
        {
            // While carried, flicker alpha, sorting layer (offset by layeroffset), colour and hue
            // are copied from the carrier every frame so the item draws as part of it.
            scon.flicker.alpha = player.scon.flicker.alpha;
            scon.SetSortingLayers(player.scon.SortingLayer + layeroffset);
            scon.FLICKER.GetModifierColorFrom(player.scon.FLICKER);
            lights.Dim();
            scon.FLICKER.myColor = player.scon.FLICKER.myColor;
            scon.FLICKER.hueoffset = player.scon.FLICKER.hueoffset;
            if (!player.WRECKED)
            {
                if (!Shaking())
                {
                    // Shaking always rewrites locpos; when the carrier is not moving or shooting,
                    // that sway is eased toward zero at rate 18 per second.
                    locpos = Vector2.Lerp(locpos, Vector2.zero, 18.0f * Time.deltaTime);
                }
                float originalrot = Mathf.Atan2(defaultrotation.y, defaultrotation.x);
                float playerrotation = 0;
                if (rotateWithCarrier)
                {
                    playerrotation = Mathf.Atan2(player.scon.ROTATION.y, player.scon.ROTATION.x * lookdir);
                    // Subtracting a quarter turn makes an upright carrier add nothing. For
                    // ROTATION (0,1), Atan2(1, 0) is pi/2, and pi/2 minus pi/2 is 0, so only
                    // defaultrotation and the halved shake angle remain.
                    playerrotation -= 1.5707963267948966192313216916398f;
                }
                float shakerotation = Mathf.Atan2(shakedir.y, shakedir.x) * 0.5f;
                scon.SetRotationFully(new Vector2(Mathf.Cos(originalrot + playerrotation + shakerotation), Mathf.Sin(originalrot + playerrotation + shakerotation)));
            }
            StayOnPosition();
            lights.isPlayer = true;
        }
        if (!ONPLAYER)
        {
            if (canpickup && pickupCD.DONE)
            {
                Player p = GameControls.player;
                // A carrier that is wrecked can still pick up if its controls allow getting up,
                // but never while dead or while input is blocked.
                var cond = (p.controls.canGetUp || !p.WRECKED) && !p.life.DEAD && PlayerControls.allowInput;
                float dist = (POSITION - p.POSITION).magnitude;
                if (cond && dist < pickupDistance)
                {
                    Pickup(p, dist);
                }
                // Other code can change pickupDistance; here it eases back toward
                // pickupDistanceTarget at rate 6 per second.
                pickupDistance = Mathf.Lerp(pickupDistance, pickupDistanceTarget, 6 * Time.deltaTime);
            }
        }
        throwCD.Count();
        pickupCD.Count();
        // canpickup is restored at the end of every frame, so PreventPickup or a drop only blocks
        // pickup until then. pickupCD provides the longer wait.
        canpickup = true;
        if (!rumbleCD.DONE)
        {
            // While a rumble is running, the shake level is held at full each frame.
            shaketimer = 1;
            rumbleCD.Count();
        }
    }
    private void StopFallingOffScreen()
    {
        Vector2 floor = transform.position;
        float cutoff = LevelSettings.SETTINGS.levelfloor + -10;
        underLevel = false;
        if (floor.y < cutoff)
        {
            underLevel = true;
            Vector2 pos = transform.position;
            pos.y = cutoff;
            transform.position = pos;
            if (physics.Active)
                physics.VELOCITY = new Vector2(0, 0);
        }
    }
    private void StayOnPosition()
    {
        Vector2 playerpos = player.POSITION;
        Vector2 pos = locpos;
        // Angle of offset measured from straight up, mirrored by lookdir, then turned by the
        // carrier's rotation. Example: offset (0,1) on an upright carrier gives ang 0 and tang
        // pi/2, so the item sits 1 unit above the carrier, moved by its sway (locpos).
        float ang = Mathf.Atan2(-offset.x * lookdir, offset.y);
        float tang = Mathf.Atan2(player.scon.ROTATION.y, player.scon.ROTATION.x);
        pos += new Vector2(Mathf.Cos(ang + tang), Mathf.Sin(ang + tang)) * offset.magnitude;
        // Shifts the item up by half of any vertical stretch of the carrier. For example, Scale.y
        // 1.2 gives 0.1 units up.
        Vector2 scale = new Vector2(0, player.scon.Scale.y - 1) * 0.5f;
        // With lerpToPosition the item eases toward its slot at rate 3 per second instead of
        // snapping there.
        if (lerpToPosition)
        {
            transform.position = Vector2.Lerp(transform.position, playerpos + pos + positionoffset + scale, 3 * Time.deltaTime);
        }
        else
        {
            transform.position = playerpos + pos + positionoffset + scale;
        }
    }
    private float shaketimer;
    private float jumptimer;
    public bool lerpToPosition = false;
    Vector2 shakedir;
    /// <summary>
    /// Returns whether the carrier is moving on the ground or shooting, and recomputes locpos and
    /// shakedir as a side effect. shaketimer climbs or falls by 10 per second and is clamped to 0
    /// to 1. The amplitude multiplier is 1.1 while moving, 0.5 when still, and 0.3 during the walk
    /// animation.
    /// </summary>
    private bool Shaking()
    {
        bool playershaking = false;
        float u_shakeamount = shakeamount * 1.1f;
        if (!player.plat.moving) u_shakeamount = shakeamount * 0.5f;
        if (player.plat.GROUNDED && player.plat.moving)
        {
            if (player.scon.ANIMNAME == "walk") u_shakeamount = shakeamount * 0.3f;
            shaketimer += Time.deltaTime * 10;
            playershaking = true;
        }
        else if (player.HASGUN && player.gun.ISSHOOTING)
        {
            shaketimer += Time.deltaTime * 10;
            playershaking = true;
        }
        else
        {
            shaketimer -= Time.deltaTime * 10;
        }
        shaketimer = Mathf.Clamp01(shaketimer);
        Vector2 u_shakespeed = shakespeed;
        if (ONPLAYER)
        {
            if (player.plat.swimming.INWATER)
            {
                // In water the sway runs at a fifth of its normal speed.
                u_shakespeed *= 0.2f;
            }
        }
        Vector2 shakepos = new Vector2(Mathf.Sin(Time.time * u_shakespeed.x) * shaketimer * 0.5f, Mathf.Cos(Time.time * u_shakespeed.y) * shaketimer);
        // Runs just before locpos is written, so handlers that change locposoffset or shake
        // settings take effect this frame.
        if (OnBeforeSetLocPos != null) OnBeforeSetLocPos();
        // With zero locposoffset, full shake, a peak shakepos of (0.5, 1), LOOKDIR 1 and amount
        // 1.1, this gives (0.5+0.8, 1+0.4) × 0.075 × 1.1 ≈ (0.107, 0.116).
        locpos = new Vector2(locposoffset.x * lookdir, locposoffset.y) + (shakepos + new Vector2(player.plat.LOOKDIR * 0.8f * shaketimer, 0.4f * shaketimer)) * 0.075f * u_shakeamount;
        if (!rumbleCD.DONE)
        {
            // A rumble doubles only the rotational shake; the positional sway has already been
            // computed.
            u_shakeamount *= 2;
        }
        shakedir = Vector2.right + shakepos * u_shakeamount * rotationmod;
        return playershaking;
    }
    public void Pickup(Player p, float dist, bool force = false)
    {
        scon.SetScaleFully(1, 1);
        player = p;
        bool prevpickup = canpickup;
        // OnBeforePickup runs before the canpickup test, so a handler can veto this pickup by
        // calling PreventPickup. Passing force skips both the event and the veto.
        if (!force && OnBeforePickup != null)
            OnBeforePickup();
        if ((canpickup && pickupCD.DONE) || force)
        {
            if (OnPickup != null)
                OnPickup();
            // PreventPickup also clears player, so a forced pickup after a veto does not attach
            // the item.
            if (player != null)
            {
                if (lerpToPosition)
                {
                    transform.SetParent(player.transform, true);
                }
                else
                {
                    transform.parent = player.transform;
                    transform.localPosition = Vector2.zero;
                }

                physics.Deactivate();
                onPlayer = true;
                beenOnPlayer = true;
                onAltar = false;
                // Starts throwCD so that a Drop arriving right after pickup is ignored.
                throwCD.Reset(-1);
            }
        }
    }
    public void PreventPickup()
    {
        canpickup = false;
        player = null;
    }
    public void Drop()
    {
        Drop(1);
    }
    public void Drop(float dropdir)
    {
        Drop(false, dropdir);
    }
    public void Drop(bool onhurt, float dropdir = 1)
    {
        // Drops during throwCD are ignored entirely: no events fire and the item stays where it
        // is.
        if (!throwCD.DONE)
            return;
        if (ONPLAYER)
        {
            if (onhurt && OnHurtDrop != null)
            {
                OnHurtDrop();

            }
            else if (OnDrop != null)
            {
                OnDrop();
            }
            pickupCD.Reset(-1);
            canpickup = false;
        }
        float throwdir = 1;
        if (player != null)
        {
            throwdir = player.plat.LOOKDIR;
        }
        // The push direction is the carrier's look direction × dropthrowmod × dropdir. For
        // example, a carrier facing left (-1) with both multipliers at 1 sends the item left.
        physics.PopOff(throwdir * dropthrowmod * dropdir, 3);
        // A carried item is moved to the player's position so it leaves from the carrier rather
        // than from its offset slot.
        if (ONPLAYER)
            transform.position = GameControls.player.POSITION;
        onPlayer = false;
    }
    private void HitSurface()
    {
        // OnBounce fires only for impacts faster than 1 unit per second.
        if (physics.VELOCITY.magnitude > 1)
        {
            if (OnBounce != null)
                OnBounce();
        }
    }
    public void Rumble(float time = 0.1f, float scale = 1.25f)
    {
        // Sets the rumble length, restarts it and rescales the sprite; while it runs, Update keeps
        // the shake level at full.
        rumbleCD.LENGTH = time;
        rumbleCD.Reset(-1);
        scon.SetScale(scale, scale);
    }
}
