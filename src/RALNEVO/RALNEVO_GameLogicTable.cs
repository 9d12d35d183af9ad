/*
 * Client-side game logic for one RALNEVO table, kept as a lazily created singleton on top of
 * GameLogicBase. It receives server packets, turns them into game event objects pushed through
 * PushEvent, keeps GameData's player and desk-user lists in step with sit and stand replies, and
 * sends bet, banker and auto-bet requests. Bet confirmations are queued in BetPool under a lock
 * instead of being pushed as events. On a game-station reply, the player list is rebuilt before
 * the base handler and the stage snapshot run. DestroySelf clears the queue and the static
 * instance, so the next Instance access builds a new table.
 */
using System;
using System.Collections.Generic;
using GameAdapter;
using Tools;
using Common;
using UnityEngine;

namespace RALNEVO
{
    /// <summary>
    /// 游戏逻辑层
    /// </summary>
    public class RALNEVO_GameLogicTable : GameAdapter.GameLogicBase
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first Instance access and is set
        /// back to null by DestroySelf.
        /// </summary>
        private static RALNEVO_GameLogicTable instance;
        /// <summary>
        /// Bet confirmations wait here instead of going through PushEvent. ProcessGameLogic
        /// enqueues under lock(BetPool), so any code that drains the queue must hold the same lock.
        /// The field is null after DestroySelf.
        /// </summary>
        public Queue<SC_MSG_BET_RESULT> BetPool = new Queue<SC_MSG_BET_RESULT>();
        /// <summary>
        /// 游戏桌子张数
        /// </summary>
        /// <param name="deskNo"></param>
        /// <param name="maxPlayers"></param>
        public RALNEVO_GameLogicTable(byte deskNo, int maxPlayers)
            : base(deskNo, maxPlayers)
        {
            //修改用户所在的桌子位置
            UpdateDeskSeat(_MyUserInfo.DeskNo, _MyUserInfo.LogicSeat);
        }

        /// <summary>
        /// 游戏逻辑表格
        /// </summary>
        public static RALNEVO_GameLogicTable Instance
        {
            get
            {
                // Built on first use with desk 0 and room for 5 * 36 = 180 players; the
                // constructor then passes the user's own desk and logic seat from _MyUserInfo to
                // UpdateDeskSeat.
                if (instance == null)
                    instance = new RALNEVO_GameLogicTable(0, 5 * 36);
                return instance;
            }
        }
        /// <summary>
        /// 用户是否存在
        /// </summary>
        public static bool IsAlive
        {
            // Reports whether a table exists without creating one, which reading Instance would
            // do.
            get { return instance != null ? true : false; }
        }
        /// <summary>
        /// 释放自己
        /// </summary>
        public override void DestroySelf()
        {
            // The base teardown runs first. Then the queue is emptied, the reference to it is
            // dropped and the static instance is cleared, so the next Instance access builds a new
            // table with an empty BetPool.
            base.DestroySelf();
            BetPool.Clear();
            BetPool = null;
            instance = null;
        }

        void InityPlayerList()
        {
            // With no self info, the method logs and returns, leaving the previous list in place
            // and firing no USER_LIST_CHANGE.
            var player = GetMySelfRoomPlayerInfo();

            if (player == null)
            {
                Debug.LogError("个人信息为空！");
                return;
            }

            int deskNo = GetMySelfRoomPlayerInfo().DeskNo;
            // The list is reset and refilled first, so USER_LIST_CHANGE listeners receive the
            // rebuilt GameData.playerList.
            InitGameconfigData(deskNo);
            Dispatcher.Instance.TriggerEvent(UserAction.USER_LIST_CHANGE, GameData.Instance.playerList);
        }

        /// <summary>
        /// 判断用户是否在自己的桌子上
        /// </summary>
        /// <param name="DeskNo"></param>
        /// <returns></returns>
        bool JudgePlayerInMyDesk(int DeskNo)
        {
            var player = GetMySelfRoomPlayerInfo();
            if (player == null)
                return false;
            // Compares my current desk number with the desk in the reply; missing self info counts
            // as another desk, so callers skip the update.
            return player.DeskNo == DeskNo;
        }

