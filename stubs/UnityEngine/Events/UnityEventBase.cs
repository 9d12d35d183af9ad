// Stand-in for the Unity engine: UnityEventBase, the listener list behind every UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null)
                m_Listeners.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            m_Listeners.RemoveAll(d => d.Equals(call));
        }

        // A copy, so listeners added or removed while invoking take effect on the next Invoke.
        protected Delegate[] Calls()
        {
            return m_Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public int GetPersistentEventCount()
        {
            return 0;
        }
    }
}
