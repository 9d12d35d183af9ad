namespace FiveBlessing
{
	using LONG = System.Int64;
	using System.Runtime.InteropServices;

	/// <summary>
	/// 游戏开始 (51); no field is read.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public class CMD_S_GameBegin
	{
	};

	/// <summary>
	/// Table state sent in GS_WAIT_ARGEE.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public class CMD_S_GameStation
	{
		public LONG i64UserMoney;//玩家分数
		public int iCellScore;//单注底注
		public int iMaxScore;//最大下注
		public int iMinScore;//最小下注
		public int iAddScore;//每次加的分数
		public int iScrollMode;//滚动模式
		public int freeCount;//免费次数
		public int iMaxFreeCount;//最高免费次数
		public int iNextScrollMode;//下次滚动模式
		public int iSeletFreeMode;//选中的免费类型
	};

	/// <summary>
	/// 彩金池 (91).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct CMD_S_Pond
	{
		public LONG i64Pond;
	};

	/// <summary>
	/// 彩池得主 (100), one winner a message.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct CMD_S_Pond_Win_User
	{
		public int userId;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szName;
		public LONG winPondValue;
		public int iLogoID;
		public LONG iTime;
	};

	/// <summary>
	/// 彩池得主列表请求 (100).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct CMD_S_Pond_Rank_List
	{
		public byte byStation;
	};

	/// <summary>
	/// 用户进入 (3).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public class MSG_GP_Desk_UserData
	{
		public int userId;
		public LONG i64Money;
		public int logoID;
		public int memberValue;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szName;
	};

	/// <summary>
	/// 通知玩家金币到账 (101).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct CMD_S_Update_UserMoney
	{
		public int userId;
		public LONG i64Money;
	};

	/// <summary>
	/// 开始滚动 (82): iRequestSation 0 spins with iNoteScore as the multiple, 1 picks the free type
	/// given in iNoteScore.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public class CMD_C_StartRoll
	{
		public int iNoteScore;
		public int iRequestSation;
	};

	/// <summary>
	/// Button phases kept in GameConfig.GameState (same values as GameConfig.FiveBlessingState).
	/// </summary>
	public enum clientGameStatus
	{
		SC_IS_FREE = 1,
		SC_WAIT_PLAY = 2,
		SC_PLAY_ROLL = 3,
		SC_PLAY_BREAK = 4,
		SC_PLAY_RESULT = 5,
	}
}
