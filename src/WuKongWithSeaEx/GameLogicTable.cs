/*
 * Runs the fish table's network protocol on top of GameLogicBase as a lazily built singleton. The
 * constructor reads the local player's room record to set the player count and register desk and
 * seat with the base. Station data is decoded according to the current game state into static
 * shooting and fish config, followed by a main-thread refresh of the shooting platforms. Every
 * other game message goes through ProcessNotify to a switch on its assistant id, which unmarshals
 * the bytes into a struct and hands it on as an event through PushEvent. Outgoing requests send a
 * struct or a byte under a client protocol id via SendData.
 */
using Common;
using GameAdapter;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tools;
using UnityEngine;

namespace WuKongWithSeaEx
{


    public class GameLogicTable : GameLogicBase
    {

        /// <summary>
        /// Single shared table, built on the first Instance access and cleared again by
        /// DestroySelf.
        /// </summary>
        static GameLogicTable instance;
        GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            //初始化自己  
            RoomInterface.RoomPlayer roomPlayer = GetMySelfRoomPlayerInfo();
            // Without the local player's room record the table keeps the base defaults: no
            // max-player config is written and no desk or seat is registered.
            if (roomPlayer == null)
            {
                HNLogger.LogError("网络未初始化", GetType());
                return;
            }
            long money = roomPlayer.Money;
            string nickname = roomPlayer.NickName;
            GameConfig.Instance.iMaxPlayers = maxplayers;
            // Integer half of the base maxPlayers, e.g. 6 gives 3 and 5 gives 2.
            GameConfig.Instance.iViewSeatBase = maxPlayers / 2;
            int UserStation = roomPlayer.LogicSeat;//给本家的座位号设置 
            int DeskNo = roomPlayer.DeskNo;
            // Registers the local player's real desk and logic seat with the base, replacing the
            // desk 0 that Instance passes in.
            base.UpdateDeskSeat(DeskNo, UserStation);
        }
        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Desk 0 and six players are fixed here; the constructor then applies the
                    // local player's own desk and seat.
                    instance = new GameLogicTable(0, 6);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(Byte[] data)
        {
            // The payload is interpreted according to the current GameStatus held by the base.
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            // The base handler runs first, then this game's own dispatch by assistant id.
            base.dealGameMessage(package);
            ProcessNotify(package);

        }
        public override void DestroySelf()
        {
            base.DestroySelf();
            // Clearing the static lets the next Instance call build a new table instead of
            // returning this destroyed one.
            instance = null;
        }
        //通过座位号拿玩家昵称  
        public string GetUserNickNameBySeatID(int seatID)
        {
            // The seat must hold a user: the lookup result is dereferenced without a null check,
            // as in the two getters below.
            return GetUserByDeskStation(seatID).NickName;
        }

        //通过座位号拿玩家金币
        public long GetUserMoneyBySeatID(int seatID)
        {
            return GetUserByDeskStation(seatID).Money;
        }

        //通过座位号拿玩家GameID
        public int GetUserUserIDBySeatID(int seatID)
        {
            return (int)GetUserByDeskStation(seatID).UserID;
        }

        private void InitGameState(byte[] data)
        {
            // Only the set-game state carries config; GS_WAIT_AGREE and any other state leave
            // everything unchanged.
            switch ((GameState)GameStatus)
            {
                case GameState.GS_WAIT_SETGAME://场景信息
                    // The fresh struct only supplies its type for the size check and the
                    // unmarshal; BytesToStruct returns the filled value.
                    GameStation gs = new GameStation();
                    // A payload whose size does not match GameStation is logged and dropped before
                    // any static config is touched.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, gs.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    gs = (GameStation)HNNetToolKit.Instance.BytesToStruct(data, gs.GetType());
                    // The bullet multiple range and step are static on ShootPlatform and are
                    // written before InitData is queued, so the platforms re-initialise after the
                    // new values are in place.
                    ShootPlatform.maxMul = gs.gameConfig.max_bullet_multiple;
                    ShootPlatform.minMul = gs.gameConfig.min_bullet_multiple;

                    ShootPlatform.mulStep = gs.gameConfig.oneAdd_bullet_multiple;
                    ShootPlatform platfrom = ShootPlatform.instance;
                    // The static instance only gates the refresh; once it exists, every
                    // ShootPlatform under FishGameUI gets InitData, not just that one.
                    if (platfrom != null)
                    {
                        // The refresh is queued through Loom onto the main thread because it walks
                        // Unity components.
                        Loom.DispatchToMainThread(delegate
                        {
                            var shootPlatforms = FishGameUI.instance.GetComponentsInChildren<ShootPlatform>();
                            for (int a = 0; a < shootPlatforms.Length; a++)
                            {
                                shootPlatforms[a].InitData();
                            }
                        }, false, true);
                    }
                    // Scene kind, fish speed and fish multiple range are applied whether or not a
                    // platform exists.
                    FishGameScene.sceneKind = gs.GameStatus.Scene_Style_Kind_;
                    FishManager.fishSpeedConfig = gs.gameConfig.fish_speed;
                    GameConfig.Instance.fish_multiple_min = gs.gameConfig.fish_multiple_min;
                    GameConfig.Instance.fish_multiple_max = gs.gameConfig.fish_multiple_max;
                    break;
                case GameState.GS_WAIT_AGREE:
                    break;
            }

        }

