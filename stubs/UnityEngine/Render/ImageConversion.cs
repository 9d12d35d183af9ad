// Stand-in for the Unity engine: ImageConversion. EncodeToPNG writes a real RGBA PNG of a texture's
// pixels; LoadImage takes the size from a PNG or JPEG header (the pixels stay blank).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// LoadImage ignores markNonReadable, unlike Unity, which makes the texture non-readable when
    /// it is true. LoadImage reads only the width and height, either from the PNG header chunk or
    /// from the first JPEG frame marker reached by walking the segment lengths. Data shorter than
    /// 24 bytes, or in any other format, gives false and leaves the texture unchanged.
    /// </summary>
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = tex.GetPixel(x, y);
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true))
                raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            return LoadImage(tex, data, false);
        }

        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24)
                return false;
            if (data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
            {
                tex.Resize(ReadInt(data, 16), ReadInt(data, 20));
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        tex.Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        private static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        private static void WriteInt(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typeBytes) crc = Crc(crc, b);
            foreach (byte b in data) crc = Crc(crc, b);
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)(crc ^ 0xFFFFFFFF));
            s.Write(crcBytes, 0, 4);
        }

        private static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
