// Stand-in for the Unity engine: Collider, the base of the 3D collision shapes. It holds its settings;
// triggers meet by their bounds (EngineTriggers3D.cs) and rays hit boxes (Physics.cs); nothing else
// collides.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
