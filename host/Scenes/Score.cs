// The score's part of every level scene: the death watch (ScoreScreen), the HUD score and the score
// menu with its buttons (score, statement, restart, continue, exit) on a canvas of their own.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void ScoreParts()
    {
        Obj("ScoreScreen", null, typeof(ScoreScreen));
        GameObject canvas = Obj("ScoreCanvas", null, typeof(RectTransform), typeof(Canvas));
        Obj("HUDScore", canvas.transform, typeof(RectTransform), typeof(Text), typeof(ScoreDisplayBehaviour));

        GameObject menu = Obj("ScoreMenu", canvas.transform, typeof(RectTransform), typeof(CanvasRenderer),
            typeof(Menu), typeof(ScoreMenu));
        ScoreMenu sm = menu.GetComponent<ScoreMenu>();
        // Score and statement are captions; the menu's indices (2 restart, 3 continue, 4 exit) follow this order.
        sm.scorebtn = ScoreButton(menu.transform, "score", null, false);
        sm.statementbtn = ScoreButton(menu.transform, "statement", null, false);
        sm.restartbtn = ScoreButton(menu.transform, "restart", "restart", true);
        sm.continuebtn = ScoreButton(menu.transform, "continue", "continue", true);
        sm.exitbtn = ScoreButton(menu.transform, "exit", "exit to menu", true);
    }

    static Button ScoreButton(Transform menu, string name, string key, bool selectable)
    {
        GameObject b = Obj(name, menu, typeof(RectTransform), typeof(Button));
        Obj("Text", b.transform, typeof(RectTransform), typeof(Text));
        Button btn = b.GetComponent<Button>();
        btn.textKey = key;
        btn.selectable = selectable;
        return btn;
    }
}
