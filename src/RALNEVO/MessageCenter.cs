/*
 * Turns server game-stage, banker and table events from EventCenter into updates of the shared
 * GameData.Instance state and Dispatcher view events for a betting table game. BindEvents
 * registers every handler and looks up the chip, desk and desk-user views, and RemoveEvents
 * unregisters them. The live stage events (free, bet, card, settle) move GameData.gameState
 * forward during play. The GS_ variants rebuild the whole table from a snapshot: money, banker
 * list, chip values, odds, timers, and the chips and cards already on the table. Bet results do
 * not arrive as events; Update drains them every frame from the logic table's BetPool queue,
 * drawing chips, refreshing totals and deducting money, and the hasSendMsg flag lets it send one
 * auto-bet request per bet stage.
 */
using UnityEngine;
using System.Collections;
using Tools;
using ClientPlat;
using System.Collections.Generic;
using System;
using RoomInterface;
using EventHandleModel;


namespace RALNEVO
{
    /// <summary>
    /// Keeps no money or banker state of its own apart from hasSendMsg; everything it reads or
    /// writes lives in GameData.Instance or RALNEVO_GameLogicTable.Instance, so those singletons
    /// must exist before any handler runs.
    /// </summary>
    public class MessageCenter : CommandBehaviour
    {
        /// <summary>
        /// Assigned in BindEvents from the child named "Chips"; used to clear chips at the start of
        /// each free stage and to draw single bet chips.
        /// </summary>
        ChipView chipView;
        /// <summary>
        /// Assigned in BindEvents from the child named "Desk"; receives my per-area bets and the
        /// per-area totals in ShowBetNums.
        /// </summary>
        DeskView deskView;
        /// <summary>
        /// Taken from this same GameObject rather than a child; UpdateDeskUserMoney calls it
        /// directly to redraw balances after each bet.
        /// </summary>
        DeskUserView deskUserView;

        /// <summary>
        /// Set to true when a live bet stage begins and cleared by Update right after it calls
        /// RequestAutoBet, so auto-bet is requested at most once per bet stage even though Update
        /// runs every frame.
        /// </summary>
        bool hasSendMsg;//是否发送过下注请求

        #region 继承函数

        /// <summary>
        /// RemoveEvents removes each listener with a newly built EventHandle for the same method,
        /// and C# delegates built from the same target and method compare equal.
        /// </summary>
        protected override void BindEvents()
        {
            // The base registration runs first, before this class adds its own listeners.
            base.BindEvents();

            //系统消息
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_FREE, new EventHandle(HandleGameFreeStatus));
            // Live stage events, raised while the client is already at the table, each move
            // gameState forward by one step.
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_BET, new EventHandle(HandleGameBetStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_CARD, new EventHandle(HandleGameCardStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_SETTLE, new EventHandle(HandleGameSettleStatus));

            // Snapshot stage events carry the full table state so a client that joins mid-round
            // can rebuild it from one message.
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_GS_FREE, new EventHandle(HandleGSFreeStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_GS_BET, new EventHandle(HandleGSBetStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_GS_CARD, new EventHandle(HandleGSCardStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_GS_SETTLE, new EventHandle(HandleGSSettleStatus));
            EventCenter.Instance.AddEventListener(GameStage.RALNEVO_WAIT, new EventHandle(HandleGSWaitStatus));
           
           //用户操作
            EventCenter.Instance.AddEventListener(ServerBack.ASK_ZHUANG_BACK, new EventHandle(HandleAskZhuangBackInfo));
            // Server replies to banker requests and bet errors, plus banker changes pushed by the
            // server.
            EventCenter.Instance.AddEventListener(ServerBack.BET_ERROR, new EventHandle(HandleBetErrorInfo));
            EventCenter.Instance.AddEventListener(ServerBack.NO_ZHUANG, new EventHandle(HandleNoZhuang));
            EventCenter.Instance.AddEventListener(ServerBack.ZHUANG_CHANGE, new EventHandle(HandleZhuangChange));

            // Another player sitting down or having their balance changed, both kept in
            // GameData.deskUserList.
            EventCenter.Instance.AddEventListener(UserAction.DESK_USER_IN, new EventHandle(HandleUserIn));
            EventCenter.Instance.AddEventListener(UserAction.DESK_USER_MONEY_UPDATE, new EventHandle(HandleDeskUserUpdateMoney));

            // Auto-bet results and robot-banker updates arrive through EventCenter like the stage
            // events.
            EventCenter.Instance.AddEventListener(ServerBack.USER_AUOT_BET, new EventHandle(HandleAutoBet));
            EventCenter.Instance.AddEventListener(ServerBack.ROBOT_ZHUANG, new EventHandle(HandleRobotZhuang));
            EventCenter.Instance.AddEventListener(ServerBack.ROBOT_ZHUANG_PUDATE_MONEY, new EventHandle(HandleRobotMoneyUpdate));

            // Registered with a method group, and removed the same way in RemoveEvents.
            EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);

            //视图动作
            Dispatcher.Instance.AddListener(ViewEvent.BetDeskButtonClick, HandleBet);

            // View-side requests routed through Dispatcher; sound and background names reach the
            // music manager through the two handlers below.
            Dispatcher.Instance.AddListener(ViewEvent.PlaySound,HandlePlaySound);
            Dispatcher.Instance.AddListener(ViewEvent.PlayBg, HandlePlayBg);

            // FindChild searches only direct children by exact name, so renaming "Chips" or "Desk"
            // in the scene leaves these fields without a view.
            chipView = transform.FindChild("Chips").GetComponent<ChipView>();
            deskView = transform.FindChild("Desk").GetComponent<DeskView>();
            deskUserView = transform.GetComponent<DeskUserView>();
        }

        /// <summary>
        /// Quits only when the notification names the game this room socket is connected to. If
        /// evaluating that check throws, the catch block quits anyway with the event's NextState.
        /// </summary>
        void OnQuitGameEvent(IEvent evt)
        {
            NotifyCallGameQuitEvent callgame =evt as NotifyCallGameQuitEvent;
            try
            {

                if (callgame != null)
                {
                    if (callgame.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                    {
                        QuitGame(callgame.NextState);
                    }
                }
            }
            catch (Exception)
            {
                QuitGame(callgame.NextState);
            }
        }

        /// <summary>
        /// Passes DestroyThisGame to QuitPlayGame as a callback, so the logic table is destroyed
        /// through the room content's quit path instead of here.
        /// </summary>
        void QuitGame(BLMGameRunState nextState)
        {
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, nextState);
        }

        void DestroyThisGame()
        {
            // Only the logic table singleton is destroyed here; this component is not touched.
            RALNEVO_GameLogicTable.Instance.DestroySelf();
        }

        private void HandleRobotMoneyUpdate(IEvent evt)
        {
            ROBOT_ZHUANG_UPDATE_MONEY temp = evt as ROBOT_ZHUANG_UPDATE_MONEY;
            // Forwards only the new money value; the robot's name and icon were sent earlier
            // through RobotZhuang.
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshRobotMoney, temp.data.iUserMoney);
        }

