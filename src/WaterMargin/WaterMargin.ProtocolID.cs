/*
 * Integer message IDs for a game's client-server protocol. Server results use 51 and 60 to 66,
 * client requests use 80 to 86, the super-user control messages use 87 to 92, and data sync uses
 * 93. Because they are const members of a struct, they are compile-time constants and can be used
 * as switch labels.
 */
namespace WaterMargin
{
	/// <summary>协议列表</summary>
	public struct ProtocolID
	{
		public const int ASS_S_GAME_BEGIN		= 51;	//最有可能的开始
		public const int ASS_S_BUY_COIN_RESULT	= 60;	//玩家购买数量
		public const int ASS_S_ADD_NOTE_RESULT	= 61;	//当前下注
		public const int ASS_S_ROLL_RESULT		= 62;	//当前轮数
		public const int SUB_S_MALI_START		= 63;	//马力消耗完毕，也表示马力开始
		public const int SUB_S_GETBIBEI_RESULT	= 64;	//返回所有可以打倍的牌型ID和正在打倍的牌，所在的牌型ID
		public const int ASS_S_GETSCORE_RESULT	= 65;	//打倍得分
		public const int ASS_S_BIBEI_RESULT		= 66;	//接收打倍
		/// <summary>
		/// Each client request from 80 to 86 sits 20 above its server reply. For example,
		/// ASS_C_BUY_COIN 80 pairs with ASS_S_BUY_COIN_RESULT 60, and ASS_C_BIBEI 86 pairs with
		/// ASS_S_BIBEI_RESULT 66.
		/// </summary>
		public const int ASS_C_BUY_COIN			= 80;	//玩家购买数量
		public const int ASS_C_ADD_NOTE			= 81;	//服务器更新添加当前下注
		public const int ASS_C_START_ROLL		= 82;	//服务器开始滚动
		public const int ASS_C_GET_MALI			= 83;	//把马力拿走
		public const int ASS_C_GET_BIBEI		= 84;	//判断有没有可以打倍的牌，游戏状态要做出相应的改变，并且给客户端发送状态改变的分数消息
		public const int ASS_C_GET_SCORE		= 85;	//打倍得分
		public const int ASS_C_BIBEI			= 86;	//进行打倍
		// 超端协议
		public const int C_S_SUPER_ADD_USER_CONTROL			= 87;				// 添加玩家信息
		public const int C_S_SUPER_DELE_USER_CONTROL		= 88;				// 删除玩家信息
		public const int C_S_SUPER_UPDATE_USER				= 89;				// 更新操作类型
		public const int S_C_SUPER_UPDATE_USER				= 90;				// 更新操作类型
		public const int S_C_SUPER_UPDATE_USER_CONTROL		= 91;				//更新控制参数
		public const int S_C_SUPER_ONLINE_UI				= 92;				//更新在线信息
		// 同步游戏信息
		public const int ASS_CS_SYNC_GAMEDATA				= 93;
	};
}
