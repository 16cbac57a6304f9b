// Plain stand-in of the Unity engine's AudioSource: playback state only; time runs with the frame clock, no sound.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        float m_Time;
        bool m_Paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public float time
        {
            get { return clip == null ? 0f : m_Time; }
            set { m_Time = value; }
        }

        public void Play()
        {
            if (clip == null) return;
            if (isPlaying) m_Time = 0f;
            isPlaying = true;
            m_Paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            isPlaying = true;
            m_Paused = false;
        }

        // Called by the engine once per frame with the unscaled frame time.
        public static void AdvanceAll(float unscaledDt)
        {
            // Only sources on active objects are found, so a disabled or inactive source keeps
            // isPlaying true with its time frozen, whereas Unity stops the sound.
            foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
            {
                if (!s.isPlaying || !s.enabled) continue;
                if (s.clip == null) { s.Stop(); continue; }
                s.m_Time += unscaledDt * s.pitch;
                float len = s.clip.length;
                if (s.m_Time < len) continue;
                if (s.loop) s.m_Time %= len;
                else s.Stop();
            }
        }
    }
}
