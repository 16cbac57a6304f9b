using UnityEngine;

/// <summary>
/// The bigger effects: shells, muzzle flares, sparks, smoke, dust, skulls and speech bubbles, each
/// an object that lives out its time. SPAWN is made on first use, so every scene has one.
/// </summary>
public class ParticleBank : MonoBehaviour
{
    static ParticleBank inst;

    public static ParticleBank SPAWN
    {
        get
        {
            if (inst == null)
            {
                inst = new GameObject("ParticleBank").AddComponent<ParticleBank>();
            }
            return inst;
        }
    }

    /// <summary>
    /// A physics shell thrown off the gun, against the way it faces; it lies there for 3 seconds.
    /// </summary>
    public void BulletShell(SCON scon, float dir)
    {
        GameObject g = new GameObject("bulletshell");
        g.transform.position = scon.transform.position;
        GameObject sprite = new GameObject("sprite");
        sprite.transform.SetParent(g.transform, false);
        sprite.AddComponent<SCON>();
        g.AddComponent<BulletShell>().SetDir(dir);
        Destroy(g, 3f);
    }

    /// <summary>
    /// A flare at offset from the sprite, moving with vel.
    /// </summary>
    public void MuzzleFlare(SCON scon, Vector2 vel, Vector2 offset)
    {
        Vector2 pos = scon.transform.position;
        DPrtcls.Particle("muzzleflare", pos + offset, Color.white, vel, 0f, 0.1f);
    }

    public void Spark(Vector2 pos, Color c, Vector2 dir, int n)
    {
        for (int i = 0; i < n; i++)
        {
            DPrtcls.Particle("spark", pos, c, (dir + Random.insideUnitCircle) * 4f, 0f, 0.25f);
        }
    }

    public void Smoke(SCON scon, Vector2 vel)
    {
        DPrtcls.Particle("smoke", scon.transform.position, new Color(0.5f, 0.5f, 0.5f), vel, -0.1f, 1f);
    }

    public void FairyDust(SCON scon)
    {
        DPrtcls.Particle("fairydust", scon.transform.position, Color.white, Random.insideUnitCircle * 0.5f, 0.05f, 0.5f);
    }

    /// <summary>
    /// A skull of the given size that rises from the sprite.
    /// </summary>
    public void BigSkull(SCON scon, float scale)
    {
        GameObject g = DPrtcls.Particle("bigskull", scon.transform.position, Color.white, Vector2.up, 0f, 1f);
        g.transform.localScale = new Vector3(scale, scale, 1f);
    }

    public void SpeechBubble(SCON speaker, SpeechSubjectBubble.SpeechBubbleType type)
    {
        Bubble(speaker.transform.position).Setup(speaker, null, type, 1);
    }

    /// <summary>
    /// A bubble that shows another sprite (subject) instead of a face; follow keeps it over the
    /// speaker.
    /// </summary>
    public void SpeechBubble(SCON speaker, SCON subject, bool follow)
    {
        Bubble(speaker.transform.position).Setup(follow ? speaker : null, subject, SpeechSubjectBubble.SpeechBubbleType.dots, 1);
    }

    /// <summary>
    /// A bubble left at pos, on the given side (-1 left, 1 right), in that colour.
    /// </summary>
    public void SpeechBubbleIndependent(Vector2 pos, Color c, int side, SpeechSubjectBubble.SpeechBubbleType type)
    {
        SpeechSubjectBubble b = Bubble(pos);
        b.Setup(null, null, type, side);
        b.GetComponent<SpriteRenderer>().color = c;
    }

    SpeechSubjectBubble Bubble(Vector2 pos)
    {
        GameObject g = new GameObject("speechbubble");
        g.transform.position = pos;
        return g.AddComponent<SpeechSubjectBubble>();
    }
}