        public void ProcessNotify(IProtocol package)
        {

            byte[] data = package.GetData();
            // The package must also implement INetHead, since its assistant id is read through
            // this cast.
            uint packageAssID = ((INetHead)package).AssID;
            Debug.Log("ProcessNotify:" + packageAssID);
            ProcessGameLogic(data, packageAssID);
        }


        /// <summary>
        /// Routes each server message by assistant id: most decode one struct, wrap it in an event
        /// and push it; some only log; ids with no case, such as SUB_S_EXCHANGE_FISHSCORE or
        /// S_C_END_SPECIAL_INFO_SIG, fall through and are dropped.
        /// </summary>
        void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case ProtocolID.SUB_S_FISH_TRACE:
                    FishTrace ft = new FishTrace();
                    // A fish-trace packet holds a run of FishTrace records, split into a list by
                    // BytesToStructArray and sent as one event; no size assertion precedes it.
                    List<object> fish_trace = HNNetToolKit.Instance.BytesToStructArray(data, ft.GetType());
                    FishTraceEvent fte = new FishTraceEvent(fish_trace);
                    PushEvent(fte);
                    break;
                case ProtocolID.SUB_S_LITTLE_FISH_ARRAY://小鱼队列
                    CMD_S_LittleFishArray littleArray = new CMD_S_LittleFishArray();
                    // On a size mismatch the case logs and returns, so no event is pushed for that
                    // packet; every AssertSize check below behaves the same way.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, littleArray.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    littleArray = (CMD_S_LittleFishArray)HNNetToolKit.Instance.BytesToStruct(data, littleArray.GetType());
                    PushEvent(new FishLittleArrayTraceEvent(littleArray));
                    break;
                case ProtocolID.SUB_S_USER_FIRE://服务端发开火信息
                    CMD_S_UserFire userFire = new CMD_S_UserFire();
                    // Fire and catch messages are unmarshalled without a size assertion, unlike
                    // most other cases.
                    userFire = (CMD_S_UserFire)HNNetToolKit.Instance.BytesToStruct(data, userFire.GetType());
                    CMD_S_UserFireEvent fireEvent = new CMD_S_UserFireEvent(userFire);
                    //发送事件
                    PushEvent(fireEvent);
                    break;
                case ProtocolID.SUB_S_CATCH_FISH://捕获鱼
                    CMD_S_CatchFish catchFish = new CMD_S_CatchFish();
                    catchFish = (CMD_S_CatchFish)HNNetToolKit.Instance.BytesToStruct(data, catchFish.GetType());
                    CMD_S_CatchFishEvent catchFishEvent = new CMD_S_CatchFishEvent(catchFish);
                    PushEvent(catchFishEvent);
                    break;
                case ProtocolID.SUB_S_SWITCH_SCENE:

                    CMD_S_SwitchScene sce_switchData = new CMD_S_SwitchScene();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, sce_switchData.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    // Scene switch and the sweep, group, ion-timeout and broadcast cases below all
                    // follow the checked pattern: assert size, unmarshal, push exactly one event.
                    sce_switchData = (CMD_S_SwitchScene)HNNetToolKit.Instance.BytesToStruct(data, sce_switchData.GetType());
                    CMD_S_SwitchSceneEvent scene_switchEvent = new CMD_S_SwitchSceneEvent(sce_switchData);
                    PushEvent(scene_switchEvent);
                    break;
                case ProtocolID.SUB_S_SCENE_END:
                    Debug.LogError("场景结束");
                    // Scene end carries no decoded payload; only the event is pushed.
                    PushEvent(new SUB_S_SCENE_EndEvent());

                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH:
                    Debug.LogError("请求炸鱼..");
                    CMD_S_CatchSweepFish sweepFish = new CMD_S_CatchSweepFish();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, sweepFish.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    sweepFish = (CMD_S_CatchSweepFish)HNNetToolKit.Instance.BytesToStruct(data, sweepFish.GetType());

