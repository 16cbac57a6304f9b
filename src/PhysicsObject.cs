using UnityEngine;

/// <summary>
/// A loose object moved by the engine's 2D physics: a body and a round collider. While Active it
/// falls by its weight and bounces off the level; OnHitSurface is raised when it hits a surface.
/// Deactivate takes it out of the simulation, e.g. while it is carried.
/// </summary>
public class PhysicsObject : MonoBehaviour
{
    public delegate void PhysicsEvent();
    public event PhysicsEvent OnHitSurface;

    public bool setAirRotation = false;

    Rigidbody2D body;
    Collider2D col;
    SCON scon;
    SurfaceBrain latestSurface;
    bool active = true;
    bool grounded;

    public Rigidbody2D BODY
    {
        get { return body; }
    }
    public Collider2D COLLIDER
    {
        get { return col; }
    }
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
    public bool Active
    {
        get { return active; }
    }
    public bool GROUNDED
    {
        get { return grounded; }
    }
    /// <summary>
    /// The surface it hit last.
    /// </summary>
    public SurfaceBrain LATESTSURFACE
    {
        get { return latestSurface; }
    }

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        if (body == null)
        {
            body = gameObject.AddComponent<Rigidbody2D>();
            body.gravityScale = 3;
        }
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        col = GetComponent<Collider2D>();
        if (col == null)
            col = gameObject.AddComponent<CircleCollider2D>();
        scon = GetComponentInChildren<SCON>();
    }

    void FixedUpdate()
    {
        grounded = false;
        if (!active)
            return;
        float reach = 0.1f;
        CircleCollider2D circle = col as CircleCollider2D;
        if (circle != null)
            reach += circle.radius;
        RaycastHit2D hit = Physics2D.Raycast(POSITION, Vector2.down, reach, GameSettings.SETTINGS.surfacemask);
        grounded = hit && hit.normal.y > 0.5f;
        // On the ground, friction (the engine's default, 0.4 of its weight) slows its sliding to a
        // stop.
        if (grounded)
        {
            float slow = 0.4f * -Physics2D.gravity.y * body.gravityScale * Time.deltaTime;
            VELOCITY = new Vector2(Mathf.Abs(VELOCITY.x) > slow ? VELOCITY.x - Mathf.Sign(VELOCITY.x) * slow : 0f, VELOCITY.y);
        }
        if (setAirRotation && !grounded && scon != null && VELOCITY.magnitude > 1)
        {
            scon.SetRotationTarget(VELOCITY, 0.2f);
        }
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        SurfaceBrain s = c.gameObject.GetComponent<SurfaceBrain>();
        if (s == null)
            return;
        latestSurface = s;
        if (OnHitSurface != null)
            OnHitSurface();
    }

    public void SetRadius(float r)
    {
        CircleCollider2D circle = col as CircleCollider2D;
        if (circle != null)
            circle.radius = r;
    }

    /// <summary>
    /// Weight is how strongly gravity pulls it; 0 lets it float.
    /// </summary>
    public void SetWeight(float w)
    {
        body.gravityScale = w;
    }

    public void Activate()
    {
        active = true;
        body.isKinematic = false;
        col.enabled = true;
    }

    public void Deactivate()
    {
        active = false;
        body.isKinematic = true;
        body.velocity = Vector2.zero;
        col.enabled = false;
    }

    /// <summary>
    /// Throws it loose from whatever carried it: up, and sideways by dir. Example: dir 1, force 3
    /// gives a velocity of (3, 4.5).
    /// </summary>
    public void PopOff(float dir, float force)
    {
        transform.SetParent(null, true);
        Activate();
        VELOCITY = new Vector2(dir, 1.5f) * force;
    }
}
