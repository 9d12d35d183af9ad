// Stand-in for the Unity engine: Animation (the legacy animation component). It holds its clip and
// the state of each animation asked for; nothing is animated. Play runs an animation from its state's
// time at its speed in stand-in time, to its end (for ever when looping).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private AnimationState m_Playing;
        private float m_Start;
        private float m_StartNormalizedTime;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_States.TryGetValue(name, out state))
                {
                    // Any name gets a state here, with the clip only if the names match; Unity
                    // gives null for a name it has no clip for.
                    state = new AnimationState(name, clip != null && clip.name == name ? clip : null);
                    m_States[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return m_Playing != null && IsPlaying(m_Playing.name); }
        }

        public bool IsPlaying(string name)
        {
            if (m_Playing == null || m_Playing.name != name)
                return false;
            WrapMode mode = m_Playing.wrapMode != WrapMode.Default ? m_Playing.wrapMode : wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
                return true;
            float speed = m_Playing.speed;
            float left = speed >= 0f ? 1f - m_StartNormalizedTime : m_StartNormalizedTime;
            if (speed == 0f || (Time.time - m_Start) * Mathf.Abs(speed) >= left * m_Playing.length)
            {
                if (speed != 0f)
                {
                    m_Playing.enabled = false;
                    m_Playing = null;
                }
            }
            return m_Playing != null;
        }

        public bool Play()
        {
            if (clip == null)
                return false;
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            Stop();
            m_Playing = this[animation];
            m_Playing.enabled = true;
            m_Start = Time.time;
            m_StartNormalizedTime = m_Playing.normalizedTime;
            // Always true here, unlike Unity, which returns false when no clip can be played.
            return true;
        }

        public void Stop()
        {
            if (m_Playing != null)
                m_Playing.enabled = false;
            m_Playing = null;
        }
    }
}
