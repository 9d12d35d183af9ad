/*
 * Game constants, event IDs numbered from 0 in order, and byte-sized state codes.
 */
namespace WaterMargin
{
	public struct GameConst
	{
		public const int PlayerCount = 180;
	}

	public enum GameEventID
	{
		GameBeginBet,
		Game_agree,
		Game_RollResultBack,
		Game_Begin,
		Game_Start_Play,
		Game_Start_BiBei,
		Game_BuyCoinResult,
		Game_BiBeiResult,
		Game_WinScoreResult,
		Game_AddScoreResult,
		Game_MaryResult,
		Game_S_UserInfo,
		Game_S_ControlInfo,
		Game_S_UpdateUI
	}

	/// <summary>
	/// Explicit byte codes: 20 and 21 are adjacent, then a gap to 23.
	/// </summary>
	public enum GameState : byte
	{
		GS_WAIT_SETGAME = 0,
		GS_WAIT_ARGEE = 1,
		GS_PLAY_GAME = 20,
		GS_WAIT_BACK = 21,
		GS_WAIT_NEXT = 23
	}
}
