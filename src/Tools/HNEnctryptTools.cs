/*
 * Hashes text with MD5 over its UTF-8 bytes and returns the digest as lower-case hex; a null text
 * is hashed as an empty string.
 */
using System.Security.Cryptography;
using System.Text;

namespace Tools
{
    public class HNEnctryptTools
    {
        /// <summary>
        /// MD5 of the UTF-8 text as 32 lower-case hex digits
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
            StringBuilder builder = new StringBuilder(32);
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes each byte as exactly two hex digits, so byte 10 becomes "0a" and the
                // 16 hash bytes give 32 characters.
                builder.Append(hash[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
