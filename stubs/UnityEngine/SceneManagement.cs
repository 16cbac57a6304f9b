// Plain stand-in of the Unity engine's SceneManager: scenes are the host's builders, loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        string sceneName;

        internal Scene(string name)
        {
            sceneName = name;
        }

        public string name { get { return sceneName; } }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = Engine.SceneName(sceneBuildIndex);
            if (name == null) Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
            else Engine.LoadScene(name);
        }
    }
}
