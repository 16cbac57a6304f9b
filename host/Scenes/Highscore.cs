// Scene "Highscore": the leaderboard screen. A StateSaver (it brings the Steam objects), the camera,
// the game paused as in a menu scene, and on the canvas the HighscoreMenu with its board and
// sorting buttons under a Menu, and the popup line; the score line prefab it instantiates.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Highscore()
    {
        Obj("GameSettings", null, typeof(GameSettings));
        StateSaver saver = Obj("StateSaver", null, typeof(ColorSchemeManager), typeof(ComboCounter), typeof(StateSaver)).GetComponent<StateSaver>();
        saver.spawnPlayer = false;

        MainCamera(typeof(Camera)).GetComponent<Camera>().orthographicSize = 5f;

        GameControls god = Obj("GameControls", null, typeof(GameControls)).GetComponent<GameControls>();
        god.canpause = false;
        god.pauseOnStart = true;

        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        global::Menu buttons = MenuObj("Buttons", canvas.transform);
        buttons.active = true;

        HighscoreMenu hm = Obj("HighscoreMenu", canvas.transform, typeof(HighscoreMenu)).GetComponent<HighscoreMenu>();
        hm.lbNameButton = MenuButton(buttons, null, "Board");
        hm.sortSwitchButton = MenuButton(buttons, null, "Sorting");
        Obj("Popup", canvas.transform, typeof(RectTransform), typeof(Text), typeof(PopupText));
        hm.highscoreTextPrefab = Prefab("HighscoreText", typeof(RectTransform), typeof(Text), typeof(ButtonWobble), typeof(HighscoreText));
    }
}
