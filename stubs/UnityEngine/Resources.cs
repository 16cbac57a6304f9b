// Plain stand-in of the Unity engine's Resources: the host's asset by path, else a blank Sprite/AudioClip named after the file.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        static Object Load(string path, Type type)
        {
            Object found = Engine.ResourceProvider != null ? Engine.ResourceProvider(path) : null;
            if (found != null && type.IsInstanceOfType(found)) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Sprite)) return new Sprite(name);
            if (type == typeof(AudioClip)) return new AudioClip(name);
            return null;
        }
    }
}
