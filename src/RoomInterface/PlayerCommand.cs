/*
 * Player-list commands. Unknow is 0, the default for an unset value.
 */
namespace RoomInterface
{
	public enum PlayerCommand
	{
		Unknow,
		Add,
		Remove,
		Update,
		Clear
	}
}
