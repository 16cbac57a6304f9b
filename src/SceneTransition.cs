using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The screen between scenes. GAMEHIDING is true while it covers the game; pausing is refused
/// then and the menu captions shrink away.
/// To hides the game (OPACITY rises to 1 over FADETIME of real time), loads the scene, and shows
/// the game again in the new one; the object is kept across scene loads. GAMEVISIBLE is true once
/// nothing covers the game.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    const float FADETIME = 0.5f;

    static SceneTransition inst;
    float opacity;
    // The scene being gone to; kept until it has loaded, so a second To meanwhile changes nothing.
    string scene;

    public static bool GAMEHIDING
    {
        get { return inst != null && inst.scene != null; }
    }

    public static float OPACITY
    {
        get { return inst == null ? 0f : inst.opacity; }
    }

    public static bool GAMEVISIBLE
    {
        get { return OPACITY <= 0f; }
    }

    void Awake()
    {
        inst = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        scene = null;
    }

    void Update()
    {
        // Real time, since a door stops game time while it swallows the player.
        float step = Time.unscaledDeltaTime / FADETIME;
        if (scene == null)
        {
            opacity = Mathf.Max(0f, opacity - step);
        }
        else
        {
            // Also when the screen is still covered from the last load (a To in a scene's Start).
            opacity = Mathf.Min(1f, opacity + step);
            if (opacity >= 1f)
            {
                SceneManager.LoadScene(scene);
            }
        }
    }

    public static void To(string name)
    {
        if (inst == null)
        {
            new GameObject("scene transitions").AddComponent<SceneTransition>();
        }
        if (inst.scene == null)
        {
            inst.scene = name;
        }
    }
}
