/*
 * Bridges the game server and the fish-game client. Packets reach dealGameMessage, which runs the
 * base handling, reads the assistant ID and hands the body to ProcessGameLogic. There each server
 * ID picks a struct, the bytes are marshaled into it (mostly after an AssertSize call), and the
 * result is wrapped in an event and queued with PushEvent; a few IDs only log. The game-station
 * reply goes instead to InitGameState, which copies shot and fish settings into shared statics and
 * GameConfig. Outgoing requests pair a client ID with a struct or byte through SendData.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using GameAdapter;
using Common;
using RoomInterface;
using Tools;

namespace BelveNia
{
	//游戏状态
    public enum GameState
    {
        GS_WAIT_INIT = 0,       ///< 没有初始化
        GS_WAIT_AGREE = 1,          ///< 等待同意
        /// <summary>
        /// InitGameState decodes a GameStation only when the base class's GameStatus equals this
        /// value (2); every other state is ignored.
        /// </summary>
        GS_WAIT_SETGAME = 2,        ///< 设置状态
        GS_PLAY_GAMEING = 100,          ///< 游戏状态
        GS_WAIT_END = 200,      ///< 结束状态
        GS_WAIT_RESTORE = 201
    }
    //数据包定义
    public class ProtocolID
    {
        #region 服务端发送给客户端
		/// <summary>
		/// Server-to-client IDs: ProcessGameLogic compares each packet's AssID against these, so
		/// every value must stay unique within this group.
		/// </summary>
		public const uint SUB_S_GAME_CONFIG = 100; // 游戏配置
        public const uint SUB_S_FISH_TRACE = 101; // 创建一条鱼
        public const uint SUB_S_FISH_GROUP_TRACE = 102; // 创建一组鱼
        public const uint SUB_S_EXCHANGE_FISHSCORE = 103; // 交换鱼币和渔币
        public const uint SUB_S_USER_FIRE = 104;   // 广播用户开炮
        public const uint SUB_S_CATCH_FISH = 105;  // 广播捕捉鱼
		public const uint SUB_S_BULLET_ION_TIMEOUT = 106; // 关闭子弹倍数
		public const uint SUB_S_LOCK_TIMEOUT = 107;	// 关闭定锁
		public const uint SUB_S_CATCH_SWEEP_FISH = 108;	//开始发射扫射炮弹
		public const uint SUB_S_CATCH_SWEEP_FISH_RESULT = 109;	// 打中扫射鱼
		public const uint SUB_S_HIT_FISH_LK = 110; // 打中21号鱼
		public const uint SUB_S_SWITCH_SCENE = 111; // 切换场景
		public const uint SUB_S_STOCK_OPERATE_RESULT = 112; // 库存操作结果
		public const uint SUB_S_SCENE_END = 113; // 场景结束
		public const uint SUB_S_CATCH_SWEEP_FISH_RESULT_EX = 115; // 广播通知所有玩家捕到打鱼
		public const uint SUB_S_GAMEOUT = 114; //服务端强行让客户端退出
		public const uint SUB_S_USER_COME = 120;//玩家进入
		public const uint S_C_UPDATE_CONTROL_INFO_SIG = 121; //更新个控信息
		public const uint S_C_UPDATE_SPECIAL_INFO_SIG = 123; //更新专属信息
		public const uint S_C_END_SPECIAL_INFO_SIG = 124;//更新玩家信息的最后一条协议重新请求房间人数 最后一个元素是 = 1;//否则 = 0.
		public const uint S_C_UPDATE_ONLINEUSER_INFO_SIG = 125;//在线玩家信息
		public const uint S_C_SWITCH_INFO_SIG = 127;//开关信息
		public const uint S_C_UPDATE_FISH_NAME_SIG = 128;//获取当前客户端捕获鱼的昵称
		public const uint S_C_SUPER_CONFIG_SIG = 129;//超端配置信息
		public const uint S_C_END_UPDATE_ONLINEUSER_INFO_SIG = 126;
        #endregion

        #region 客户端发送给服务端
        /// <summary>
        /// Client-to-server IDs, passed as the first argument of SendData by the request methods at
        /// the end of GameLogicTable.
        /// </summary>
        public const uint SUB_C_USER_FIRE = 2; // 用户开炮
        public const uint SUB_C_CATCH_FISH = 3; // 捕获鱼
		public const uint SUB_C_CATCH_SWEEP_FISH = 4; // 扫射鱼
        public const uint SUB_C_HIT_FISH_I = 5;	// 打锁中21号鱼
		public const uint SUB_C_STOCK_OPERATE = 6;// 库存操作
        public const uint SUB_C_ANDROID_BULLET_MUL = 10; // 机器人炮台倍数请求

		/// <summary>
		/// IDs 11 to 17 are sent by UpdateSuperInfo, AddControlInfo, DeleteControlInfo, AddSpecial,
		/// DeleteSpecial, SwitchControl and SwitchSpecial in that order.
		/// </summary>
		public const uint C_S_UPDATE_SUPER_INFO_SIG = 11;//更新房间玩家数量
		public const uint C_S_ADD_CONTROL_INFO_SIG = 12;//添加个控
		public const uint C_S_DELETE_CONTROL_INFO_SIG = 13;//删除个控
		public const uint C_S_ADD_SPECIAL_SIG = 14;//添加专属包
		public const uint C_S_DELETE_SPECIAL_SIG = 15;//删除专属
		public const uint C_S_SWITCH_CONTROL_SIG = 16;//超端开关个抄
		public const uint C_S_SWITCH_SPECIAL_SIG = 17;//超端开关专属
        #endregion
    }

    /// <summary>
    /// 客户端与服务端逻辑交流桥梁
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Built on first access of Instance and cleared by DestroySelf, so the next access builds
        /// a fresh table.
        /// </summary>
        private static GameLogicTable instance = null;
        /// <summary>
        /// Reads the local player from the base class. If there is no player yet it logs and
        /// returns before GameConfig or the seat mapping are touched. Otherwise it stores the
        /// player count and sets iViewSeatBase to the base class's maxPlayers halved with integer
        /// division (6 gives 3). It then passes the desk number and logical seat to UpdateDeskSeat.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            RoomPlayer player = GetMySelfRoomPlayerInfo();
            if (player == null)
            {
                HNLogger.LogError("网络未初始化",GetType());
                return;
            }
            long m = player.Money;
            string nickname = player.NickName;
            GameConfig.Instance.iMaxPlayers = maxplayers;
            GameConfig.Instance.iViewSeatBase = maxPlayers / 2;
            int deskStation = player.LogicSeat;
            int deskNo = player.DeskNo; 
            UpdateDeskSeat(deskNo, deskStation);
        }

        /// <summary>
        /// Lazy singleton; the first read creates the table with desk 0 and 6 players.
        /// </summary>
        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameLogicTable(0, 6);//（0,6）暂时无用
                return instance;
            }
        }


        #region GameLogicBase

        /// <summary>
        /// The game-station reply carries the table's state snapshot; InitGameState decodes it
        /// according to GameStatus.
        /// </summary>
        protected override void dealGameStationResp(byte[] data)
        {
            InitGameState(data);
        }

        /// <summary>
        /// Base processing runs first, then the same package is routed to the fish-game handlers.
        /// </summary>
        protected override void dealGameMessage(Common.IProtocol package)
        {
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        public void ProcessNotify(Common.IProtocol package)
        {
            byte[] dataBuffer = package.GetData();
            // The package must also implement INetHead, or this cast throws InvalidCastException.
            // Only the body bytes and AssID go on, so the handlers see no other header fields.
            uint assistId = ((Common.INetHead)package).AssID;
            Debug.Log("ProcessNotify:"+assistId);
            ProcessGameLogic(dataBuffer, assistId);
        }
        #endregion

        /// <summary>
        /// Clearing the static after base cleanup makes the next Instance call create a new table
        /// instead of returning the destroyed one.
        /// </summary>
        public override void DestroySelf()
        {
            base.DestroySelf();
            instance = null;
        }

        /// <summary>
        /// The seat is narrowed to byte, so only seats 0 to 255 can be addressed; the lookup result
        /// is dereferenced without a null check.
        /// </summary>
        public string GetUserNickNameBySeatID(int seatID)
        {
            return GetUserByDeskStation((byte)seatID).NickName;
        }

        public long GetUserMoneyBySeatID(int seatID)
        {
            return GetUserByDeskStation((byte)seatID).Money;
        }
        /// <summary>
        /// Same byte-seat lookup as the two methods above, with UserID cast to int.
        /// </summary>
        public int GetUserUserIDBySeatID(int seatID)
        {
            return (int)this.GetUserByDeskStation((byte)seatID).UserID;
        }
         
        // 游戏状态数据
       private void InitGameState(byte[] data)
        {
           // GameStatus comes from the base class; the byte payload is decoded only in
           // GS_WAIT_SETGAME, and any other state leaves every setting untouched.
           Debug.LogError(GameStatus);
            GameState state = (GameState)(GameStatus);
            switch (state)
            {
                case GameState.GS_WAIT_SETGAME:
                    GameStation station = new GameStation();
                    // A payload that fails the AssertSize call leaves every setting unchanged,
                    // including the ShootPlatform statics.
                    if (! HNNetToolKit.Instance.AssertSize(data.Length, station.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    station = (GameStation)(HNNetToolKit.Instance.BytesToStruct(data, station.GetType()));
                    // The shot multiple bounds and step are static, so they apply to every
                    // ShootPlatform, including ones created later.
                    ShootPlatform.maxMul = station.gameConfig.max_bullet_multiple;
                    ShootPlatform.minMul = station.gameConfig.min_bullet_multiple;
                    ShootPlatform.stepMul = station.gameConfig.oneAdd_bullet_multiple;
                    // The re-init is queued to Unity's main thread through Loom because Unity
                    // object lookups such as GetComponentsInChildren must run there. When
                    // ShootPlatform.instance is null, no platform is re-initialised here.
                    if (ShootPlatform.instance != null)
                    {
                        Loom.DispatchToMainThread(
                            () => {
                                ShootPlatform[] shootP = FishGameUI.instance.GetComponentsInChildren<ShootPlatform>();
                                for (int i = 0; i < shootP.Length; i++)
                                    shootP[i].InitData();
                            });
                    }
                    FishGameScene.sceneKind = station.GameStatus.Scene_Style_Kind_;
                    FishManager.fishSpeedConfig = station.gameConfig.fish_speed;
                    // These assignments replace the GameConfig arrays with the server's arrays, so
                    // the defaults declared in GameConfig are dropped rather than merged.
                    GameConfig.Instance.fish_multiple_min = station.gameConfig.fish_multiple_min;
                    GameConfig.Instance.fish_multiple_max = station.gameConfig.fish_multiple_max;
                    break;
                case GameState.GS_WAIT_AGREE:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理游戏消息
        /// </summary>
        /// <param name="data">原始数据包</param>
        /// <param name="bAssistantID">子命令</param>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            #region  鱼逻辑相关 
            // Each known server ID picks the struct to decode. A failed size check returns, which
            // has the same effect as break because nothing follows the switch, and IDs not listed
            // are ignored.
            switch (bAssistantID)
            {
                case ProtocolID.SUB_S_FISH_TRACE:
                    {
                        // A fish trace packet can hold several FishTrace records, so it is decoded
                        // as an array and all the records go out together in one FishTraceEvent.
                        FishTrace node = new FishTrace();
                        List<object> li = HNNetToolKit.Instance.BytesToStructArray(data, node.GetType());
                        FishTraceEvent fishTraceEvent = new FishTraceEvent(li);
                        this.PushEvent(fishTraceEvent);
                    }
                    break;
                case ProtocolID.SUB_S_USER_FIRE:
                    {
                        CMD_S_UserFire node = new CMD_S_UserFire();
                        node = (CMD_S_UserFire)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_UserFireEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_CATCH_FISH:
                    {
                        //广播捕到鱼事件
                        CMD_S_CatchFish node = new CMD_S_CatchFish();
                        node = (CMD_S_CatchFish)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_CatchFishEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_SWITCH_SCENE:
                    {
                        CMD_S_SwitchScene node = new CMD_S_SwitchScene();
                        if(!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:" );
                            return;
                        }
                        node = (CMD_S_SwitchScene)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_SwitchSceneEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_SCENE_END:
                    {
                        Debug.LogError("场景结束");
                        // Scene end and lock timeout push events with no payload; their packet
                        // bytes are never read.
                        PushEvent(new SUB_S_SCENE_EndEvent());
                    }
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH:
                    {
                        Debug.LogError("请求炸鱼..");
                        CMD_S_CatchSweepFish node = new CMD_S_CatchSweepFish();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:");
                            return;
                        }
                        node = (CMD_S_CatchSweepFish)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_CatchSweepFishEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_FISH_GROUP_TRACE:
                    {
                        Debug.LogError( "32号鱼圈.");
                        CMD_S_GroupFishTrace node = new CMD_S_GroupFishTrace();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:");
                            return;
                        }
                        node = (CMD_S_GroupFishTrace)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_GroupFishTraceEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT:
                    {
                        CMD_S_CatchSweepFishResult node = new CMD_S_CatchSweepFishResult();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:");
                            return;
                        }
                        node = (CMD_S_CatchSweepFishResult)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_CatchSweepFishResultEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_BULLET_ION_TIMEOUT:
                    {
                        Debug.LogError("子弹范围失效");
                        // The payload is checked against the 4-byte CMD_S_BulletIonTimeout before
                        // decoding.
                        CMD_S_BulletIonTimeout node = new CMD_S_BulletIonTimeout();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:数据包与结构体不一致");
                            return;
                        }
                        node = (CMD_S_BulletIonTimeout)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
                        PushEvent(new CMD_S_BulletIonTimeoutEvent(node));
                    }
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT_EX:
                    {
                        Debug.LogError("广播通知所有玩家捕到打鱼");
						CMD_S_CatchSweepFishResultEx node = new CMD_S_CatchSweepFishResultEx();
						if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            Debug.LogError("data:" );
                            return;
                        }
						node  = (CMD_S_CatchSweepFishResultEx)(HNNetToolKit.Instance.BytesToStruct(data, node.GetType()));
						PushEvent(new CMD_S_CatchSweepFishResultExEvent(node));
					}
					break;
				// Game-out, game-config, hit-fish and user-come IDs are only logged, so no event
				// is raised and nothing else reacts to them here.
				case ProtocolID.SUB_S_GAMEOUT:
					{
						Debug.LogError("服务端强行让客户端退出");
					}	break;
				case ProtocolID.SUB_S_GAME_CONFIG:
					{
						Debug.LogError("游戏配置");
					}	break;
				case ProtocolID.SUB_S_HIT_FISH_LK:
                    {
                        Debug.LogError("打中21号鱼");
                    }
                    break;
                case ProtocolID.SUB_S_LOCK_TIMEOUT:
                    {
                        PushEvent(new SUB_S_LOCK_TimeOutEvent());
                    }
                    break;
				case ProtocolID.SUB_S_STOCK_OPERATE_RESULT:
					{
						Debug.LogError( "SUB_S_STOCK_OPERATE_RESULT");
						// Decoding is delegated to SUB_S_STOCK_OPERATE_RESULT, which makes its own
						// AssertSize call.
						SUB_S_STOCK_OPERATE_RESULT(data);
					}
					break;
				case ProtocolID.SUB_S_USER_COME:
					{
						Debug.LogError("SUB_S_USER_COME");
					}
					break;

				case ProtocolID.S_C_UPDATE_CONTROL_INFO_SIG:
					{
						Debug.LogError("S_C_UPDATE_CONTROL_INFO_SIG");

						// The super-user handlers skip a null buffer. Their packed-array readers
						// divide data.Length by the record size.
						if (data != null)
							S_C_UPDATE_CONTROL_INFO_SIG(data);
					}
					break;
				case ProtocolID.S_C_UPDATE_SPECIAL_INFO_SIG:
					{
						Debug.LogError("S_C_UPDATE_SPECIAL_INFO_SIG");
						if (data != null)
							S_C_UPDATE_SPECIAL_INFO_SIG(data);
					}
					break;
				case ProtocolID.S_C_UPDATE_ONLINEUSER_INFO_SIG:
					{
					Debug.LogError ("S_C_UPDATE_ONLINEUSER_INFO_SIG");
					if (data != null)
						S_C_UPDATE_ONLINEUSER_INFO_SIG (data);
				}break;
				case ProtocolID.S_C_SWITCH_INFO_SIG:
					{
						Debug.LogError("S_C_SWITCH_INFO_SIG");
						if (data != null)
							S_C_SWITCH_INFO_SIG(data);
					}break;
				case ProtocolID.S_C_UPDATE_FISH_NAME_SIG:
					{
						Debug.LogError("S_C_UPDATE_FISH_NAME_SIG");
						if (data != null)
							S_C_UPDATE_FISH_NAME_SIG(data);
					}break;
				case ProtocolID.S_C_SUPER_CONFIG_SIG:
					{
						Debug.LogError("S_C_SUPER_CONFIG_SIG");
						if (data != null)
							S_C_SUPER_CONFIG_SIG(data);
					}break;
				case ProtocolID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG:
					{
						Debug.LogError("S_C_END_UPDATE_ONLINEUSER_INFO_SIG");
						// The end-marker handler ignores the bytes and only raises its event.
						if (data != null)
							S_C_END_UPDATE_ONLINEUSER_INFO_SIG(data);
					}break;
			}
			
            #endregion
		}
	
		/// <summary>
		/// 在线玩家信息
		/// </summary>
		private void S_C_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
		{
			// The body is a packed array of OnLineUserInfo records: n is the count of whole
			// records, and record i starts at i times the record size. With 40-byte records and
			// 120 bytes, n is 3 and the records start at 0, 40 and 80. A body shorter than one
			// record gives n = 0 and no events.
			OnLineUserInfo node = new OnLineUserInfo();
			int n = data.Length /Marshal.SizeOf (node.GetType ());
			for (int i = 0; i < n; i++) {
				// The value passed to AssertSize is data.Length / n, which equals the record size
				// only for an exact multiple (130 bytes with 40-byte records gives 43). It is the
				// same on every pass, so a failure returns before any event is pushed.
				if (!HNNetToolKit.Instance.AssertSize (data.Length / n, node.GetType ())) {
					Debug.LogError ("superConfig:error");
					return;
				}
				node = (OnLineUserInfo)(HNNetToolKit.Instance.BytesToStruct (data, Marshal.SizeOf (node.GetType ()) * i, node.GetType ()));
				// One event per record, in buffer order.
				PushEvent (new S_C_ON_LINE_UserEvent (node));
			}
		}
		private void SUB_S_STOCK_OPERATE_RESULT(byte[] data)
		{
			CMD_S_StockOperateResult node = new CMD_S_StockOperateResult();
			// Single fixed-size record: a failed AssertSize call logs and returns without raising
			// the stock event.
			if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
			{
				Debug.LogError("SUB_S_STOCK_OPERATE_RESULT:error");
				return;
			}
			node = (CMD_S_StockOperateResult)(HNNetToolKit.Instance.BytesToStruct (data, node.GetType ()));
			PushEvent (new SUB_S_STOCK_OPERATE_resultEvent (node));

		}
		/// <summary>
		/// 开关信息
		/// </summary>
		private void  S_C_SWITCH_INFO_SIG(byte[] data)
		{
			S_C_SWITCH_INFO node = new S_C_SWITCH_INFO();
			// On a failed AssertSize call listeners get no S_C_SWITCH_INFO_EVENT.
			if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
			{
				Debug.LogError("S_C_UPDATE_ONLINEUSER_INFO_SIG:error");
				return;
			}
			node = (S_C_SWITCH_INFO)(HNNetToolKit.Instance.BytesToStruct (data, node.GetType ()));
			PushEvent(new S_C_SWITCH_INFO_EVENT(node));
		}
		/// <summary>
		/// 捕获鱼的渔名
		/// </summary>
		private void S_C_UPDATE_FISH_NAME_SIG(byte[] data)
		{
			S_C_FISH_NAME node = new S_C_FISH_NAME();
			if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
			{
				Debug.LogError("S_C_FISH_NAME:error");
				return;
			}
			node = (S_C_FISH_NAME)(HNNetToolKit.Instance.BytesToStruct (data, node.GetType ()));
			PushEvent (new S_C_FISH_NAME_EVENT (node));
		}

		/// <summary>
		/// 超端信息
		/// </summary>
		private void S_C_SUPER_CONFIG_SIG(byte[] data)
		{
			S_C_SUPER_CONFIG node = new S_C_SUPER_CONFIG();
			if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
			{
				Debug.LogError("superConfig:error");
				return;
			}
			node = (S_C_SUPER_CONFIG)(HNNetToolKit.Instance.BytesToStruct (data, node.GetType ()));
			Debug.LogError ("S_C_SUPER_CONFIG_SIG:"+node.bSuperUser);
			// admin is set before the event is queued, so SuperConfig handlers already see the new
			// flag on FishGameManager.
			FishGameManager.instance.admin = node.bSuperUser;
			PushEvent (new S_C_Super_ConfigEvent (node));
		}
		/// <summary>
		/// 专属信息
		/// </summary>
		private void S_C_UPDATE_SPECIAL_INFO_SIG(byte[] data)
		{
			SpecialUser node = new SpecialUser();
			// Same packed-array reading and whole-record count as the online-user reader. After
			// the loop an end event with value 1 is pushed, even when n is 0, but not when the
			// AssertSize call returns early.
			int n = data.Length / Marshal.SizeOf(node.GetType());
			for (int i = 0; i < n; i++)
			{
				if (!HNNetToolKit.Instance.AssertSize(data.Length / n, node.GetType()))
				{
					Debug.LogError("superConfig:error");
					return;
				}
				node = (SpecialUser)(HNNetToolKit.Instance.BytesToStruct(data, Marshal.SizeOf(node.GetType()) * i, node.GetType()));
				PushEvent(new S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(node));
			}
			//最后一条处理结果
			PushEvent(new S_C_UPDATE_SPECIAL_INFO_SIG_END(1));
		}

		/// <summary>
		/// 玩家信息的最后一条协议 最后一个元素是 = 1;//否则 = 0.
		/// </summary>
		/// <param name="data">Data.</param>
		private void S_C_END_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
		{
			// The packet body is not read; only the end event is raised.
			PushEvent(new S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT());
		}

		/// <summary>
		/// 更新个控信息
		/// </summary>
		/// <param name="data">Data.</param>
		private void S_C_UPDATE_CONTROL_INFO_SIG(byte[] data)
		{
			ControlInfo node = new ControlInfo();
			// ControlInfo records use the same packed-array reading, but unlike the special-user
			// list no end event follows the last record.
			int n = data.Length / Marshal.SizeOf(node.GetType());
			for (int i = 0; i < n; i++)
			{
				if (!HNNetToolKit.Instance.AssertSize(data.Length / n, node.GetType()))
				{
					Debug.LogError("superConfig:error");
					return;
				}
				node = (ControlInfo)(HNNetToolKit.Instance.BytesToStruct(data, Marshal.SizeOf(node.GetType()) * i, node.GetType()));
				PushEvent(new S_C_UPDATE_CONTROL_INFO_EVENT(node));
			}
		}

		#region send

		//扫射
		public void SweepFishReq(CMD_C_CatchSweepFish node)
        {
            // Each request hands a client ID and a body to the base SendData.
            SendData(ProtocolID.SUB_C_CATCH_SWEEP_FISH, node);
        }
        //发射
        public void ShootRequest(CMD_C_UserFire shootNode)
        {
            SendData(ProtocolID.SUB_C_USER_FIRE, shootNode);
        }
        //捕获鱼
        public void CatchFishReq(CMD_C_CatchFish node)
        {
            SendData(ProtocolID.SUB_C_CATCH_FISH, node);
        }
       
        /// <summary>
        /// 超端进入请求超端配置信息
        /// </summary>
        public void UpdateSuperInfo()
        {
            // Sends only the ID, without a body.
            SendData(ProtocolID.C_S_UPDATE_SUPER_INFO_SIG);
        }
        /// <summary>
        /// 超端添加个控
        /// </summary>
        public void AddControlInfo(ControlInfo node)
        {
            SendData(ProtocolID.C_S_ADD_CONTROL_INFO_SIG, node);
        }

		/// <summary>
		/// 库存操作 SUB_C_STOCK_OPERATE + CMD_C_StockOperate 
		/// </summary>
		/// <param name="node">Node.</param>
		public void UpdateStock(CMD_C_StockOperate node)
		{
			SendData(ProtocolID.SUB_C_STOCK_OPERATE, node);
		}

        /// <summary>
        /// 删除个控
        /// </summary>
        public void DeleteControlInfo(C_S_DELETE_CONTROL_INFO node)
        {
            SendData(ProtocolID.C_S_DELETE_CONTROL_INFO_SIG, node);
        }
        /// <summary>
        /// 添加专属
        /// </summary>
        public void AddSpecial(C_S_ADD_SPECIAL node)
        {
            SendData(ProtocolID.C_S_ADD_SPECIAL_SIG, node);
        }
        /// <summary>
        /// 删除专属
        /// </summary>
        public void DeleteSpecial(C_S_DELETE_SPECIAL node)
        {
            SendData(ProtocolID.C_S_DELETE_SPECIAL_SIG, node);
        }
        /// <summary>
        /// 开关个控
        /// </summary>
        public void SwitchControl(byte sw)
        {
            // The switch value goes out as a single byte.
            SendData(ProtocolID.C_S_SWITCH_CONTROL_SIG, sw);
        }

        /// <summary>
        /// 开关专属
        /// </summary>
        public void SwitchSpecial(byte sw)
        {
            SendData(ProtocolID.C_S_SWITCH_SPECIAL_SIG, sw);
        }
        #endregion
    }
}
