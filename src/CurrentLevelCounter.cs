using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The order of a run's levels, world by world, and where the run stands in it. A "none" door
/// loads the level after the run's current one (NextLevel); past a world's last level the next
/// world begins, and past the last world the credits follow. Levels loaded by name (bonus levels,
/// story levels, limbo) leave the run where it is, so their "none" door goes on from there.
/// DIFFICULTY is the number of the world's own level being played (Cave 1, 2, 3...): the count of
/// that world's generated levels up to the run's current place, set each time the run moves.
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
    /// first world. resetStats clears the run's stats first.
    /// </summary>
    public static void StartNewGame(string level, bool resetStats)
    {
        if (resetStats)
        {
            StateSaver.ResetStats();
        }
        Load(Math.Max(0, WorldOf(level)), 1);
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
            if (Array.FindIndex(WORLDS[w], s => s.Equals(level, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                return w;
            }
        }
        return -1;
    }

    // A load already under way is not moved from (a door asks once a frame until the scene goes).
    static void Load(int w, int p)
    {
        if (SceneTransition.GAMEHIDING)
        {
            return;
        }
        world = w;
        place = p;
        DIFFICULTY = 0;
        for (int i = 1; i <= p; i++)
        {
            if (WORLDS[w][i] == WORLDS[w][0])
            {
                DIFFICULTY++;
            }
        }
        SceneTransition.To(WORLDS[w][p]);
    }
}
