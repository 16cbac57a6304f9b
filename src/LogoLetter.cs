using UnityEngine;

/// <summary>
/// One letter (or other part) of a logo: a flickering sprite that shakes and swells with the
/// sounds it listens to. letter marks the parts that are letters.
/// </summary>
public class LogoLetter : MonoBehaviour
{
    public bool letter = true;
    public FlickeringColor flicker;
    public AnimationBrain animbrain;
    public SoundReaction sr;

    RanDir rd;
    Vector3 startpos;

    void Awake()
    {
        animbrain = gameObject.AddComponent<AnimationBrain>();
        flicker = animbrain.CreateFlicker();
        rd = gameObject.AddComponent<RanDir>();
        // The splash runs its logos on unscaled time, so the letters do too.
        rd.unscaledByTime = true;
        sr = gameObject.AddComponent<SoundReaction>();
    }

    void Start()
    {
        startpos = transform.localPosition;
    }

    void Update()
    {
        Vector2 shake = sr.Shaking();
        transform.localPosition = startpos + (Vector3)(shake * 0.1f);
        float s = 1f + shake.magnitude * 0.5f;
        animbrain.scon.SetScale(s, s);
    }
}
