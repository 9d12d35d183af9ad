// Stand-in for the Unity engine: Texture2D. It holds its pixels (blank unless set); PNG files are
// written for real, and loading an image takes its size from the file's header.
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;

        private Texture2D() : this(4, 4) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat;
            Reinitialize(width, height);
        }

        public TextureFormat format { get; private set; }

        public override int width { get { return m_Width; } set { Reinitialize(value, m_Height); } }
        public override int height { get { return m_Height; } set { Reinitialize(m_Width, value); } }

        private void Reinitialize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color[m_Width * m_Height];
        }

        public bool Resize(int width, int height)
        {
            Reinitialize(width, height);
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
                return new Color(0, 0, 0, 0);
            // Out-of-range coordinates are always clamped in this stub, whatever wrapMode says;
            // Unity clamps or repeats them by the wrap mode.
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
                return;
            m_Pixels[y * m_Width + x] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, m_Width, m_Height, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (j * blockWidth + i < colors.Length)
                        SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        /// <summary>
        /// Empty in this stub, as nothing is kept on a GPU; Unity uploads the changed pixels there.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        // Nothing is rendered, so the pixels read from the screen or a render texture are clear.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, new Color(0, 0, 0, 0));
        }

        public byte[] EncodeToPNG()
        {
            return ImageConversion.EncodeToPNG(this);
        }

        public bool LoadImage(byte[] data)
        {
            return ImageConversion.LoadImage(this, data);
        }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            return ImageConversion.LoadImage(this, data, markNonReadable);
        }
    }
}
