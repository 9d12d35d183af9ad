// Stand-in for the Unity engine: ParticleSystem. It holds its settings and emits nothing: once played it
// counts as playing for its duration in stand-in time (for ever when looping), until stopped or paused.
// Play, Stop, Clear and Pause reach the particle systems below it too, as in Unity.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_Start;
        private float m_PausedAt;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused)
                    return false;
                // A system that does not loop stops here once duration has passed, scaled by
                // playbackSpeed; Unity keeps it playing until its particles have also died.
                if (!loop && (Time.time - m_Start) * playbackSpeed >= duration)
                    m_Playing = false;
                return m_Playing;
            }
        }

        public bool isPaused { get { return m_Playing && m_Paused; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }

        public float time
        {
            get
            {
                if (!m_Playing)
                    return 0f;
                float t = ((m_Paused ? m_PausedAt : Time.time) - m_Start) * playbackSpeed;
                return loop && duration > 0f ? t % duration : Mathf.Min(t, duration);
            }
            set { m_Start = (m_Paused ? m_PausedAt : Time.time) - value / Mathf.Max(playbackSpeed, 0.0001f); }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Paused)
                {
                    ps.m_Start += Time.time - ps.m_PausedAt;
                    ps.m_Paused = false;
                }
                else if (!ps.isPlaying)
                {
                    ps.m_Start = Time.time;
                }
                ps.m_Playing = true;
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps.m_Playing || ps.m_Paused)
                    continue;
                ps.m_Paused = true;
                ps.m_PausedAt = Time.time;
            }
        }

        /// <summary>
        /// Empty in this stub, as there are no particles; Unity removes the particles of the
        /// system.
        /// </summary>
        public void Clear() { }

        public void Clear(bool withChildren) { }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (ps.isPlaying || ps.isPaused)
                    return true;
            return false;
        }
    }
}
