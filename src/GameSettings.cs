using UnityEngine;

/// <summary>
/// The game's settings. SETTINGS is the live instance; surfacemask holds the layers of the level's
/// surfaces, which physics rays test against.
/// </summary>
public class GameSettings : MonoBehaviour
{
    public static GameSettings SETTINGS;
    public LayerMask surfacemask;
    public bool simplecam;
    public bool screenshake = true;
    public float master = 1f, music = 1f, sfx = 1f;
    public bool tileAudio = true;
    public bool showcasing;
    public int showcaselevels = 1;
    public int controlLayout;
    public float hudPushIn;

    public static bool SHOWCASING { get { return SETTINGS.showcasing; } }
    public static int SHOWCASELEVELS { get { return SETTINGS.showcaselevels; } }
    public static float HUDPUSH { get { return SETTINGS.hudPushIn; } }
    public float SFX { get { return master * sfx; } }

    void Awake()
    {
        SETTINGS = this;
    }

    public void SaveSettings()
    {
        ES2.Save(master, "master");
        ES2.Save(music, "music");
        ES2.Save(sfx, "sfx");
        ES2.Save(tileAudio, "tileAudio");
        ES2.Save(screenshake, "screenshake");
        ES2.Save(showcasing, "showcasing");
        ES2.Save(simplecam, "simplecam");
        ES2.Save(showcaselevels, "showcaselevels");
        ES2.Save(controlLayout, "controlLayout");
        ES2.Save(hudPushIn, "hudPushIn");
    }
}
