using UnityEngine;

/// <summary>
/// Moves a round body over the level's surfaces: gravity by weight, and on the player, walking,
/// jumping with air jumps, wall sliding and wall jumps, ducking and swimming from PlayerControls.
/// Without a Player on the object (a chest, a door) it only falls and rests on the ground.
/// </summary>
public class PlatformerBrain : MonoBehaviour
{
    public float weight = 3;
    public bool canmove = true;
    public bool moving;
    public bool jumping;
    public bool ducking;
    public int currentjumpcount;
    public int walldir;
    public RaycastHit2D lastSurface;
    public WaterPhysicsObject swimming;
    public Rigidbody2D body;
    public CircleCollider2D circ;

    float walkspeed = 9;
    float jumpspeed = 15;
    int airjumps = 1;
    float wallslidespeed = 3;
    Vector2 walljump = new Vector2(9, 14);
    float maxfallspeed = 25;

    Player player;
    SoundEffectsBank sfx;
    bool grounded;
    int lookdir = 1;

    public Vector2 POSITION
    {
        get { return body.position; }
        set { body.position = value; }
    }
    public Vector2 VELOCITY
    {
        get { return body.velocity; }
        set { body.velocity = value; }
    }
    public bool GROUNDED
    {
        get { return grounded; }
    }
    /// <summary>
    /// Touching a wall in the air; walldir says on which side.
    /// </summary>
    public bool ONWALL
    {
        get { return !grounded && walldir != 0; }
    }
    public int LOOKDIR
    {
        get { return lookdir; }
    }
    /// <summary>
    /// True while an air jump is left; setting it gives the air jumps back or uses them up.
    /// </summary>
    public bool CANDOUBLEJUMP
    {
        get { return currentjumpcount < airjumps; }
        set { currentjumpcount = value ? 0 : airjumps; }
    }

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        if (body == null)
            body = gameObject.AddComponent<Rigidbody2D>();
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        circ = GetComponent<CircleCollider2D>();
        if (circ == null)
            circ = gameObject.AddComponent<CircleCollider2D>();
        swimming = GetComponent<WaterPhysicsObject>();
        if (swimming == null)
            swimming = gameObject.AddComponent<WaterPhysicsObject>();
        player = GetComponent<Player>();
        sfx = GetComponent<SoundEffectsBank>();
    }

    void Update()
    {
        bool wasgrounded = grounded;
        CheckSurfaces();
        Vector2 vel = VELOCITY;
        bool inwater = swimming.INWATER;
        body.gravityScale = inwater ? weight * 0.3f : weight;

        Vector2 stick = Vector2.zero;
        bool controlled = player != null && canmove;
        if (controlled)
            stick = PlayerControls.StickInput();

        // Ducking: holding down on the ground stops walking; the player still turns.
        bool wasducking = ducking;
        ducking = controlled && grounded && stick.y < -0.5f;
        if (player != null && ducking != wasducking)
        {
            if (ducking)
                sfx.PlayerDuckCrouch();
            else
                sfx.PlayerDuckNormal();
        }
        float h = stick.x;
        if (Mathf.Abs(h) > 0.1f)
            lookdir = h > 0 ? 1 : -1;
        if (ducking)
            h = 0;
        moving = Mathf.Abs(h) > 0.1f;

        // Speed eases toward the stick: quickly on the ground, slowly in the air and in water.
        float speed = inwater ? walkspeed * 0.5f : walkspeed;
        float grip = grounded ? 20 : 8;
        if (controlled || grounded)
            vel.x = Mathf.Lerp(vel.x, h * speed, grip * Time.deltaTime);

        if (grounded && !wasgrounded)
        {
            currentjumpcount = 0;
            if (player != null && vel.y < -2)
                sfx.PlayerLanded();
        }

        if (controlled && PlayerControls.JumpOnDown())
        {
            if (inwater)
            {
                // A swim stroke; it can be repeated without limit.
                vel.y = jumpspeed * 0.5f;
                jumping = true;
            }
            else if (grounded)
            {
                vel.y = jumpspeed;
                jumping = true;
                sfx.PlayerJump(Random.Range(0.9f, 1.1f));
            }
            else if (walldir != 0)
            {
                // Off the wall, away from it.
                vel = new Vector2(-walldir * walljump.x, walljump.y);
                lookdir = -walldir;
                jumping = true;
                sfx.PlayerWalljump(Random.Range(1, 4));
            }
            else if (CANDOUBLEJUMP)
            {
                VELOCITY = vel;
                AirJump(1, false);
                vel = VELOCITY;
                sfx.PlayerDoubleJump();
            }
        }
        // Letting go of jump while rising halves the rise, so a tap gives a small hop.
        if (jumping && vel.y > 0 && controlled && !PlayerControls.Jump())
        {
            vel.y *= 0.5f;
            jumping = false;
        }
        if (vel.y <= 0)
            jumping = false;

        // Wall slide: pushing into a wall while falling holds the fall at wallslidespeed.
        if (ONWALL && vel.y < -wallslidespeed && h * walldir > 0)
            vel.y = -wallslidespeed;

        float fallcap = inwater ? maxfallspeed * 0.2f : maxfallspeed;
        if (vel.y < -fallcap)
            vel.y = -fallcap;
        VELOCITY = vel;
    }

    /// <summary>
    /// Looks for ground under the body and walls at its sides, on the settings' surface layers.
    /// </summary>
    void CheckSurfaces()
    {
        float reach = circ.radius + 0.1f;
        int mask = GameSettings.SETTINGS.surfacemask;
        Vector2 pos = POSITION;
        grounded = false;
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.down, reach, mask);
        if (hit && hit.normal.y > 0.5f && VELOCITY.y <= 0.01f)
        {
            grounded = true;
            lastSurface = hit;
        }
        walldir = 0;
        for (int side = -1; side <= 1; side += 2)
        {
            RaycastHit2D wall = Physics2D.Raycast(pos, Vector2.right * side, reach, mask);
            if (wall && Mathf.Abs(wall.normal.x) > 0.5f)
            {
                walldir = side;
                if (!grounded)
                    lastSurface = wall;
            }
        }
    }

    /// <summary>
    /// A jump in the air at power times the jump speed. Unless forced it uses up one air jump, and
    /// does nothing when none is left.
    /// </summary>
    public void AirJump(float power, bool forced)
    {
        if (!forced && !CANDOUBLEJUMP)
            return;
        VELOCITY = new Vector2(VELOCITY.x, jumpspeed * power);
        jumping = true;
        if (!forced)
            currentjumpcount++;
    }
}