                    CMD_S_CatchSweepFishEvent SfishEvent = new CMD_S_CatchSweepFishEvent(sweepFish);
                    PushEvent(SfishEvent);
                    break;
                case ProtocolID.SUB_S_FISH_GROUP_TRACE:
                    Debug.LogError("32号鱼圈.");
                    CMD_S_GroupFishTrace groupSweepFish = new CMD_S_GroupFishTrace();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, groupSweepFish.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    groupSweepFish = (CMD_S_GroupFishTrace)HNNetToolKit.Instance.BytesToStruct(data, groupSweepFish.GetType());
                    PushEvent(new CMD_S_GroupFishTraceEvent(groupSweepFish));
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT:
                    CMD_S_CatchSweepFishResult catchLaserResult = new CMD_S_CatchSweepFishResult();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, catchLaserResult.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    catchLaserResult = (CMD_S_CatchSweepFishResult)HNNetToolKit.Instance.BytesToStruct(data, catchLaserResult.GetType());
                    PushEvent(new CMD_S_CatchSweepFishResultEvent(catchLaserResult));
                    break;
                case ProtocolID.SUB_S_BULLET_ION_TIMEOUT://子弹失效
                    Debug.LogError("子弹范围失效");
                    CMD_S_BulletIonTimeout bulletTimeout = new CMD_S_BulletIonTimeout();

