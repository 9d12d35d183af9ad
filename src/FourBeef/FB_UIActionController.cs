/*
 * Drives the table UI of a four-seat card game from events on the shared event center. Awake
 * registers handlers for seat changes, player actions, phase changes and GameStation snapshots,
 * and OnDestroy removes the same set. Each handler copies event data into FB_UserDataProxy and
 * FB_GameDataProxy and records the phase and its down time through CopyGameStateAndTime. It then
 * calls FB_GameFacade to update the visuals. Update reads the stored phase every frame and ticks a
 * per-second countdown into the status label. Settlement runs as a timed coroutine that reveals
 * hands, shows results and resets the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using Tools;

namespace FourBeef
{
    public class FB_UIActionController : MonoBehaviour
    {
        /// <summary>
        /// Status label found at BottomUI/GameState/Text in Awake; only Update writes the phase
        /// name and countdown into it.
        /// </summary>
        Text GameStatus;

        /// <summary>
        /// Handlers assign this, but Update overwrites it every frame from
        /// FB_GameDataProxy.currentState, so the label follows the phase stored in the proxy, not
        /// this local value.
        /// </summary>
        GameState state;

        /// <summary>
        /// Accumulates frame time; a countdown tick happens each time it reaches one second.
        /// </summary>
        float Timer;
        /// <summary>
        /// Seconds left in the current phase. Each handler sets it from the event's iDownTime or
        /// from a time stored in the proxy, and Update lowers it by one per tick until it reaches
        /// zero.
        /// </summary>
        float CountTime;

        private void Awake()
        {
            // If the path is absent, Find returns null and this lookup throws, so AddListener is
            // never reached.
            GameStatus = transform.Find("BottomUI/GameState/Text").GetComponent<Text>();
            AddListener();
        }

        private void OnDestroy()
        {
            // Removes everything Awake registered, so the singleton event center holds no handlers
            // of a destroyed component.
            RemoveListener();
        }

        /// <summary>
        /// Registers two hall seat events, four table events, five phase events and five
        /// GameStation snapshot events; RemoveListener has to mirror this list one for one.
        /// </summary>
        void AddListener()
        {
            #region 监听自己的事件
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            #endregion
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserReady, UserPrepareEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserAskZhuang, AskZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserTanPai, UserTanPaiEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameWaitPlayer, WaitUserEventHandler);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameFree, GameFreeEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameReady, GameReadyEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameZhuang, GameZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameOpenCard, OpenCardEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameResult, SettleMoneyEventHandler);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStation_Free, GameStationFreeEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStation_Ready, GameStationReadyEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStation_Card, GameStationCardEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStation_Zhuang, GameStationZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStation_Result, GameStationResultEventHandler);
        }

        void RemoveListener()
        {
            #region 移除自己的事件
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            #endregion
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserReady, UserPrepareEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserAskZhuang, AskZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserTanPai, UserTanPaiEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameWaitPlayer, WaitUserEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameFree, GameFreeEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameReady, GameReadyEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameZhuang, GameZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameOpenCard, OpenCardEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, SettleMoneyEventHandler);

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStation_Free, GameStationFreeEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStation_Ready, GameStationReadyEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStation_Card, GameStationCardEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStation_Zhuang, GameStationZhuangEventHandler);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStation_Result, GameStationResultEventHandler);
        }

        void Update()
        {
            // Reread each frame so the label reflects the shared phase rather than whatever a
            // handler last assigned locally.
            state = FB_GameDataProxy.GetInstance.currentState;
            Timer += Time.deltaTime;
            // Example: with CountTime 10, the first full second lowers it to 9 and shows 9, and
            // after ten ticks it stays at 0.
            if (Timer >= 1)
            {
                // Timer is reset only while counting down; at zero it keeps growing, so the label
                // is rewritten every frame showing 0.
                if (CountTime > 0)
                {
                    CountTime--;
                    Timer = 0;
                }
                // At most one branch matches; the waiting text has no number, and a phase outside
                // these six leaves the label as it was.
                if (state == GameState.GS_GAME_WAIT_PLAYER)
                {
                    GameStatus.text = "等待其他用户加入";
                  
                }
                if (state == GameState.GS_GAME_FREE)
                {                   
                    GameStatus.text = "等待开始：" + CountTime.ToString();
                }
                if (state == GameState.GS_GAME_READY)
                {
                    GameStatus.text = "玩家准备：" + CountTime.ToString();
                }
                if (state == GameState.GS_GAME_ZHUANG)
                {
                    GameStatus.text = "玩家叫庄：" + CountTime.ToString();
                }
                if (state == GameState.GS_OPEN_CARD)
                {
                    GameStatus.text = "发牌：" + CountTime.ToString();
                }
                if (state == GameState.GS_SETTLE_MONEY)
                {
                    GameStatus.text = "游戏结算：" + CountTime.ToString();

                }
            }
        }

        //等待玩家加入后开始游戏
        void WaitUserEventHandler(IEvent evt)
        {
            // Waiting has no countdown; CopyGameStateAndTime records the phase but has no case for
            // it, so no time is stored.
            GAME_WAIT_PLAER data = evt as GAME_WAIT_PLAER;
            state = GameState.GS_GAME_WAIT_PLAYER;
            CountTime = 0;
            CopyGameStateAndTime(GameState.GS_GAME_WAIT_PLAYER, 0);
            // Seats are redrawn so players already at the table appear while waiting.
            SetUserNameMoneyIcon();
        }

        void HandlerUserSitEvent(IEvent evt)
        {
            HallEvent.HNRoomUserSitEvent data = evt as HallEvent.HNRoomUserSitEvent;
            // Looked up before the user data refresh; when the network handler does not know the
            // sitter, only the copied data changes.
            RoomInterface.RoomPlayer OtherPlayer = FBNetWorkMessageHandler.Instance.GetUserByUserID(data.UserID);
            // Refreshed on every sit event, even for other desks, so the user data stays current.
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            if (data.DeskNo == FBNetWorkMessageHandler.Instance.myInfo.DeskNo && OtherPlayer != null)
            {
                SetUserNameMoneyIcon();
                // Maps the sitter's logical seat to a client seat; only 0 to 3 are drawn, and
                // other values are ignored.
                int ClientNo = FB_UserDataProxy.GetInstance.GetClientNo(data.LogicSeat);
                if (ClientNo >= 0 && ClientNo <= 3)
                {
                    FB_GameFacade.GetInstance.isShowUserInfo(ClientNo, true);
                }
            }
        }

        void HandlerUserUpEvent(IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent data = evt as HallEvent.HNRoomUserUpEvent;
            if (FBNetWorkMessageHandler.Instance.deskNo == data.DeskNo)
            {
                // Only the leaving seat's panel is hidden; the copied user data is left as it is
                // here.
                int ClientNo = FB_UserDataProxy.GetInstance.GetClientNo(data.LogicSeat);
                if (ClientNo >= 0 && ClientNo <= 3)
                {
                    FB_GameFacade.GetInstance.isShowUserInfo(ClientNo, false);
                }
            }
        }

        //用户准备的消息
        void UserPrepareEventHandler(IEvent e)
        {
            USER_READY_EVENT EvtData = e as USER_READY_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_GAME_READY;
            // The countdown continues during the ready phase; the stored prepare time is used only
            // when the phase is entered through this event.
            if (FB_GameDataProxy.GetInstance.currentState != GameState.GS_GAME_READY)
            {
                // Only a handler that does not first set the proxy state reaches this assignment,
                // so the stored prepare time is taken just once per ready phase entered this way.
                CountTime = FB_GameDataProxy.GetInstance.PrepareTime;
            }
            // Only isReady equal to 1 marks the station as ready; any other value changes no flag.
            if (EvtData.data.isReady == 1)
            {               
                    FB_UserDataProxy.GetInstance.SetUerPrepare(EvtData.data.byStation);                
            }
            // Every seat flagged ready is shown, not just the one in this event; seats not flagged
            // are not hidden here.
            bool[] UserPrepare = FB_UserDataProxy.GetInstance.GetUserPrepare();
            for (int i = 0; i < UserPrepare.Length; i++)
            {
                if (UserPrepare[i])
                {
                    FB_GameFacade.GetInstance.IsShowPrepareText(true, i);
                }
            }
        }

        //用户请求摊牌
        void UserTanPaiEventHandler(IEvent e)
        {
            USER_TAN_PAI_EVENT EvtData = e as USER_TAN_PAI_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_SETTLE_MONEY;
            // Written straight to the proxy without a down time, so Update shows the settlement
            // label with whatever CountTime remains.
            FB_GameDataProxy.GetInstance.currentState = GameState.GS_SETTLE_MONEY;
            // Marks this station as having shown its hand; the loop then redraws completion marks
            // for all shown seats.
            FB_UserDataProxy.GetInstance.CopyUserShowCard(EvtData.data.byStation, true);
            bool[] UserShow = FB_UserDataProxy.GetInstance.GetUserShow();
            for (int i = 0; i < UserShow.Length; i++)
            {
                if (UserShow[i])
                {
                    // Client seat 0 is this player, so their own cards are also turned face up.
                    if (i == 0)
                    {
                        FB_GameFacade.GetInstance.ShowCard();
                    }
                    FB_GameFacade.GetInstance.ShowCompleteImage(i, true);
                }
            }
        }

        //请求叫庄的消息
        void AskZhuangEventHandler(IEvent e)
        {
            USER_ASK_ZHUANG_EVENT EvtData = e as USER_ASK_ZHUANG_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_GAME_ZHUANG;
            // Takes the call-banker time stored in the proxy; unlike the phase handlers, this one
            // leaves the proxy state unchanged.
            CountTime = FB_GameDataProxy.GetInstance.AskZhuangTime;

        }

        //游戏空闲的消息
        void GameFreeEventHandler(IEvent e)
        {
            // The previous round's settlement screen closes before the free phase starts.
            FB_GameFacade.GetInstance.HideSettleUI();
            GAME_FREE_EVENT EvtData = e as GAME_FREE_EVENT;
            CopyGameStateAndTime(GameState.GS_GAME_FREE, EvtData.data.iDownTime);
            // 设置游戏当前状态
            state = GameState.GS_GAME_FREE;
            CountTime = EvtData.data.iDownTime;
        }

        //游戏准备的消息
        void GameReadyEventHandler(IEvent e)
        {
            GAME_READY_EVENT EvtData = e as GAME_READY_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_GAME_READY;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_GAME_READY, EvtData.data.iDownTime);
            // Shows the ready button so this player can join the round.
            FB_GameFacade.GetInstance.IshShowPrepareBtn(true);
        }

        //游戏叫庄的消息
        void GameZhuangEventHandler(IEvent e)
        {
            GAME_ZHUANG_EVENT EvtData = e as GAME_ZHUANG_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_GAME_ZHUANG;
            CopyGameStateAndTime(GameState.GS_GAME_ZHUANG, EvtData.data.iDownTime);
            CountTime = EvtData.data.iDownTime;
            // Banker call buttons appear for the call phase; OpenCardEventHandler hides them
            // again.
            FB_GameFacade.GetInstance.IsShowZhuangsBtn(true);
        }

        void OpenCardEventHandler(IEvent e)
        {
            GAME_CARD_EVENT EvtData = e as GAME_CARD_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_OPEN_CARD;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_OPEN_CARD, EvtData.data.iDownTime);
            // Has to run before dealing: it rebuilds the seat arrays and stores cards, hand
            // values, dealt flags, corner marks and banker, which the prepare array below and the
            // settlement reveal both read.
            CopyOpenCardData(EvtData.data);
            FB_GameFacade.GetInstance.IsShowZhuangsBtn(false);
            // Dealt flags stored by CopyOpenCardData decide which seats receive cards.
            bool[] PrepareArray = FB_UserDataProxy.GetInstance.GetUserPrepare();
            FB_GameFacade.GetInstance.SendCard(PrepareArray);
            // The show and hint buttons are for a player who was dealt cards (client seat 0 is this player).
            FB_GameFacade.GetInstance.IsShowCardAndTipsBtn(PrepareArray[0]);
            // iZhuang is a logical seat, so it is mapped to a client seat before the banker icon
            // is placed.
            int ClientNo = FB_UserDataProxy.GetInstance.GetClientNo(EvtData.data.iZhuang);
            if (ClientNo >= 0 && ClientNo <= 3)
            {
                FB_GameFacade.GetInstance.IsShowZhuangIcon(true, ClientNo);
            }
        }

        void SettleMoneyEventHandler(IEvent e)
        {
            GAME_RESULT_EVENT EvtData = e as GAME_RESULT_EVENT;
            // 设置游戏当前状态
            state = GameState.GS_SETTLE_MONEY;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_SETTLE_MONEY, EvtData.data.iDownTime);
            // Runs before CopyUserZhuang below, so the history entry's banker flag uses the banker
            // stored at dealing time.
            SetHistoryList(EvtData.data);
            FB_UserDataProxy.GetInstance.CopyUserMoneyChange(EvtData.data.iUserFen);
            FB_UserDataProxy.GetInstance.CopyUserGold(EvtData.data.iUserCurrentMoney);
            // A nonzero iready entry counts as ready; the array keeps the event's order and
            // length.
            bool[] PrepareArray = new bool[EvtData.data.iready.Length];
            for (int i = 0; i < PrepareArray.Length; i++)
            {
                if (EvtData.data.iready[i] == 0)
                {
                    PrepareArray[i] = false;
                }
                else
                {
                    PrepareArray[i] = true;
                }
            }
            FB_UserDataProxy.GetInstance.CopyUserPrepare(PrepareArray);
            FB_UserDataProxy.GetInstance.CopyUserZhuang(EvtData.data.iZhuang);
            // Countdown images show now, while the reveal waits inside the coroutine.
            FB_GameFacade.GetInstance.ShowAllCountTimeImg();
            StartCoroutine(ShowNextAllFunc(EvtData.data));
        }

        IEnumerator ShowNextAllFunc(tagResult data)
        {
            // The reveal delay comes from the stored CountTime. With a stored 4, cards flip at 4
            // s, results show at 4.5 s and the settle screen opens at 5 s.
            float Time = FB_GameDataProxy.GetInstance.CountTime;
            yield return new WaitForSeconds(Time);

            //开牌
            FB_GameFacade.GetInstance.ShowCard();
            //显示各个玩家的成绩
            for (int i = 0; i < 4; i++)
            {
                FB_GameFacade.GetInstance.ShowCompleteImage(i, true);
            }

            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 4; i++)
            {
                FB_GameFacade.GetInstance.ShowCompleteImage(i, false);
            }


            // Card bytes, hand values and corner marks come from the user data filled at dealing
            // or snapshot time.
            byte[] CardData = FB_UserDataProxy.GetInstance.GetCardData();
            int[] Niu = FB_UserDataProxy.GetInstance.GetUserNiuNum();
            int[] NiuIndex = FB_UserDataProxy.GetInstance.GetCardIndex();
            //打开牌
            FB_GameFacade.GetInstance.OpenAllCards(CardData, Niu, NiuIndex);
            FB_GameFacade.GetInstance.ShowNiuImage(Niu);

            // Client seat 0 is mapped back to its logical seat because iUserFen is indexed by
            // logical seat; out of range, no result banner is shown.
            int MyServerNo = FB_UserDataProxy.GetInstance.GetServerNo(0);
            if (MyServerNo >= 0 && MyServerNo <= 3)
            {
                FB_GameFacade.GetInstance.ShowGameResult(data.iUserFen[MyServerNo], true);
            }

            yield return new WaitForSeconds(0.5f);

            if (MyServerNo >= 0 && MyServerNo <= 3)
            {
                FB_GameFacade.GetInstance.ShowGameResult(data.iUserFen[MyServerNo], false);
            }

            // The gold effect is given the banker's logical seat from the result.
            FB_GameFacade.GetInstance.playGoldEffect(data.iZhuang);
            FB_GameFacade.GetInstance.ShowMoneyChange(FB_UserDataProxy.GetInstance.GetMoneyChange());
            FB_GameFacade.GetInstance.ShowSettleUI();
            //销毁牌
            FB_GameFacade.GetInstance.DestoryCard();
            FB_GameFacade.GetInstance.IsShowHistoryPanel(false);
            FB_GameFacade.GetInstance.IsShowRulesPanel(false);
            // SettleMoneyEventHandler copied iUserCurrentMoney before this coroutine started, so
            // these balances are the values after the round.
            long[] UserGlod = FB_UserDataProxy.GetInstance.GetUserGold();
            for (int i = 0; i < 4; i++)
            {
                FB_GameFacade.GetInstance.IsShowZhuangIcon(false, i);
                FB_GameFacade.GetInstance.SetUserMoney(UserGlod[i], i);
            }

            FB_GameFacade.GetInstance.HideNiuImage();
        }

        //刷新玩家名字、头像、余额
        void SetUserNameMoneyIcon()
        {

            string[] UserName = FB_UserDataProxy.GetInstance.GetUserName();
            string[] userIcon = FB_UserDataProxy.GetInstance.GetUserIcon();
            long[] userGlod = FB_UserDataProxy.GetInstance.GetUserGold();


            // Arrays are indexed by client seat 0 to 3; a seat's panel shows only when the user
            // data has a player at the matching logical seat.
            for (int i = 0; i < 4; i++)
            {
                FB_GameFacade.GetInstance.SetHeadIcon(userIcon[i], i);
                FB_GameFacade.GetInstance.SetUserMoney(userGlod[i], i);
                FB_GameFacade.GetInstance.SetUserName(UserName[i], i);
                int server = FB_UserDataProxy.GetInstance.GetServerNo(i);
                if (FB_UserDataProxy.GetInstance.CheckUserExist(server))
                {
                    FB_GameFacade.GetInstance.isShowUserInfo(i, true);
                }
                else
                {
                    FB_GameFacade.GetInstance.isShowUserInfo(i, false);
                }
            }
        }

        //处理空闲状态的消息
        void GameStationFreeEventHandler(IEvent e)
        {
            GAMESTATION_FREE_EVENT EvtData = e as GAMESTATION_FREE_EVENT;
            state = GameState.GS_GAME_FREE;
            CountTime = 0;
            CopyGameStateAndTime(GameState.GS_GAME_FREE, 0);
            // Seats are rebuilt and the odds stored before the user info is copied, so names and
            // balances go onto the rebuilt seats.
            InitPlayerAndNiuRate(EvtData.data.iNiuOdds);
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            // The table view is reinitialized, then the seat panels are redrawn from the copied
            // data.
            FB_GameFacade.GetInstance.ReloadInit();
            SetUserNameMoneyIcon();
        }

        //处理准备状态的消息
        void GameStationReadyEventHandler(IEvent e)
        {
            GAMESTATION_READY_EVENT EvtData = e as GAMESTATION_READY_EVENT;
            state = GameState.GS_GAME_READY;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_GAME_READY, EvtData.data.iDownTime);
            InitPlayerAndNiuRate(EvtData.data.iNiuOdds);
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            FB_GameFacade.GetInstance.ReloadInit();
            SetUserNameMoneyIcon();
            // The ready button is shown, as in a live ready phase.
            FB_GameFacade.GetInstance.IshShowPrepareBtn(true);
        }

        //处理发牌状态的消息
        void GameStationCardEventHandler(IEvent e)
        {
            GAMESTATION_CARD_EVENT EvtData = e as GAMESTATION_CARD_EVENT;
            state = GameState.GS_OPEN_CARD;
            CountTime = EvtData.data.iDownTime;
            // Records the phase as dealing, so the card time is stored in CardTime.
            CopyGameStateAndTime(GameState.GS_OPEN_CARD, EvtData.data.iDownTime);
            InitPlayerAndNiuRate(EvtData.data.iNiuOdds);
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            // This overload does not rebuild seats, because InitPlayerAndNiuRate and CopyUserInfo
            // above already did.
            CopyOpenCardData(EvtData.data);
            SetUserNameMoneyIcon();
            FB_GameFacade.GetInstance.ReloadInit();
            int ClientNo = FB_UserDataProxy.GetInstance.GetClientNo(EvtData.data.iZhuang);
            // Cards are dealt again only when more than 3.5 seconds remain. Example: with
            // iDownTime 3, only the banker icon is placed.
            if (EvtData.data.iDownTime > 3.5f)
            {
                bool[] PrepareArray = new bool[EvtData.data.iready.Length];
                for (int i = 0; i < EvtData.data.iready.Length; i++)
                {
                    // iready is indexed by logical seat, so each index is mapped to a client seat.
                    // A mapping outside 0 to 3, or a value other than 0 or 1, leaves the entry
                    // false.
                    int Cnong = FB_UserDataProxy.GetInstance.GetClientNo(i);
                    if (EvtData.data.iready[i] == 0 && Cnong >= 0 && Cnong <= 3)
                    {
                        PrepareArray[Cnong] = false;
                    }
                    else if (EvtData.data.iready[i] == 1 && Cnong >= 0 && Cnong <= 3)
                    {
                        PrepareArray[Cnong] = true;
                    }
                }
                FB_GameFacade.GetInstance.SendCard(PrepareArray);
            }
            if (ClientNo >= 0 && ClientNo <= 3)
            {
                FB_GameFacade.GetInstance.IsShowZhuangIcon(true, ClientNo);
            }
        }

        //处理结算状态的消息
        void GameStationResultEventHandler(IEvent e)
        {
            GAMESTATION_RESULT_EVENT EvtData = e as GAMESTATION_RESULT_EVENT;
            state = GameState.GS_SETTLE_MONEY;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_SETTLE_MONEY, EvtData.data.iDownTime);
            InitPlayerAndNiuRate(EvtData.data.iNiuOdds);
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            FB_UserDataProxy.GetInstance.CopyUserMoneyChange(EvtData.data.iUserFen);
            FB_UserDataProxy.GetInstance.CopyUserGold(EvtData.data.iUserCurrentMoney);
            // A nonzero iready entry counts as ready; the array keeps the snapshot's order.
            bool[] PrepareArray = new bool[EvtData.data.iready.Length];
            for (int i = 0; i < EvtData.data.iready.Length; i++)
            {
                if (EvtData.data.iready[i] == 0)
                {
                    PrepareArray[i] = false;
                }
                else
                {
                    PrepareArray[i] = true;
                }
            }
            FB_UserDataProxy.GetInstance.CopyUserPrepare(PrepareArray);
            FB_UserDataProxy.GetInstance.CopyUserZhuang(EvtData.data.iZhuang);
            // Adds a history entry using the snapshot's banker; the reveal coroutine is not run
            // here, and the settle screen opens directly below.
            SetHistoryList(EvtData.data);
            FB_GameFacade.GetInstance.IsShowHistoryPanel(false);
            FB_GameFacade.GetInstance.IsShowRulesPanel(false);
            FB_GameFacade.GetInstance.ReloadInit();
            FB_GameFacade.GetInstance.ShowSettleUI();
        }

        //处理叫庄状态的消息
        void GameStationZhuangEventHandler(IEvent e)
        {
            GAMESTATION_ZHUANG_EVENT EvtData = e as GAMESTATION_ZHUANG_EVENT;
            state = GameState.GS_GAME_ZHUANG;
            CountTime = EvtData.data.iDownTime;
            CopyGameStateAndTime(GameState.GS_GAME_ZHUANG, EvtData.data.iDownTime);
            InitPlayerAndNiuRate(EvtData.data.iNiuOdds);
            FB_UserDataProxy.GetInstance.CopyUserInfo();
            //初始化玩家信息
            FB_GameFacade.GetInstance.ReloadInit();
            // Banker call buttons are shown as in a live call phase.
            FB_GameFacade.GetInstance.IsShowZhuangsBtn(true);
        }

        //复制游戏状态和时间
        void CopyGameStateAndTime(GameState gameState, int time)
        {
            FB_GameDataProxy.GetInstance.currentState = gameState;
            // Every phase is recorded, but only these five store their down time. For example,
            // (GS_GAME_ZHUANG, 5) sets AskZhuangTime to 5.
            switch (gameState)
            {
                case GameState.GS_GAME_FREE:
                    FB_GameDataProxy.GetInstance.GameFreeTime = time;
                    break;
                case GameState.GS_GAME_READY:
                    FB_GameDataProxy.GetInstance.PrepareTime = time;
                    break;
                case GameState.GS_GAME_ZHUANG:
                    FB_GameDataProxy.GetInstance.AskZhuangTime = time;
                    break;
                case GameState.GS_OPEN_CARD:
                    FB_GameDataProxy.GetInstance.CardTime = time;
                    break;
                case GameState.GS_SETTLE_MONEY:
                    FB_GameDataProxy.GetInstance.SettleMoneyTime = time;
                    break;
            }
        }

        //复制发牌时的数据
        void CopyOpenCardData(tagKaiPai tg_result)
        {
            // Sized for four seats; a nonzero iCardCount means that seat was dealt cards.
            bool[] BoolArrayReady = new bool[4];
            for (int i = 0; i < tg_result.iCardCount.Length; i++)
            {
                if (tg_result.iCardCount[i] == 0)
                {
                    BoolArrayReady[i] = false;
                }
                else
                {
                    BoolArrayReady[i] = true;
                }
            }
            int MySeat = FBNetWorkMessageHandler.Instance.MySeatNo;

            // Seat arrays are rebuilt around this player's logical seat; an out-of-range seat is
            // only logged, and the previous arrays stay.
            if (MySeat >= 0 && MySeat <= 3)
            {
                FB_UserDataProxy.GetInstance.InitUserArray(MySeat);
                // The rebuilt seats get their names, icons and gold again, as after a snapshot.
                FB_UserDataProxy.GetInstance.CopyUserInfo();
            }
            else
            {
                Debug.LogError("我的逻辑座位号不对：" + MySeat);
            }
            // The card data, hand values, dealt flags, corner marks and banker are then stored for
            // the deal and the later reveal.
            FB_UserDataProxy.GetInstance.CopyCardData(tg_result.pai);
            FB_UserDataProxy.GetInstance.CopyUserNiuNum(tg_result.paiShape);
            FB_UserDataProxy.GetInstance.CopyUserPrepare(BoolArrayReady);
            FB_UserDataProxy.GetInstance.CopyCardIndex(tg_result.iCardCornerMark);
            FB_UserDataProxy.GetInstance.CopyUserZhuang(tg_result.iZhuang);
        }

        void CopyOpenCardData(TagGameStation_Card tg_result)
        {
            FB_UserDataProxy.GetInstance.CopyCardData(tg_result.pai);
            FB_UserDataProxy.GetInstance.CopyUserNiuNum(tg_result.paiShape);
            // Here the ready flags come from iready rather than from card counts.
            bool[] BoolArrayReady = new bool[tg_result.iready.Length];
            for (int i = 0; i < tg_result.iready.Length; i++)
            {
                if (tg_result.iready[i] == 0)
                {
                    BoolArrayReady[i] = false;
                }
                else
                {
                    BoolArrayReady[i] = true;
                }
            }
            FB_UserDataProxy.GetInstance.CopyUserPrepare(BoolArrayReady);
            FB_UserDataProxy.GetInstance.CopyCardIndex(tg_result.iCardCornerMark);
            FB_UserDataProxy.GetInstance.CopyUserZhuang(tg_result.iZhuang);
        }

        /// <summary>
        /// 添加历史记录
        /// </summary>
        /// <param name="data"></param>
        void SetHistoryList(tagResult data)
        {
            // MySeat is a logical seat and indexes iUserFen directly, while the hand value is read
            // at client seat 0, which is this player.
            int MySeat = FBNetWorkMessageHandler.Instance.MySeatNo;
            long changeMoney = data.iUserFen[MySeat];
            // Time of day in the device's current short time format.
            string CurrentTime = System.DateTime.Now.ToShortTimeString();
            int NiuNum = FB_UserDataProxy.GetInstance.GetUserNiuNum()[0];
            // Compared with the banker held in the user data, not with the result's iZhuang.
            bool IsZhuang = FB_UserDataProxy.GetInstance.GetUserZhuang() == MySeat ? true : false;
            FB_HistoryItemProxy.GetInstance.AddRecord(CurrentTime, changeMoney, NiuNum, IsZhuang);
            FB_GameFacade.GetInstance.SetHistoryPanelData(FB_HistoryItemProxy.GetInstance.GetHistoryList());
        }

        void SetHistoryList(TagGameStation_Result data)
        {
            int MySeat = FBNetWorkMessageHandler.Instance.MySeatNo;
            long changeMoney = data.iUserFen[MySeat];
            string CurrentTime = System.DateTime.Now.ToShortTimeString();
            // The hand value is whatever the user data holds for client seat 0 at this point.
            int NiuNum = FB_UserDataProxy.GetInstance.GetUserNiuNum()[0];
            // The banker comes from the snapshot itself rather than from the user data.
            bool IsZhuang = data.iZhuang == MySeat ? true : false;
            FB_HistoryItemProxy.GetInstance.AddRecord(CurrentTime, changeMoney, NiuNum, IsZhuang);
            FB_GameFacade.GetInstance.SetHistoryPanelData(FB_HistoryItemProxy.GetInstance.GetHistoryList());
        }

        //初始化玩家位置
        void InitPlayerAndNiuRate(int[] NiuRate)
        {
            int MySeat = FBNetWorkMessageHandler.Instance.MySeatNo;
            // Rebuilds the seat mapping from this player's logical seat, which the other handlers
            // treat as client seat 0.
            FB_UserDataProxy.GetInstance.InitUserArray(MySeat);
            // Odds from the server replace the table stored in the proxy.
            FB_GameDataProxy.GetInstance.NiuNum = NiuRate;
            // The rules panel shows these odds.
            FB_GameFacade.GetInstance.SetRulesData(NiuRate);
        }
    }
}