        /// <summary>
        /// 初始化用户桌子内其他人设置
        /// </summary>
        /// <param name="DeskNo"></param>
        void InitGameconfigData(int DeskNo)
        {
            // Resets per-desk state before refilling: the player list is emptied, auto-bet is
            // turned off and betChipIndex is set to -1, a value OnBetButtonClick never stores
            // because it only accepts 0 to 4.
            GameData.Instance.playerList.Clear();
            GameData.Instance.playerAutoBet = false;
            GameData.Instance.betChipIndex = -1;
            // Sets the first 8 entries of deskUserList to null; Array.Clear throws if the array
            // holds fewer than 8.
            Array.Clear(GameData.Instance.deskUserList, 0, 8);

            // Takes everyone the player module reports at this desk, then removes the entry equal
            // to my own info, so the list holds only other players. If no entry matches, Remove
            // changes nothing.
            GameData.Instance.playerList.AddRange(GameController.Instance.RoomContent.PlayerModule.FindGamePlayers(DeskNo));
            GameData.Instance.playerList.Remove(GetMySelfRoomPlayerInfo());
        }

        void ChangeUserList(int DeskNo, int UserID)
        {
            // Replies for other desks leave the list untouched.
            if (!JudgePlayerInMyDesk(DeskNo))
                return;
            // Rebuilds the list the same way as InitGameconfigData but leaves auto-bet, chip
            // selection and desk users as they are.
            GameData.Instance.playerList.Clear();
            GameData.Instance.playerList.AddRange(GameController.Instance.RoomContent.PlayerModule.FindGamePlayers(DeskNo));
            GameData.Instance.playerList.Remove(GetMySelfRoomPlayerInfo());
        }
      
