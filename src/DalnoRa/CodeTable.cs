/*
 * Loads a binary resource under Resources/Encode into memory and looks up numbered sections in it.
 * Each section is an 8-byte header of two little-endian 32-bit integers, id then payload length,
 * followed by the payload. The constructor throws when the asset cannot be loaded, and Dispose
 * closes the stream, after which GetSection returns null.
 */
using System;
using UnityEngine;

namespace DalnoRa
{
    sealed class CodeTable : IDisposable
    {
        System.IO.Stream stream;

        public CodeTable(string name)
        {
            this.stream = GetTable(name);

            if (this.stream == null)
                throw new NotSupportedException("获取文件流失败:" + name);
        }

        public void Dispose()
        {
            if (this.stream != null)
            {
                this.stream.Close();
                this.stream = null;
            }
        }
        /// <summary>
        /// Walks the headers from the start of the stream and returns the payload of the first one
        /// whose id matches. It returns null if none matches or a read comes up short. Example: a
        /// first header with id 2 and length 10 moves the search to offset 18.
        /// </summary>
        public byte[] GetSection(int num)
        {
            if (this.stream == null) return null;

            long start = 0;
            long end = stream.Length;
            byte[] temp = new byte[8];
            while (start + 8 <= end)
            {
                stream.Position = start;
                if (stream.Read(temp, 0, 8) != 8)
                    break;

                int id = temp[0] | (temp[1] << 8) | (temp[2] << 16) | (temp[3] << 24);
                int len = temp[4] | (temp[5] << 8) | (temp[6] << 16) | (temp[7] << 24);
                if (id == num)
                {
                    byte[] buf = new byte[len];
                    if (stream.Read(buf, 0, len) != len)
                        break;
                    return buf;
                }
                start += 8 + len;
            }
            return null;
        }

        System.IO.Stream GetTable(string name)
        {
            TextAsset text = Resources.Load<TextAsset>("Encode/" + name);
            if (text == null)
                return null;
            System.IO.Stream stream = new System.IO.MemoryStream(text.bytes);
            return stream;
        }
    }
}
