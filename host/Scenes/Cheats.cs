// The cheats' part of every level scene (CheatParts): CheatBrain, which adds CheatCodes and reads the
// legacy buttons and axes into codes, DebugControls with its editor-only debug keys, and
// SpeakingBrain's caption canvas that a cheat code is announced on.
using UnityEngine;

public static partial class Scenes
{
    public static void CheatParts()
    {
        Obj("Cheats", null, typeof(CheatBrain), typeof(DebugControls));
        Speech();
    }
}
