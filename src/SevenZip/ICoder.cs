/*
 * Coder interfaces for progress callbacks, setting properties by ID or from bytes, and writing
 * properties to a stream.
 */
namespace SevenZip
{
	using System.IO;

	public interface ICodeProgress
	{
		void SetProgress(long inSize, long outSize);
	}

	public interface ISetCoderProperties
	{
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}

	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(byte[] properties);
	}

	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(Stream outStream);
	}
}
