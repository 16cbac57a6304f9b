// Plain stand-in of the Unity engine's AudioLowPassFilter and AudioDistortionFilter: they hold their values, nothing is heard.
namespace UnityEngine
{
    public sealed class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public sealed class AudioDistortionFilter : Behaviour
    {
        public float distortionLevel { get; set; } = 0.5f;
    }
}
