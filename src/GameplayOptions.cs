/*
 * Runs the gameplay options menu, with toggles for screen shake, keyboard layout, camera mode and
 * save reset. Start wires each assigned button to its handler and hooks SetText to the menu's
 * relabel event. Every handler changes GameSettings or the save data, saves where needed, and then
 * rebuilds the labels through SetText.
 */
using UnityEngine;
using ES2Types;

public class GameplayOptions : MonoBehaviour {
    public Button screenshakebtn;
    public Button controlsbtn;
    public Button deletesbtn;
    public Button cameramodebtn;
    Menu menu;
    GameSettings set;

    void Start() {
        menu = GetComponent<Menu>();
        set = GameSettings.SETTINGS;

        if (deletesbtn != null)
            deletesbtn.onPressed.AddListener(ResetSave);
        if (screenshakebtn != null)
            screenshakebtn.onPressed.AddListener(Screenshake);
        if (controlsbtn != null)
            controlsbtn.onPressed.AddListener(ControlLayout);
        if (cameramodebtn != null)
            cameramodebtn.onPressed.AddListener(CameraMode);

        // SetText runs whenever the menu relabels, so the option values are written back over the
        // localized labels. FindButtons runs before the first SetText.
        menu.OnUpdateLabels += SetText;
        menu.FindButtons();

        SetText();
    }

    string OnOff(string word, bool b) {
        return Language.Get(word) + " : " + Language.Get(b ? "on" : "off");
    }
    void SetText() {
        menu.LocalizeButtons();

        screenshakebtn.SetText(OnOff("screenshake", set.screenshake));
        // The label depends on PlayerItemSpawner.inst.skullhead and not on the save file itself.
        string extra = PlayerItemSpawner.inst.skullhead ? Language.Get("delete save") : Language.Get("no save found");
        deletesbtn.SetText(extra);
        string layoutname = "qwerty";
        // Layout ids 5 and 6 are named qwertz and azerty; any other id shows as qwerty.
        if (set.controlLayout == 5) layoutname = "qwertz";
        if (set.controlLayout == 6) layoutname = "azerty";
        controlsbtn.SetText(Language.Get("keyboard layout") + " : " + layoutname);
        cameramodebtn.SetText(Language.Get("camera mode") + " : " + Language.Get(set.simplecam?"simple":"smart"));
    }

    void Screenshake() {
        set.screenshake = !set.screenshake;
        set.SaveSettings();
        SetText();
        CAM.SHAKE(1);
    }

    void ResetSave() {
        // The highscore key is deleted only if it exists, and the basic unlocks are then
        // reapplied.
        if (ES2.Exists("MyLittleHighscore"))
            ES2.Delete("MyLittleHighscore");
        PlayerItemSpawner.inst.UnlockBasics();
        SetText();
    }

    void ControlLayout() {
        int indexnew = set.controlLayout;
        // This cycles 0 → 5 → 6 → 0, and any other stored value goes back to 0.
        if (indexnew == 0)
            indexnew = 5;
        else if (indexnew == 5)
            indexnew = 6;
        else indexnew = 0;
        print("loading keyboard setup : " + indexnew);
        Rewired.Player player = PlayerControls.rewire;
        // All maps are cleared first, then the joystick map is reloaded along with the keyboard
        // map for the chosen layout id, so the id is also the map's layout argument.
        player.controllers.maps.ClearAllMaps(true);
        player.controllers.maps.LoadMap(Rewired.ControllerType.Joystick, 0, 0, 0);
        player.controllers.maps.LoadMap(Rewired.ControllerType.Keyboard, 0, 0, indexnew);
        set.controlLayout = indexnew;
        set.SaveSettings();
        SetText();
    }

    void CameraMode() {
        set.simplecam = !set.simplecam;
        set.SaveSettings();
        SetText();
    }
}
