/*
 * Read-only game entry: kind, name ID, title, version and online count.
 */
namespace ShareData
{
	using System;

	public interface INameInfo
	{
		uint KindID
		{
			get;
		}

		uint NameID
		{
			get;
		}

		string GameName
		{
			get;
		}

		string Version
		{
			 get;
		}

		uint OnLineCount
		{
			 get;
		}

		string ToString();
	}
}
