// Stand-in for the Unity engine: AudioSource. It holds its clip and settings and plays no sound: a
// played clip counts as playing for its length in stand-in time (for ever when looping), until stopped
// or paused.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;
        private float m_PausedAt;
        private float m_Volume = 1f;
        private float m_Pitch = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        private float Elapsed
        {
            get { return (m_Paused ? m_PausedAt : Time.time) - m_StartTime; }
        }

        private float Duration
        {
            get { return clip == null ? 0f : clip.length / Mathf.Max(Mathf.Abs(m_Pitch), 0.0001f); }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused)
                    return false;
                if (loop && clip != null)
                    return true;
                if (Elapsed >= Duration)
                    m_Playing = false;
                return m_Playing;
            }
        }

        public float time
        {
            get
            {
                if (!m_Playing || Duration <= 0f)
                    return 0f;
                float t = Elapsed * Mathf.Abs(m_Pitch);
                return loop ? t % clip.length : Mathf.Min(t, clip.length);
            }
            set { m_StartTime = (m_Paused ? m_PausedAt : Time.time) - value / Mathf.Max(Mathf.Abs(m_Pitch), 0.0001f); }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            // Play always starts from 0 here, so a time set before it is lost; in Unity playback
            // starts from the time that was set.
            m_StartTime = Time.time;
        }

        /// <summary>
        /// Both overloads do nothing here, where Unity plays the clip once alongside the source's
        /// own clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused)
                return;
            m_Paused = true;
            m_PausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!m_Paused)
                return;
            m_StartTime += Time.time - m_PausedAt;
            m_Paused = false;
        }
    }
}
