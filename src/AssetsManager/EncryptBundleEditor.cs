/*
 * Holds the XOR key and routine used to decode bundle bytes, plus an LZMA decompressor that
 * rewrites a file in place.
 */
using System;
using System.IO;
using Tools;
using SevenZip.Compression;

namespace AssetsManager
{
    public class EncryptBundleEditor
    {

        /// <summary>
        /// Key cycled over the bytes by packXor; decoding only works with the string used for
        /// encoding.
        /// </summary>
        public static string secret = "XOR_KEY_PLACEHOLDER";

        /// <summary>
        /// XORs the first _len bytes in place with the key's characters, restarting the key at its
        /// end, so running it twice restores the input. With a 3-character key, index 3 reuses key
        /// character 0.
        /// </summary>
        public static void packXor(byte[] _data, int _len, string _pstr)
        {
            int _xorLen = _len;
            int _pwlen = 0;
            for (int i = 0; i < _xorLen; i++)
            {
                if (_pwlen >= _pstr.Length)
                {
                    _pwlen = 0;
                }
                _data[i] = (byte)(_data[i] ^ (byte)(_pstr[_pwlen++]));
            }
        }
        //LZMA解压缩
        public static bool DecompressFileLZMA(string inFile)
        {
            // Expects 5 property bytes and an 8-byte output length ahead of the compressed stream.
            // Output goes to a temporary file, which is then copied over inFile and deleted; any
            // exception is logged and the method returns false.
            string outFile = inFile + ".DeLMZA";
            FileStream input=null;
            FileStream output=null;
            try
            {
                input = new FileStream(inFile, FileMode.Open);
                output = new FileStream(outFile, FileMode.Create);

                SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
                byte[] properties = new byte[5];
                input.Read(properties, 0, 5);

                byte[] fileLengthBytes = new byte[8];
                input.Read(fileLengthBytes, 0, 8);
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
                coder.SetDecoderProperties(properties);
                coder.Code(input, output, input.Length, fileLength, null);
                output.Flush();
                // Streams are closed and nulled before the file is rewritten, so finally only
                // closes those left open by an exception.
                output.Close();
                output = null;
                input.Close();
                input = null;
                byte[] bytes = HNFileTools.ReadFile(outFile);
                HNFileTools.WriteFile(inFile, bytes);
                HNFileTools.DelFile(outFile);
            }
            catch(Exception ex)
            {
                HNLogger.LogError(ex.Message);
                return false;
            }
            finally
            {
                if (output != null)
                {
                    output.Flush();
                    output.Close();
                }
                if (input != null)
                {
                    input.Close();
                }
            }
            return true;
        }
    }
}
