// Plain stand-in of the Unity engine's Random: one seeded generator with the engine's Range rules.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed;
        static System.Random s_Rand = new System.Random(0);

        static Random() { Engine.Resetting += () => InitState(0); }

        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rand = new System.Random(seed);
        }

        // 0 to 1, both ends included.
        public static float value { get { return (float)(s_Rand.Next(0, 16777217) / 16777216.0); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min included, max excluded; min above max gives (max, min]; equal gives min.
        public static int Range(int min, int max)
        {
            if (min < max) return min + s_Rand.Next(max - min);
            if (min > max) return min - s_Rand.Next(min - max);
            return min;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = value * 2f * Mathf.PI;
                float r = (float)Math.Sqrt(value);
                return new Vector2(r * (float)Math.Cos(a), r * (float)Math.Sin(a));
            }
        }
    }
}
