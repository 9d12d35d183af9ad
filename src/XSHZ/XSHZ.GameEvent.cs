/*
 * Event IDs and a state list for a game round. The four event IDs are consecutive integers
 * starting at 306783378, and GameState numbers its seven states 0 to 6.
 */
namespace XSHZ
{
	
	public enum GameEventID
	{
		RecieveResultEvent                  = 306783378,                // 收到应该获得的结果之后调用，游戏开始
		InitEvent                           = 306783379,                // 初始化，YES
		PlayerInfoUpdateEvent               = 306783380,                // 玩家信息更新，在初始化时更新
		PlayerLeaveEvent                    = 306783381,                // 玩家离开，在初始化时更新
	};

	/// <summary>
	/// The values rise in the listed order, so numeric comparisons between states follow that
	/// sequence.
	/// </summary>
	public enum GameState
	{
		Wait                                = 0,                        // 初始化
		Start                               = 1,                        // 游戏开始
		Rolling                             = 2,                        // 开始转动
		Reward                              = 3,                        // 奖励滚动
		ShowLines                           = 4,                        // 显示线路
		Eliminate                           = 5,                        // 图标变化
		Finish                              = 6,                        // 完成
	};
}
