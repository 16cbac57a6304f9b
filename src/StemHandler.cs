using UnityEngine;

/// <summary>
/// Plays the music stems through one looping AudioSource on an object kept across scenes. A stem
/// is the clip "stem_" + its index, played at the settings' master and music volume. Ducking lowers
/// the music for a moment; it swells back by itself.
/// </summary>
public class StemHandler : MonoBehaviour
{
    static StemHandler inst;
    AudioSource source, ambience;
    AudioLowPassFilter lowpass;
    AudioDistortionFilter distortion;
    bool adjustToPlayer = true;
    float duck;
    int silence;

    static StemHandler INST
    {
        get
        {
            if (inst == null)
            {
                GameObject go = new GameObject("StemHandler");
                DontDestroyOnLoad(go);
                inst = go.AddComponent<StemHandler>();
                inst.source = go.AddComponent<AudioSource>();
                inst.source.loop = true;
                inst.lowpass = go.AddComponent<AudioLowPassFilter>();
                inst.lowpass.cutoffFrequency = 22000f;
                inst.distortion = go.AddComponent<AudioDistortionFilter>();
                inst.distortion.enabled = false;
            }
            return inst;
        }
    }

    void Update()
    {
        duck = Mathf.Lerp(duck, 0f, 2f * Time.unscaledDeltaTime);
        source.volume = 1f - duck;
        if (!ReferenceEquals(GameSettings.SETTINGS, null))
            source.volume *= GameSettings.SETTINGS.master * GameSettings.SETTINGS.music;
        if (silence > 0 && --silence == 0)
            source.UnPause();
    }

    /// <summary>
    /// Starts stem index; the stem already playing goes on untouched.
    /// </summary>
    public static void Activate(int index)
    {
        AudioSource s = INST.source;
        string name = "stem_" + index;
        if (s.isPlaying && s.clip != null && s.clip.name == name)
            return;
        s.clip = Resources.Load<AudioClip>(name);
        s.Play();
    }

    /// <summary>
    /// The player lives again: the stem plays on, at full volume.
    /// </summary>
    public static void PlayerBackAlive()
    {
        INST.duck = 0f;
        if (!inst.source.isPlaying)
            inst.source.Play();
    }

    /// <summary>
    /// Plays stem index from its start, so the music lines up again.
    /// </summary>
    public static void RealignStems(int index)
    {
        Activate(index);
        inst.source.time = 0f;
    }

    /// <summary>
    /// Drops the music volume by amount (0..1) at once.
    /// </summary>
    public static void Duck(float amount)
    {
        INST.duck = amount;
    }

    /// <summary>
    /// Silences the music for frames frames, or until the next Activate with -1.
    /// </summary>
    public static void Nothing(int frames = -1)
    {
        INST.source.Pause();
        inst.silence = frames;
    }

    /// <summary>
    /// The boss is dead: its music ends.
    /// </summary>
    public static void BossDeath()
    {
        INST.source.Stop();
        inst.silence = 0;
    }

    /// <summary>
    /// Starts the music again from its beginning.
    /// </summary>
    public static void RewindMusic()
    {
        INST.source.time = 0f;
    }

    /// <summary>
    /// The ambience loop under the music, on or off.
    /// </summary>
    public static void Ambience(bool on)
    {
        AudioSource a = INST.ambience;
        if (a == null)
        {
            a = inst.ambience = inst.gameObject.AddComponent<AudioSource>();
            a.loop = true;
            a.clip = Resources.Load<AudioClip>("ambience");
        }
        if (on)
            a.Play();
        else
            a.Stop();
    }

    /// <summary>
    /// Whether the music follows how the player is doing, through the filters below; a level
    /// that turns it off keeps the music clear until the next level loads.
    /// </summary>
    public static void AdjustToPlayer(bool adjust)
    {
        INST.adjustToPlayer = adjust;
    }

    void OnLevelWasLoaded(int level)
    {
        adjustToPlayer = true;
    }

    /// <summary>
    /// The music's low-pass cutoff in Hz (22000 lets everything through).
    /// </summary>
    public static void LowPass(float cutoff)
    {
        INST.lowpass.cutoffFrequency = inst.adjustToPlayer ? cutoff : 22000f;
    }

    /// <summary>
    /// The music's distortion level, 0 to 1; -1 turns it off.
    /// </summary>
    public static void Distortion(float level)
    {
        INST.distortion.enabled = inst.adjustToPlayer && level >= 0f;
        inst.distortion.distortionLevel = Mathf.Max(level, 0f);
    }

    /// <summary>
    /// The player died: the music stops until PlayerBackAlive.
    /// </summary>
    public static void PlayerDeath()
    {
        INST.source.Pause();
        inst.silence = 0;
    }
}
