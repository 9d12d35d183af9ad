// Stand-in for the Unity engine: PersistentCall, a listener kept with a UnityEvent as the inspector
// sets it (a target object and a method name). It is serialized with the event, so Instantiate
// points a copied event's call at the copy of its target.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    internal class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;

        // The call as a delegate of the event's type; null when the target is gone or has no such method.
        public Delegate Bind(Type delegateType)
        {
            if (m_Target == null)
                return null;
            return Delegate.CreateDelegate(delegateType, m_Target, m_MethodName, false, false);
        }
    }
}