        private void HandleRobotZhuang(IEvent evt)
        {
            // Builds the same RobotInfo shape as ShowRobotZhuang, but from a live push instead of
            // a snapshot.
            ROBOT_ZHUANG temp = evt as ROBOT_ZHUANG;
            RobotInfo info = new RobotInfo();
            info.iconIndex = temp.data.HeadId;
            info.money = temp.data.iUserMoney;
            // The name arrives as an sbyte array and goes through SbyteArrayToString before any
            // view sees it.
            string str = HNNetToolKit.Instance.SbyteArrayToString(temp.data.iName);
            info.name = str;
            Dispatcher.Instance.TriggerEvent(ViewEvent.RobotZhuang, info);
        }

        void HandlePlayBg(object o)
        {
            // The cast throws if a non-string is dispatched; a null name is simply ignored.
            string bgName = (string)o;
            if (bgName != null)
            {
                RALNEVOMusicManager.PlayerBG(bgName);
            }
        }

        void HandlePlaySound(object o)
        {
            // Same contract as HandlePlayBg: only string payloads are valid, and null plays
            // nothing.
            string soundName=(string)o;
            if (soundName != null)
            {
                RALNEVOMusicManager.PlaySound(soundName);
            }
        }

        void HandleAutoBet(IEvent evt)
        {
            // Handles the server's repeat-last-bet reply for any seat. It draws chips for all four
            // areas, then updates my own totals and money only when the seat is mine.
            USER_AUTO_BET _data = evt as USER_AUTO_BET;
            //如果是零押注
            long zeroBet = 0;
            // Sums areaBetMoney over every entry; a total of zero or less means there was nothing
            // to repeat, so a tip is shown and no chips or totals are drawn.
            foreach (long _money in _data.data.areaBetMoney)
            {
                zeroBet += _money;
            }
            if (zeroBet <= 0)
            {
                PopMessageView.Instance.ShowPopMessage("您上局无押注数据，重复押注将在押注后生效", 4.0f);
                return;
            }
            
            // Any error code is shown as a tip, but processing goes on, so chips are still drawn
            // for the amounts the server reports.
            ShowErrorTips(_data.data.isSuccess);

            // GetChipsNumByBetMoney splits an amount into a count per chip denomination, indexed
            // like GameData.ChipsNum, which SendAutoBetChip then walks. The four lists are the
            // four bet areas.
            List<int> list1 = RALNEVOTools.GetChipsNumByBetMoney(_data.data.playerAutoBetMoney[0]);
            List<int> list2 = RALNEVOTools.GetChipsNumByBetMoney(_data.data.playerAutoBetMoney[1]);
            List<int> list3 = RALNEVOTools.GetChipsNumByBetMoney(_data.data.playerAutoBetMoney[2]);
            List<int> list4 = RALNEVOTools.GetChipsNumByBetMoney(_data.data.playerAutoBetMoney[3]);

            // The second argument is the area index 0 to 3, which becomes the chip's end position.
            SendAutoBetChip(list1, 0, _data.data.seatNo);
            SendAutoBetChip(list2, 1, _data.data.seatNo);
            SendAutoBetChip(list3, 2, _data.data.seatNo);
            SendAutoBetChip(list4, 3, _data.data.seatNo);

            // Every player's auto-bet changes the table totals, so this event fires before the
            // own-seat check.
            Dispatcher.Instance.TriggerEvent(ViewEvent.DeskTotalBetNum, _data.data.areaTotalMoney);

            if (_data.data.seatNo != RALNEVO_GameLogicTable.Instance.MySeatNo)
                return;

            // Only my own seat reaches this point, so the per-area values here are my bets.
            Dispatcher.Instance.TriggerEvent(ViewEvent.DeskMyBetNum, _data.data.areaBetMoney);

            {
                long betMoney = 0;
                // Reads exactly four areas. For example, areaBetMoney {100, 0, 50, 0} subtracts
                // 150 from myAfterBetMoney, and the view shows the new balance.
                for (int i = 0; i < 4; i++)
                {
                    betMoney += _data.data.areaBetMoney[i];
                }
                GameData.Instance.myAfterBetMoney -= betMoney;
                Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshMyMoney, GameData.Instance.myAfterBetMoney);
            }
        }

