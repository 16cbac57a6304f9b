using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game-wide control; player is the one player of the level, null where there is none.
/// </summary>
public class GameControls : MonoBehaviour
{
    public static Player player;
    public static GameControls god;
    public static bool PAUSED;
    public static bool CINEMATIC;
    // God mode (a debug key): the player does not die.
    public static bool godmode;

    public static bool ISDAILY
    {
        get { return CurrentLevelCounter.LevelContains("daily"); }
    }
    public bool canpause = true;
    public bool gameispaused;
    public bool pauseOnStart;
    public bool newGameOnStart;

    void Awake()
    {
        god = this;
        // A cinematic ends with its scene.
        CINEMATIC = false;
        // A scene starts in its own pause state: paused only where it is set, as in the menu scene.
        if(pauseOnStart)
        {
            PauseGame();
        }
        else
        {
            ResumeGame();
        }
    }

    /// <summary>
    /// A level begins for the run's players; in LevelLoader a new game begins.
    /// </summary>
    void Start()
    {
        StateSaver.NewLevel();
        if(newGameOnStart)
        {
            NewGame();
        }
    }

    /// <summary>
    /// A boss's slow-down or a freeze frame is brief: time eases back to 1 as it does after a
    /// death (1 per unscaled second, 1 from above 0.9); not while paused, in a cinematic or while
    /// the dead player's death effect holds it.
    /// </summary>
    void Update()
    {
        if(PAUSED || CINEMATIC || (player != null && player.life.DEAD))
        {
            return;
        }
        Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 1 * Time.unscaledDeltaTime);
        if(Time.timeScale > 0.9f)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Stops game time (menus run on unscaled time) and raises the paused flags.
    /// </summary>
    public void PauseGame()
    {
        PAUSED = true;
        gameispaused = true;
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        PAUSED = false;
        gameispaused = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// A new run from the first level, or in showcase mode from a world of the pool, its stats
    /// cleared.
    /// </summary>
    public void NewGame()
    {
        CurrentLevelCounter.StartNewGame(GameSettings.SHOWCASING ? GameSettings.ShowcaseLevel() : "none", true);
    }

    /// <summary>
    /// "none" is the run's next level; any other name loads that level.
    /// </summary>
    public void LoadLevel(string level)
    {
        if(level == "none")
        {
            LoadLevel();
        }
        else
        {
            CurrentLevelCounter.LoadSpecialLevel(level);
        }
    }

    public void LoadLevel()
    {
        CurrentLevelCounter.NextLevel();
    }

    public void RestartLevel()
    {
        SceneTransition.To(CurrentLevelCounter.LEVELNAME);
    }

    /// <summary>
    /// The game plays out on its own (a door swallowing the player): game time may stop while
    /// sprites go on animating.
    /// </summary>
    public static void StartCinematic()
    {
        CINEMATIC = true;
    }

    /// <summary>
    /// The enemy that a hit object belongs to (the object itself or a parent), or null.
    /// </summary>
    public static EnemyBrain EnemyIn(GameObject g)
    {
        return g.GetComponentInParent<EnemyBrain>();
    }

    public static int ENEMIESONSCREEN
    {
        get
        {
            int n = 0;
            foreach (EnemyBrain e in FindObjectsOfType<EnemyBrain>())
            {
                if (CAM.ONSCREEN(e.POSITION, 0f, 0f))
                    n++;
            }
            return n;
        }
    }

    public bool debugging;

    public static bool DEBUGGING
    {
        get { return god.debugging; }
    }

    /// <summary>
    /// The camera's background colour, which the colour scheme sets.
    /// </summary>
    public void SetCamColor(Color c)
    {
        Camera.main.backgroundColor = c;
    }

    /// <summary>
    /// Ends the run: its players and state go, and the menu scene loads at the end of the frame.
    /// </summary>
    public void LoadMainMenu(string scene)
    {
        StateSaver.WipeGame();
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Seconds as mm:ss, led by hh: from an hour on; 3725 gives "01:02:05".
    /// </summary>
    public static string FormatTime(int seconds)
    {
        int ss = seconds % 60;
        int m = (seconds / 60) % 60;
        int hh = seconds / 3600;
        return (hh > 0 ? hh.ToString("00") + ":" : string.Empty) + m.ToString("00") + ":" + ss.ToString("00");
    }

    /// <summary>
    /// True when pos lies on the live player: within asp of the edge of its body.
    /// </summary>
    public static bool OnPlayer(Vector2 pos, float asp)
    {
        if (player == null || player.life.DEAD)
            return false;
        return (pos - player.POSITION).magnitude < player.plat.circ.radius + asp;
    }

    public static bool OnPlayer(GameObject go, float asp)
    {
        return OnPlayer(go.transform.position, asp);
    }

    /// <summary>
    /// The player closest to pos and nearer than dist, which is set to its distance; null when
    /// there is none. Dead players count only with includeDead.
    /// </summary>
    public static Player ClosestPlayer(Vector2 pos, ref float dist, bool includeDead)
    {
        Player closest = null;
        foreach (Player p in FindObjectsOfType<Player>())
        {
            if (p.life.DEAD && !includeDead)
                continue;
            float d = (p.POSITION - pos).magnitude;
            if (d < dist)
            {
                dist = d;
                closest = p;
            }
        }
        return closest;
    }

    /// <summary>
    /// The point nearest pos that lies outside the level's surfaces with room around it, looked
    /// for on rings a quarter unit apart, up to 10 units away; pos itself when none is found.
    /// </summary>
    public static Vector2 ClosestInsidePosition(Vector2 pos, float room)
    {
        if (HasRoom(pos, room))
            return pos;
        for (float r = 0.25f; r <= 10; r += 0.25f)
        {
            for (int i = 0; i < 16; i++)
            {
                float a = i * Mathf.PI / 8;
                Vector2 p = pos + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * r;
                if (HasRoom(p, room))
                    return p;
            }
        }
        return pos;
    }

    // No surface at p or within room of it; a ray that starts inside a surface hits it.
    static bool HasRoom(Vector2 p, float room)
    {
        int mask = GameSettings.SETTINGS.surfacemask;
        for (int i = 0; i < 8; i++)
        {
            float a = i * Mathf.PI / 4;
            if (Physics2D.Raycast(p, new Vector2(Mathf.Cos(a), Mathf.Sin(a)), room, mask))
                return false;
        }
        return true;
    }

    public static void MovePlayer(Vector2 pos)
    {
        player.POSITION = pos;
        player.plat.VELOCITY = Vector2.zero;
    }

    /// <summary>
    /// Puts the player at pos to fall from there; inside moves pos out of the surfaces first, and
    /// wrecked lays the player down.
    /// </summary>
    public static void DropPlayer(Vector2 pos, bool inside, bool wrecked)
    {
        MovePlayer(inside ? ClosestInsidePosition(pos, 0.5f) : pos);
        if (wrecked)
            player.GetWrecked(0, true);
    }

    /// <summary>
    /// True when the player wears a backpack of type t.
    /// </summary>
    public static bool BackpackIsActive(Backpack.Type t)
    {
        return player.HASBACKPACK && player.backpack.mType == t;
    }

    /// <summary>
    /// Marks p with a cross of half size size in the editor's scene view for time seconds.
    /// </summary>
    public static void DrawCross(Vector2 p, Color c, float size = 0.1f, float time = 0f)
    {
        Debug.DrawRay(p - new Vector2(size, size), new Vector2(size, size) * 2, c, time);
        Debug.DrawRay(p - new Vector2(size, -size), new Vector2(size, -size) * 2, c, time);
    }

    /// <summary>
    /// Shows the jump button in the input prompt's bubble by the player for this frame; force
    /// shows it even in a cinematic.
    /// </summary>
    public static void ShowInputPromptJump(Vector2 pos, bool force = false)
    {
        InputPrompt prompt = FindObjectOfType<InputPrompt>();
        prompt.Show(pos, force);
        prompt.A();
    }

    public static void ShowInputPromptShoot(Vector2 pos, bool force = false)
    {
        InputPrompt prompt = FindObjectOfType<InputPrompt>();
        prompt.Show(pos, force);
        prompt.X();
    }

    public static void ShowInputPromptReload(Vector2 pos, bool force = false)
    {
        InputPrompt prompt = FindObjectOfType<InputPrompt>();
        prompt.Show(pos, force);
        prompt.B();
    }
}
