// Stand-in for the Unity engine: ThreadPriority (background loading priority; held only).
namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }
}
