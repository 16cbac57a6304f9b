// The daily run's scenes: "DailyIntro", which the main menu's daily button starts, and "DailyLevel",
// where every daily door leads; each is the generated level scene (GeneratedLevel) with DailyBrain
// beside its script, plus the dressing only the daily levels spawn (hanging lamps, death tombs).
// DailyButton fits the main menu's daily button with DailyRunButton and the Steam objects it asks
// whether today's daily is done, made as a StateSaver makes them when there are none yet.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void Daily(Type script)
    {
        GameObject level = GeneratedLevel(script);
        DressingSpawner d = level.GetComponent<DressingSpawner>();
        d.hanglamp = Blank("hanglamp");
        d.deathTomb = EnemyKind("deathTomb", true);
        level.AddComponent<DailyBrain>();
    }

    static Button DailyButton(Button b)
    {
        b.gameObject.AddComponent<DailyRunButton>();
        if (UnityEngine.Object.FindObjectOfType<SteamHandler>() == null)
            Obj("STEAMSTUFF", null, typeof(SteamManager), typeof(SteamHandler), typeof(LeaderboardBrain));
        return b;
    }
}
