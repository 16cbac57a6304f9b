using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The order of a run's levels, world by world, and where the run stands in it. A "none" door
/// loads the level after the run's current one (NextLevel); past a world's last level the next
/// world begins, and past the last world the credits follow. Levels loaded by name (bonus levels,
/// story levels, limbo) leave the run where it is, so their "none" door goes on from there.
/// DIFFICULTY is the number of the world's own level being played (Cave 1, 2, 3...): the count of
/// that world's generated levels up to the run's current place, and 1 before the first (a world's
/// intro and corridor), set each time the run moves.
/// </summary>
public static class CurrentLevelCounter
{
    public static int DIFFICULTY;

    // Each world: its own generated level's scene first, then its levels in order.
    static readonly string[][] WORLDS =
    {
        new[] { "Cave", "CaveIntro", "Corridor", "Cave", "Cave", "Cave", "FloorIsLava", "CaveBossLevel", "CaveSally" },
        new[] { "RobotLands", "RobotLands", "RobotLands", "RobotLands", "RobotSally" },
        new[] { "DownWorld", "DownWorldIntro", "DownWorldCorridor", "DownWorld", "DownWorld", "DownWorld", "DownWorld", "DownWorldBoss", "DownSally" },
        new[] { "FartWorld", "FartWorld", "FartWorld", "FartWorld", "SpaceSally" }
    };

    static int world;
    static int place;

    /// <summary>
    /// The active scene's name.
    /// </summary>
    public static string LEVELNAME
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static bool IsLevel(string level)
    {
        return string.Equals(LEVELNAME, level, StringComparison.OrdinalIgnoreCase);
    }

    public static bool LevelContains(string part)
    {
        return LEVELNAME.ToLower().Contains(part.ToLower());
    }

    /// <summary>
    /// A run from the first level of the named world; "none", or a name no world holds, is the
    /// first world. With resetStats the run's stats are cleared too.
    /// </summary>
    public static void StartNewGame(string level, bool resetStats)
    {
        if (Load(Math.Max(0, WorldOf(level)), 1) && resetStats)
        {
            StateSaver.ResetStats();
        }
    }

    /// <summary>
    /// The first level of the world that holds level, or of the run's world when none does.
    /// </summary>
    public static void RetryWorld(string level)
    {
        int w = WorldOf(level);
        Load(w < 0 ? world : w, 1);
    }

    /// <summary>
    /// Limbo, after a death; its door leads back into the level the run was in.
    /// </summary>
    public static void GoToDeath()
    {
        if (SceneTransition.GAMEHIDING)
        {
            return;
        }
        place--;
        SceneTransition.To("LimboMerchant");
    }

    public static void LoadSpecialLevel(string level)
    {
        SceneTransition.To(level);
    }

    public static void NextLevel()
    {
        if (place + 1 < WORLDS[world].Length)
        {
            Load(world, place + 1);
        }
        else if (world + 1 < WORLDS.Length)
        {
            Load(world + 1, 1);
        }
        else
        {
            SceneTransition.To("Credits");
        }
    }

    static int WorldOf(string level)
    {
        for (int w = 0; w < WORLDS.Length; w++)
        {
            if (Array.Exists(WORLDS[w], s => s.Equals(level, StringComparison.OrdinalIgnoreCase)))
            {
                return w;
            }
        }
        return -1;
    }

    // Moves the run and loads its level; false, and nothing moves, while a load is under way (a
    // door asks once a frame until its scene goes).
    static bool Load(int w, int p)
    {
        if (SceneTransition.GAMEHIDING)
        {
            return false;
        }
        world = w;
        place = p;
        int count = 0;
        for (int i = 1; i <= p; i++)
        {
            if (WORLDS[w][i] == WORLDS[w][0])
            {
                count++;
            }
        }
        DIFFICULTY = Math.Max(1, count);
        SceneTransition.To(WORLDS[w][p]);
        return true;
    }
}
