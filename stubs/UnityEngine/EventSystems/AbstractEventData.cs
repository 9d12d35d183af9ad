// Stand-in for the Unity engine: AbstractEventData, whether an event has been used.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual void Reset() { m_Used = false; }

        public virtual void Use() { m_Used = true; }

        public virtual bool used { get { return m_Used; } }
    }
}
