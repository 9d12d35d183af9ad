/*
 * User state codes. USER_CUT_GAME is 20 and USER_PLAY_GAME is 0x15, which is 21.
 */
namespace RoomInterface
{
	public enum UserState
	{
		USER_NO_STATE = 0,
		USER_LOOK_STATE = 1,
		USER_SITTING = 2,
		USER_ARGEE = 3,
		USER_WATCH_GAME = 4,
		USER_DESK_AGREE = 5,
		USER_CUT_GAME = 20,
		USER_PLAY_GAME = 0x15,
		USER_illegal = 0xff
	}
}
