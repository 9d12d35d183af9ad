// Stand-in for the Unity engine: HorizontalWrapMode, what a text does at its right edge.
namespace UnityEngine
{
    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }
}
