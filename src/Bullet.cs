using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fired bullet: it flies along velocity until its lifetime ends, raycasting ahead for walls
/// (the settings' surface mask) each frame; the mod component on the same object (RifleBullet,
/// LaserBullet...) checks for subjects on enemymask and decides what a hit does through the
/// OnHitWall and OnHitSubject events.
/// </summary>
public class Bullet : MonoBehaviour
{
    public delegate void BulletEvent(GameObject subject);
    public event BulletEvent OnHitWall;
    public event BulletEvent OnHitSubject;

    public LayerMask enemymask;

    public Gun gun;
    public SCON scon;
    public LightCreator lights;
    public SoundEffectsBank sfx;

    public Vector2 velocity;
    public float movespeed;
    public float timealive;

    public bool shouldExplode = true;
    /// <summary>
    /// A multiple hitter goes through every subject on a checked ray instead of stopping at the
    /// first.
    /// </summary>
    public bool multipleHitter = false;
    /// <summary>
    /// Raised by LaserBullet once its beam has hit an enemy; nothing here reads it.
    /// </summary>
    public bool interuptEnemyDamage = false;

    float lifetime;
    bool dead = false;
    Vector2 wallpoint;
    Vector2 wallnormal;

    public Vector2 position
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }

    void Awake()
    {
        scon = GetComponentInChildren<SCON>();
        lights = GetComponent<LightCreator>();
        sfx = gameObject.AddComponent<SoundEffectsBank>();
    }

    public void Setup(Vector2 pos, Vector2 dir, float speed, float life)
    {
        position = pos;
        velocity = dir.normalized * speed;
        movespeed = speed;
        lifetime = life;
        timealive = 0;

        scon.SetRotationFully(velocity);
    }

    /// <summary>
    /// Walls are checked over the step ahead before moving, so a bullet never passes through one.
    /// </summary>
    void Update()
    {
        if (dead)
        {
            return;
        }

        timealive += Time.deltaTime;
        if (timealive > lifetime)
        {
            Die();
            return;
        }

        Vector2 step = velocity * Time.deltaTime;
        CheckWalls(position, step, step.magnitude);

        if (!dead)
        {
            position += step;
        }
    }

    /// <summary>
    /// Checks the step just flown, from where the bullet was at the start of the frame.
    /// </summary>
    public void RegularEnemyCheck()
    {
        Vector2 step = velocity * Time.deltaTime;
        CheckEnemies(position - step, step, step.magnitude);
    }

    public void CheckWalls(Vector2 pos, Vector2 dir, float dist)
    {
        if (dead)
        {
            return;
        }

        RaycastHit2D hit = Physics2D.Raycast(pos, dir, dist, GameSettings.SETTINGS.surfacemask);
        if (hit)
        {
            wallpoint = hit.point;
            wallnormal = hit.normal;
            if (OnHitWall != null)
            {
                OnHitWall(hit.collider.gameObject);
            }
        }
    }

    /// <summary>
    /// Raises OnHitSubject for the nearest subject on the ray, or for each of them, nearest first,
    /// for a multiple hitter: the ones already passed are switched off while the ray is cast again.
    /// </summary>
    public void CheckEnemies(Vector2 pos, Vector2 dir, float dist)
    {
        List<Collider2D> passed = new List<Collider2D>();

        RaycastHit2D hit = Physics2D.Raycast(pos, dir, dist, enemymask);
        while (hit && !dead)
        {
            if (OnHitSubject != null)
            {
                OnHitSubject(hit.collider.gameObject);
            }
            if (!multipleHitter)
            {
                break;
            }
            hit.collider.enabled = false;
            passed.Add(hit.collider);
            hit = Physics2D.Raycast(pos, dir, dist, enemymask);
        }

        foreach (Collider2D c in passed)
        {
            c.enabled = true;
        }
    }

    /// <summary>
    /// Puts the bullet where the last wall check hit and sparks off the surface.
    /// </summary>
    public void WallHit(GameObject s)
    {
        position = wallpoint;
        DPrtcls.Spawn(DPrtcls.Type.surfaceexplosion, wallpoint, scon, wallnormal);
    }

    /// <summary>
    /// Hurts the life of what was hit (its own or a parent's), along the flight; with effects it
    /// also bleeds. True when it hurt something that still lives, e.g. for a second blow.
    /// </summary>
    public bool EnemyHit(GameObject s, bool effects = true)
    {
        LifeShit life = s.GetComponentInParent<LifeShit>();
        if (life == null || life.DEAD)
        {
            return false;
        }

        life.Hurt(velocity.normalized);

        if (effects)
        {
            DPrtcls.Spawn(3, DPrtcls.Type.blood, position, scon, velocity.normalized * 3);
        }

        return !life.DEAD;
    }

    /// <summary>
    /// An explosion at offset from the bullet, thrown along dir; flares adds sparks around it.
    /// </summary>
    public void Explode(Vector2 dir, Vector2 offset, bool flares)
    {
        Vector2 p = position + offset;
        DPrtcls.Spawn(DPrtcls.Type.smallexplosion, p, scon, dir);
        if (flares)
        {
            DPrtcls.Spawn(3, DPrtcls.Type.flare, p, scon, dir);
        }
        lights.Push(0.1f);
    }

    public void Die()
    {
        if (dead)
        {
            return;
        }
        dead = true;

        if (shouldExplode)
        {
            Explode(-velocity.normalized, Vector2.zero, false);
        }

        Destroy(gameObject);
    }
}
