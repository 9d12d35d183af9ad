// Stand-in for the Unity engine: CharacterInfo, the measures of one character of a Font.
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;

        public int advance { get; set; }
        public int glyphWidth { get; set; }
        public int glyphHeight { get; set; }
        public int bearing { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
    }
}
