using UnityEngine;

/// <summary>
/// The game's settings. SETTINGS is the live instance; surfacemask holds the layers of the level's
/// surfaces, which physics rays test against. Each instance loads the saved options at Awake, and
/// with them the keyboard layout.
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
        LoadSettings();
    }

    void LoadSettings()
    {
        master = Load("master", master);
        music = Load("music", music);
        sfx = Load("sfx", sfx);
        tileAudio = Load("tileAudio", tileAudio);
        screenshake = Load("screenshake", screenshake);
        showcasing = Load("showcasing", showcasing);
        simplecam = Load("simplecam", simplecam);
        showcaselevels = Load("showcaselevels", showcaselevels);
        controlLayout = Load("controlLayout", controlLayout);
        hudPushIn = Load("hudPushIn", hudPushIn);
        Rewired.Player player = PlayerControls.rewire;
        player.controllers.maps.ClearAllMaps(true);
        player.controllers.maps.LoadMap(Rewired.ControllerType.Joystick, 0, 0, 0);
        player.controllers.maps.LoadMap(Rewired.ControllerType.Keyboard, 0, 0, controlLayout);
    }

    // The saved value of key, or value when none was saved.
    static T Load<T>(string key, T value)
    {
        return ES2.Exists(key) ? ES2.Load<T>(key) : value;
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

    /// <summary>
    /// A random world of the showcase pool, its first SHOWCASELEVELS of Cave, RobotLands,
    /// DownWorld and FartWorld; a new showcase game starts there.
    /// </summary>
    public static string ShowcaseLevel()
    {
        string lvl = "a level that will be loaded will go in this string yo";
        int rand = Random.Range(0, SHOWCASELEVELS);
        if (rand == 0)
            lvl = "whatever bruv";
        if (rand == 1)
            lvl = "RobotLands";
        if (rand == 2)
            lvl = "DownWorld";
        if (rand == 3)
            lvl = "FartWorld";
        return lvl;
    }
}
