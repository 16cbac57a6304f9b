// Plain stand-in of the Unity engine's Screen and Resolution: a fixed 1920x1080 screen.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub always gives 1920, unlike Unity, which gives the current window's width.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }

        public static Resolution[] resolutions
        {
            get
            {
                return new Resolution[] {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }
    }
}
