// The score's part of every level scene (ScoreParts): the death watch (ScoreScreen), the HUD score,
// the score menu with its buttons (score, statement, restart, continue, exit) on a canvas of their
// own, and a host-side tracer that writes the continue offer, each rune paid or counted into the
// score, how the offer ended and the button pressed. Scene "score": a plain level with eight runes
// on the floor to the right of the entry and an enemy beyond them.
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
        Obj("ScoreTracer", null, typeof(ScoreTracer));
    }

    static Button ScoreButton(Transform menu, string name, string key, bool selectable)
    {
        GameObject b = Obj(name, menu, typeof(RectTransform), typeof(Button));
        Obj("Text", b.transform, typeof(RectTransform), typeof(Text));
        Button btn = b.GetComponent<Button>();
        btn.textKey = key;
        btn.selectable = selectable;
        // Heard before ScoreMenu's own listener, which it adds at its Start.
        if (selectable)
            btn.onPressed.AddListener(() => Engine.Trace("score menu: " + name + " pressed"));
        return btn;
    }

    static void ScoreLevel()
    {
        PlainLevel();
        for (int i = 0; i < 8; i++)
            Object.Instantiate(PreRune()).transform.position = new Vector3(4f + i, 0.3f, 0f);
        Place(EnemyPrefab(), 16f, 0.4f);
    }

    // Writes what the score menu shows without a text: the offer, runes paid and counted, the skull.
    class ScoreTracer : MonoBehaviour
    {
        ScoreMenu menu;
        ContinueSkull skull;
        bool offered, decided;
        int runes, score;

        void Start()
        {
            menu = FindObjectOfType<ScoreMenu>();
        }

        void LateUpdate()
        {
            if (StateSaver.inst == null) return;
            if (!menu.playerdead)
            {
                offered = decided = false;
                skull = null;
                runes = StateSaver.RUNECOUNT;
                score = StateSaver.SCORE_INT;
                return;
            }
            if (skull == null && (skull = FindObjectOfType<ContinueSkull>()) != null && !offered)
            {
                offered = true;
                Engine.Trace("continue offered: cost " + StateSaver.RETRYCOST + " runes, " + StateSaver.RUNECOUNT + " in hand");
            }
            if (StateSaver.RUNECOUNT < runes)
            {
                if (StateSaver.SCORE_INT > score)
                    Engine.Trace("rune counted into the score: " + StateSaver.SCORE_INT + ", runes left " + StateSaver.RUNECOUNT);
                else
                    Engine.Trace("rune paid, runes left " + StateSaver.RUNECOUNT);
            }
            if (skull != null && !decided && (skull.DIE || skull.CONTINUE))
            {
                decided = true;
                Engine.Trace(skull.DIE ? "continue refused: the skull bursts" : "continue bought: the run goes on in this world");
            }
            runes = StateSaver.RUNECOUNT;
            score = StateSaver.SCORE_INT;
        }
    }
}
