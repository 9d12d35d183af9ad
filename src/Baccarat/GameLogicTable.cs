/*
 * Client-side table logic for the baccarat game. One lazily created instance receives the base
 * class's network callbacks, decodes each payload into its message struct with
 * HNNetToolKit.BytesToStruct, wraps the struct in the matching event class and fires it through
 * EventCenter. Live messages are routed by assistant ID in ProcessGameLogic, and a reconnect
 * snapshot is routed by the current GameStatus in InitGameState. Both paths set
 * GameConfig.CurrentGameState before firing, so handlers see the new phase. PlayerBet sends bets
 * only while that phase is GS_NOTE_STATE, while SuperSet and ApplyToRanker send their requests at
 * any phase.
 */
using Common;
using Tools;
using EventHandleModel;
using GameAdapter;

namespace Baccarat
{
    public partial class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Private so that Instance is the only way to build the table. Reads the local player's
        /// room record and registers its desk number and logical seat through UpdateDeskSeat.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            var mydata = GetMySelfRoomPlayerInfo();

            var myMoney = mydata.Money;
            var myname = mydata.NickName;
            var myseat = mydata.LogicSeat;
            var deskno_self = mydata.DeskNo;
            UpdateDeskSeat(deskno_self, myseat);
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // The base handler runs first, then the snapshot is decoded according to GameStatus.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            // Base processing runs before the game-specific dispatch below.
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        /// <summary>
        /// Shared table; null until first use and again after DestroySelf.
        /// </summary>
        private static GameLogicTable instance;
        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Built on first access with desk number 0 and 180 as the player count passed
                    // to the base.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        /// <summary>
        /// Overrides the base handler with a body that does nothing and does not call base, so
        /// updates to the local player's data cause no action here.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {
        }

        public override void DestroySelf()
        {
            base.DestroySelf();
            // Clearing the field makes the next Instance access build a fresh table instead of
            // returning this destroyed one.
            instance = null;
        }

        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            // AssID selects the message type, and data is the raw struct payload decoded in
            // ProcessGameLogic.
            uint bAssistantID = package.AssID;
            ProcessGameLogic(data, bAssistantID);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Each case decodes data into the struct for that message ID, wraps it in its event
            // and triggers it. IDs with no case are ignored and leave CurrentGameState unchanged.
            switch (bAssistantID)
            {
                case (uint)GameMessageSubID.SUB_C_APPLY_ZHUANG_RESULT:   //闲家上庄成功返回
                    {

                        // The new instance only supplies GetType for BytesToStruct, and the
                        // decoded copy replaces it.
                        S_C_ApplyZhuangResult users = new S_C_ApplyZhuangResult();
                        users = (S_C_ApplyZhuangResult)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());
                        ApplyZhuangResult_Event _event = new ApplyZhuangResult_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_SetSuperMinuteData:
                    {
                        SuperUserSetData users = new SuperUserSetData();
                        users = (SuperUserSetData)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        SuperUserSetData_Event _event = new SuperUserSetData_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_SHOW_WIN_AREAS:
                    {
                        // The state is set before the event fires, so handlers that read
                        // GameConfig already see GS_SHOW_WIN.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_SHOW_WIN;
                        S_C_ShowWinAreas users = new S_C_ShowWinAreas();
                        users = (S_C_ShowWinAreas)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());
                        ShowWinAreas_Event _event = new ShowWinAreas_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_C_USER_NOTE_RESULT:     //下注结果
                    {
                        // A bet reply keeps the table in the betting phase, so later PlayerBet
                        // calls are still sent.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_NOTE_STATE;

                        C_S_UserNoteResult users = new C_S_UserNoteResult();
                        users = (C_S_UserNoteResult)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        UserNoteResult_Event _event = new UserNoteResult_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_XIA_ZHU_RESULT_ERROR:
                    {
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_NOTE_STATE;

                        S_C_XIA_ZHU_RESULT_ERROR user = new S_C_XIA_ZHU_RESULT_ERROR();
                        user = (S_C_XIA_ZHU_RESULT_ERROR)HNNetToolKit.Instance.BytesToStruct(data, user.GetType());

                        // The error reply reuses UserNoteResult_Event through its second
                        // constructor, which fills data_new. Listeners of DataEventID.UserNoteData
                        // therefore receive both accepted and rejected bets.
                        UserNoteResult_Event _event = new UserNoteResult_Event(user);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_GAME_END:             //游戏结束结算
                    {
                        // After settlement the state is GS_WAIT_NEXT, which blocks PlayerBet until
                        // a game-start message sets GS_NOTE_STATE again.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_WAIT_NEXT;

                        S_C_GameResult users = new S_C_GameResult();
                        users = (S_C_GameResult)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        GameResult_Event _event = new GameResult_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_C_SUPER_RESET_CARD:   //设置超级用户
                    {
                        S_C_IsSuperUser users = new S_C_IsSuperUser();
                        users = (S_C_IsSuperUser)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        IS_SUPER_USER_Event _event = new IS_SUPER_USER_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_GAME_START:           //游戏开始
                    {
                        // Game start opens betting: GS_NOTE_STATE is the state PlayerBet checks.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_NOTE_STATE;

                        S_C_GameBegin msg = new S_C_GameBegin();
                        msg = (S_C_GameBegin)HNNetToolKit.Instance.BytesToStruct(data, msg.GetType());

                        NoticeXiaZhu_Event _event = new NoticeXiaZhu_Event(msg);
                        EventCenter.Instance.TriggerEvent(_event);

                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_NO_NT_STATION:    //没有庄家阶段
                    {
                        // With no banker the table waits in GS_WAIT_SETGAME, and bets are not
                        // sent.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_WAIT_SETGAME;
                        S_C_NoNtStation users = new S_C_NoNtStation();
                        users = (S_C_NoNtStation)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        NoNtStation_Event _event = new NoNtStation_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case (uint)GameMessageSubID.SUB_S_SEND_CARD:
                    {
                        // While cards are dealt, PlayerBet sends nothing until the state returns
                        // to GS_NOTE_STATE.
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_SEND_CARD;
                        S_C_SendCard users = new S_C_SendCard();
                        users = (S_C_SendCard)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        SendCard_Event _event = new SendCard_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);

                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 游戏状态重连
        /// </summary>
        /// <param name="data"></param>
        public void InitGameState(byte[] data)
        {
            // GameStatus is read as a GameState. Each branch sets CurrentGameState, checks
            // data.Length against the snapshot struct with AssertSize, then decodes the snapshot
            // and fires the matching station event.
            GameState state = (GameState)this.GameStatus;
            switch (state)
            {
                // All three waiting states share one branch and record GS_WAIT_SETGAME. After a
                // reconnect in GS_WAIT_NEXT or GS_WAIT_AGREE, the stored state therefore differs
                // from GameStatus.
                case GameState.GS_WAIT_NEXT:
                case GameState.GS_WAIT_SETGAME:
                case GameState.GS_WAIT_AGREE:
                    {
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_WAIT_SETGAME;
                        GameStationBase users = new GameStationBase();
                        // If the size check fails, the method returns without firing an event, but
                        // CurrentGameState has already been set above.
                        if(!HNNetToolKit.Instance.AssertSize(data.Length, users.GetType()))
                        {
                            return;
                        }

                        users = (GameStationBase)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        GameStationBase_Event _event = new GameStationBase_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case GameState.GS_NOTE_STATE:
                    {
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_NOTE_STATE;
                        GameStation_Bet users = new GameStation_Bet();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, users.GetType()))
                        {
                            return;
                        }

                        users = (GameStation_Bet)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        GameStationBet_Event _event = new GameStationBet_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case GameState.GS_SEND_CARD:
                    {
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_SEND_CARD;
                        GameStation_SendCard users = new GameStation_SendCard();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, users.GetType()))
                        {
                            return;
                        }

                        users = (GameStation_SendCard)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        GameStationSendCard_Event _event = new GameStationSendCard_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                case GameState.GS_SHOW_WIN:
                    {
                        HNSingleton<GameConfig>.Instance.CurrentGameState = GameState.GS_SHOW_WIN;
                        GameStation_ShowWin users = new GameStation_ShowWin();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, users.GetType()))
                        {
                            return;
                        }

                        users = (GameStation_ShowWin)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());

                        GameStationShowWin_Event _event = new GameStationShowWin_Event(users);
                        EventCenter.Instance.TriggerEvent(_event);
                    }
                    break;
                // Other states leave CurrentGameState unchanged and fire nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置庄家  SUB_C_SUPER_USER_SET
        /// </summary>
        /// <param name="node"></param>
        public void SuperSet(SuperUserSetData node)
        {
            // Sent regardless of CurrentGameState.
            SendData((uint)GameMessageSubID.SUB_C_SUPER_USER_SET, node);
        }

        /// <summary>
        /// 申请上庄  SUB_C_APPLY_SHANG_ZHUANG
        /// </summary>
        /// <param name="node"></param>
        public void ApplyToRanker(C_S_ApplyShangZhuang node)
        {
            // No phase check is made before sending, unlike PlayerBet.
            SendData((uint)GameMessageSubID.SUB_C_APPLY_SHANG_ZHUANG, node);
        }

        /// <summary>
        /// 发送投注消息
        /// </summary>
        /// <param name="node"></param>
        public void PlayerBet(C_S_UserNote node)
        {
            // Bets outside GS_NOTE_STATE are dropped without notice: nothing is sent and the
            // caller gets no result. For example, after SUB_S_GAME_END sets GS_WAIT_NEXT, calls do
            // nothing until SUB_S_GAME_START arrives.
            if (HNSingleton<GameConfig>.Instance.CurrentGameState == GameState.GS_NOTE_STATE)
            {
                SendData((uint)GameMessageSubID.SUB_C_USER_NOTE, node);
            }
        }
    }
}