                    if (!HNNetToolKit.Instance.AssertSize(data.Length, bulletTimeout.GetType()))
                    {
                        Debug.LogError("data:数据包与结构体不一致");
                        return;
                    }
                    bulletTimeout = (CMD_S_BulletIonTimeout)HNNetToolKit.Instance.BytesToStruct(data, bulletTimeout.GetType());
                    PushEvent(new CMD_S_BulletIonTimeoutEvent(bulletTimeout));
                    break;
                case ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT_EX:
                    Debug.LogError("广播通知所有玩家捕到打鱼");
                    CMD_S_CatchSweepFishResultEx catchResult = new CMD_S_CatchSweepFishResultEx();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, catchResult.GetType()))
                    {
                        Debug.LogError("data:");
                        return;
                    }
                    catchResult = (CMD_S_CatchSweepFishResultEx)HNNetToolKit.Instance.BytesToStruct(data, catchResult.GetType());
                    PushEvent(new CMD_S_CatchSweepFishResultExEvent(catchResult));
                    break;
                // GAMEOUT, GAME_CONFIG, HIT_FISH_LK and, further down, SUB_S_USER_COME only log;
                // none of them pushes an event or reads the payload.
                case ProtocolID.SUB_S_GAMEOUT:
                    Debug.LogError("服务端强行让客户端退出");
                    break;
                case ProtocolID.SUB_S_GAME_CONFIG://游戏配置
                    Debug.LogError("游戏配置");
                    break;
                case ProtocolID.SUB_S_HIT_FISH_LK://打中21号鱼
                    Debug.LogError("打中21号鱼");
                    break;

                case ProtocolID.SUB_S_LOCK_TIMEOUT: //锁定定时器超时
                    // The lock timeout pushes its event without reading the payload.
                    PushEvent(new SUB_S_LOCK_TimeOutEvent());
                    break;

                case ProtocolID.SUB_S_STOCK_OPERATE_RESULT:
                    Debug.LogError("SUB_S_STOCK_OPERATE_RESULT");
                    // The stock result is decoded in its own helper, which drops the packet on a
                    // size mismatch.
                    SUB_S_STOCK_OPERATE_RESULT(data);
                    break;

                case ProtocolID.SUB_S_USER_COME:
                    Debug.LogError("SUB_S_USER_COME");
                    break;

                case ProtocolID.S_C_UPDATE_CONTROL_INFO_SIG://小控制
                    Debug.LogError("S_C_UPDATE_CONTROL_INFO_SIG");
                    // The admin-side messages from here on reach their helpers only when a payload
                    // is present; a null payload is skipped without an event.
                    if (data != null)
                    {
                        S_C_UPDATE_CONTROL_INFO_SIG(data);
                    }
                    break;


                case ProtocolID.S_C_UPDATE_SPECIAL_INFO_SIG://特殊概率
                    Debug.LogError("S_C_UPDATE_SPECIAL_INFO_SIG");
                    if (data != null)
                    {
                        S_C_UPDATE_SPECIAL_INFO_SIG(data);
                    }
                    break;

                case ProtocolID.S_C_UPDATE_ONLINEUSER_INFO_SIG://当前在线列表信息
                    Debug.LogError("S_C_UPDATE_ONLINEUSER_INFO_SIG");
                    if (data != null)
                    {
                        S_C_UPDATE_ONLINEUSER_INFO_SIG(data);
                    }
                    break;

                case ProtocolID.S_C_SWITCH_INFO_SIG://开关信息
                    Debug.LogError("S_C_SWITCH_INFO_SIG");
                    if (data != null)
                    {
                        S_C_SWITCH_INFO_SIG(data);
                    }
                    break;

                case ProtocolID.S_C_UPDATE_FISH_NAME_SIG://鱼名
                    Debug.LogError("S_C_UPDATE_FISH_NAME_SIG");
                    if (data != null)
                    {
                        S_C_UPDATE_FISH_NAME_SIG(data);
                    }
                    break;

                case ProtocolID.S_C_SUPER_CONFIG_SIG://超端权限 
                    if (data != null)
                    {
                        S_C_SUPER_CONFIG_SIG(data);
                    }
                    break;

                case ProtocolID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG://结束用户列表  
                    Debug.LogError("S_C_END_UPDATE_ONLINEUSER_INFO_SIG");
                    if (data != null)
                    {
                        // The end marker for the online-user list goes to a helper that ignores
                        // the payload and pushes only the end event.
                        S_C_END_UPDATE_ONLINEUSER_INFO_SIG(data);
                    }
                    break;
            }



        }


        /// <summary>
        /// 3、当前在线列表信息
        /// </summary>
        /// <param name="data"></param>
        void S_C_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
        {
            // The payload is a packed array of OnLineUserInfo records; the count is bytes divided
            // by record size, so trailing bytes beyond whole records are never read.
            OnLineUserInfo onlineUsersInfo = new OnLineUserInfo();
            // A payload shorter than one record gives 0, so the loop is skipped, nothing is pushed
            // and the division by length below never runs.
            int length = data.Length / (Marshal.SizeOf(onlineUsersInfo.GetType()));
            for (int i = 0; i < length; i++)
            {
                // The check gets data.Length / length, which equals the record size only for an
                // exact multiple: with 40-byte records, 120 bytes gives 3 and 40 while 130 gives 3
                // and 43. The value is the same on every pass, so a failure stops at the first
                // record.
                if (!HNNetToolKit.Instance.AssertSize(data.Length / length, onlineUsersInfo.GetType()))
                {
                    Debug.LogError("superConfig:error");
                    return;
                }
                // Record i starts at byte offset i times the record size; each decoded record
                // becomes its own event, and the list's end is announced separately by
                // S_C_END_UPDATE_ONLINEUSER_INFO_SIG.
                onlineUsersInfo = (OnLineUserInfo)HNNetToolKit.Instance.BytesToStruct(data, Marshal.SizeOf(onlineUsersInfo.GetType()) * i, onlineUsersInfo.GetType());
                PushEvent(new S_C_ON_LINE_UserEvent(onlineUsersInfo));
            }
        }

        void SUB_S_STOCK_OPERATE_RESULT(byte[] data)
        {
            CMD_S_StockOperateResult stockOpeRes = new CMD_S_StockOperateResult();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, stockOpeRes.GetType()))
            {
                Debug.LogError("SUB_S_STOCK_OPERATE_RESULT:error");
                return;
            }
            stockOpeRes = (CMD_S_StockOperateResult)HNNetToolKit.Instance.BytesToStruct(data, stockOpeRes.GetType());

            PushEvent(new SUB_S_STOCK_OPERATE_resultEvent(stockOpeRes));
        }
        /// <summary>
        /// 5、开关信息
        /// </summary>
        /// <param name="data"></param>
        void S_C_SWITCH_INFO_SIG(byte[] data)
        {
            // Single-struct admin messages: one size check against the whole payload, then exactly
            // one event.
            S_C_SWITCH_INFO switchInfo = new S_C_SWITCH_INFO();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, switchInfo.GetType()))
            {
                Debug.LogError("S_C_UPDATE_ONLINEUSER_INFO_SIG:error");
                return;
            }
            switchInfo = (S_C_SWITCH_INFO)HNNetToolKit.Instance.BytesToStruct(data, switchInfo.GetType());
            PushEvent(new S_C_SWITCH_INFO_EVENT(switchInfo));
        }
        /// <summary>
        /// 6、鱼鱼名
        /// </summary>
        /// <param name="data"></param>
        void S_C_UPDATE_FISH_NAME_SIG(byte[] data)
        {
            S_C_FISH_NAME fish_name = new S_C_FISH_NAME();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, fish_name.GetType()))
            {
                Debug.LogError("S_C_FISH_NAME:error");
                return;
            }
            fish_name = (S_C_FISH_NAME)HNNetToolKit.Instance.BytesToStruct(data, fish_name.GetType());
            PushEvent(new S_C_FISH_NAME_EVENT(fish_name));
        }
        /// <summary>
        /// 7、超端权限
        /// </summary>
        /// <param name="data"></param>
        void S_C_SUPER_CONFIG_SIG(byte[] data)
        {
            S_C_SUPER_CONFIG superConfig = new S_C_SUPER_CONFIG();
            if (!HNNetToolKit.Instance.AssertSize(data.Length, superConfig.GetType()))
            {
                Debug.LogError("superConfig:error");
                return;
            }
            superConfig = (S_C_SUPER_CONFIG)HNNetToolKit.Instance.BytesToStruct(data, superConfig.GetType());
            // The admin flag is stored on FishGameManager before the event goes out, so handlers
            // of the event already see it.
            FishGameManager.instance.admin = superConfig.bSuperUser;

            PushEvent(new S_C_Super_ConfigEvent(superConfig));
        }

        /// <summary>
        /// 10、特殊概率
        /// </summary>
        /// <param name="data"></param>
        void S_C_UPDATE_SPECIAL_INFO_SIG(byte[] data)
        {
            SpecialUser special = new SpecialUser();
            // Same packed-record layout and size check as the online-user list.
            int length = data.Length / (Marshal.SizeOf(special.GetType()));
            for (int i = 0; i < length; i++)
            {
                if (!HNNetToolKit.Instance.AssertSize(data.Length / length, special.GetType()))
                {
                    Debug.LogError("superConfig:error");
                    return;
                }
                special = (SpecialUser)HNNetToolKit.Instance.BytesToStruct(data, Marshal.SizeOf(special.GetType()) * i, special.GetType());
                PushEvent(new S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(special));
            }
            // The end marker follows the records even when the payload held none, but is skipped
            // if the size check returns early.
            PushEvent(new S_C_UPDATE_SPECIAL_INFO_SIG_END(1));
        }

        void S_C_END_UPDATE_ONLINEUSER_INFO_SIG(byte[] data)
        {
            PushEvent(new S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT());
        }

        void S_C_UPDATE_CONTROL_INFO_SIG(byte[] data)
        {
            ControlInfo controlInfo = new ControlInfo();
            // Same packed-record layout as the online-user list; no end event follows the control
            // records.
            int length = data.Length / (Marshal.SizeOf(controlInfo.GetType()));
            for (int i = 0; i < length; i++)
            {
                if (!HNNetToolKit.Instance.AssertSize(data.Length / length, controlInfo.GetType()))
                {
                    Debug.LogError("superConfig:error");
                    return;
                }

                controlInfo = (ControlInfo)HNNetToolKit.Instance.BytesToStruct(data, Marshal.SizeOf(controlInfo.GetType()) * i, controlInfo.GetType());

                PushEvent(new S_C_UPDATE_CONTROL_INFO_EVENT(controlInfo));
            }

        }



        #region 业务接口

        
        public void CatchSweetFishReq(CMD_C_CatchSweepFish node)//请求炸鱼
        {
            // Each request in this region sends its struct or value through the base SendData
            // under the matching client protocol id.
            SendData(ProtocolID.SUB_C_CATCH_SWEEP_FISH, node);
        }

        /// <summary>
        /// 开火
        /// </summary>
        public void ShootRequest(CMD_C_UserFire shootNode)
        {
            SendData(ProtocolID.SUB_C_USER_FIRE, shootNode);
        }

        /**
        * 捕获鱼的协议
        */

        public void CatchFishReq(CMD_C_CatchFish node)
        {
            SendData(ProtocolID.SUB_C_CATCH_FISH, node);
        }



        //超端信息请求
        public void UpdateSuperInfo()
        {
            // The super-info request carries only the id and no body.
            SendData(ProtocolID.C_S_UPDATE_SUPER_INFO_SIG);
        }

        //小控制权重编辑
        public void AddControlInfo(ControlInfo node)
        {
            SendData(ProtocolID.C_S_ADD_CONTROL_INFO_SIG, node);
        }

        /// <summary>
        /// 鱼库存操作
        /// </summary>
        public void UpdateStock(CMD_C_StockOperate node)
        {
            SendData(ProtocolID.SUB_C_STOCK_OPERATE, node);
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
            // Both switch requests send a single byte instead of a struct.
            SendData(ProtocolID.C_S_SWITCH_CONTROL_SIG, sw);
        }

        public void SwitchSpecial(byte sw)
        {
            SendData(ProtocolID.C_S_SWITCH_SPECIAL_SIG, sw);
        }



        #endregion



    }
}
