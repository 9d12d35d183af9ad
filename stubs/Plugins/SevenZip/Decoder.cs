// Stand-in for the LZMA SDK's decoder (SevenZip.Compression.LZMA.Decoder), handing on to
// SharpCompress's LzmaStream: SetDecoderProperties takes the 5 property bytes of the header,
// Code writes outSize decoded bytes (to the end marker when outSize is -1).
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Decoder : ISetDecoderProperties
    {
        byte[] properties;

        public void SetDecoderProperties(byte[] properties)
        {
            if (properties == null || properties.Length < 5)
            {
                throw new InvalidDataException("LZMA properties need 5 bytes");
            }
            this.properties = (byte[])properties.Clone();
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            long inStart = inStream.CanSeek ? inStream.Position : 0;
            // As in the SDK's decoder, inSize does not bound the input (callers pass the whole
            // file's length, header included): the data ends at outSize or the end marker.
            SharpCompress.Compressors.LZMA.LzmaStream lzma = new SharpCompress.Compressors.LZMA.LzmaStream(properties, inStream, -1, outSize);
            byte[] buffer = new byte[81920];
            long written = 0;
            while (outSize < 0 || written < outSize)
            {
                int want = outSize < 0 ? buffer.Length : (int)System.Math.Min(buffer.Length, outSize - written);
                int read = lzma.Read(buffer, 0, want);
                if (read <= 0)
                {
                    break;
                }
                outStream.Write(buffer, 0, read);
                written += read;
            }
            if (outSize >= 0 && written < outSize)
            {
                throw new InvalidDataException("LZMA data ended early");
            }
            if (progress != null)
            {
                progress.SetProgress(inStream.CanSeek ? inStream.Position - inStart : inSize, written);
            }
        }
    }
}
