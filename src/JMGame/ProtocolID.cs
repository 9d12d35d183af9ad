/*
 * Message ids kept as uint constants 51 to 53, unlike the int ids in HundredBeef.ProtocolID.
 */
namespace JMGame
{
	public struct ProtocolID
	{
		public const uint ASS_S_GAME_BEGIN = 51u;

		public const uint ASS_S_ADD_Note = 52u;

		public const uint ASS_S_Game_Result = 53u;
	}
}
