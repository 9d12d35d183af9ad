// Stand-in for the Unity engine: UnityAction<T0, T1, T2>, the delegate a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
}