        void ShowErrorTips(sbyte errorCode)
        {
            switch (errorCode)
            {
                case -1:
                    PopMessageView.Instance.ShowPopMessage("当前金币不足", 3.0f);
                    break;
                case -2:
                    PopMessageView.Instance.ShowPopMessage("庄家金币不足", 3.0f);
                    break;
                case -3:
                    PopMessageView.Instance.ShowPopMessage("已达自身下注上限", 3.0f);
                    break;
                case 0:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fires one ShowBetChip event per chip for one area. Each chip flies from the seat that
        /// bet to area index.
        /// </summary>
        void SendAutoBetChip(List<int> data, int  index, int logicNo)
        {
            BetInfo betInfo = new BetInfo();
            betInfo.endPos = index;
            // Maps the logic seat to a user ID so that seat can be found in deskUserList by
            // userID.
            int userId = RALNEVO_GameLogicTable.Instance.GetUserID(logicNo);
            if (logicNo == RALNEVO_GameLogicTable.Instance.MySeatNo)
            {
                // Start index 9 is the one used for my own seat, both here and in ShowBetChips.
                betInfo.startIndex = 9;
            }
            else
            {
                // The loop does not stop at the first match, so the last matching desk slot wins.
                // If no slot matches, startIndex keeps whatever BetInfo begins with.
                for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
                {
                    if (GameData.Instance.deskUserList[i] == null)
                        continue;
                    if (GameData.Instance.deskUserList[i].userID == userId)
                    {
                        betInfo.startIndex = i;
                    }
                }
            }

            // Outer index i is the chip denomination and data[i] is how many of it to draw. For
            // example, {2, 0, 1} fires chip 0 twice and chip 2 once, each with its value from
            // ChipsNum.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i] <= 0)
                    continue;
                for (int j = 0; j < data[i]; j++)
                {
                    betInfo.chipIndex = i;
                    betInfo.chipNum = GameData.Instance.ChipsNum[i];
                    Dispatcher.Instance.TriggerEvent(ViewEvent.ShowBetChip,betInfo);
                }
            }
        }

        void HandleDeskUserUpdateMoney(IEvent evt)
        {
            // Records how far a desk user's balance moved since the last update; MoveChipsToPlayer
            // later reads that changeMoney when settlement chips fly back.
            PLAYER_MONEY_UPDATE data = evt as PLAYER_MONEY_UPDATE;
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] == null)
                    continue;
                if (GameData.Instance.deskUserList[i].userID == data.data.iuserID)
                {
                    // Example: currentMoney 1000 and a new balance of 1200 give changeMoney 200.
                    // Current and after-bet money then both reset to the server value.
                    GameData.Instance.deskUserList[i].changeMoney = data.data.i64userMoney - GameData.Instance.deskUserList[i].currentMoney;
                    GameData.Instance.deskUserList[i].currentMoney = data.data.i64userMoney;
                    GameData.Instance.deskUserList[i].afterBetMoney = data.data.i64userMoney;
                    Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshDeskUserMoney, GameData.Instance.deskUserList[i]);
                    // The change animation fires only for a nonzero difference, while the balance
                    // refresh always fires.
                    if (GameData.Instance.deskUserList[i].changeMoney != 0)
                        Dispatcher.Instance.TriggerEvent(ViewEvent.DeskUserMoneyChange, GameData.Instance.deskUserList[i]);
                }
            }
        }

        void HandleUserIn(IEvent evt)
        {
            // Fills a desk slot for a newly seated user, or reuses the slot the user already
            // holds.
            RALNEVO_USER_IN data = evt as RALNEVO_USER_IN;
            //logicTable 已经更新
            long myUserId = RALNEVO_GameLogicTable.Instance.myInfo.UserID;
            // My own seat is drawn separately, so my user ID never enters deskUserList.
            if (data.data.UserId == myUserId)
                return;

            // A user already in the list is announced again with the existing entry, so the same
            // player does not end up in two slots.
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] == null)
                    continue;
                if (GameData.Instance.deskUserList[i].userID == data.data.UserId)
                {
                    Dispatcher.Instance.TriggerEvent(ViewEvent.DeskUserIn, GameData.Instance.deskUserList[i]);
                    return;
                }
            }

            // The first null slot is taken and its index stored in the entry. When every slot is
            // full, the user gets no slot and no DeskUserIn event fires.
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] == null)
                {
                    deskUserInfo userInfo = new deskUserInfo();
                    userInfo.index = i;
                    userInfo.userID = data.data.UserId;
                    userInfo.currentMoney = data.data.Money;
                    userInfo.afterBetMoney = data.data.Money;
                    userInfo.changeMoney = 0;
                    GameData.Instance.deskUserList[i] = userInfo;
                    Dispatcher.Instance.TriggerEvent(ViewEvent.DeskUserIn, userInfo);

                    return;
                }
            }
        }

        void HandleZhuangChange(IEvent evt)
        {
            // Rebuilds the banker list, then refreshes the banker display and my banker button
            // text from the new banker seat.
            RALNEVO_ZHUANG_CHANGE data=evt as RALNEVO_ZHUANG_CHANGE;
            CopyZhuangAndList(data.data.byNowNtStation, data.data.bZhuangList);
            ChangeZhuangRelatedShow(data.data.byNowNtStation);
        }

        /// <summary>
        /// Runs when a desk area is clicked; o is the area index. Money is not deducted here; it is
        /// deducted when the bet result comes back through BetPool in Update.
        /// </summary>
        void HandleBet(object o) 
        {
            // Bets are accepted only while the live or restored stage is the bet stage.
            if (GameData.Instance.gameState != GameStage.RALNEVO_BET)
            {
                PopMessageView.Instance.ShowPopMessage("请在下注时间内下注");
                return;
            }
            // The current banker cannot bet on their own table.
            if (RALNEVO_GameLogicTable.Instance.MySeatNo == GameData.Instance.zhuangLogicNo)
            {
                PopMessageView.Instance.ShowPopMessage("庄家自己不能下注");
                return;
            }
            // A negative betChipIndex means no chip has been selected yet.
            if (GameData.Instance.betChipIndex < 0)
            {
                PopMessageView.Instance.ShowPopMessage("请先选择筹码后再下注");
                return;
            }
            // Compares the chosen chip's value with the balance left after earlier bets. For
            // example, a 500 chip with 300 left is refused before any request is sent.
            if (GameData.Instance.ChipsNum[GameData.Instance.betChipIndex]>GameData.Instance.myAfterBetMoney)
            {
                PopMessageView.Instance.ShowPopMessage("当前金币不足，下注失败！");
                return;
            }
            RALNEVO_GameLogicTable.Instance.Bet(GameData.Instance.betChipIndex, (int)o);
        }

        /// <summary>
        /// Must mirror BindEvents one for one; a listener left registered would keep calling into
        /// this component after it is gone.
        /// </summary>
        protected override void RemoveEvents()
        {
            // The guard stops removal when the event center singleton no longer exists.
            if (EventCenter.Instance == null)
                return;

            //系统消息
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_FREE, new EventHandle(HandleGameFreeStatus));
            // Built as new delegates of the same methods, which match the ones added in
            // BindEvents.
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_BET, new EventHandle(HandleGameBetStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_CARD, new EventHandle(HandleGameCardStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_SETTLE, new EventHandle(HandleGameSettleStatus));

            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_GS_FREE, new EventHandle(HandleGSFreeStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_GS_BET, new EventHandle(HandleGSBetStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_GS_CARD, new EventHandle(HandleGSCardStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_GS_SETTLE, new EventHandle(HandleGSSettleStatus));
            EventCenter.Instance.RemoveEventListener(GameStage.RALNEVO_WAIT, new EventHandle(HandleGSWaitStatus));


            //用户操作
            EventCenter.Instance.RemoveEventListener(ServerBack.ASK_ZHUANG_BACK, new EventHandle(HandleAskZhuangBackInfo));
            EventCenter.Instance.RemoveEventListener(ServerBack.BET_ERROR, new EventHandle(HandleBetErrorInfo));
            EventCenter.Instance.RemoveEventListener(ServerBack.NO_ZHUANG, new EventHandle(HandleNoZhuang));
            EventCenter.Instance.RemoveEventListener(ServerBack.ZHUANG_CHANGE, new EventHandle(HandleZhuangChange));

            EventCenter.Instance.RemoveEventListener(UserAction.DESK_USER_IN, new EventHandle(HandleUserIn));
            EventCenter.Instance.RemoveEventListener(UserAction.DESK_USER_MONEY_UPDATE,new EventHandle(HandleDeskUserUpdateMoney));
            EventCenter.Instance.RemoveEventListener(ServerBack.USER_AUOT_BET, new EventHandle(HandleAutoBet));

            EventCenter.Instance.RemoveEventListener(ServerBack.ROBOT_ZHUANG, new EventHandle(HandleRobotZhuang));
            EventCenter.Instance.RemoveEventListener(ServerBack.ROBOT_ZHUANG_PUDATE_MONEY, new EventHandle(HandleRobotMoneyUpdate));

            EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);

            //视图动作
            Dispatcher.Instance.RemoveListener(ViewEvent.BetDeskButtonClick, HandleBet);
            // BetDeskButtonClick, PlaySound and PlayBg are the three Dispatcher listeners added in
            // BindEvents.
            Dispatcher.Instance.RemoveListener(ViewEvent.PlaySound, HandlePlaySound);
            Dispatcher.Instance.RemoveListener(ViewEvent.PlayBg, HandlePlayBg);
        }

        #endregion

        #region 系统消息处理
        //无庄
        void HandleNoZhuang(IEvent evt)
        {
            // 255 is the banker seat value that the handlers below test for to mean there is no
            // banker. The list is emptied, and the next CopyZhuangAndList rebuilds it.
            GameData.Instance.zhuangLogicNo = 255;
            GameData.Instance.zhuangList.Clear();
            Dispatcher.Instance.TriggerEvent(ViewEvent.NoZhuang, 0);
        }

        //空闲
        void HandleGameFreeStatus(IEvent evt)
        {
            // Entering the free stage starts a new round: last round's chips are cleared and the
            // banker seat comes from the event.
            RALNEVO_GAME_FREE data=evt as RALNEVO_GAME_FREE;
            UnityEngine.Debug.LogError("触发空闲状态事件响应");
            chipView.DestroyChips(); //游戏交替时清理筹码
            GameData.Instance.gameState = GameStage.RALNEVO_FREE;
            HandlePlayBg("GameBg");

            GameData.Instance.zhuangLogicNo = data.data.iZhuang;

            Dispatcher.Instance.TriggerEvent(ViewEvent.HideBetInfo, 0);
            // The free-time countdown uses tipTime[0], which exists only after a snapshot handler
            // has run InitTipTime. With no banker, the tips are hidden instead.
            if (GameData.Instance.zhuangLogicNo != 255)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowFreeTip, GameData.Instance.tipTime[0]);
            }
            else
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.HideTips, 0);
            }
            // Refreshes the banker display and recomputes my banker button from the new banker
            // seat.
            ChangeZhuangRelatedShow(data.data.iZhuang);
        }

        /// <summary>
        /// Replaces the head of zhuangList, where CopyZhuangAndList keeps the current banker, and
        /// tells the page only when the value actually changed.
        /// </summary>
        void UpdateZhuangInfoInPage(byte zhuangLogicNo)
        {
            if (GameData.Instance.zhuangList[0] != zhuangLogicNo)
            {
                if (GameData.Instance.zhuangList.Count > 0)
                {
                    GameData.Instance.zhuangList[0] = zhuangLogicNo;
                }
                else
                {
                    GameData.Instance.zhuangList.Add(zhuangLogicNo);
                }
                Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshZhuangInPage, zhuangLogicNo);
            }
        }

        //对局中刷新庄家用
        void UpdateZhuangInfoInGame(byte zhuangLogicNo)
         {
            // With no banker (255) it fires NoZhuang but still looks up the seat; ZhuangChange
            // fires only if a player sits at that station.
            if (zhuangLogicNo == 255)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.NoZhuang, 0);
            }
            RoomPlayer _user = RALNEVO_GameLogicTable.Instance.GetUserByDeskStation(zhuangLogicNo);
            if (_user != null)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ZhuangChange, _user);
            }
        }

        void UpdateZhuangBtnText()
        {
            int mySeatNo = RALNEVO_GameLogicTable.Instance.MySeatNo;
            GameData.Instance.isZhuang = (mySeatNo == GameData.Instance.zhuangLogicNo) ? (byte)1 : (byte)0 ;
            if (GameData.Instance.isZhuang == 1)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeZhuangBtnText, 1);
                return;
            }

            for (int i = 0; i < GameData.Instance.zhuangList.Count; i ++ )
            {
                if (GameData.Instance.zhuangList[i] == mySeatNo)
                {
                    GameData.Instance.isZhuang = 1;
                    Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeZhuangBtnText, 1);
                    return;
                }
            }
            GameData.Instance.isZhuang = 0;
            Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeZhuangBtnText, 0);
        }

        /// <summary>
        /// Fixed order: the banker display first, then the button text, which reads zhuangLogicNo
        /// and zhuangList set just before.
        /// </summary>
        void ChangeZhuangRelatedShow(byte zhuangLogicNo)
        {
            UpdateZhuangInfoInGame(zhuangLogicNo);
            UpdateZhuangBtnText();
        }

        //下注
        void HandleGameBetStatus(IEvent evt)
        {
            // Entering the live bet stage: a non-banker gets the kick warning when remindKick is
            // 1.
            RALNEVO_GAME_BET data=evt as RALNEVO_GAME_BET;
            GameData.Instance.gameState = GameStage.RALNEVO_BET;
            bool _isZhuangMSelf = RALNEVO_GameLogicTable.Instance.MySeatNo == GameData.Instance.zhuangLogicNo;
            if (data.data.remindKick == 1 && _isZhuangMSelf == false)
            {
                PopMessageView.Instance.ShowPopMessage("本局不下注将被系统请出房间", 4, Color.red);
            }
            HandlePlayBg("BetBg");
            // Arms Update to send one auto-bet request during this bet stage, if auto-bet is on.
            hasSendMsg = true;
            Dispatcher.Instance.TriggerEvent(ViewEvent.HideBetInfo, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeBetBtnColor, true);
            // Starts the bet countdown from tipTime[1], filled in by InitTipTime.
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowBetTip, GameData.Instance.tipTime[1]);
        }

        //开牌
        void HandleGameCardStatus(IEvent evt)
        {
            // Card stage: betting ends, so the bet button is greyed and the reveal plays as a
            // coroutine.
            HandlePlaySound("BetOver");
            HandlePlayBg("GameBg");
            RALNEVO_GAME_CARD data=evt as RALNEVO_GAME_CARD;
            GameData.Instance.gameState = GameStage.RALNEVO_CARD;
            GameData.Instance.playerHasBet = (data.data.playerHasBet == 1) ? true : false;
            StartCoroutine(ShowCompareAndCard(data.data));
            Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeBetBtnColor, false);

            ShowTimerInGameCard(data.data.playerHasBet);
        }

        /// <summary>
        /// Plays the compare animation, then deals the cards two seconds later, so the cards never
        /// appear during the animation.
        /// </summary>
        IEnumerator ShowCompareAndCard(SC_MSG_GAME_CARD data)
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowCompareCG,0);
            yield return new WaitForSeconds(2);
            //b牌
            Dispatcher.Instance.TriggerEvent(ViewEvent.SendCard, data.bpai);
        }

        /// <summary>
        /// A non-banker who did not bet gets one countdown for the rest of the round. For example,
        /// tipTime[2] 10 and tipTime[3] 5 give 15.
        /// </summary>
        void ShowTimerInGameCard(byte hasBet)
        {
            bool _isZhuangMSelf = (RALNEVO_GameLogicTable.Instance.MySeatNo == GameData.Instance.zhuangLogicNo);
            if (hasBet == 0 && _isZhuangMSelf == false)
            {
                int _totalTime = GameData.Instance.tipTime[2] + GameData.Instance.tipTime[3];
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowGameTip, _totalTime);
            }
        }

        //结束
        void HandleGameSettleStatus(IEvent evt)
        {
            // Settle stage: my money is updated first, so myChangeMoney is ready when the
            // coroutine moves chips seven seconds later.
            RALNEVO_GAME_SETTLE data=evt as RALNEVO_GAME_SETTLE;
            GameData.Instance.gameState = GameStage.RALNEVO_SETTLE;

            UpdateMyMoney(data.data.iUserCurrentMoney);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.bHistoryData);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowNiuNum, data.data.ipaiShape);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowCardShape, data.data.ipaiShape);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowWinArea, data.data.bWinArea);
            // Per-area win or loss is shown only to non-bankers.
            if (RALNEVO_GameLogicTable.Instance.MySeatNo != GameData.Instance.zhuangLogicNo)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowMyBetResult, data.data.i64MyAreaChange);
            }

            StartCoroutine(ShowCGForSettle(data.data));
           
        }

        IEnumerator ShowCGForSettle(SC_MSG_GAME_RESULT data)
        {
            bool isZhuang = GameData.Instance.zhuangLogicNo == RALNEVO_GameLogicTable.Instance.MySeatNo;
            if (GameData.Instance.playerHasBet || isZhuang == true)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowSettlePage, data);
            }
            yield return new WaitForSeconds(3);

            Dispatcher.Instance.TriggerEvent(ViewEvent.HideBetInfo, 0);

            yield return new WaitForSeconds(4);

            MoveChipsToPlayer();
            Dispatcher.Instance.TriggerEvent(ViewEvent.ClenCard,0);
        }

        /// <summary>
        /// Example: myCurrentMoney 1000 and a server value of 1300 give myChangeMoney 300. The
        /// after-bet balance then resets to the server value for the next round.
        /// </summary>
        void UpdateMyMoney(long iUserCurrentMoney)
        {
            GameData.Instance.myChangeMoney = iUserCurrentMoney - GameData.Instance.myCurrentMoney;
            GameData.Instance.myCurrentMoney = iUserCurrentMoney;
            GameData.Instance.myAfterBetMoney = GameData.Instance.myCurrentMoney;
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshMyMoney, GameData.Instance.myCurrentMoney);
        }

        /// <summary>
        /// Builds a nine-entry array of money changes: index i holds desk slot i's changeMoney, or
        /// 0 for an empty slot, and index 8 holds my own change.
        /// </summary>
        void MoveChipsToPlayer()
        {
            long[] data = new long[9];
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] != null)
                {
                    data[i] =  GameData.Instance.deskUserList[i].changeMoney;
                }
                else
                {
                    data[i] = 0;
                }
            }
            // Index 8 is always my own result, whatever the desk slots held.
            data[8] = GameData.Instance.myChangeMoney;
            Dispatcher.Instance.TriggerEvent(ViewEvent.MoveChipsToPlayer, data);
        }
        #endregion


        #region gameStatusResponse
        void HandleGSWaitStatus(IEvent evt)
        {
            // Snapshot for the waiting stage: restores money, banker list, robot banker, chip
            // values, odds, history, banker limit and timers.
            RALNEVO_GS_WAIT data = evt as RALNEVO_GS_WAIT;
            GameData.Instance.gameState = GameStage.RALNEVO_WAIT;
            InitMyMoney(data.data.myCurrentMoney);
            CopyZhuangAndList(data.data.bZhuangLogicNo, data.data.bZhuangList);
            ShowRobotZhuang(data.data);

            InitBetNumData(data.data.i64ChoumaValue);
            InitODDNum(data.data.ODD);

            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.bHistoryData);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowZhuangRequireMoney, data.data.i64ShangZhuangLimit);
            InitTipTime(data.data.iFreeTime, data.data.iXiaZhuTime, data.data.iKaiPaiTime, data.data.iSettleTime);

            // Unlike the free snapshot, the free tip is shown here whatever the banker seat is.
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowFreeTip, data.data.iRemaindTime);

            ChangeZhuangRelatedShow(data.data.bZhuangLogicNo);
        }

        /// <summary>
        /// Resets the change to 0, so a restored balance is not treated as a win or loss.
        /// </summary>
        void InitMyMoney(long money)
        {
            GameData.Instance.myCurrentMoney = money;
            GameData.Instance.myAfterBetMoney = money;
            GameData.Instance.myChangeMoney = 0;
        }

        void HandleGSFreeStatus(IEvent evt)
        {
            // Snapshot for the free stage; same restore steps as the waiting snapshot, with the
            // tips depending on whether there is a banker.
            RALNEVO_GS_FREE data = evt as RALNEVO_GS_FREE;
            GameData.Instance.gameState = GameStage.RALNEVO_FREE;


            // The banker list is copied before the final ChangeZhuangRelatedShow, which reads it.
            CopyZhuangAndList(data.data.bZhuangLogicNo, data.data.bZhuangList);
            InitMyMoney(data.data.myCurrentMoney);
            ShowRobotZhuang(data.data);
            InitBetNumData(data.data.i64ChoumaValue);
            InitODDNum(data.data.ODD);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.bHistoryData);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowZhuangRequireMoney, data.data.i64ShangZhuangLimit);
            InitTipTime(data.data.iFreeTime, data.data.iXiaZhuTime, data.data.iKaiPaiTime, data.data.iSettleTime);
            // 255 again means no banker: the free tip is shown only when a banker exists.
            if (GameData.Instance.zhuangLogicNo != 255)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowFreeTip, data.data.iRemaindTime);
            }
            else
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.HideTips, 0);
                Dispatcher.Instance.TriggerEvent(ViewEvent.NoZhuang, 0);
            }
            ChangeZhuangRelatedShow(data.data.bZhuangLogicNo);
        }

        /// <summary>
        /// Odds arrive as sbyte text and are passed to the view as a string.
        /// </summary>
        void InitODDNum(sbyte[] oDD)
        {
            string str = HNNetToolKit.Instance.SbyteArrayToString(oDD);
            Dispatcher.Instance.TriggerEvent(ViewEvent.InitOddNum,str);
        }

        /// <summary>
        /// Only a banker seat of 251 makes this build RobotInfo from the snapshot's robot fields;
        /// for any other seat it does nothing.
        /// </summary>
        void ShowRobotZhuang(SC_MSG_GS_BASE data)
        {
            if (data.bZhuangLogicNo == 251)
            {
                RobotInfo info = new RobotInfo();
                info.iconIndex = data.robotHeadId;
                info.money = data.robotMoney;
                string str = HNNetToolKit.Instance.SbyteArrayToString(data.robotName);
                info.name = str;
                Dispatcher.Instance.TriggerEvent(ViewEvent.RobotZhuang, info);
            }
        }

        //庄家列表
        void CopyZhuangAndList(byte zhuangNum, byte[] list)
        {
            // isZhuang is cleared and recomputed later by UpdateZhuangBtnText. The list is rebuilt
            // with the current banker first: zhuangNum 2 and list {4, 6} give {2, 4, 6}.
            GameData.Instance.isZhuang = 0;
            GameData.Instance.zhuangLogicNo = zhuangNum;
            GameData.Instance.zhuangList.Clear();
            GameData.Instance.zhuangList.Add(zhuangNum) ;
            GameData.Instance.zhuangList.AddRange(list);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshZhuangList, GameData.Instance.zhuangList);
        }

        //等待时间
        void InitTipTime(int freetime,int bettime,int cardtime,int settletime)
        {
            // Order matters: index 0 is free, 1 bet, 2 card and 3 settle time, as read by the
            // stage handlers.
            GameData.Instance.tipTime.Clear();
            GameData.Instance.tipTime.Add(freetime);
            GameData.Instance.tipTime.Add(bettime);
            GameData.Instance.tipTime.Add(cardtime);
            GameData.Instance.tipTime.Add(settletime);
        }

        //当前筹码金额
        void InitBetNumData(long[] data)
        {
            // Copies the first five chip values into ChipsNum, which every chip draw and money
            // check reads. Both arrays need at least five entries, or Array.Copy throws.
            Dispatcher.Instance.TriggerEvent(ViewEvent.InitBetNum, data);
            Array.Clear(GameData.Instance.ChipsNum, 0, 5);
            Array.Copy(data, GameData.Instance.ChipsNum, 5);
        }
        //押注数据
        void ShowBetNums(long[] iQuYuZhu, long[] iMyZhu,byte betLogicNo)
        {
            // My per-area bets are drawn only when the bet came from my seat; the table totals are
            // always redrawn.
            if (betLogicNo == RALNEVO_GameLogicTable.Instance.MySeatNo)
            {
                deskView.ShowMyBet(iMyZhu);
            }
            deskView.ShowTotalBet(iQuYuZhu);
        }

        //老筹码
        void ShowOldChips(long[] iQuYuZhu)
        {
            // Rebuilds chips already on the table after a reconnect: one ShowOldChips event per
            // area with a positive total, carrying that area's chip counts.
            long[] quyuData = iQuYuZhu;
            OldChipInfo info = new OldChipInfo();
            info.chipNum = GameData.Instance.ChipsNum;
            for (int j = 0; j < quyuData.Length; ++j)
            {
                if (quyuData[j] <= 0)
                    continue;
                info.index = j;
                info.chipCount = RALNEVOTools.GetChipsNumByBetMoney(quyuData[j]);
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowOldChips, info);
            }
        }

        void HandleGSBetStatus(IEvent evt)
        {
            // Snapshot for the bet stage: the shared restore steps, then the bet countdown with
            // the remaining time.
            RALNEVO_GS_BET data = evt as RALNEVO_GS_BET;
            GameData.Instance.gameState = GameStage.RALNEVO_BET;
            InitMyMoney(data.data.baseData.myCurrentMoney);
            CopyZhuangAndList(data.data.baseData.bZhuangLogicNo, data.data.baseData.bZhuangList);
            ShowRobotZhuang(data.data.baseData);
            InitBetNumData(data.data.baseData.i64ChoumaValue);
            InitODDNum(data.data.baseData.ODD);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowZhuangRequireMoney, data.data.baseData.i64ShangZhuangLimit);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.baseData.bHistoryData);
            InitTipTime(data.data.baseData.iFreeTime, data.data.baseData.iXiaZhuTime, data.data.baseData.iKaiPaiTime, data.data.baseData.iSettleTime);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowBetTip, data.data.baseData.iRemaindTime);

            // Existing bets are redrawn as chips and totals. My own seat is passed, so my per-area
            // bets are always shown.
            ShowOldChips(data.data.iQuYuZhu);
            ShowBetNums(data.data.iQuYuZhu, data.data.iMyZhu, (byte)RALNEVO_GameLogicTable.Instance.MySeatNo);

            ChangeZhuangRelatedShow(data.data.baseData.bZhuangLogicNo);
        }

        void HandleGSCardStatus(IEvent evt)
        {
            // Snapshot for the card stage: the restore steps, plus old chips, bet totals and the
            // cards already dealt.
            RALNEVO_GS_CARD data = evt as RALNEVO_GS_CARD;
            GameData.Instance.gameState = GameStage.RALNEVO_CARD;
            InitMyMoney(data.data.baseBet.baseData.myCurrentMoney);
            CopyZhuangAndList(data.data.baseBet.baseData.bZhuangLogicNo, data.data.baseBet.baseData.bZhuangList);
            ShowRobotZhuang(data.data.baseBet.baseData);
            InitODDNum(data.data.baseBet.baseData.ODD);
            ShowOldChips(data.data.baseBet.iQuYuZhu);
            ShowBetNums(data.data.baseBet.iQuYuZhu, data.data.baseBet.iMyZhu, (byte)(RALNEVO_GameLogicTable.Instance.MySeatNo));
            Dispatcher.Instance.TriggerEvent(ViewEvent.SendOldCard, data.data.byCard);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowZhuangRequireMoney, data.data.baseBet.baseData.i64ShangZhuangLimit);
            InitBetNumData(data.data.baseBet.baseData.i64ChoumaValue);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.baseBet.baseData.bHistoryData);
            InitTipTime(data.data.baseBet.baseData.iFreeTime, data.data.baseBet.baseData.iXiaZhuTime, data.data.baseBet.baseData.iKaiPaiTime, data.data.baseBet.baseData.iSettleTime);
            // A player who did not bet sees one countdown covering the remaining card time plus
            // the settle time; there is no banker check here.
            if (data.data.playerHasBet == 0)
            {
                int _totalTime = data.data.baseBet.baseData.iRemaindTime + data.data.baseBet.baseData.iSettleTime;
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowGameTip, _totalTime);
            }

            ChangeZhuangRelatedShow(data.data.baseBet.baseData.bZhuangLogicNo);
        }

        void HandleGSSettleStatus(IEvent evt)
        {
            // Snapshot for the settle stage: restores the table, then replays a short settlement
            // in the coroutine.
            RALNEVO_GS_SETTLE data = evt as RALNEVO_GS_SETTLE;
             GameData.Instance.gameState = GameStage.RALNEVO_SETTLE;
            InitMyMoney(data.data.baseCard.baseBet.baseData.myCurrentMoney);
            CopyZhuangAndList(data.data.baseCard.baseBet.baseData.bZhuangLogicNo, data.data.baseCard.baseBet.baseData.bZhuangList);
            ShowRobotZhuang(data.data.baseCard.baseBet.baseData);
            InitODDNum(data.data.baseCard.baseBet.baseData.ODD);
            InitBetNumData(data.data.baseCard.baseBet.baseData.i64ChoumaValue);

            InitTipTime(data.data.baseCard.baseBet.baseData.iFreeTime, data.data.baseCard.baseBet.baseData.iXiaZhuTime, data.data.baseCard.baseBet.baseData.iKaiPaiTime, data.data.baseCard.baseBet.baseData.iSettleTime);
            // Here the countdown for a non-bettor is only the remaining time.
            if (data.data.baseCard.playerHasBet == 0)
            {
                int _totalTime = data.data.baseCard.baseBet.baseData.iRemaindTime;
                Dispatcher.Instance.TriggerEvent(ViewEvent.ShowGameTip, _totalTime);
            }

            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshHistoryShow, data.data.baseCard.baseBet.baseData.bHistoryData);
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShowZhuangRequireMoney, data.data.baseCard.baseBet.baseData.i64ShangZhuangLimit);
            Dispatcher.Instance.TriggerEvent(ViewEvent.SendOldCard, data.data.baseCard.byCard);
            ShowOldChips(data.data.baseCard.baseBet.iQuYuZhu);
            ChangeZhuangRelatedShow(data.data.baseCard.baseBet.baseData.bZhuangLogicNo);

            StartCoroutine(ShowGSSettle(data));
        }

        /// <summary>
        /// Shows the settle page only when more than 3 seconds remain. The page gets a result built
        /// only from the top-three and my-area fields. For example, 2 seconds remaining skips
        /// straight to the chip move.
        /// </summary>
        IEnumerator ShowGSSettle(RALNEVO_GS_SETTLE gdata)
        {
            bool isZhuang = gdata.data.baseCard.baseBet.baseData.bZhuangLogicNo == RALNEVO_GameLogicTable.Instance.MySeatNo;
            if (gdata.data.baseCard.baseBet.baseData.iRemaindTime > 3)
            {
                SC_MSG_GAME_RESULT data = new SC_MSG_GAME_RESULT();
                data.bTopThree = gdata.data.bTopThree;
                data.i64TopThreeMoney = gdata.data.i64TopThreeMoney;
                data.i64MyAreaChange = gdata.data.i64MyAreaChange;
                if (gdata.data.baseCard.playerHasBet == 1||isZhuang)
                {
                    Dispatcher.Instance.TriggerEvent(ViewEvent.ShowSettlePage, data);
                }
                yield return new WaitForSeconds(3);
            }
            // Chips then move and cards clear whether or not the page was shown.
            ShowOldChipMove();
            Dispatcher.Instance.TriggerEvent(ViewEvent.ClenCard, 0);
        }

        /// <summary>
        /// Sends nine zero changes to the same MoveChipsToPlayer event used at live settlement.
        /// </summary>
        void ShowOldChipMove()
        {
            long[] data = new long[9];
            for (int i = 0; i < data.Length; ++i)
            {
                data[i] = 0;
            }
            Dispatcher.Instance.TriggerEvent(ViewEvent.MoveChipsToPlayer, data);
        }
        #endregion

        #region 用户操作相应
        void HandleAskZhuangBackInfo(IEvent evt)
        {
            // Ignores replies meant for other seats.
            RALNEVO_ZHUANG_BACK data = evt as RALNEVO_ZHUANG_BACK;
            byte myLogicNo = (byte)RALNEVO_GameLogicTable.Instance.MySeatNo;
            if (myLogicNo != data.data.bLogicNo)
                return;
            // bIsShangZhuang 0 is a request to step down and any other value a request to become
            // banker; bSuccess 0 means failure.
            string zhuangAction = (data.data.bIsShangZhuang == 0) ? "下庄" : "上庄";
            string outcome = (data.data.bSuccess == 0) ? "失败" : "成功";
            string errorMsg = RALNEVOTools.GetErrorMsgOfZhuang(data.data.errorCode);
            //失败
            if (data.data.bSuccess == 0)
            {
                // On failure only the tip with the reason is shown; the banker list is left as it
                // was.
                PopMessageView.Instance.ShowPopMessage(string.Format("申请{0}{1},失败原因:{2}", zhuangAction, outcome,errorMsg), 2);
                return;
            }
            else
            {
                // On success isZhuang follows the request: 1 after asking to become banker, 0
                // after asking to step down.
                GameData.Instance.isZhuang = (data.data.bIsShangZhuang == 0) ? (byte)0 : (byte)1;
                Dispatcher.Instance.TriggerEvent(ViewEvent.ChangeZhuangBtnText, (int)GameData.Instance.isZhuang);
                //庄家  下庄
                if (data.data.bIsShangZhuang == 0 && data.data.bZhuangLogicNo == myLogicNo)
                {
                    // When the current banker steps down, the tip says the change takes effect
                    // after this round ends.
                    PopMessageView.Instance.ShowPopMessage(string.Format("申请{0}{1},将在本局游戏结束后自动下庄", zhuangAction, outcome), 3);
                    
                }
                else
                {
                    PopMessageView.Instance.ShowPopMessage(string.Format("申请{0}{1}", zhuangAction, outcome), 2);
                }
            }
            //请求上下庄失败后，服务器不再推送列表消息
            if (data.data.bSuccess == 0)
                return;

            // Rebuilds the list with the banker first, the same way CopyZhuangAndList does, but
            // without resetting isZhuang or zhuangLogicNo.
            GameData.Instance.zhuangList.Clear();
            GameData.Instance.zhuangList.Add(data.data.bZhuangLogicNo);
            GameData.Instance.zhuangList.AddRange(data.data.bZhuangList);
            Dispatcher.Instance.TriggerEvent(ViewEvent.RefreshZhuangList, GameData.Instance.zhuangList);
        }

        /// <summary>
        /// Draws one chip for a bet result. It starts from index 8 for an AI bettor, 9 for me, or
        /// the desk slot whose user sits at the betting logic seat.
        /// </summary>
        void ShowBetChips(SC_MSG_BET_RESULT Gdata)
        {
            BetInfo betInfo = new BetInfo();
            betInfo.chipIndex = Gdata.iChouMaType;
            betInfo.chipNum = GameData.Instance.ChipsNum[Gdata.iChouMaType];
            betInfo.endPos = Gdata.iBetArea;

            if (Gdata.bIsAi == 1)
            {
                betInfo.startIndex = 8;
                chipView.ShowChip(betInfo.startIndex, betInfo.chipIndex, betInfo.chipNum, betInfo.endPos);
                return;
            }
            if (RALNEVO_GameLogicTable.Instance.MySeatNo == Gdata.userSeatNo)
            {
                betInfo.startIndex = 9;
                chipView.ShowChip(betInfo.startIndex, betInfo.chipIndex, betInfo.chipNum, betInfo.endPos);
                return;
            }
            
            // Desk slots store user IDs, so each is resolved through the logic table to compare
            // seats. The method stops at the first slot whose user cannot be found, and a bettor
            // with no desk slot gets no chip.
            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] == null)
                    continue;
                RoomPlayer _user = RALNEVO_GameLogicTable.Instance.GetUserByUserID(GameData.Instance.deskUserList[i].userID);
                if (_user == null)
                    return;
                byte _logicNo = _user.LogicSeat;
                if (Gdata.userSeatNo == _logicNo)
                {
                    betInfo.startIndex = i;
                    chipView.ShowChip(betInfo.startIndex, betInfo.chipIndex, betInfo.chipNum, betInfo.endPos);
                    return;
                }
            }
        }

        void HandleBetErrorInfo(IEvent evt)
        {
            RALNEVO_BET_ERROR data = evt as RALNEVO_BET_ERROR;
            // Bet errors reuse the same code-to-tip mapping as auto-bet results.
            ShowErrorTips(data.data.iError);
        }
        #endregion


        void Start()
        {
            // Asks the logic table to send game info.
            RALNEVO_GameLogicTable.Instance.SendGameInfo();
        }

        void Update()
        {
            // Does nothing once either singleton is gone, such as during teardown.
            if (GameData.IsAlive == false||RALNEVO_GameLogicTable.IsAlive==false)
                return;
            //在下注阶段
            if (GameData.Instance.gameState == GameStage.RALNEVO_BET && GameData.Instance.playerAutoBet == true&&hasSendMsg)
            { 
                // Sends auto-bet once per bet stage; hasSendMsg is set again only by the next live
                // bet stage.
                RALNEVO_GameLogicTable.Instance.RequestAutoBet();
                hasSendMsg = false;
            }
            //筹码
            if (RALNEVO_GameLogicTable.Instance.BetPool.Count > 0)
            {
                //锁定Queue对象
                Queue<SC_MSG_BET_RESULT> _temp = RALNEVO_GameLogicTable.Instance.BetPool;
                // Locking the queue object only excludes other code that locks the same object.
                // The whole queue is drained in one frame, so bursts of bets are drawn together.
                lock (_temp)
                {
                    while (_temp.Count > 0)
                    {
                        SC_MSG_BET_RESULT Gdata = _temp.Dequeue();
                        ShowBetChips(Gdata);
                        // Each result carries area totals and the bettor's own bets; ShowBetNums
                        // draws the latter only for my seat.
                        ShowBetNums(Gdata.i64QuYuZhu, Gdata.i64UserXiaZhu, Gdata.userSeatNo);

                        // Money is deducted here, after the server confirmed the bet, and not when
                        // the button was clicked.
                        UpdateDeskUserMoney(Gdata);
                    }
                }
            }
        }

        /// <summary>
        /// Deducts the value of the chip type from the bettor's after-bet balance. For example,
        /// chip value 100 with 1000 left shows 900. AI bets change no balance.
        /// </summary>
        void UpdateDeskUserMoney(SC_MSG_BET_RESULT data)
        {
            if (data.bIsAi == 1)
            {
                return;
            }
            int selfSeat = RALNEVO_GameLogicTable.Instance.MySeatNo;
            if (data.userSeatNo == selfSeat)
            {
                long money = GameData.Instance.ChipsNum[data.iChouMaType];
                GameData.Instance.myAfterBetMoney -= money;
                deskUserView.RefreshMyMoney(GameData.Instance.myAfterBetMoney);
                return;
            }

            for (int i = 0; i < GameData.Instance.deskUserList.Length; i++)
            {
                if (GameData.Instance.deskUserList[i] == null)
                    continue;
                // A desk user the logic table cannot find is logged and stops the search, so later
                // slots are not checked.
                RoomPlayer _user = RALNEVO_GameLogicTable.Instance.GetUserByUserID(GameData.Instance.deskUserList[i].userID);
                if (_user == null)
                {
                    UnityEngine.Debug.LogError("兄弟，出问题了！找不到UserID：" + GameData.Instance.deskUserList[i].userID + "的人");
                    return;
                }

                byte _logicNo = _user.LogicSeat;
                if (data.userSeatNo == _logicNo)
                {
                    GameData.Instance.deskUserList[i].afterBetMoney -= GameData.Instance.ChipsNum[data.iChouMaType];
                    deskUserView.RefreshSingleDeskPlayerMoney(GameData.Instance.deskUserList[i].index,GameData.Instance.deskUserList[i].afterBetMoney);
                    return;
                }
            }
        }
    }
}
