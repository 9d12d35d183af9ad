// Stand-in for the Unity engine: AnimatorStateInfo, the state an Animator is in and how far it is through it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal float m_Speed;

        public bool IsName(string name) { return m_Name == name || (m_Name != null && m_Name.EndsWith("." + name)); }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
    }
}
