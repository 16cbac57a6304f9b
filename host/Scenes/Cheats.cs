// The cheats' part of every level scene (CheatParts): CheatBrain, which adds CheatCodes and reads the
// legacy buttons and axes into codes, DebugControls with its editor-only debug keys, and
// SpeakingBrain's caption canvas that a cheat code is announced on. A host-side tracer writes the
// cheat input as it grows, debugging turned on or off, and while debugging, what the debug keys
// change: kills, runes, the player's state and gear, the items about, god mode and the zoom.
using UnityEngine;

public static partial class Scenes
{
    public static void CheatParts()
    {
        Obj("Cheats", null, typeof(CheatBrain), typeof(DebugControls), typeof(CheatTracer));
        Speech();
    }

    class CheatTracer : MonoBehaviour
    {
        bool debugging;
        string code = "", last = "";

        void LateUpdate()
        {
            if (CheatBrain.CODE != code && (code = CheatBrain.CODE) != "")
                Engine.Trace("cheat input " + code);
            if (GameControls.DEBUGGING != debugging)
                Engine.Trace("debugging " + ((debugging = GameControls.DEBUGGING) ? "on" : "off") + (DebugControls.CHEATING ? ", cheating" : ""));
            Player p = GameControls.player;
            if (!debugging || p == null || StateSaver.inst == null) return;
            string now = "kills " + StateSaver.inst.killcount + ", runes " + StateSaver.RUNECOUNT
                + ", player " + (p.life.DEAD ? "dead" : p.WRECKED ? "wrecked" : "up")
                + ", head " + (p.HASHEAD ? p.head.name : "none") + ", gun " + (p.HASGUN ? p.gun.name : "none")
                + ", backpack " + (p.HASBACKPACK ? p.backpack.name : "none")
                + ", " + FindObjectsOfType<CarryItem>().Length + " items, " + FindObjectsOfType<Loot>().Length + " loot"
                + (GameControls.godmode ? ", god mode" : "") + ", zoom " + FindObjectOfType<CameraBrain>().ZOOMTARGET.ToString("0");
            if (now != last) Engine.Trace(last = now);
        }
    }
}
