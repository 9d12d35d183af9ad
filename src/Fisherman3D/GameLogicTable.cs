/*
 * Connects a table's network traffic to the fishing game on the client. Incoming server messages
 * arrive through the base-class overrides and are deserialized into structs; most are then pushed
 * as typed events. The request methods send outgoing commands under the matching IDs. The
 * game-station response is handled separately: in the waiting-for-setup state it copies the table
 * configuration into static fields of Gun, GameScene, GameManager and GameConfig, then queues UI
 * initialization on the main thread. A lazily created singleton holds the table, and DestroySelf
 * clears it so the next access builds a fresh one.
 */
using Common;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace Fisherman3D
{
    /// <summary>
    /// Table-specific game logic layered on GameLogicBase, which supplies the station status, the
    /// event queue and SendData.
    /// </summary>
    public class GameLogicTable : GameAdapter.GameLogicBase
    {
        /// <summary>
        /// Created on the first Instance access and set back to null only by DestroySelf.
        /// </summary>
        private static GameLogicTable instance = null;
        private static CallBack callback;

        public static GameLogicTable Instance
        {
            get
            {
                // The first access builds the table for desk 0 with 4 players. The constructor
                // reads the current room player, so room data must already be available when
                // Instance is first touched.
                if (instance == null)
                    instance = new GameLogicTable(0, 4);
                return instance;
            }
        }

        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomInterface.RoomPlayer player = GetMySelfRoomPlayerInfo();
            // Without room player info the constructor logs and returns early, leaving GameConfig
            // and the desk/seat binding untouched, yet Instance still stores and returns the
            // object.
            if (player == null)
            {
                HNLogger.LogError("网络未初始化", GetType());
                return;
            }
            long money = player.Money;
            string nickname = player.NickName;
            
            GameConfig.Instance.iMaxPlayers = maxplayers;
            // Integer division, so 4 players gives a base of 2 and an odd count rounds down (5
            // gives 2).
            GameConfig.Instance.iViewSeatBase = maxPlayers / 2;
            int seatID = player.LogicSeat;
            int deskId = player.DeskNo;
            // Binds this table to the desk number and logical seat reported for the local player.
            UpdateDeskSeat(deskId, seatID);
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // How the station payload is read depends on the base's current GameStatus; see
            // InitGameState.
            InitGameState(data);
        }

        protected override void dealGameMessage(Common.IProtocol package)
        {
            // Base handling runs before game-specific dispatch, so whatever it updates is already
            // in place when the events below are pushed.
            base.dealGameMessage(package);
            ProcessNotify(package);
        }
        public void ProcessNotify(Common.IProtocol package)
        {
            byte[] bData = package.GetData();
            uint bAssistantID = package.AssID;
            
            // Every assistant ID is logged here, including ones that have no case in
            // ProcessGameLogic.
            Debug.Log("ProcessNotify:" + bAssistantID);
            ProcessGameLogic(bData, bAssistantID);
        }

        public override void DestroySelf()
        {
            base.DestroySelf();
            // Clearing the static reference makes the next Instance access construct a new table,
            // rereading the room player and seat.
            instance = null;
        }

        private void InitGameState(byte[] data)
        {
            Debug.LogError(GameStatus);
            // Only GS_WAIT_SETGAME does any work; GS_WAIT_AGREE and every other state leave the
            // station data unread.
            GameState state = (GameState)GameStatus;
            switch (state)
            {
                case GameState.GS_WAIT_SETGAME:
                    GameStation g = new GameStation();
                    Debug.LogError("========>>" + data.Length);
                    Debug.LogError("=========<<" + g.GetType());
                    // A payload that fails AssertSize for GameStation is dropped, and none of the
                    // configuration below is applied.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, g.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    g = (GameStation)HNNetToolKit.Instance.BytesToStruct(data, g.GetType());
                    // These are static fields, so the values outlive this table instance until the
                    // next station response overwrites them.
                    Gun.maxMul = g.gameConfig.max_bullet_multiple;
                    Gun.minMul = g.gameConfig.min_bullet_multiple;
                    Gun.mulStep = g.gameConfig.oneAdd_bullet_multiple;
                    GameScene.sceneKind = g.GameStatus.Scene_Style_Kind_;
                    GameManager.fishSpeedConfig = g.gameConfig.fish_speed;
                    GameConfig.Instance.fish_multiple = g.gameConfig.fish_multiple;
                    Debug.LogError("Gun.minMul"+ Gun.minMul);
                    // InitData is queued only if a UIBase instance already exists; a UI created
                    // afterwards does not receive this call from here.
                    if (UIBase.instance != null)
                        Loom.DispatchToMainThread(()=> {
                            UIBase.instance.InitData();
                        },false,true);
                    break;
                case GameState.GS_WAIT_AGREE:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理接收的消息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bAssistantID"></param>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Most branches share one pattern: create an empty struct just to get its type,
            // deserialize the payload into it, wrap it in the matching event and hand it to
            // PushEvent. Branches that check size first drop a bad message with only a log line.
            // IDs without a case, such as SUB_S_EXCHANGE_FISHSCORE (103), do nothing.
            switch (bAssistantID)
            {
                case ProtocolID.SUB_S_FISH_TRACE://鱼潮路径
                    FishTrace fishTrace = new FishTrace();
                    // The trace payload is read as an array of FishTrace records, so one message
                    // can carry several fish; the resulting list goes to the event as is.
                    List<object> fishs = HNNetToolKit.Instance.BytesToStructArray(data, fishTrace.GetType());
                    FishTraceEvent ftEvent = new FishTraceEvent(fishs);
                    PushEvent(ftEvent);
                    break;
                case ProtocolID.SUB_S_USER_FIRE://发射子弹
                    CMD_S_UserFire chairuFire = new CMD_S_UserFire();
                    // The fire branch and the catch-fish branch deserialize without an AssertSize
                    // check first.
                    chairuFire = (CMD_S_UserFire)HNNetToolKit.Instance.BytesToStruct(data, chairuFire.GetType());
                    CMD_S_UserFireEvent chairufEvent = new CMD_S_UserFireEvent(chairuFire);
                    PushEvent(chairufEvent);
                    break;
                case ProtocolID.SUB_S_CATCH_FISH://捕获鱼成功
                    CMD_S_CatchFish chaircFish = new CMD_S_CatchFish();
                    chaircFish = (CMD_S_CatchFish)HNNetToolKit.Instance.BytesToStruct(data, chaircFish.GetType());
                    CMD_S_CatchFishEvent casfEvent = new CMD_S_CatchFishEvent(chaircFish);
                    PushEvent(casfEvent);
                    break;
                case ProtocolID.SUB_S_SWITCH_SCENE:
                    CMD_S_SwitchScene switchScene = new CMD_S_SwitchScene();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, switchScene.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    switchScene = (CMD_S_SwitchScene)HNNetToolKit.Instance.BytesToStruct(data, switchScene.GetType());
                    CMD_S_SwitchSceneEvent scsEvent = new CMD_S_SwitchSceneEvent(switchScene);
                    PushEvent(scsEvent);
                    break;
                case ProtocolID.SUB_S_SCENE_END:
                    Debug.LogError("场景结束");
                    // Scene end carries no payload; an empty event is enough to signal it.
                    SUB_S_SCENE_EndEvent sceneEndEvent = new SUB_S_SCENE_EndEvent();
                    PushEvent(sceneEndEvent);
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH://扫射炸弹
                    Debug.LogError("请求炸鱼..");
                    CMD_S_CatchSweepFish cmdcscf = new CMD_S_CatchSweepFish();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, cmdcscf.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    cmdcscf = (CMD_S_CatchSweepFish)HNNetToolKit.Instance.BytesToStruct(data, cmdcscf.GetType());
                    CMD_S_CatchSweepFishEvent cscfEvent = new CMD_S_CatchSweepFishEvent(cmdcscf);
                    PushEvent(cscfEvent);
                    break;
                case ProtocolID.SUB_S_FISH_GROUP_TRACE://鱼圈
                    Debug.LogError("32号鱼圈.");
                    CMD_S_GroupFishTrace fishGroup = new CMD_S_GroupFishTrace();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, fishGroup.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    fishGroup = (CMD_S_GroupFishTrace)HNNetToolKit.Instance.BytesToStruct(data, fishGroup.GetType());
                    CMD_S_GroupFishTraceEvent gfishEvent = new CMD_S_GroupFishTraceEvent(fishGroup);
                    PushEvent(gfishEvent);
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT://炸开32号鱼圈
                    CMD_S_CatchSweepFishResult cscfr = new CMD_S_CatchSweepFishResult();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, cscfr.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    cscfr = (CMD_S_CatchSweepFishResult)HNNetToolKit.Instance.BytesToStruct(data, cscfr.GetType());
                    CMD_S_CatchSweepFishResultEvent scfrEvent = new CMD_S_CatchSweepFishResultEvent(cscfr);
                    PushEvent(scfrEvent);
                    break;
                case ProtocolID.SUB_S_BULLET_ION_TIMEOUT://激光时间结束
                    // Handled directly on the local gun rather than through an event, so
                    // GameManager.instance and its myGun must exist when this message arrives.
                    GameManager.instance.myGun.CancleSuperPower();
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT_EX://广播通知所有玩家捕到打鱼
                    // This ID and the next several are only logged; no state changes and no event
                    // is pushed.
                    Debug.LogError("广播通知所有玩家捕到打鱼");
                    break;
                case ProtocolID.SUB_S_GAMEOUT://服务端强行让客户端退出
                    Debug.LogError("服务端强行让客户端退出");
                    break;
                case ProtocolID.SUB_S_GAME_CONFIG:
                    Debug.LogError("游戏配置");
                    break;
                case ProtocolID.SUB_S_HIT_FISH_LK://打中21号鱼
                    Debug.LogError("打中21号鱼");
                    break;
                case ProtocolID.SUB_S_LOCK_TIMEOUT:
                    // The lock timeout also carries no payload.
                    SUB_S_LOCK_TimeOutEvent s_lockEvent = new SUB_S_LOCK_TimeOutEvent();
                    PushEvent(s_lockEvent);
                    break;
                case ProtocolID.SUB_S_STOCK_OPERATE_RESULT:
                    // The remaining IDs go to dedicated handlers below, each following the same
                    // size-check, deserialize and push pattern.
                    SUB_S_STOCK_OPERATE_RESULT(data);
                    break;
                case ProtocolID.SUB_S_USER_COME:
                    Debug.LogError("SUB_S_USER_COME");
                    break;
                case ProtocolID.S_C_UPDATE_CONTROL_INFO_SIG:
                    S_C_UPDATE_CONTROL_INFO_SIG(data);
                    break;
                case ProtocolID.S_C_UPDATE_SPECIAL_INFO_SIG:
                    S_C_UPDATE_SPECIAL_INFO_SIG(data);
                    break;
                case ProtocolID.S_C_UPDATE_ONLINEUSER_INFO_SIG:
                    S_C_UPDATE_ONLINEUSER_INFO_SIG(data);
                    break;
                case ProtocolID.S_C_SWITCH_INFO_SIG:
                    S_C_SWITCH_INFO_SIG(data);
                    break;
                case ProtocolID.S_C_UPDATE_FISH_NAME_SIG:
                    S_C_UPDATE_FISH_NAME_SIG(data);
                    break;
                case ProtocolID.S_C_SUPER_CONFIG_SIG:
                    S_C_SUPER_CONFIG_SIG(data);
                    break;
                case ProtocolID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG:
                    S_C_END_UPDATE_ONLINEUSER_INFO_SIG(data);
                    break;
            }
        }

        /// <summary>
        /// Deserializes one S_C_ON_LINE_USER record after the size check and pushes it as an
        /// S_C_ON_LINE_UserEvent; a failed check logs and pushes nothing.
        /// </summary>
        private void S_C_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
        {
            S_C_ON_LINE_USER onLineUserStruct = new S_C_ON_LINE_USER();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, onLineUserStruct.GetType()))
            {
                Debug.LogError("S_C_UPDATE_ONLINEUSER_INFO_SIG:error");
                return;
            }
            onLineUserStruct = (S_C_ON_LINE_USER)HNNetToolKit.Instance.BytesToStruct(data, onLineUserStruct.GetType());
            S_C_ON_LINE_UserEvent e = new S_C_ON_LINE_UserEvent(onLineUserStruct);
            PushEvent(e);
        }

        /// <summary>
        /// Same pattern for the S_C_SWITCH_INFO payload, which is wrapped in S_C_SWITCH_INFO_EVENT.
        /// </summary>
        private void S_C_SWITCH_INFO_SIG(byte[] data)
        {
            S_C_SWITCH_INFO sWITCH_INFO = new S_C_SWITCH_INFO();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, sWITCH_INFO.GetType()))
            {
                Debug.LogError("S_C_UPDATE_ONLINEUSER_INFO_SIG:error");
                return;
            }
            sWITCH_INFO = (S_C_SWITCH_INFO)HNNetToolKit.Instance.BytesToStruct(data, sWITCH_INFO.GetType());
            S_C_SWITCH_INFO_EVENT e = new S_C_SWITCH_INFO_EVENT(sWITCH_INFO);
            PushEvent(e);
        }
        /// <summary>
        /// Same pattern for S_C_FISH_NAME, despite the local variable's name.
        /// </summary>
        private void S_C_UPDATE_FISH_NAME_SIG(byte[] data)
        {
            S_C_FISH_NAME onLineUserStruct = new S_C_FISH_NAME();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, onLineUserStruct.GetType()))
            {
                Debug.LogError("S_C_FISH_NAME:error");
                return;
            }
            onLineUserStruct = (S_C_FISH_NAME)HNNetToolKit.Instance.BytesToStruct(data, onLineUserStruct.GetType());
            S_C_FISH_NAME_EVENT e = new S_C_FISH_NAME_EVENT(onLineUserStruct);
            PushEvent(e);
        }
        /// <summary>
        /// Same pattern for CMD_S_StockOperateResult.
        /// </summary>
        private void SUB_S_STOCK_OPERATE_RESULT(byte[] data)
        {
            CMD_S_StockOperateResult result = new CMD_S_StockOperateResult();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
            {
                Debug.LogError("SUB_S_STOCK_OPERATE_RESULT:error");
                return;
            }
            result = (CMD_S_StockOperateResult)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
            SUB_S_STOCK_OPERATE_resultEvent e = new SUB_S_STOCK_OPERATE_resultEvent(result);
            PushEvent(e);
        }
        private void S_C_SUPER_CONFIG_SIG(byte[] data)
        {
            S_C_SUPER_CONFIG superConfig = new S_C_SUPER_CONFIG();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, superConfig.GetType()))
            {
                Debug.LogError("superConfig:error");
                return;
            }
            superConfig = (S_C_SUPER_CONFIG)HNNetToolKit.Instance.BytesToStruct(data, superConfig.GetType());
            Debug.LogError("S_C_SUPER_CONFIG_SIG:"+ superConfig.bSuperUser);
            // The admin flag is written before the event is pushed, so listeners reading
            // GameManager.instance.admin already see the new value.
            GameManager.instance.admin = superConfig.bSuperUser;
            S_C_Super_ConfigEvent e = new S_C_Super_ConfigEvent(superConfig);
            PushEvent(e);
        }

        private void S_C_UPDATE_SPECIAL_INFO_SIG(byte[] data)
        {
            S_C_UPDATE_SPECIAL_INFO config = new S_C_UPDATE_SPECIAL_INFO();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, config.GetType()))
            {
                Debug.LogError("superConfig:error");
                return;
            }
            config = (S_C_UPDATE_SPECIAL_INFO)HNNetToolKit.Instance.BytesToStruct(data, config.GetType());
            S_C_UPDATE_SPECIAL_INFO_SIG_EVENT e = new S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(config);
            PushEvent(e);
        }

        /// <summary>
        /// The data argument is not read; an empty marker event is pushed.
        /// </summary>
        private void S_C_END_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
        {
            S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT e = new S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT();
            PushEvent(e);
        }

        private void S_C_UPDATE_CONTROL_INFO_SIG(byte[] data)
        {
            S_C_UPDATE_CONTROL_INFO controlInfoConfig = new S_C_UPDATE_CONTROL_INFO();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, controlInfoConfig.GetType()))
            {
                Debug.LogError("superConfig:error");
                return;
            }
            controlInfoConfig = (S_C_UPDATE_CONTROL_INFO)HNNetToolKit.Instance.BytesToStruct(data, controlInfoConfig.GetType());
            S_C_UPDATE_CONTROL_INFO_EVENT e = new S_C_UPDATE_CONTROL_INFO_EVENT(controlInfoConfig);
            PushEvent(e);
        }
        /// <summary>
        /// 射击请求
        /// </summary>
        /// <param name="shootNode"></param>
        public void ShootRequest(CMD_C_UserFire shootNode)
        {
            // Each request method pairs one client ID from ProtocolID with a payload and passes
            // both to the base's SendData. Any server reply comes back as a separate message
            // handled in ProcessGameLogic.
            SendData(ProtocolID.SUB_C_USER_FIRE, shootNode);
        }

        /// <summary>
        /// 捕获鱼请求
        /// </summary>
        /// <param name="node"></param>
        public void CatchFishReq(CMD_C_CatchFish node)
        {
            SendData(ProtocolID.SUB_C_CATCH_FISH, node);
        }

        /// <summary>
        /// 广播请求
        /// </summary>
        /// <param name="node"></param>
        public void SweepFishReq(CMD_C_CatchSweepFish node)
        {
            SendData(ProtocolID.SUB_C_CATCH_SWEEP_FISH, node);
        }
        public void UpdateSuperInfo()
        {
            // This request carries only the ID, with no payload.
            SendData(ProtocolID.C_S_UPDATE_SUPER_INFO_SIG);
        }
        /// <summary>
        /// 库存管理
        /// </summary>
        /// <param name="node"></param>
        public void UpdateStock(CMD_C_StockOperate node)
        {
            SendData(ProtocolID.SUB_C_STOCK_OPERATE, node);
        }
        public void AddControlInfo(ControlInfo node)
        {
            SendData(ProtocolID.C_S_ADD_CONTROL_INFO_SIG, node);
        }
        public void DeleteControlInfo(C_S_DELETE_CONTROL_INFO node)
        {
            SendData(ProtocolID.C_S_DELETE_CONTROL_INFO_SIG, node);
        }
        public void AddSpecial(C_S_ADD_SPECIAL node)
        {
            SendData(ProtocolID.C_S_ADD_SPECIAL_SIG, node);
        }
        public void DeleteSpecial(C_S_DELETE_SPECIAL node)
        {
            SendData(ProtocolID.C_S_DELETE_SPECIAL_SIG, node);
        }

        public void SwitchControl(byte sw)
        {
            // The switch value is sent as a single raw byte rather than a struct; SwitchSpecial
            // does the same under its own ID.
            SendData(ProtocolID.C_S_SWITCH_CONTROL_SIG, sw);
        }
        public void SwitchSpecial(byte sw)
        {
            SendData(ProtocolID.C_S_SWITCH_SPECIAL_SIG, sw);
        }

        public long GetUserMoneyBySeatID(int seatID)
        {
            return GameController.Instance.UserContent.Detail.Money;
        }

        public string GetUserNickNameBySeatID(int seatID)
        {
            // Looks the seat up through the base's desk-station lookup and reads NickName straight
            // from the returned user.
            return GetUserByDeskStation(seatID).NickName;
        }
        
    }


    /// <summary>
    /// Server-to-client IDs lie in 100–127 and client-to-server IDs in 2–17, so the two directions
    /// never share a value. Each ID must match the server's numbering exactly.
    /// </summary>
    public class ProtocolID
    {
        /********游戏通信消息ID********/
        public const uint SUB_S_GAME_CONFIG = 100;           //游戏配置
        public const uint SUB_S_FISH_TRACE = 101;            //鱼游动轨迹
        public const uint SUB_S_FISH_GROUP_TRACE = 102;      //鱼游动轨迹(组合鱼)
        public const uint SUB_S_EXCHANGE_FISHSCORE = 103;    //交换鱼币
        public const uint SUB_S_USER_FIRE = 104;             //广播子弹发射
        public const uint SUB_S_CATCH_FISH = 105;            //广播捕获鱼
        public const uint SUB_S_BULLET_ION_TIMEOUT = 106;    //激光超时
        public const uint SUB_S_LOCK_TIMEOUT = 107;          //锁定子弹超时
        public const uint SUB_S_CATCH_SWEEP_FISH = 108;      //请求炸鱼
        public const uint SUB_S_CATCH_SWEEP_FISH_RESULT = 109; //广播炸鱼结果
        public const uint SUB_S_HIT_FISH_LK = 110;           //命中鱼
        public const uint SUB_S_SWITCH_SCENE = 111;          //更换场景
        public const uint SUB_S_STOCK_OPERATE_RESULT = 112;	 //库存操作结果
        public const uint SUB_S_SCENE_END = 113;				//场景结束
        /// <summary>
        /// Declared out of numeric order: 115 here, with 114 on the next line.
        /// </summary>
        public const uint SUB_S_CATCH_SWEEP_FISH_RESULT_EX = 115;	//捕获扫射鱼成功额外广播消息
        public const uint SUB_S_GAMEOUT = 114; //服务端强制让客户端退出游戏


        /********客户端请求消息ID******/
        public const uint SUB_C_USER_FIRE = 2;        //请求发射子弹
        public const uint SUB_C_CATCH_FISH = 3;       //请求捕获鱼
        public const uint SUB_C_CATCH_SWEEP_FISH = 4; //请求捕获扫射鱼
        public const uint SUB_C_HIT_FISH_I = 5;
        public const uint SUB_C_STOCK_OPERATE = 6;	  //库存操作

        public const uint SUB_C_ANDROID_BULLET_MUL = 10;  //机器人修改炮台倍率

        //玩家进入游戏
        public const uint SUB_S_USER_COME = 120;

        /// <summary>
        /// The C_S_ and S_C_ IDs extend the SUB_C_ and SUB_S_ series; values 11–17 are client
        /// requests and 121–127 are server notifications.
        /// </summary>
        public const uint C_S_UPDATE_SUPER_INFO_SIG = 11;//查询库存值
        public const uint S_C_UPDATE_CONTROL_INFO_SIG = 121;//把控玩家退送概率
        public const uint S_C_UPDATE_SPECIAL_INFO_SIG = 122;//特殊玩家炮台倍率
        public const uint S_C_UPDATE_ONLINEUSER_INFO_SIG = 123;//在线玩家对局信息
        public const uint S_C_SWITCH_INFO_SIG = 124;//6种开关

        public const uint S_C_UPDATE_FISH_NAME_SIG = 125;//花篮鱼

        public const uint S_C_SUPER_CONFIG_SIG = 126;//超管配置

        public const uint S_C_END_UPDATE_ONLINEUSER_INFO_SIG = 127;//超过10条的数据发送完了
        
        public const uint C_S_ADD_CONTROL_INFO_SIG = 12;
        public const uint C_S_DELETE_CONTROL_INFO_SIG = 13;

        public const uint C_S_ADD_SPECIAL_SIG = 14;
        public const uint C_S_DELETE_SPECIAL_SIG = 15;

        public const uint C_S_SWITCH_CONTROL_SIG = 16;
        public const uint C_S_SWITCH_SPECIAL_SIG = 17;
    }
}
