// Stand-in for the Unity engine: Animator. It holds its parameters and the state it was told to play;
// nothing is animated. A state lasts one second of stand-in time (divided by the speed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const float StateLength = 1f;

        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private string m_State;
        private float m_StateStart;
        private float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            // Unity's default normalizedTime for Play is negative infinity, which keeps the
            // state's current time; here any infinity or NaN becomes 0, so the state restarts.
            if (float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime))
                normalizedTime = 0f;
            m_StateStart = Time.time - normalizedTime * StateLength / Mathf.Max(Mathf.Abs(m_Speed), 0.0001f);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layer index is ignored. Changing speed after Play rescales all time since the
            // state began, where in Unity speed only changes how fast time still to come advances.
            return new AnimatorStateInfo
            {
                m_Name = m_State,
                m_NormalizedTime = m_State == null ? 0f : (Time.time - m_StateStart) * m_Speed / StateLength,
                m_Length = StateLength,
                m_Speed = m_Speed
            };
        }

        /// <summary>
        /// A trigger stays set here until Rebind; in Unity a transition that uses it resets it.
        /// </summary>
        public void SetTrigger(string name) { m_Parameters[name] = true; }

        public void SetBool(string name, bool value) { m_Parameters[name] = value; }

        public void SetInteger(string name, int value) { m_Parameters[name] = value; }

        public void SetFloat(string name, float value) { m_Parameters[name] = value; }

        public void Rebind()
        {
            m_Parameters.Clear();
            m_State = null;
        }

        public void Update(float deltaTime)
        {
            m_StateStart -= deltaTime;
        }
    }
}
