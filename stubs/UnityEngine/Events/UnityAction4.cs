// Stand-in for the Unity engine: UnityAction<T0, T1, T2, T3>, the delegate a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);
}
