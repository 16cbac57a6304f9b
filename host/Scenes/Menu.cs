// Scene "menu": the main menu's buttons and the sub-menus' buttons (options, audio, gameplay,
// cheats) on a canvas, the interface panel and the settings panel under a MenuMainBrain, the game
// paused as a menu scene is, and a camera. Menu and the option menus' scripts join once Menu.cs
// compiles (it reads ScoreMenu); until then the buttons show their labels only.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void Menu()
    {
        GameObject cam = Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera c = cam.GetComponent<Camera>();
        c.backgroundColor = new Color(0.1f, 0.09f, 0.12f, 1f);
        c.orthographicSize = 5f;

        // The menu scene runs paused, with no unpausing: the menus take input only while paused.
        GameControls god = Obj("GameControls", null, typeof(GameControls)).GetComponent<GameControls>();
        god.canpause = false;
        god.pauseOnStart = true;
        Obj("GameSettings", null, typeof(GameSettings));

        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        Transform brain = Obj("MenuMain", canvas.transform, typeof(RectTransform), typeof(MenuMainBrain)).transform;

        Transform main = MenuObj("Main", brain);
        Transform options = MenuObj("Options", brain);
        Transform audio = MenuObj("Audio", brain);
        Transform gameplay = MenuObj("Gameplay", brain);
        Transform cheats = MenuObj("Cheats", brain);

        MenuButton(main, "start game").onPressed.AddListener(() => SceneManager.LoadScene("LevelLoader"));
        MenuButton(main, "daily challenge").onPressed.AddListener(() => SceneManager.LoadScene("DailyIntro"));
        MenuButton(main, "highscores").onPressed.AddListener(() => SceneManager.LoadScene("Highscore"));
        MenuButton(main, "options");
        MenuButton(main, "quit");

        MenuButton(options, "language");
        MenuButton(options, "interface");
        MenuButton(options, "audio");
        MenuButton(options, "gameplay");
        Button cheatsbtn = MenuButton(options, "cheats");
        MenuButton(options, "back");

        MenuButton(audio, "master volume");
        MenuButton(audio, "music");
        MenuButton(audio, "sfx");
        MenuButton(audio, "wall sounds");
        MenuButton(audio, "back");

        MenuButton(gameplay, "screenshake");
        MenuButton(gameplay, "keyboard layout");
        MenuButton(gameplay, "delete save");
        MenuButton(gameplay, "camera mode");
        MenuButton(gameplay, "back");

        // The cheat menu's labels are its own English texts, so its buttons have no textKey.
        MenuButton(cheats, null, "unlock");
        MenuButton(cheats, null, "gamemode");
        MenuButton(cheats, null, "levelpool");
        MenuButton(cheats, "back");

        GameObject info = Obj("Interface", brain, typeof(RectTransform), typeof(CanvasGroup), typeof(InterfaceBrain));
        info.GetComponent<InterfaceBrain>().alphaHiding = true;

        // The sliding settings panel, its items bound to saved values, and a panel one level deeper.
        GameObject panel = Obj("Settings", brain, typeof(RectTransform), typeof(CanvasGroup), typeof(SubMenuBrain));
        GameObject res = Item(panel.transform, "Resolution", typeof(Slider), typeof(ResolutionSliderBrain));
        res.GetComponent<MenuItemBrain>().key = "resolution";
        GameObject vol = Item(panel.transform, "Volume", typeof(Slider), typeof(SliderBrain));
        vol.GetComponent<MenuItemBrain>().key = "volume";
        SliderBrain sb = vol.GetComponent<SliderBrain>();
        vol.GetComponent<Slider>().onValueChanged.AddListener(v => sb.SetValue());
        GameObject full = Item(panel.transform, "Fullscreen", typeof(Toggle), typeof(ToggleBrain));
        full.GetComponent<MenuItemBrain>().key = "fullscreen";
        ToggleBrain tb = full.GetComponent<ToggleBrain>();
        full.GetComponent<Toggle>().onValueChanged.AddListener(v => tb.SetValue());
        GameObject deeper = Obj("More", panel.transform, typeof(RectTransform), typeof(CanvasGroup), typeof(SubMenuBrain));
        deeper.GetComponent<SubMenuBrain>().parent = panel.GetComponent<SubMenuBrain>();

        // F1 shows the cheats entry.
        HideDebugButtons debug = Obj("DebugButtons", null, typeof(HideDebugButtons)).GetComponent<HideDebugButtons>();
        debug.debugOptions.Add(cheatsbtn.gameObject);
    }

    static Transform MenuObj(string name, Transform parent)
    {
        return Obj(name, parent, typeof(RectTransform), typeof(CanvasRenderer)).transform;
    }

    // A button, named after its textKey unless named, its label a Text child.
    static Button MenuButton(Transform menu, string key, string name = null)
    {
        GameObject b = Obj(name ?? key, menu, typeof(RectTransform), typeof(Button));
        Obj("Text", b.transform, typeof(RectTransform), typeof(Text));
        Button btn = b.GetComponent<Button>();
        btn.textKey = key;
        return btn;
    }

    static GameObject Item(Transform parent, string name, System.Type widget, System.Type brain)
    {
        GameObject item = Obj(name, parent, typeof(RectTransform), widget, typeof(MenuItemBrain), brain);
        Obj("Text", item.transform, typeof(RectTransform), typeof(Text));
        return item;
    }
}
