// Stand-in for the Unity engine: TextAsset, text or bytes read from a file in the data folder.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data;

        public TextAsset() : this("") { }

        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }

        internal TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }

        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        public override string ToString() { return text; }
    }
}
