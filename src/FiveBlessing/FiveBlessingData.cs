namespace FiveBlessing
{
	using BYTE = System.Byte;
	using DWORD = System.Int32;
	using LONG = System.Int64;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Members have implicit values from their order, so inserting in the middle renumbers every
	/// later member.
	/// </summary>
	public enum GameEventID
	{
		GameBeginBet,
		Game_agree,
		Game_RollResultBack,
		Game_Begin,
		Game_Start_Play,
		Game_NoteResult,
		Game_Result,
		Game_PondRefresh,
		Game_UserJoin_Result,
		Game_UserUp_Result,
		Game_UpUserMoney_Result,
		Game_FreeTime_Result,
		Game_PondUserListResult,
		ViewProperty_UserMoney,
		ViewProperty_SingleBet,
		viewproperty_WinMoney,

		viewproperty_FreeTime,
		ContentToView_PlayerUp,
		ContentToView_BasketRate,
		ContentToView_UserJoin,
		ContentToView_Play,
		ContentToView_UserMoneyUpdate,
		ContentToView_UpdatePond,
		ContentToView_FreeTime,


	}
	/// <summary>
	/// Backed by byte so it matches the one-byte state field in packets; GS_WAIT_ARGEE takes 1 and
	/// GS_WAIT_BACK takes 21 by implicit numbering.
	/// </summary>
	public enum GameState : byte
	{

		GS_WAIT_SETGAME = 0 /*Wait For Enter Game State*/,
		GS_WAIT_ARGEE		/*Wait For Agree State*/,
		GS_PLAY_GAME = 20/*Play the Game*/,
		GS_WAIT_BACK,/*Wait Back To Game State*/
		GS_WAIT_NEXT = 23 /*Wait for next round*/,
	}

	public enum ContentEnum
	{
		PlayerInfoContent,
		FiveBlessingGameContent,
		GamePlayContent,
	}
	//Page
	public enum PageEnum
	{
		FiveBlessingGameView,
		GamePlayView,
		BetView,
		PlayerInfoView,
		HelpPanelView,
		WinPanel,
		RateView,
		FiveBlessingPanel,
		CaiJingPanel,
		FuTypeChoosePanel, //享福的猜富选择页面
	}
	/// <summary>
	/// CANCEL must stay 0; the colours follow as 1-5 in the order listed.
	/// </summary>
	public enum FuType //福猜大小
	{
		CANCEL=0, 
		PURPLE,
		PINK,
		BLUE,
		GREEN,
		YELLOW,
	}
	/// <summary>
	/// Declared as a struct only to hold the constant; it is never instantiated for data.
	/// </summary>
	public struct GameConst
	{
		public const int PlayerCount = 180;
	}
	/// <summary>
	/// These numbers must match the server's command codes; they are not consecutive and are not an
	/// enum, so duplicates are not caught.
	/// </summary>
	public struct ProtocolID
	{
		/// <summary>
		/// 游戏开始
		/// </summary>
		public const int ASS_S_GAME_BEGIN = 51;
		/// <summary>
		/// 游戏结果
		/// </summary>
		public const int ASS_S_ROLL_RESULT = 62;
		/// <summary>
		/// 彩金池
		/// </summary>
		public const int ASS_S_UPDATE_POND = 91;
		/// <summary>
		/// 兑奖
		/// </summary>
		public const int ASS_S_MSG_ADD_BeiShu = 66;
		/// <summary>
		/// 用户进入
		/// </summary>
		public const int ASS_GR_Desk_UserInfo_Join = 3;
		/// <summary>
		/// 彩金兑换通知
		/// </summary>
		public const int ASS_S_Win_User_Pond = 67;
		/// <summary>
		/// 彩池得主列表
		/// </summary>
		public const int ASS_S_Win_User_Pond_List = 100;
		/// <summary>
		/// 通知玩家彩池兑奖到账
		/// </summary>
		public const int ASS_S_Win_Update_UserMoney = 101;
		/// <summary>
		/// 福统1选通知
		/// </summary>
		public const int ASS_S_SELECT_Wild_Type = 92;

		/// <summary>
		/// 福盘开奖开始
		/// </summary>
		public const int ASS_C_START_ROLL = 82;
	}

	/// <summary>
	/// Has no StructLayout, so marshalling uses the default sequential layout with natural
	/// alignment; two ints give 8 bytes either way.
	/// </summary>
	public struct CMD_S_SELECT_Wild
	{
		public int wildType;
		public int iFreeCount;
	};

	/// <summary>
	/// Packed to one byte; the 8-byte LONG comes first, so reordering fields would shift every
	/// offset after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack =1)]
	[System.Serializable]
	public struct CMD_S_TypeScroll
	{
		public LONG iUserScore;//平台币余额
		public int iWinType;
		public int iWinScore;
		/// <summary>
		/// 15 symbol IDs, one per cell of the board; iTypeImgHit uses the same 15 positions.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst =15)]
		public int[] iTypeImgid;//图标ID
		public int iPond;//彩池
		public int freeCount;//界面展示的当前免费次数，与传免费次数接收值不同，用于界面动画播放控制
		[MarshalAs(UnmanagedType.ByValArray,SizeConst =15)]
		public byte[] iTypeImgHit;//命中图标的索引
		public int iPondType;
		public int iScrollMode;//滚动模式
		public int iNextScrollMode;//下次滚动模式
		public int iMaxFreeCount;//最高免费次数
		/// <summary>
		/// 25 bytes, one per payline.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public byte[] iTypeLineHit; //命中线编号
		public int TypeImgOdds;//棋盘倍数

        public int ExtraAward;//额外奖励
	};

	/// <summary>
	/// Queue of pending score updates; the delegate overload takes two long values passed to the
	/// work when run.
	/// </summary>
	public interface IAddScoreTaskQeuen
	{
		void AddTask(Task task);
		void AddTask(System.Action<long, long> work, long tmpNum, long tmpNum2);
		void StartTask();
		int GetLength();
		void NextTask();
		void Clear();
	}
}
