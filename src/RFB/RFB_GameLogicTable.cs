/*
 * Acts as the client-side logic table for this game. It decodes server packets into typed structs,
 * turns them into events or queued bet results, and sends bet requests. Reconnect snapshots arrive
 * through dealGameStationResp and are decoded according to the current GameStatus into GS_*
 * events. Live phase and table packets arrive through dealGameMessage and are switched on the
 * assistant ID. Bet results are not pushed as events but enqueued in BetPools under a lock, and
 * RFBGame drains that queue each frame. One shared instance is created lazily through Instance.
 */
using EventHandleModel;
using GameAdapter;
using Tools;
using UnityEngine;
namespace RFB
{
    /// <summary>
    /// 游戏逻辑层入口
    /// </summary>
    public class RFB_GameLogicTable : GameLogicBase
    {
        private static RFB_GameLogicTable instance;
        /// <summary>
        /// Shared between packet handling and the game screen's Update. Both sides lock on the
        /// queue itself.
        /// </summary>
        public System.Collections.Generic.Queue<UserBetResult> BetPools = new System.Collections.Generic.Queue<UserBetResult>();
        public RFB_GameLogicTable(byte deskNo, int maxPlayers) : base(deskNo, maxPlayers)
        {
            // Seats the table at the desk and logical seat taken from the user's own info.
            UpdateDeskSeat(_MyUserInfo.DeskNo, _MyUserInfo.LogicSeat);
        }

        public new static RFB_GameLogicTable Instance
        {
            get
            {
                // When no instance exists, any read creates a fresh table with desk 0 and 180
                // players. This is why callers test IsAlive first.
                if (instance == null)
                    instance = new RFB_GameLogicTable(0, 180);
                return instance;
            }
        }
        /// <summary>
        /// Reports whether a table exists without creating one.
        /// </summary>
        public new static bool IsAlive { get { return instance != null; } }

        /// <summary>
        /// 用户请求站起  数据来自于前端的逻辑
        /// </summary>
        protected override void dealUserUpResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            base.dealUserUpResp(UserID, DeskNo, LogicSeat, UserState);

            // Only other players standing up at this player's desk produce a USER_UP event.
            if (DeskNo != myInfo.DeskNo || UserID == myInfo.UserID)
                return;
            USER_UP pm = new USER_UP(UserID);
            PushEvent(pm);
        }
        private void DebugShow(RFB.GameState gamestate, int len, System.Type t)
        {
            DebugShow((uint)gamestate, len, t);
        }
        private void DebugShow(uint gamestate, int len, System.Type t)
        {
            // Logs the phase, the received packet length and the size of the struct it will be
            // decoded into.
            var str = System.String.Format("gamestate:{0},datalen:{1},typesize{2}", gamestate, len, HNNetToolKit.Instance.ObjectSize(t));
            GameController.Instance.PrintMsg(str);
        }
        protected override void dealGameStationResp(byte[] data)
        {
            // The base handling runs before the snapshot is decoded.
            base.dealGameStationResp(data);
            InitGameData(data);
        }

