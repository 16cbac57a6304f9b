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
    public bool canpause = true;
    public bool gameispaused;
    public bool pauseOnStart;

    void Awake()
    {
        god = this;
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

    public void LoadMainMenu(string scene)
    {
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
}
