using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows how loud the sources it listens to are (the volume of each one playing, the loudest
/// counting) and turns that into a shake along the RanDir of its object.
/// </summary>
public class SoundReaction : MonoBehaviour
{
    List<AudioSource> sources = new List<AudioSource>();
    RanDir rd;
    float level;

    void Start()
    {
        rd = GetComponent<RanDir>();
    }

    void Update()
    {
        level = 0f;
        foreach (AudioSource s in sources)
        {
            if (s != null && s.isPlaying && s.volume > level)
                level = s.volume;
        }
    }

    public void ListenTo(AudioSource source)
    {
        sources.Add(source);
    }

    public Vector2 Shaking()
    {
        return rd.DIR * level;
    }
}
