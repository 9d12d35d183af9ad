/*
 * Backed by a byte, with values 0, 1, 20, 21 and 23, while 22 is skipped.
 */
namespace JMGame
{
	public enum GameState : byte
	{
		GS_WAIT_SETGAME,
		GS_WAIT_ARGEE,
		GS_PLAY_GAME = 20,
		GS_WAIT_BACK,
		GS_WAIT_NEXT = 23
	}
}