        private void InitGameData(byte[] data)
        {
            // The snapshot's struct type is chosen by the table's current GameStatus read as the
            // game's phase enum.
            RFB.GameState gamestate = (RFB.GameState)GameStatus;
            switch (gamestate)
            {
                case RFB.GameState.Free:
                    {
                        S_C_GS_Base x = new S_C_GS_Base();
                        // If the packet length does not match the struct size, the snapshot is
                        // dropped and no event is pushed.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, x.GetType()))
                            return;
                        x = (S_C_GS_Base)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        GS_FREE gd = new GS_FREE(x);
                        PushEvent(gd);
                    }
                    break;
                case RFB.GameState.Bet:
                    {
                        S_C_GS_Bet x = new S_C_GS_Bet();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, x.GetType()))
                            return;
                        x = (S_C_GS_Bet)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        GS_BET gd = new GS_BET(x);
                        PushEvent(gd);
                    }
                    break;
                case RFB.GameState.Deing:
                    {
                        S_C_GS_Card x = new S_C_GS_Card();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, x.GetType()))
                            return;
                        x = (S_C_GS_Card)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        GS_CARD gd = new GS_CARD(x);
                        PushEvent(gd);
                    }
                    break;
                case RFB.GameState.Settle:
                    {
                        S_C_GS_Settle x = new S_C_GS_Settle();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, x.GetType()))
                            return;
                        x = (S_C_GS_Settle)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        GS_SETTLE gd = new GS_SETTLE(x);
                        PushEvent(gd);
                    }
                    break;
                case RFB.GameState.Jackpot:
                    {
                        S_C_GS_Jackpot x = new S_C_GS_Jackpot();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, x.GetType()))
                            return;
                        x = (S_C_GS_Jackpot)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        GS_JACKPOT gd = new GS_JACKPOT(x);
                        PushEvent(gd);
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void dealGameMessage(Common.IProtocol package)
        {
            base.dealGameMessage(package);
            this.ProcessNotify(package);
        }

        /// <summary>
        /// 游戏逻辑服务器主动推的协议
        /// </summary>
        /// <param name="package"></param>
        private void ProcessNotify(Common.IProtocol package)
        {
            byte[] data = package.GetData();
            // The assistant ID selects the packet type, and the handle code is passed along only
            // to the money-refresh event.
            uint bAssistantID = ((Common.INetHead)package).AssID;
            uint handleCode = ((Common.INetHead)package).HandleCode;
            ProcessGameLogic(data, bAssistantID, handleCode);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID, uint handleCode)
        {
            // Unknown assistant IDs are ignored.
            switch (bAssistantID)
            {
                case RFB_ProtocolID.S_C_FREE://空闲
                    {
                        S_C_Free x = new S_C_Free();
                        x = (S_C_Free)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        var eve = new FREE(x);
                        PushEvent(eve);
                    }
                    break;
                case RFB_ProtocolID.S_C_BET://开始下注
                    {
                        S_C_Bet x = new S_C_Bet();
                        x = (S_C_Bet)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        var eve = new BET(x);
                        PushEvent(eve);
                    }
                    break;
                case RFB_ProtocolID.S_C_CARD://开牌
                    {
                        S_C_Card x = new S_C_Card();
                        // The card packet is the only live packet whose size is logged before
                        // decoding.
                        DebugShow(RFB.GameState.Deing, data.Length, x.GetType());
                        x = (S_C_Card)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());

                        var eve = new CARD(x);
                        PushEvent(eve);
                    }
                    break;
                case RFB_ProtocolID.S_C_SETTLE://结算
                    {
                        S_C_Settle x = new S_C_Settle();
                        x = (S_C_Settle)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        var eve = new SETTLE(x);
                        PushEvent(eve);
                    }
                    break;
                case RFB_ProtocolID.S_C_JACKPORT://开奖
                    {
                        S_C_Jackpot x = new S_C_Jackpot();
                        x = (S_C_Jackpot)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        var eve = new JACKPOT(x);
                        PushEvent(eve);
                    }
                    break;
                case RFB_ProtocolID.S_C_XIA_ZHU_RESULT://下注信息
                    {
                        UserBetResult x = new UserBetResult();
                        x = (UserBetResult)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        // Bet results go to the queue instead of the event center, to be drawn in
                        // bulk on the next frame.
                        lock (BetPools)
                            BetPools.Enqueue(x);
                    }
                    break;
                case RFB_ProtocolID.S_C_XIA_ZHU_ERROR://下注失败
                    {
                        UserBetError x = new UserBetError();
                        
                        x = (UserBetError)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        USER_BET_ERROR ev = new USER_BET_ERROR(x);
                        PushEvent(ev);
                    }
                    break;

                case RFB_ProtocolID.S_C_DESK_PLAYER_IN://新玩家入座
                    {
                        DeskPlayerInfo x = new DeskPlayerInfo();

                        x = (DeskPlayerInfo)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        DESK_PLAYER_IN ev = new DESK_PLAYER_IN(x);
                        PushEvent(ev);
                    }
                    break;
                case RFB_ProtocolID.S_C_PLAYER_LIST_REFRESH://玩家列表
                    {
                        PlayerInfo x = new PlayerInfo();

                        x = (PlayerInfo)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        ADDPLAYERLIST ev = new ADDPLAYERLIST(x);
                        PushEvent(ev);
                    }
                    break;
                case RFB_ProtocolID.S_C_ADD_REWARD_RECORD://中奖记录
                    {
                        LotteryData x = new LotteryData();

                        x = (LotteryData)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        ADD_REWARD_RECORD ev = new ADD_REWARD_RECORD(x);
                        PushEvent(ev);
                    }
                    break;
                case RFB_ProtocolID.S_C_REFRESH_DESK_PLAYER_MONEY://刷新玩家信息
                    {
                        DeskPlayerInfo x = new DeskPlayerInfo();
                        x = (DeskPlayerInfo)HNNetToolKit.Instance.BytesToStruct(data, x.GetType());
                        // The money refresh keeps the handle code alongside the decoded player
                        // info.
                        REFRESH_DESK_USER_MONEY ev = new REFRESH_DESK_USER_MONEY(x, handleCode);
                        PushEvent(ev);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 用户下注
        /// </summary>
        /// <param name="areaIndex"></param>
        /// <param name="pos"></param>
        public void UserBet(byte areaIndex, Vector3 pos)
        {
            if (!RFB_GameData.IsAlive)
                return;
            C_S_UserBetInfo data = new C_S_UserBetInfo();
            data.betArea = areaIndex;
            // The stake is always the currently chosen chip value from RFB_GameData.
            data.betMoney = RFB_GameData.Instance.chosenChipValue;
            data.betUserSeatNo = (byte)MySeatNo;
            // Positions are sent as integers scaled by 1000 and truncated. For example, x 0.4567
            // becomes 456, and RFBGame divides by 1000 on the way back.
            data.betX = (int)(pos.x*1000);
            data.betY = (int)(pos.y * 1000);
            SendData(RFB_ProtocolID.C_S_XIA_ZHU, data);
        }
        /// <summary>
        /// 请求自动下注
        /// </summary>
        public void AutoBetMsg()
        {
            if (!RFB_GameData.IsAlive)
                return;
            C_S_UserBetInfo data = new C_S_UserBetInfo();
            // Only the area is set, to 3, which marks an auto-bet. Money, seat and position keep
            // their default values.
            data.betArea = 3;
            SendData(RFB_ProtocolID.C_S_XIA_ZHU, data);
        }
    }
}