        /// <summary>
        /// 处理用户坐下回复
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        protected override void dealUserSitResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            // The base handler runs before the rebuild. USER_LIST_CHANGE fires even when the sit
            // was at another desk, and in that case it carries the unchanged list.
            base.dealUserSitResp(UserID, DeskNo, LogicSeat, UserState);
            ChangeUserList(DeskNo, UserID);
            Dispatcher.Instance.TriggerEvent(UserAction.USER_LIST_CHANGE, GameData.Instance.playerList);
        }

        /// <summary>
        /// 处理用户断开连接
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        protected override void dealUserUpResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            base.dealUserUpResp(UserID, DeskNo, LogicSeat, UserState);
            // Unlike the sit handler, a stand-up on another desk returns before any event is
            // fired.
            if (!JudgePlayerInMyDesk(DeskNo))
                return;
            // Every desk slot holding the leaving user is reported with DeskUserOut and its index
            // before being cleared, so listeners can still read the user from that slot during the
            // event.
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] != null && GameData.Instance.deskUserList[i].userID == UserID)
                {
                    Dispatcher.Instance.TriggerEvent(ViewEvent.DeskUserOut, i);
                    GameData.Instance.deskUserList[i] = null;
                }
            }
            // Only the first player entry with this UserID is removed; breaking right after
            // RemoveAt also avoids skipping the element that shifts into index i.
            for (int i = 0; i < GameData.Instance.playerList.Count; i++)
            {
                if (GameData.Instance.playerList[i].UserID == UserID)
                {
                    GameData.Instance.playerList.RemoveAt(i);
                    break;
                }
            }

            // Fires once per stand-up on my desk, even when the user was in neither list.
            Dispatcher.Instance.TriggerEvent(UserAction.USER_LIST_CHANGE, GameData.Instance.playerList);
        }

        /// <summary>
        /// 处理游戏状态
        /// </summary>
        /// <param name="data"></param>
        protected override void dealGameStationResp(byte[] data)
        {
            // The player list is rebuilt before anything else, then the base handler runs, and the
            // stage snapshot is decoded last according to GameStatus.
            InityPlayerList();
            base.dealGameStationResp(data);
            InitGameData(data);
        }

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        /// <param name="data"></param>
        void InitGameData(byte[] data)
        {
            // GameStatus picks which struct layout the snapshot bytes are decoded as; a status
            // outside the five cases decodes nothing and pushes no event.
            GameStage curStaue = (GameStage)GameStatus;
            switch (curStaue)
            {
                case GameStage.RALNEVO_FREE:
                    #region 初始化游戏-免费
                    // The new instance only supplies the struct type for the size check and the
                    // decoding.
                    SC_MSG_GS_BASE _info = new SC_MSG_GS_BASE();
                    // When AssertSize returns false for the received length, the method returns,
                    // so no stage event is pushed for this snapshot.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, _info.GetType()))
                    {
                        return;
                    }
                    // Logs the received byte count beside the struct size, which helps trace a
                    // layout mismatch between the data and the struct.
                    GameController.Instance.PrintMsg(string.Format("Free,发出文件长度：{0}，实际报文长度{1}", data.Length, HNNetToolKit.Instance.ObjectSize(_info.GetType())));

                    // BytesToStruct returns an object, hence the cast back; the result is wrapped
                    // in a stage event and handed to PushEvent.
                    _info = (SC_MSG_GS_BASE)HNNetToolKit.Instance.BytesToStruct(data, _info.GetType());
                    RALNEVO_GS_FREE gs_free = new RALNEVO_GS_FREE(_info);
                    PushEvent(gs_free);
                    #endregion
                    break;
                case GameStage.RALNEVO_BET:
                    #region 初始化数据-下注
                    // The bet, card and settle stages repeat the same check, log, decode and push
                    // steps with their own struct and event types.
                    SC_MSG_GS_BET infoBet = new SC_MSG_GS_BET();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, infoBet.GetType()))
                    {
                        return;
                    }
                    GameController.Instance.PrintMsg(string.Format("BET,发出文件长度：{0}，实际报文长度{1}", data.Length, HNNetToolKit.Instance.ObjectSize(infoBet.GetType())));

                    infoBet = (SC_MSG_GS_BET)HNNetToolKit.Instance.BytesToStruct(data, infoBet.GetType());
                    RALNEVO_GS_BET gs_bet = new RALNEVO_GS_BET(infoBet);
                    PushEvent(gs_bet);
                    #endregion
                    break;
                case GameStage.RALNEVO_CARD:
                    #region 初始化数据-开牌
                    SC_MSG_GS_CARD infoCard = new SC_MSG_GS_CARD();

                    if (!HNNetToolKit.Instance.AssertSize(data.Length, infoCard.GetType()))
                    {
                        return;
                    }
                    GameController.Instance.PrintMsg(string.Format("CARD,发出文件长度：{0}，实际报文长度{1}", data.Length, HNNetToolKit.Instance.ObjectSize(infoCard.GetType())));
                    infoCard = (SC_MSG_GS_CARD)HNNetToolKit.Instance.BytesToStruct(data, infoCard.GetType());
                    RALNEVO_GS_CARD gs_card = new RALNEVO_GS_CARD(infoCard);
                    PushEvent(gs_card);

                    #endregion
                    break;
                case GameStage.RALNEVO_SETTLE:
                    #region 初始化数据-结算
                    SC_MSG_GS_RESULT infoSettle = new SC_MSG_GS_RESULT();

                    if (!HNNetToolKit.Instance.AssertSize(data.Length, infoSettle.GetType()))
                    {
                        return;
                    }
                    GameController.Instance.PrintMsg(string.Format("SETTLE,发出文件长度：{0}，实际报文长度{1}", data.Length, HNNetToolKit.Instance.ObjectSize(infoSettle.GetType())));

                    infoSettle = (SC_MSG_GS_RESULT)HNNetToolKit.Instance.BytesToStruct(data, infoSettle.GetType());
                    RALNEVO_GS_SETTLE gs_settle = new RALNEVO_GS_SETTLE(infoSettle);
                    PushEvent(gs_settle);
                    #endregion
                    break;
                case GameStage.RALNEVO_WAIT:
                    #region 初始化数据-等待
                    // The wait stage decodes the same SC_MSG_GS_BASE layout as the free stage but
                    // wraps it in RALNEVO_GS_WAIT, so consumers tell the two apart by event type.
                    SC_MSG_GS_BASE infoWait = new SC_MSG_GS_BASE();

                    if (!HNNetToolKit.Instance.AssertSize(data.Length, infoWait.GetType()))
                    {
                        return;
                    }
                    GameController.Instance.PrintMsg(string.Format("WAIT,发出文件长度：{0}，实际报文长度{1}", data.Length, HNNetToolKit.Instance.ObjectSize(infoWait.GetType())));

                    infoWait = (SC_MSG_GS_BASE)HNNetToolKit.Instance.BytesToStruct(data, infoWait.GetType());
                    RALNEVO_GS_WAIT gs_wait = new RALNEVO_GS_WAIT(infoWait);
                    PushEvent(gs_wait);
                    #endregion

                    break;
            }
        }

        /// <summary>
        /// 游戏消息处理
        /// </summary>
        /// <param name="package"></param>
        protected override void dealGameMessage(IProtocol package)
        {
            // The base handler sees the packet first; ProcessNotify then decodes it for this game.
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        public void ProcessNotify(IProtocol package)
        {
            // The payload bytes and the assistant ID are read from the packet, and the ID alone
            // selects the case in ProcessGameLogic.
            Byte[] data = package.GetData();

            uint bAssistantID = package.AssID;
            ProcessGameLogic(data, bAssistantID);
        }
        /// <summary>
        /// 处理游戏逻辑
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="bAssistantID">主通知</param>
        void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Each assistant ID picks the struct to decode and the event to push; an ID with no
            // case is ignored.
            switch (bAssistantID)
            {
                #region 免费信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_FREE:
                    // The struct instance is created only to give its Type to BytesToStruct; the
                    // cases below follow the same decode, wrap and push pattern.
                    SC_MSG_GAME_FREE bh_game_free = new SC_MSG_GAME_FREE();
                    bh_game_free = (SC_MSG_GAME_FREE)HNNetToolKit.Instance.BytesToStruct(data, bh_game_free.GetType());
                    RALNEVO_GAME_FREE gameFree = new RALNEVO_GAME_FREE(bh_game_free);
                    GameController.Instance.PrintMsg("接收到Free信息");
                    PushEvent(gameFree);
                    break;
                #endregion
                #region 下注信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_BET:
                    SC_MSG_GAME_BET sc_msg_game_bet = new SC_MSG_GAME_BET();
                    sc_msg_game_bet = (SC_MSG_GAME_BET)HNNetToolKit.Instance.BytesToStruct(data, sc_msg_game_bet.GetType());
                    RALNEVO_GAME_BET game_bet = new RALNEVO_GAME_BET(sc_msg_game_bet);
                    PushEvent(game_bet);
                    break;
                #endregion
                #region 开牌信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_CARD:
                    SC_MSG_GAME_CARD sc_msg_game_card = new SC_MSG_GAME_CARD();
                    sc_msg_game_card = (SC_MSG_GAME_CARD)HNNetToolKit.Instance.BytesToStruct(data, sc_msg_game_card.GetType());
                    RALNEVO_GAME_CARD game_card = new RALNEVO_GAME_CARD(sc_msg_game_card);
                    PushEvent(game_card);
                    break;
                #endregion
                #region 结果信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_RESULT:
                    SC_MSG_GAME_RESULT sc_msg_game_reuslt = new SC_MSG_GAME_RESULT();
                    sc_msg_game_reuslt = (SC_MSG_GAME_RESULT)HNNetToolKit.Instance.BytesToStruct(data, sc_msg_game_reuslt.GetType());
                    RALNEVO_GAME_SETTLE game_result = new RALNEVO_GAME_SETTLE(sc_msg_game_reuslt);
                    PushEvent(game_result);
                    break;
                #endregion
                #region 上庄返回
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_SHANGZHUANG:
                    // The server's banker reply reuses BH_MSG_SHANG_ZHUANG, the same struct
                    // ShangZhuang sends, and is pushed as RALNEVO_ZHUANG_BACK.
                    BH_MSG_SHANG_ZHUANG shang_zhuang = new BH_MSG_SHANG_ZHUANG();
                    shang_zhuang = (BH_MSG_SHANG_ZHUANG)HNNetToolKit.Instance.BytesToStruct(data,shang_zhuang.GetType());
                    RALNEVO_ZHUANG_BACK zhu = new RALNEVO_ZHUANG_BACK(shang_zhuang);
                    PushEvent(zhu);
                    break;
                #endregion
                #region 无座位上庄
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_NOZHUANG:
                    // Nothing is read from the data for this notification; an event built with no
                    // arguments is pushed.
                    RALNEVO_NO_ZHUANG no_zhuang = new RALNEVO_NO_ZHUANG();
                    PushEvent(no_zhuang);
                    break;
                #endregion
                #region 下注成功
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_BETRESULT:
                    SC_MSG_BET_RESULT bet_result = new SC_MSG_BET_RESULT();
                    bet_result = (SC_MSG_BET_RESULT)HNNetToolKit.Instance.BytesToStruct(data, bet_result.GetType());
                    // Bet confirmations skip PushEvent and are queued under a lock on BetPool, so
                    // whoever drains the queue must take the same lock to avoid racing this
                    // enqueue.
                    lock (BetPool)
                    {
                        BetPool.Enqueue(bet_result);
                    }
                    break;
                #endregion
                #region 下注失败提示
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_BETERROR:
                    SC_MSG_BET_ERROR bet_error = new SC_MSG_BET_ERROR();
                    bet_error = (SC_MSG_BET_ERROR)HNNetToolKit.Instance.BytesToStruct(data, bet_error.GetType());
                    RALNEVO_BET_ERROR error = new RALNEVO_BET_ERROR(bet_error);
                    PushEvent(error);
                    break;
                #endregion
                #region 庄家更换
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ZHUANG_CHANGE:
                    SC_MSG_ZHUANG_CHANGE zhuang_change = new SC_MSG_ZHUANG_CHANGE();
                    zhuang_change = (SC_MSG_ZHUANG_CHANGE)HNNetToolKit.Instance.BytesToStruct(data, zhuang_change.GetType());
                    RALNEVO_ZHUANG_CHANGE zc = new RALNEVO_ZHUANG_CHANGE(zhuang_change);
                    PushEvent(zc);
                    break;
                #endregion
                #region 来人信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_USERIN:
                    SC_MSG_PlayerIn player_in = new SC_MSG_PlayerIn();
                    player_in = (SC_MSG_PlayerIn)HNNetToolKit.Instance.BytesToStruct(data, player_in.GetType());
                    RALNEVO_USER_IN in_user = new RALNEVO_USER_IN(player_in);
                    PushEvent(in_user);
                    break;
                #endregion
                #region 更新玩家金额信息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_LISTMONEY:
                    SC_MSG_UpdateListMoney update_money = new SC_MSG_UpdateListMoney();
                    update_money = (SC_MSG_UpdateListMoney)HNNetToolKit.Instance.BytesToStruct(data, update_money.GetType());
                    PLAYER_MONEY_UPDATE money_update = new PLAYER_MONEY_UPDATE(update_money);
                    PushEvent(money_update);
                    break;
                #endregion
                #region 接收自动下注消息
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_AUTOBET:
                    // Auto-bet notifications use BH_MSG_AUTOBET, the same struct RequestAutoBet
                    // sends.
                    BH_MSG_AUTOBET obj_bet = new BH_MSG_AUTOBET();
                    obj_bet = (BH_MSG_AUTOBET)HNNetToolKit.Instance.BytesToStruct(data, obj_bet.GetType());
                    USER_AUTO_BET autoBet = new USER_AUTO_BET(obj_bet);
                    PushEvent(autoBet);
                    break;
                #endregion
                #region 机器人上庄回复
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ROBOT_SHANG_ZHUANG:
                    SC_MSG_ROBOT_ZHUANG robot_zhuang = new SC_MSG_ROBOT_ZHUANG();
                    robot_zhuang = (SC_MSG_ROBOT_ZHUANG)HNNetToolKit.Instance.BytesToStruct(data, robot_zhuang.GetType());
                    ROBOT_ZHUANG r_zhuang = new ROBOT_ZHUANG(robot_zhuang);
                    PushEvent(r_zhuang);
                    break;
                #endregion
                #region 机器人更新庄家金额
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ROBOT_UPDATE_MONEY:
                    // Robot money updates reuse the SC_MSG_ROBOT_ZHUANG layout of the robot banker
                    // reply but are pushed as ROBOT_ZHUANG_UPDATE_MONEY.
                    SC_MSG_ROBOT_ZHUANG update_robot = new SC_MSG_ROBOT_ZHUANG();
                    update_robot = (SC_MSG_ROBOT_ZHUANG)HNNetToolKit.Instance.BytesToStruct(data, update_robot.GetType());
                    ROBOT_ZHUANG_UPDATE_MONEY up_robot = new ROBOT_ZHUANG_UPDATE_MONEY(update_robot);
                    PushEvent(up_robot);
                    break;
                #endregion
            }
        }
        #region 发送下注信息
        public void Bet(int index, int betArea)
        {
            var player = GetMySelfRoomPlayerInfo();

            // With no self info, the bet is logged as an error and not sent.
            if (player == null)
            {
                Debug.LogError("self information is null!");
                return;
            }
            CS_MSG_USER_BET user_bet = new CS_MSG_USER_BET();
            // Both indices are cast to byte, which keeps the low 8 bits: area 3 stays 3, but 256
            // would become 0.
            user_bet.betAreaIndex = (byte)betArea;
            user_bet.chipsIndex = (byte)index;
            SendData((uint)BaoHu.BH_NOTIFY.EC_GM_C_BEGIN_BET, user_bet);
        }
        #endregion
      
        #region 发送上庄信息
        public void ShangZhuang(byte isShangZhuang)
        {
            var player = GetMySelfRoomPlayerInfo();
            if (player == null)
            {
                Debug.LogError("self information is null!");
                return;
            }
            BH_MSG_SHANG_ZHUANG shang_zhuang = new BH_MSG_SHANG_ZHUANG();
            // The flag is inverted before sending: 1 becomes 0, and any other value, including 0,
            // becomes 1. FunButtonsCommand passes GameData.isZhuang here unchanged.
            shang_zhuang.bIsShangZhuang = isShangZhuang == 1 ? (byte)0 : (byte)1;
            // The request carries my logic seat from the room player info, not MySeatNo.
            shang_zhuang.bLogicNo = player.LogicSeat;
            // Uses the same notification ID that ProcessGameLogic decodes as the banker reply.
            SendData((uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_SHANGZHUANG, shang_zhuang);
        }
        #endregion

        #region 请求自动下注
        public void RequestAutoBet()
        {
            BH_MSG_AUTOBET bet = new BH_MSG_AUTOBET();
            // MySeatNo is cast to byte, keeping only its low 8 bits.
            bet.seatNo = (byte)MySeatNo;
            // The per-area totals are sent as an array built from GameData.totalBet at the moment
            // of the call.
            bet.areaBetMoney = GameData.Instance.totalBet.ToArray();
            SendData((uint)BaoHu.BH_NOTIFY.EC_GM_C_NOTIFY_AUTOBET, bet);
        }
        #endregion

    }
}
