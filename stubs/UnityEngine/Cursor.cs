// Plain stand-in of the Unity engine's Cursor: whether the mouse cursor is shown.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
