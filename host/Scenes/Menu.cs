// Scene "menu": the main menu and its sub-menus (options, audio, gameplay, cheats) on a canvas, the
// corner caption, the popup and the settings panel under a MenuMainBrain (traced as it hides), the
// game paused as a menu scene is, and a camera.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Menu()
    {
        DuskCamera().orthographicSize = 5f;

        // The menu scene runs paused, with no unpausing: the menus take input only while paused.
        GameControls god = Obj("GameControls", null, typeof(GameControls)).GetComponent<GameControls>();
        god.canpause = false;
        god.pauseOnStart = true;
        Obj("GameSettings", null, typeof(GameSettings));
        ItemSpawner();
        Obj("ColorSchemeManager", null, typeof(ColorSchemeManager));

        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        Transform brain = Obj("MenuMain", canvas.transform, typeof(RectTransform), typeof(MenuMainBrain), typeof(MenuTracer)).transform;

        Menu main = MenuObj("Main", brain);
        main.active = true;
        Menu options = MenuObj("Options", brain);
        Menu audio = MenuObj("Audio", brain);
        Menu gameplay = MenuObj("Gameplay", brain);
        Menu cheats = MenuObj("Cheats", brain);
        // The menus with no script of their own relabel their buttons as they are entered, so a
        // language switch reaches them too.
        main.OnUpdateLabels += main.LocalizeButtons;
        cheats.OnUpdateLabels += cheats.LocalizeButtons;

        MenuButton(main, "start game").onPressed.AddListener(() => god.LoadLevel("LevelLoader"));
        DailyButton(MenuButton(main, null, "daily challenge")).onPressed.AddListener(() => god.LoadLevel("DailyIntro"));
        MenuButton(main, "highscores").onPressed.AddListener(() => god.LoadLevel("Highscore"));
        MenuButton(main, "options").onPressed.AddListener(() => Enter(main, options));
        MenuButton(main, "quit").onPressed.AddListener(Application.Quit);

        OptionsMenu om = options.gameObject.AddComponent<OptionsMenu>();
        om.languagebutton = MenuButton(options, "language");
        om.interfaceButton = MenuButton(options, "interface");
        MenuButton(options, "audio").onPressed.AddListener(() => options.SwitchMenu(audio));
        MenuButton(options, "gameplay").onPressed.AddListener(() => options.SwitchMenu(gameplay));
        Button cheatsbtn = MenuButton(options, "cheats");
        cheatsbtn.onPressed.AddListener(() => options.SwitchMenu(cheats));
        BackButton(options, main);

        AudioOptionsMenu am = audio.gameObject.AddComponent<AudioOptionsMenu>();
        am.master_btn = MenuButton(audio, "master volume");
        am.music_btn = MenuButton(audio, "music");
        am.sfx_btn = MenuButton(audio, "sfx");
        am.tilesoundsbtn = MenuButton(audio, "wall sounds");
        BackButton(audio, options);

        GameplayOptions go = gameplay.gameObject.AddComponent<GameplayOptions>();
        go.screenshakebtn = MenuButton(gameplay, "screenshake");
        go.controlsbtn = MenuButton(gameplay, "keyboard layout");
        go.deletesbtn = MenuButton(gameplay, "delete save");
        go.cameramodebtn = MenuButton(gameplay, "camera mode");
        BackButton(gameplay, options);

        // The cheat menu's labels are its own English texts, so its buttons have no textKey.
        CheatMenu cm = cheats.gameObject.AddComponent<CheatMenu>();
        cm.unlockbutton = MenuButton(cheats, null, "unlock");
        cm.gamescombutton = MenuButton(cheats, null, "gamemode");
        cm.levelpoolbutton = MenuButton(cheats, null, "levelpool");
        BackButton(cheats, options);

        // The caption and the popup hide with the interface; the caption flickers in the team colour.
        GameObject info = Obj("Interface", brain, typeof(RectTransform), typeof(CanvasGroup), typeof(InterfaceBrain));
        info.GetComponent<InterfaceBrain>().alphaHiding = true;
        Obj("CornerInfo", info.transform, typeof(RectTransform), typeof(Text), typeof(MenuCornerInfo), typeof(FlickeringMenuText));
        Obj("Popup", info.transform, typeof(RectTransform), typeof(Text), typeof(PopupText));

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

    // Traces the menu hiding as the scene transition covers it.
    class MenuTracer : MonoBehaviour
    {
        void Start()
        {
            GetComponent<MenuMainBrain>().OnHide += () => Engine.Trace("menu hides");
        }
    }

    static Menu MenuObj(string name, Transform parent)
    {
        return Obj(name, parent, typeof(RectTransform), typeof(CanvasRenderer), typeof(Menu)).GetComponent<Menu>();
    }

    // A button, named after its textKey unless named, its label a Text child.
    static Button MenuButton(Menu menu, string key, string name = null)
    {
        GameObject b = Obj(name ?? key, menu.transform, typeof(RectTransform), typeof(Button));
        Obj("Text", b.transform, typeof(RectTransform), typeof(Text));
        Button btn = b.GetComponent<Button>();
        btn.textKey = key;
        return btn;
    }

    static void BackButton(Menu menu, Menu to)
    {
        MenuButton(menu, "back").onPressed.AddListener(() => Enter(menu, to));
    }

    // A menu collects its buttons again as it is entered, so the F1 debug entry joins or leaves it.
    static void Enter(Menu from, Menu to)
    {
        to.FindButtons();
        from.SwitchMenu(to);
    }

    static GameObject Item(Transform parent, string name, System.Type widget, System.Type brain)
    {
        GameObject item = Obj(name, parent, typeof(RectTransform), widget, typeof(MenuItemBrain), brain);
        Obj("Text", item.transform, typeof(RectTransform), typeof(Text));
        return item;
    }
}
