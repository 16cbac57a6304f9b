using UnityEngine;

/// <summary>
/// Spawns the small effect particles: each is a coloured sprite object thrown along dir (with a
/// little spread) that falls or floats by its type and is removed once its time is out.
/// </summary>
public static class DPrtcls
{
    public enum Type
    {
        sweat,
        blood,
        bigblood,
        blobsweat,
        flare,
        smallexplosion,
        bigexplosion,
        surfaceexplosion,
        magicswirl,
        deathskull,
        robotskull,
        glyphskull,
        ankhused
    }

    /// <summary>
    /// Particles come out at once here, so there is no spawn delay to lift.
    /// </summary>
    public static void NoSpawnDelay()
    {
    }

    public static void Spawn(int n, Type t, Vector2 pos, SCON scon, Vector2 dir = default(Vector2))
    {
        for (int i = 0; i < n; i++)
        {
            Spawn(t, pos, scon, dir);
        }
    }

    /// <summary>
    /// In the sprite's colour.
    /// </summary>
    public static void Spawn(Type t, Vector2 pos, SCON scon, Vector2 dir = default(Vector2))
    {
        Spawn(t, pos, scon.GetColor(), dir);
    }

    /// <summary>
    /// The liquids (sweat and blood) fall; the rest float where they are thrown.
    /// </summary>
    public static void Spawn(Type t, Vector2 pos, Color c, Vector2 dir)
    {
        float gravity = t <= Type.blobsweat ? 1f : 0f;
        Particle(t.ToString(), pos, c, dir + Random.insideUnitCircle, gravity, 0.5f);
    }

    /// <summary>
    /// One particle object; the particle bank's effects are made of these too.
    /// </summary>
    public static GameObject Particle(string name, Vector2 pos, Color c, Vector2 velocity, float gravity, float life)
    {
        GameObject g = new GameObject(name);
        g.transform.position = pos;
        g.AddComponent<SpriteRenderer>().color = c;
        Rigidbody2D body = g.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        body.velocity = velocity;
        Object.Destroy(g, life);
        return g;
    }
}
