// Stand-in for the Unity engine: FontStyle, text style.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }
}
