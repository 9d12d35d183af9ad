// Stand-in for the Unity engine: UnityAction<T0>, the delegate a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
