// Stand-in for the Unity engine: Text, a UI label. It holds its text and settings; its preferred size
// comes from a simple estimate (half the font size a Latin character, the full size a wide one).
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private static readonly Regex s_RichTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?( [^>]*)?>");

        private Font m_Font;
        private string m_Text = string.Empty;
        private int m_FontSize = 14;
        private FontStyle m_FontStyle = FontStyle.Normal;
        private float m_LineSpacing = 1f;
        private bool m_RichText = true;
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set { m_LineSpacing = value; }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set { m_RichText = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;

        public HorizontalWrapMode horizontalOverflow
        {
            get { return m_HorizontalOverflow; }
            set { m_HorizontalOverflow = value; }
        }

        public VerticalWrapMode verticalOverflow
        {
            get { return m_VerticalOverflow; }
            set { m_VerticalOverflow = value; }
        }

        public override Texture mainTexture
        {
            get { return font != null && font.material != null ? font.material.mainTexture : null; }
        }

        public virtual float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in ShownLines())
                    widest = Mathf.Max(widest, LineWidth(line));
                return widest;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                // Wrapping is estimated by dividing a line's width by the rect width, not by
                // breaking at words. For example, 30 Latin characters at fontSize 14 measure 210,
                // which gives ceil(2.1) = 3 lines in a rect 100 wide.
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 0;
                foreach (string line in ShownLines())
                {
                    float w = LineWidth(line);
                    if (horizontalOverflow == HorizontalWrapMode.Wrap && width > 0f && w > width)
                        lines += Mathf.CeilToInt(w / width);
                    else
                        lines++;
                }
                return lines * fontSize * lineSpacing;
            }
        }

        private string[] ShownLines()
        {
            string shown = supportRichText ? s_RichTag.Replace(m_Text, string.Empty) : m_Text;
            return shown.Split('\n');
        }

        private float LineWidth(string line)
        {
            float width = 0f;
            foreach (char c in line)
                width += CharWidth(c, fontSize);
            return width;
        }

        internal static float CharWidth(char c, int size)
        {
            if (c >= 0x2E80)
                return size;
            return size * 0.5f;
        }

        public override void SetNativeSize() { }
    }
}
