/*
 * Holds the shared round state for the game: stage, tip timings, money, bets, desk players, banker
 * list and chip values. It is reached through a lazily created singleton. Instance uses
 * double-checked locking, so concurrent first calls still create a single object. DestroySelf
 * drops the reference, and the next Instance call builds a fresh GameData with every field back at
 * its default. The constructor is public, so a separately created GameData does not share this
 * state.
 */
using System.Collections.Generic;

namespace RALNEVO
{
	/// <summary>
	/// 游戏数据类，用来统一管理游戏里会使用到的各种数据，所有sc的数据都储存在这里
	/// </summary>
	public class GameData
	{
		public GameStage gameState;//游戏的阶段
		public List<int> tipTime = new List<int>();//各个阶段的给时间提示框的展示时间
		private static GameData instance;//实例

		public GameData() { }
		private static readonly object obj = new object();//锁
		public static GameData Instance
		{
			get
			{
				if (instance == null)
				{
					lock (obj)
					{
						if (instance == null)
						{
							instance = new GameData();
						}
					}
				}
				return instance;
			}
		}

		public static bool IsAlive
		{
			get
			{
				return instance != null;
			}
		}

		public void DestroySelf()
		{
			if (instance != null)
			{
				lock (obj)
				{
					instance = null;
				}
			}
		}


		//玩家是否请求自动续投
		public bool playerAutoBet;//是否请求了自动续投      
		public bool playerHasBet;//在下注阶段是否有下注成功         
								 //玩家的货币情况
		public long myCurrentMoney;//剩余的钱数
		public long myAfterBetMoney;//下注后的钱数
		public long myChangeMoney;//玩家输赢
								  //玩家人物信息
		List<RoomInterface.RoomPlayer> _playerList = new List<RoomInterface.RoomPlayer>();//玩家列表信息
		public List<RoomInterface.RoomPlayer> playerList { get { return _playerList; } set { _playerList = value; } }
		public byte isZhuang; //是否自己是庄
							  //筹码
		public List<long> totalBet = new List<long>();//总共下注数组
		/// <summary>
		/// Eight slots, all null until desk players are filled in.
		/// </summary>
		public deskUserInfo[] deskUserList = new deskUserInfo[8];//桌面玩家信息
		public List<byte> zhuangList = new List<byte>();//庄家列表信息
		/// <summary>
		/// Five chip values, all zero until they are assigned.
		/// </summary>
		long[] _chipsNum = new long[5];//筹码数值
		public long[] ChipsNum { get { return _chipsNum; } set { _chipsNum = value; } }
		/// <summary>
		/// Starts at -1, outside the 0–4 range of chip indexes.
		/// </summary>
		public int betChipIndex = -1; //下注筹码索引【0，4】
        public byte zhuangLogicNo = 0xff; //当前上庄玩家的编号

	}
}
