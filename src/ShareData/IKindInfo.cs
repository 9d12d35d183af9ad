/*
 * Game kind with a name and a numeric ID; ToString is redeclared for display.
 */
namespace ShareData
{
	public interface IKindInfo
	{
		string kindName
		{
			 get;
		}

		uint KindID
		{
			 get;
		}

		string ToString();
	}
}
