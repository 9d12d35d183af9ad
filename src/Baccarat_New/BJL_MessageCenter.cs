/*
 * Connects server game-state events to the baccarat table views and keeps the shared
 * BJL_Gameconfig state in step with them. Start finds the view components under this object and
 * then subscribes the handlers to EventCenter; OnDestroy unsubscribes them and tears the table
 * down. The GameStation_* handlers rebuild the whole table from a state snapshot through
 * CopyGameConfigData. The Free, Bet, Deing and Settle handlers move a live round forward; Settle
 * copies history and money and then runs a timed animation. Each frame, Update drains
 * BJL_GameLogicTable.BetPools and splits the local player's bets from other players' bets by
 * MySeatNo.
 */
using EventHandleModel;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace Baccarat_New
{
    public class BJL_MessageCenter : MonoBehaviour
    {
        /// <summary>
        /// View components that BindObjects looks up by child path at Start; every handler below
        /// uses them without null checks.
        /// </summary>
        private BJL_DeskInfoView deskInfoView;

        private BJL_BetAreaView betAreaView;

        private BJL_DeskPlayerView deskPlayerView;

        private BJL_MyInfoView myInfoView;

        private BJL_BetButtonsView betButtonsView;

        private BJL_FunButtonsView funButtonsView;

        private BJL_ChipFactoryView chipFactoryView;

        private BJL_PokerView pokerView;

        private BJL_TipsView tipsView;

        private BJL_HistoryView historyView;

        private BJL_PlayerPageView playerPageView;

        private BJL_SettleView settleView;
        /// <summary>
        /// BindObjects has to run before BindEvents so that every view field is assigned before any
        /// subscribed handler can be called.
        /// </summary>
        private void Start()
        {
            BindObjects();

            BindEvents();
        }

        private void BindObjects()
        {
            // Every lookup below is rooted at this object's own transform.
            GameObject btnFa = gameObject;
            deskInfoView = UGUITools.SearchChild<BJL_DeskInfoView>(btnFa.transform, "BetInfo");

            betAreaView = UGUITools.SearchChild<BJL_BetAreaView>(btnFa.transform, "DesKButtons");

            deskPlayerView = UGUITools.SearchChild<BJL_DeskPlayerView>(btnFa.transform, "OtherPlayer");

            myInfoView = UGUITools.SearchChild<BJL_MyInfoView>(btnFa.transform, "MyInfo");

            // The bet buttons sit inside the MyInfo subtree, so this path is nested.
            betButtonsView = UGUITools.SearchChild<BJL_BetButtonsView>(btnFa.transform, "MyInfo/BetButtons");

            funButtonsView = UGUITools.SearchChild<BJL_FunButtonsView>(btnFa.transform, "Buttons");

            chipFactoryView = UGUITools.SearchChild<BJL_ChipFactoryView>(btnFa.transform, "ChipsList");

            pokerView = UGUITools.SearchChild<BJL_PokerView>(btnFa.transform, "CardInfo");

            // The tips, history, player-page and settle views are all looked up under the same
            // "OtherPages" path, each by its own component type.
            tipsView = UGUITools.SearchChild<BJL_TipsView>(btnFa.transform, "OtherPages");

            historyView = UGUITools.SearchChild<BJL_HistoryView>(btnFa.transform, "OtherPages");

            playerPageView = UGUITools.SearchChild<BJL_PlayerPageView>(btnFa.transform, "OtherPages");

            settleView = UGUITools.SearchChild<BJL_SettleView>(btnFa.transform, "OtherPages");
        }

        private void BindEvents()
        {
            // The GameStation_* events carry a full snapshot of the current phase, used to restore
            // the table; the plain Free/Bet/Deing/Settle events below mark phase changes during
            // play.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.GameStation_Free, HandleGSFree);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.GameStation_Bet, HandleGSBet);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.GameStation_Deing, HandleGSDeing);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.GameStation_Settle, HandleGSSettle);

            //服务器通知游戏状态开始空闲
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.Free, HandleFree);

            //服务器通知游戏状态开始下注
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.Bet, HandleBet);

            //服务器通知游戏状态开始安牌
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.Deing, HandleDeing);

            //服务器通知开始结算
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (BJL_EventID.Settle, HandleSettle);

            //用户下注错误返回值
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(BJL_EventID.UserBetError, HandleUserBetError);


        }

        private void HandleMyBet(IEvent evt)
        {
            MY_BET_EVENT e = evt as MY_BET_EVENT;
            chipFactoryView.ShowChips(e.data);
            deskInfoView.ShowDeskBetNum(e.data);
            BJL_Gameconfig.Instance.PlayerBet = true;
            System.Array.Copy(e.data.MyAreaBet, BJL_Gameconfig.Instance._lastBet, BJL_Gameconfig.Instance._lastBet.Length);
            BJL_Gameconfig.Instance.myCurrentMoney -= e.data.betMoney;
            myInfoView.RefreshMyMoney();
        }

        /// <summary>
        /// Each error code from 1 to 4 gets its own 2-second popup: area limit full, personal bet
        /// limit reached, not enough coins, or banker and player bet together. Any other code shows
        /// nothing.
        /// </summary>
        private void HandleUserBetError(IEvent evt)
        {
            USER_BET_ERROR_EVENT error = evt as USER_BET_ERROR_EVENT;
            switch (error.data.Error)
            {
                case 1:
                    {
                        PopMessageView.Instance.ShowPopMessage("该区域下注额已满，请选择其他区域下注！", 2.0f);
                        break;
                    }
                case 2:
                    {
                        PopMessageView.Instance.ShowPopMessage("已达个人下注金额上限！", 2.0f);
                        break;
                    }
                case 3:
                    {
                        PopMessageView.Instance.ShowPopMessage("金币不足，请兑换金币后重试！", 2.0f);
                        break;
                    }
                case 4:
                    {
                        PopMessageView.Instance.ShowPopMessage("不可同时下注庄闲两个区域！", 2.0f);
                        break;
                    }
            }
        }

        //UnregisterEvents
        private void OnDestroy()
        {
            // Listeners are removed first so no handler can touch views that are being torn down.
            // Chips and cards are cleared next, and then the shared BJL_Gameconfig singleton is
            // destroyed if it still exists, so its per-game state does not outlive this object.
            RemoveEvents();

            chipFactoryView.CleanChips();
            pokerView.CleanCardAndPointShow();

            if (BJL_Gameconfig.IsAlive)
                BJL_Gameconfig.Instance.DestroySelf();
        }

        private void RemoveEvents()
        {
            // Guards the case where the EventCenter singleton is already null at teardown.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                // Each removal passes the same event ID and method that BindEvents registered.
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.GameStation_Free, HandleGSFree);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.GameStation_Bet, HandleGSBet);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.GameStation_Deing, HandleGSDeing);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.GameStation_Settle, HandleGSSettle);

                //服务器通知游戏状态开始空闲
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.Free, HandleFree);

                //服务器通知游戏状态开始下注
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.Bet, HandleBet);

                //服务器通知游戏状态开始安牌
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.Deing, HandleDeing);

                //服务器通知开始结算
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.Settle, HandleSettle);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (BJL_EventID.UserBetError, HandleUserBetError);
            }
        }

        /// <summary>
        /// 处理用户下注数据
        /// </summary>
        private void HandleUserBet(IEvent evt)
        {
            USER_BET_EVENT e = evt as USER_BET_EVENT;
            for (int i = 0; i < e.data.Count; i++)
            {
                chipFactoryView.ShowChips(e.data[i]);

                for (int j = 0, length = BJL_Gameconfig.Instance.DeskPlayer.Length;
                   j < length; j++)
                {
                    if (BJL_Gameconfig.Instance.DeskPlayer[j] == null)
                        continue;

                    if (e.data[i].logicNo == BJL_Gameconfig.Instance.DeskPlayer[j].LogicSeat)
                    {
                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[j] -= e.data[i].betMoney;

                        deskPlayerView.RefreshMoneyChange(j);
                    }
                }
            }
        }

        //玩家自己下注
        private void BetMySelf(ref UserBetResult data)
        {
            // Applies a confirmed bet by the local player. It draws the chips, updates the desk
            // totals and sets PlayerBet, which later decides whether ShowSettleEffect opens the
            // settle panel and what HandleDeing's tips show.
            chipFactoryView.ShowChips(data);
            deskInfoView.ShowDeskBetNum(data);
            BJL_Gameconfig.Instance.PlayerBet = true;
            // Overwrites _lastBet with the per-area amounts, which AutoBet replays. Only
            // _lastBet.Length entries are copied, so MyAreaBet must be at least that long.
            System.Array.Copy(data.MyAreaBet, BJL_Gameconfig.Instance._lastBet, BJL_Gameconfig.Instance._lastBet.Length);
            // Deducted locally for immediate display; CopyUserMoneyData later replaces it with the
            // server's settled amount.
            BJL_Gameconfig.Instance.myCurrentMoney -= data.betMoney;
            myInfoView.RefreshMyMoney();
        }

        //玩家下注
        private void BetPlayer(ref UserBetResult data, float time)
        {
            // The time argument is passed to ShowChips so that chips from several players in one
            // frame are staggered.
            chipFactoryView.ShowChips(data, time);
            deskInfoView.ShowDeskBetNum(data);
            RoomInterface.RoomPlayer[] players = BJL_Gameconfig.Instance.DeskPlayer;

            // Finds the desk slot whose LogicSeat matches the bettor and stops at the first match.
            // If the bettor has no visible seat, only the chips and desk totals change.
            for (int i = players.Length, j = 0; j < i; j++)
            {
                if (players[j] == null)
                    continue;

                if (data.logicNo == players[j].LogicSeat)
                {
                    // Only the post-bet balance drops here; DeskPlayerCurrentMoney keeps the
                    // balance from the start of the round, and CopyUserMoneyData needs both.
                    BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[j] -= data.betMoney;

                    deskPlayerView.RefreshMoneyChange(j);

                    break;
                }
            }
        }

        /// <summary>
        /// Runs on the main thread each frame to apply bets that were queued in BetPools.
        /// </summary>
        private void Update()
        {
            // Count is checked before taking the lock, so an empty pool costs no locking.
            if (BJL_GameLogicTable.Alive && BJL_GameLogicTable.Instance.BetPools.Count > 0)
            {
                // The delay starts at 0 each frame and grows by 0.01 s per other-player bet. For
                // example, the third such bet in one frame gets a 0.02 s delay; the local player's
                // own bets do not advance it.
                float time = 0;

                // Locks the queue object itself, so any writer that also locks it cannot enqueue
                // while the loop drains it.
                lock (BJL_GameLogicTable.Instance.BetPools)
                {
                    while (BJL_GameLogicTable.Instance.BetPools.Count > 0)
                    {
                        UserBetResult data = BJL_GameLogicTable.Instance.BetPools.Dequeue();

                        // A bet whose logicNo equals MySeatNo is the local player's and goes
                        // through BetMySelf.
                        if (BJL_GameLogicTable.Instance.MySeatNo == data.logicNo)
                        {
                            BetMySelf(ref data);
                        }
                        else
                        {
                            BetPlayer(ref data, time);
                            time += 0.01f;
                        }
                    }
                }
            }
        }

        //处理结算数据
        private void HandleSettle(IEvent evt)
        {
            // The history and money are copied before the animation starts and before the money
            // views refresh, because all of them read the updated BJL_Gameconfig.
            SETTLE_EVENT e = evt as SETTLE_EVENT;

            BJL_Gameconfig.Instance.Gamestate = GameState.GS_Settle;

            CopyHistoryList(e.data.historyData);

            CopyUserMoneyData(e.data.playuserCurrentMoney);

            StartCoroutine(ShowSettleEffect(e.data));

            funButtonsView.content.CopyData(e.data);

            // The history view gets an array snapshot of HistoryList and runs the coroutine on its
            // own component.
            historyView.StartCoroutine(historyView.SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));

            deskPlayerView.UpdateUserMoney();

            myInfoView.RefreshMyMoney();
        }

        //拷贝玩家金钱
        private void CopyUserMoneyData(long[] playuserCurrentMoney)
        {
            // The array is indexed by logical seat, and -1 marks a seat with no player, which is
            // skipped.
            for (int i = 0; i < playuserCurrentMoney.Length; i++)
            {
                if (playuserCurrentMoney[i] == -1)
                    continue;

                for (int j = 0; j < BJL_Gameconfig.Instance.DeskPlayer.Length; j++)
                {
                    if (BJL_Gameconfig.Instance.DeskPlayer[j] == null)
                        continue;

                    if (i == BJL_Gameconfig.Instance.DeskPlayer[j].LogicSeat) //椅子逻辑位置
                    {
                        // Example: a player starts with 1000 and bets 200, so AfterBetMoney is
                        // 800. If the server then reports 1300, ChangeMoney becomes 300 (net for
                        // the round) and BetChangeMoney becomes 500 (the payout against the
                        // post-bet balance). Both balances are then reset to 1300 for the next
                        // round.
                        BJL_Gameconfig.Instance.DeskPlayerChangeMoney[j] = playuserCurrentMoney[i] - BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[j];

                        BJL_Gameconfig.Instance.DeskPlayerBetChangeMoney[j] = playuserCurrentMoney[i] - BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[j];

                        BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[j] = playuserCurrentMoney[i];

                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[j] = playuserCurrentMoney[i];
                    }

                }

                // The local seat's settled amount replaces myCurrentMoney, which discards the
                // local deductions made in BetMySelf.
                if (i == BJL_GameLogicTable.Instance.MySeatNo)
                {
                    BJL_Gameconfig.Instance.myCurrentMoney = playuserCurrentMoney[i];
                }
            }
        }


        //结算显示动画
        private IEnumerator ShowSettleEffect(SettleData data)
        {
            // Timeline: 2 s after settlement the desk results appear; 2.5 s later the info is
            // cleared, the settle panel and trend are shown; 4.5 s after that the cards are
            // cleared and chips fly back, 9 s in total.
            yield return new WaitForSeconds(2f);

            deskInfoView.ShowDeskBetResult(data);

            yield return new WaitForSeconds(2.5f);

            //刷新下注区的金币
            SETTLE_EVENT s_data = new SETTLE_EVENT(data);
            deskInfoView.HideAllInfo(s_data);

            // The settle panel opens only if a bet was confirmed this round.
            if (BJL_Gameconfig.Instance.PlayerBet)
                settleView.ShowSettleInfo(data);

            //刷新走势图
            funButtonsView.RefreshLocalHistory(s_data);

            yield return new WaitForSeconds(4.5f);

            //显示游戏下注结果
            pokerView.CleanCardAndPointShow();

            // myMoneychange is passed so the chip-return animation can reflect the local player's
            // result.
            chipFactoryView.ShowChipsBack(data.myMoneychange);

            deskPlayerView.ShowUserMoneyChangeCG();

            myInfoView.RefreshMyMoney();
        }


        /// <summary>
        /// 处理安牌数据
        /// </summary>
        private void HandleDeing(IEvent evt)
        {
            // The deal phase shows tips based on the total of MyBetList, locks the bet buttons and
            // shows the cards, with the points appearing 5 s later.
            DEING_EVENT e = evt as DEING_EVENT;

            BJL_Gameconfig.Instance.Gamestate = GameState.GS_Deing;

            ShowAfterBetTips(GameState.GS_Deing, BJL_Gameconfig.Instance.MyBetList.ToArray());

            betButtonsView.ChangeButtonsState(false);

            pokerView.ShowPoker(e.data);

            StartCoroutine(ShowPokerPoints(5.0f));

            tipsView.ShowNextCountTime(GameState.GS_Deing, BJL_Gameconfig.Instance.PlayerBet);

            // Passes -1 for the round number; HandleBet does the mirror image with -1 for the card
            // count.
            deskInfoView.SetCardAndRoundNum(e.data.RemainCardNum, -1);
        }

        private IEnumerator ShowPokerPoints(float v)
        {
            yield return new WaitForSeconds(v);
            pokerView.ShowPokerPoints();
        }


        /// <summary>
        /// 处理下注数据
        /// </summary>
        private void HandleBet(IEvent evt)
        {
            BET_EVENT e = evt as BET_EVENT;

            BJL_Gameconfig.Instance.Gamestate = GameState.GS_Bet;

            // A flag of 1 shows a 3-second red warning that not betting this round gets the player
            // removed from the room.
            if (e.data.byIsPromptXiaZhu == 1)
                PopMessageView.Instance.ShowPopMessage("本局不下注将被系统请出房间", 3.0f, Color.red);

            chipFactoryView.CleanChips();
            pokerView.CleanPoker();
            tipsView.ShowNextCountTime(GameState.GS_Bet, false);
            betButtonsView.ChangeButtonsState(true);

            // PlayerBet is reset before AutoBet, so only bets confirmed in this round set it true
            // again.
            BJL_Gameconfig.Instance.PlayerBet = false;

            if (BJL_Gameconfig.Instance.RepeatBet)
            {
                AutoBet();
            }
            // Passes -1 for the card count and the server's round counter for the round number.
            deskInfoView.SetCardAndRoundNum(-1, e.data.RoundCount);
        }

        /// <summary>
        /// 自动下注
        /// </summary>
        private void AutoBet()
        {
            // Replays _lastBet area by area. Areas with 0 are skipped, and so is any area whose
            // amount exceeds myCurrentMoney; each area is checked on its own, not against the
            // total of all areas.
            for (int i = 0; i < BJL_Gameconfig.Instance._lastBet.Length; i++)
            {
                if (BJL_Gameconfig.Instance._lastBet[i] == 0)
                    continue;

                if (BJL_Gameconfig.Instance._lastBet[i] > BJL_Gameconfig.Instance.myCurrentMoney)
                {
                    continue;
                }

                // Each list index is used as the chip type, and its value is how many of that chip
                // to send. For example, [1,0,2] sends one type-0 chip and two type-2 chips to this
                // area, each as its own UserBet.
                List<int> t = chipFactoryView.GetChipsNumByBetMoney(BJL_Gameconfig.Instance._lastBet[i]);
                for (int j = 0; j < t.Count; j++)
                {
                    if (t[j] > 0)
                    {
                        for (int k = 0; k < t[j]; k++)
                        {
                            UserBet b = new UserBet();

                            b.betArea = i;

                            b.chipType = j;

                            b.logicNo = (byte)BJL_GameLogicTable.Instance.MySeatNo;

                            BJL_GameLogicTable.Instance.PlayerBet(b);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 空闲，开牌显示结果
        /// </summary>
        private void HandleFree(IEvent evt)
        {
            // The idle phase resets the round: it hides the settle panel, clears PlayerBet, and
            // clears the chips and cards.
            FREE_EVENT e = evt as FREE_EVENT;

            BJL_Gameconfig.Instance.Gamestate = GameState.GS_Free;

            tipsView.ShowNextCountTime(GameState.GS_Free, false);

            settleView.HideSettleUI();

            BJL_Gameconfig.Instance.PlayerBet = false;

            chipFactoryView.CleanChips();
            pokerView.CleanCardAndPointShow();
        }

        /// <summary>
        /// 处理游戏结算场景消息
        /// </summary>
        private void HandleGSSettle(IEvent evt)
        {
            // Restores the table when a settlement snapshot arrives.
            GAMESTATION_SETTLE_EVENT e = evt as GAMESTATION_SETTLE_EVENT;

            PrintMsg(e.data.settleData.historyData, e.data.chipNum.chipNum);

            CopyGameConfigData(e.data.chipNum.chipNum, e.data.settleData.historyData,
                e.data.countTime.countTime, GameState.GS_Settle, e.data.TotalCardCount);

            // Any non-zero per-area change means the local player bet this round; an array of all
            // zeros means no bet.
            bool hasAreaBet = false;
            //判断个人结算是否下注
            for (int i = e.data.settleData.myAreaChangeMoney.Length, j = 0; j < i; j++)
            {

                if (e.data.settleData.myAreaChangeMoney[j] != 0)
                {
                    hasAreaBet = true;
                    break;
                }

            }

            // When isReconnect is 0, the remaining countdown is shown. Otherwise the tips are
            // hidden and the settle panel opens straight away with the snapshot's data.
            if (e.data.isReconnect == 0)
            {
                //显示项目没有下注的情况 myAreaChangeMoney{0,0,0,0,0,0,0,0}
                tipsView.ShowCurrentTime(GameState.GS_Settle, hasAreaBet, e.data.CurrentCountTime);
            }
            else
            {
                tipsView.HideTips();
                settleView.ShowSettleInfo(e.data.settleData);
            }

            deskInfoView.HideAllInfo(e);

            SetBetButtonsShow(false);

            chipFactoryView.CleanChips();

            pokerView.CleanPoker();

            historyView.StartCoroutine(historyView.SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));

            //设置剩余卡数和当前局数
            deskInfoView.SetCardAndRoundNum(e.data.RemainCard, e.data.RoundCount);
        }

        /// <summary>
        /// 处理游戏安牌场景消息
        /// </summary>
        private void HandleGSDeing(IEvent evt)
        {
            // Restores a deal in progress from a snapshot. The bet totals, chips and dealt cards
            // are redrawn, and the bet buttons stay locked.
            GAMESTATION_DEING_EVENT e = evt as GAMESTATION_DEING_EVENT;

            PrintMsg(e.data.historyData, e.data.chipNum.chipNum);

            string temmy = string.Empty;
            for (int i = 0; i < e.data.betData.MyBet.Length; i++)
            {
                temmy = string.Format("{0},{1}", temmy, e.data.betData.MyBet[i]);
            }

            CopyGameConfigData(e.data.chipNum.chipNum, e.data.historyData,
                e.data.countTime.countTime, GameState.GS_Deing, e.data.TotalCardCount);

            // MyBetList数据
            ShowAfterBetTips(GameState.GS_Deing, e.data.betData.MyBet, e.data.CurrentCountTime);

            deskInfoView.ShowOldDeskBetNum(e.data.betData);

            SetBetButtonsShow(false);

            settleView.HideSettleUI();

            chipFactoryView.ShowOldChips(e.data.betData);

            pokerView.ShowOldPoker(e.data.cardData);

            historyView.StartCoroutine(historyView.SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));

            //设置剩余卡数和当前局数
            deskInfoView.SetCardAndRoundNum(e.data.RemainCard, e.data.RoundCount);
        }

        /// <summary>
        /// 处理游戏下注场景消息
        /// </summary>
        private void HandleGSBet(IEvent evt)
        {
            // Restores the betting phase. The earlier bets and chips are redrawn, the buttons are
            // enabled and the cards are cleared.
            GAMESTATION_BET_EVENT e = evt as GAMESTATION_BET_EVENT;

            PrintMsg(e.data.historyData, e.data.chipNum.chipNum);
            string temmy = string.Empty;
            for (int i = 0; i < e.data.betData.MyBet.Length; i++)
            {
                temmy = string.Format("{0},{1}", temmy, e.data.betData.MyBet[i]);
            }

            CopyGameConfigData(e.data.chipNum.chipNum, e.data.historyData,
                e.data.countTime.countTime, GameState.GS_Bet, e.data.TotalCardCount);

            tipsView.ShowCurrentTime(GameState.GS_Bet, false, e.data.CurrentCountTime);

            deskInfoView.ShowOldDeskBetNum(e.data.betData);

            SetBetButtonsShow(true);

            settleView.HideSettleUI();

            chipFactoryView.ShowOldChips(e.data.betData);

            pokerView.CleanPoker();

            historyView.StartCoroutine(historyView.SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));

            //设置剩余卡数和当前局数
            deskInfoView.SetCardAndRoundNum(e.data.RemainCard, e.data.RoundCount);
        }

        /// <summary>
        /// Writes log messages through GameController: one for each null array, then each chip
        /// value with its index.
        /// </summary>
        private void PrintMsg(int[] historydata, int[] chipNum)
        {
            if (chipNum == null)
                GameController.Instance.PrintMsg("筹码值数据为空");
            if (historydata == null)
                GameController.Instance.PrintMsg("历史数据为空");

            for (int i = 0; i < chipNum.Length; i++)
            {
                GameController.Instance.PrintMsg(string.Format("获得筹码数值{0}:{1}", i, chipNum[i]));
            }
        }

        /// <summary>
        /// 处理游戏空闲场景消息
        /// </summary>
        private void HandleGSFree(IEvent evt)
        {
            // Restores the idle phase: the table is cleared and the bet buttons are locked.
            GAMESTATION_FREE_EVENT e = evt as GAMESTATION_FREE_EVENT;

            PrintMsg(e.data.historyData, e.data.chipNum.chipNum);

            CopyGameConfigData(e.data.chipNum.chipNum, e.data.historyData,
                e.data.countTime.countTime, GameState.GS_Free, e.data.TotalCardCount);

            tipsView.ShowCurrentTime(GameState.GS_Free, false, e.data.CurrentCountTime);

            deskInfoView.HideAllInfo(e);

            SetBetButtonsShow(false);

            settleView.HideSettleUI();

            chipFactoryView.CleanChips();

            pokerView.CleanPoker();

            historyView.StartCoroutine(historyView.SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));

            //设置剩余卡数和当前局数
            deskInfoView.SetCardAndRoundNum(e.data.RemainCard, e.data.RoundCount);
        }

        private void CopyChipNum(int[] chipNum)
        {
            // Replaces the contents of the list in place, keeping the same list instance.
            BJL_Gameconfig.Instance.ChipsNums.Clear();
            BJL_Gameconfig.Instance.ChipsNums.AddRange(chipNum);
        }

        private void SetBetButtonsShow(bool isActive)
        {
            // Rebuilds the chip buttons from ChipsNums, so callers must run CopyGameConfigData
            // first; every snapshot handler does.
            betButtonsView.InitButtonsShow(BJL_Gameconfig.Instance.ChipsNums);

            betButtonsView.ChangeButtonsState(isActive);
        }

        /// <summary>
        /// 拷贝历史数据
        /// </summary>
        private void CopyHistoryList(int[] historydata)
        {
            // Example with a 5-slot server array: while the list is empty, [A,B,C,-1,-1] yields
            // [A,B,C], stopping at the -1 sentinel.
            int listCount = BJL_Gameconfig.Instance.HistoryList.Count;

            if (listCount == 0)
            {
                for (int i = 0; i < historydata.Length; i++)
                {
                    if (historydata[i] == -1)
                        break;
                    BJL_Gameconfig.Instance.HistoryList.Add(historydata[i]);
                }
            }
            else if (listCount < historydata.Length)
            {
                if (historydata[listCount] != -1)
                    BJL_Gameconfig.Instance.HistoryList.Add(historydata[listCount]);
            }
            else
            {
                // Once the list is as long as the array, the oldest entry is dropped and the
                // array's last element is appended, so the list acts as a sliding window.
                BJL_Gameconfig.Instance.HistoryList.RemoveAt(0);
                BJL_Gameconfig.Instance.HistoryList.Add(historydata[historydata.Length - 1]);
            }
        }

        private void CopyGameConfigData(int[] chipNum, int[] historyData,
            int[] CountingTime, GameState state, int totalCardCount)
        {
            // The countdown array is stored as-is, and the game state is set here even when the
            // handler has already set it.
            BJL_Gameconfig.Instance.CountingTime = CountingTime;

            CopyChipNum(chipNum);

            BJL_Gameconfig.Instance.Gamestate = state;

            CopyHistoryList(historyData);

            // Also passes the chip values to the bet buttons' content.
            betButtonsView._content.CopyChipData(chipNum);

            BJL_Gameconfig.Instance.totalCardCount = totalCardCount;
        }

        private void ShowAfterBetTips(GameState state, long[] myBet, int currentTime = -1)
        {
            // Adds up the per-area bets. A positive total shows tips and a total of 0 hides them.
            long temValue = 0;

            for (int i = 0; i < myBet.Length; i++)
            {
                temValue += myBet[i];
            }
            if (temValue > 0)
            {
                // The default -1 means a live phase change and starts the next countdown; a real
                // time comes from a snapshot and resumes the countdown there.
                if (currentTime == -1)
                    tipsView.ShowNextCountTime(state, true);
                else
                    tipsView.ShowCurrentTime(state, true, currentTime);
            }
            else
            {
                tipsView.HideTips();
            }
        }
    }
}
