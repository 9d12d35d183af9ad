// Stand-in for the Unity engine: Font. No glyphs are rendered; a character's measures come from the
// same estimate Text uses (half the size a Latin character, the full size a wide one).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }

        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public int fontSize { get; set; } = 16;

        public void RequestCharactersInTexture(string characters) { RequestCharactersInTexture(characters, 0, FontStyle.Normal); }

        public void RequestCharactersInTexture(string characters, int size) { RequestCharactersInTexture(characters, size, FontStyle.Normal); }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0)
                size = fontSize;
            int width = Mathf.RoundToInt(UI.Text.CharWidth(ch, size));
            info = new CharacterInfo
            {
                index = ch,
                size = size,
                style = style,
                advance = width,
                glyphWidth = width,
                glyphHeight = size,
                minX = 0,
                maxX = width,
                minY = 0,
                maxY = size
            };
            return true;
        }
    }
}
