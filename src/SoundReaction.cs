using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows how loud the sources it listens to are (the volume of each one playing, the loudest
/// counting) and turns that into a shake along the RanDir of its object.
/// </summary>
public class SoundReaction : MonoBehaviour
{
    List<AudioSource> sources = new List<AudioSource>();
    List<SoundEffectsBank> banks = new List<SoundEffectsBank>();
    RanDir rd;
    float level;
    bool everything;
    bool paused;

    void Start()
    {
        rd = GetComponent<RanDir>();
    }

    void Update()
    {
        level = 0f;
        if (paused)
            return;
        foreach (AudioSource s in everything ? new List<AudioSource>(FindObjectsOfType<AudioSource>()) : sources)
        {
            if (s != null && s.isPlaying && s.volume > level)
                level = s.volume;
        }
        foreach (SoundEffectsBank b in banks)
        {
            SFX last = b != null ? b.sfx.LAST : null;
            if (last != null && last.SOURCE.isPlaying && last.SOURCE.volume > level)
                level = last.SOURCE.volume;
        }
    }

    public void ListenTo(AudioSource source)
    {
        sources.Add(source);
    }

    // Listens to the latest sound the bank played, whichever it is.
    public void ListenTo(SoundEffectsBank bank)
    {
        banks.Add(bank);
    }

    // Listens to every source playing in the scene, found anew each frame.
    public void ListenToEverything()
    {
        everything = true;
    }

    // While paused the level stays at zero.
    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    // A wave in unscaled time, speed radians a second, swelling with the level.
    public float Sine(float speed)
    {
        return Mathf.Sin(Time.unscaledTime * speed) * (1f + level);
    }

    // The RanDir may come after this component, so it is looked up again until found.
    public Vector2 Shaking()
    {
        if (rd == null)
            rd = GetComponent<RanDir>();
        return rd.DIR * level;
    }
}
