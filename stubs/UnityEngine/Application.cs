// Plain stand-in of the Unity engine's Application: editor flag and save folder, both set by the host.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get; set; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent");
    }
}
