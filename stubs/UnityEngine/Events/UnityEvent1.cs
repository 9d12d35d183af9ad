// Stand-in for the Unity engine: UnityEvent<T0>, an event with 1 argument(s).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
