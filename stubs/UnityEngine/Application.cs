// Plain stand-in of the Unity engine's Application: editor flag and save folder, both set by the host;
// Quit only writes a line to the trace.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get; set; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent");

        public static void Quit()
        {
            Engine.Trace("application quits");
        }
    }
}
