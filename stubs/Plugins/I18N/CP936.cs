// Stand-in for the CP936 (GBK/GB2312) encoding of the I18N.CJK library the project embeds under
// the namespace DalveNex: it hands on to .NET's code page 936.
using System.Text;

namespace DalveNex
{
    internal class CP936 : Encoding
    {
        static readonly Encoding _Gbk = CodePagesEncodingProvider.Instance.GetEncoding(936);

        public CP936() : base(936)
        {
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return _Gbk.GetByteCount(chars, index, count);
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            return _Gbk.GetBytes(chars, charIndex, charCount, bytes, byteIndex);
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return _Gbk.GetCharCount(bytes, index, count);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            return _Gbk.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
        }

        public override int GetMaxByteCount(int charCount)
        {
            return _Gbk.GetMaxByteCount(charCount);
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return _Gbk.GetMaxCharCount(byteCount);
        }
    }
}
