// Stand-in for the Unity engine: VerticalWrapMode, what a text does at its bottom edge.
namespace UnityEngine
{
    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }
}
