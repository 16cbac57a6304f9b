using UnityEngine;

/// <summary>
/// Carries an intro into the next scene: the prefab given to SetIntro is placed in the next scene
/// that loads, once. Kept across scene loads.
/// </summary>
public class IntroLoaderBrain : MonoBehaviour
{
    static GameObject intro;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        if (intro != null)
        {
            Instantiate(intro);
            intro = null;
        }
    }

    public static void SetIntro(GameObject prefab)
    {
        intro = prefab;
    }

    public static void Clear()
    {
        intro = null;
    }
}
