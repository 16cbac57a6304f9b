// Plain stand-in of the Unity engine's Time: a frame is 1/60 s, deltaTime scaled by timeScale, fixed steps of 0.02 s.
using System;

namespace UnityEngine
{
    public class Time
    {
        internal static double now, unscaledNow, fixedNow;
        static bool inFixed;
        static float scale = 1f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Outside fixed steps this is the host's frame time times timeScale, unlike Unity, which
        /// measures the real time elapsed between frames.
        /// </summary>
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : Engine.FrameTime * scale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)(inFixed ? fixedNow : now); } }
        public static float unscaledTime { get { return (float)unscaledNow; } }

        internal static void Advance()
        {
            now += Engine.FrameTime * scale;
            unscaledNow += Engine.FrameTime;
        }

        internal static void BeginFixed()
        {
            fixedNow += fixedDeltaTime;
            inFixed = true;
        }

        internal static void EndFixed() { inFixed = false; }

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = 0;
            inFixed = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
