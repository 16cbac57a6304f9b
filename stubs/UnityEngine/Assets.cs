// Plain stand-in of the Unity engine's asset types Sprite and AudioClip: blank assets that keep a name (clips last 1 s).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }

        public float length { get { return 1f; } }
    }
}
