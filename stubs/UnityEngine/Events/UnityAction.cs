// Stand-in for the Unity engine: UnityAction, the delegate a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
