// Stand-in for the Unity engine: UnityEventBase, the listener list behind every UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> m_Listeners = new List<Delegate>();
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName, object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_Argument = argument });
        }

        // The UnityAction type matching this event's arguments.
        Type CallType()
        {
            Type t = GetType();
            while (t.BaseType != typeof(UnityEventBase))
                t = t.BaseType;
            if (!t.IsGenericType)
                return typeof(UnityAction);
            Type[] args = t.GetGenericArguments();
            return typeof(UnityAction).Assembly.GetType("UnityEngine.Events.UnityAction`" + args.Length).MakeGenericType(args);
        }

        protected void AddCall(Delegate call)
        {
            if (call != null)
                m_Listeners.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            m_Listeners.RemoveAll(d => d.Equals(call));
        }

        // A copy, so listeners added or removed while invoking take effect on the next Invoke; the
        // persistent (inspector) calls first, as in Unity.
        protected Delegate[] Calls()
        {
            List<Delegate> calls = new List<Delegate>();
            foreach (PersistentCall call in m_PersistentCalls)
            {
                Delegate d = call.Bind(CallType());
                if (d != null)
                    calls.Add(d);
            }
            calls.AddRange(m_Listeners);
            return calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls.Count;
        }
    }
}
