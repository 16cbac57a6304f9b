using UnityEngine;

/// <summary>
/// The sound player a SoundEffectsBank plays through. Each PLAY spawns a detached object with its
/// own AudioSource at this object's position, so the sound outlives its owner, and hands back that
/// object's SFX, whose SOURCE is the playing source. A sound that does not loop removes itself when
/// its clip has played; a looping one plays until STOP.
/// </summary>
public class SFX : MonoBehaviour
{
    public AudioSource SOURCE;
    // The latest sound this one played.
    public SFX LAST;

    // Voice priority as the engine's AudioSource.priority has it (0 the highest, 256 the lowest;
    // the lowest are dropped first when too many voices play). Nothing is mixed here, so it is kept.
    int priority = 128;

    /// <summary>
    /// Plays the clip of that name; null when there is no such clip.
    /// </summary>
    public SFX PLAYDETACHED(string clip, float vol = 1f, float pitch = 1f, bool loop = false)
    {
        AudioClip c = Resources.Load<AudioClip>(clip);
        if (c == null)
            return null;
        GameObject go = new GameObject(clip);
        go.transform.position = transform.position;
        SFX s = go.AddComponent<SFX>();
        s.SOURCE = go.AddComponent<AudioSource>();
        s.SOURCE.clip = c;
        s.SOURCE.volume = vol;
        // Scaled by the sound volume of the settings, once any were loaded (the splash has none).
        if (!ReferenceEquals(GameSettings.SETTINGS, null))
            s.SOURCE.volume *= GameSettings.SETTINGS.SFX;
        s.SOURCE.pitch = pitch;
        s.SOURCE.loop = loop;
        s.SOURCE.Play();
        if (!loop)
            Destroy(go, c.length / pitch);
        return LAST = s;
    }

    /// <summary>
    /// Plays one of count variants, prefix + 01 up to prefix + count.
    /// </summary>
    public SFX PLAYRANDOMDETACHED(string prefix, int count, float vol, float pitch)
    {
        return PLAYDETACHED(prefix + Random.Range(1, count + 1).ToString("00"), vol, pitch);
    }

    public void HighPrio()
    {
        priority = 0;
    }

    public void MidPrio()
    {
        priority = 128;
    }

    public void LowPrio()
    {
        priority = 256;
    }

    public void PAUSE()
    {
        SOURCE.Pause();
    }

    public void STOP()
    {
        SOURCE.Stop();
        Destroy(gameObject);
    }
}
