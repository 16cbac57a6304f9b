// Plain stand-in of the Unity engine's Debug: log lines go to the host's trace; DrawRay draws nothing (no scene view).
namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message) { Engine.Trace("log " + Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Engine.Trace("warning " + Text(message)); }
        public static void LogError(object message) { Engine.Trace("error " + Text(message)); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
