/*
 * Drives the in-game table screen from events pushed by RFB_GameLogicTable. Awake subscribes
 * handlers for the five live phases, their five reconnect snapshots, bet errors and the quit
 * notice, and OnDestroy removes the same set before tearing down RFB_GameData and the logic table.
 * Live handlers record the phase in RFB_GameData.currentGameState and drive the UI controllers,
 * while reconnect handlers first rebuild state through InitGameFun. Each frame, Update refreshes
 * the phase label, drains the logic table's BetPools queue of bet results and, during the bet
 * phase, sends a single auto-bet request when RFB_GameData.AutoBet is on.
 */
using EventHandleModel;
using HallEvent;
using RoomInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;
namespace RFB
{
    /// <summary>
    /// 游戏内界面
    /// </summary>
    public class RFBGame : BaseGame
    {
        /// <summary>
        /// 显示当前桌号与桌是剩余玩家
        /// </summary>
        public Text deskTotalPlayer;
        /// <summary>
        /// 显示当前游戏状态
        /// </summary>
        public Text currentState;
        public WinAreaShowController winArea;
        public BetCountShowController betCount;
        public OpenCGController openCG;
        public BigWinController bigWin;
        public RewardController reward;
        public PokerController poker;
        public ChipController chip;
        public JackpotController jackpot;
        public DeskPlayerController deskPlayer;
        public PlayerListController playerList;
        public HistoryShowController history;
        /// <summary>
        /// 水果机转动控制
        /// </summary>
        public RotateController rotate;
        public TipCGController tipcg;
        public ClockController clock;
        public BetChipBtnController betchipBtn;
        public JackpotCGController jackpotCG;
        /// <summary>
        /// Remaining phase time, copied from the latest reconnect snapshot in CopyPrefabData.
        /// </summary>
        private int NowRemainTime;
        /// <summary>
        /// 当前显示的游戏状态
        /// </summary>
        private GameState nowState;
        /// <summary>
        /// 是否已经发送过自动下注
        /// </summary>
        private bool hasSendAutoBet;
        /// <summary>
        /// 自己的桌号缓存
        /// </summary>
        private int myDeskNo = -1;
        /// <summary>
        /// 记录自己上次下注的数据
        /// </summary>
        private long[] lastBetData = new long[3];
        /// <summary>
        /// 用户自动下注缓存数据
        /// </summary>
        private long[] userAutoBetData = new long[3];

        #region 生命周期
        private void Awake()
        {
            BindEvents();
        }

        /// <summary>
        /// Every listener added here has a matching removal in RemoveEvents, so a new event must be
        /// added to both lists or its handler outlives this component.
        /// </summary>
        private void BindEvents()
        {
            //游戏阶段切换
            EventCenter.Instance.AddEventListener(GameEvent.Free, DealFree);
            EventCenter.Instance.AddEventListener(GameEvent.Bet, DealBet);
            EventCenter.Instance.AddEventListener(GameEvent.Card, DealCard);
            EventCenter.Instance.AddEventListener(GameEvent.Settle, DealSettle);
            EventCenter.Instance.AddEventListener(GameEvent.Jackpot, DealJackpot);
            //游戏阶段断线重连
            EventCenter.Instance.AddEventListener(GameEvent.GS_Free, DealGSFree);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Bet, DealGSBet);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Card, DealGSCard);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Settle, DealGSSettle);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Jackpot, DealGSJackpot);
            //下注失败
            EventCenter.Instance.AddEventListener(GameEvent.UserBetError, DealBetError);
            //退出
            EventCenter.Instance.AddEventListener(HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }
        private void OnQuitGameEvent(IEvent evt)
        {
            // The cast yields null for any other event type, and the null check below then skips
            // the quit.
            var quit = evt as NotifyCallGameQuitEvent;
            try
            {
                //开启游戏协议后，并注册对应游戏后一切正常，通常情况下不会进入异常流程。
                //但当出现没有开启游戏协议，却点击开始游戏时，此时就会报错。退出当前游戏
                if (quit!=null&&quit.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(quit.NextState);
                }
            }
            catch (System.Exception ex)
            {
                // If reading the room connection throws, the game is still left, using the
                // notice's next state.
                QuitGame(quit.NextState);
            }
        }
        private void QuitGame(BLMGameRunState nextState)
        {
            // DestroyThisGame is passed as the callback, so the logic table is torn down only when
            // the room layer invokes it after leaving.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, nextState);
        }
        private void DestroyThisGame()
        {
            RFB_GameLogicTable.Instance.DestroySelf();
        }

        /// <summary>
        /// 显示下注失败提示
        /// </summary>
        private void DealBetError(IEvent evt)
        {
            USER_BET_ERROR error = evt as USER_BET_ERROR;
            // The server's error code is mapped to a reminder text, which is shown for 3 seconds.
            string content = GetString.GetErrorBetRemind(error.data.Error);
            PopMessageView.Instance.ShowPopMessage(content, 3.0f);
        }

        /// <summary>
        /// 记录别人自动下注金额
        /// </summary>
        private void SettUserAutoBetMoney(long[] data)
        {
            // Only three-area totals are accepted. Any other length leaves both arrays unchanged.
            if (data.Length != 3)
                return;
            for (int i = 0; i < data.Length; i++)
            {
                // The increment is measured against the previous total, then the total becomes the
                // new baseline. For example, lastBetData {100,0,50} and data {300,200,50} give
                // userAutoBetData {200,200,0}.
                userAutoBetData[i] = data[i] - lastBetData[i];
                lastBetData[i] = data[i];
            }
        }
        /// <summary>
        /// 重置自己上次下注的数据
        /// <para>为了多一次自动下注</para>
        /// </summary>
        private void ResetLastBetData()
        {
            // With a zero baseline, the first auto-bet total of the next round counts in full. A
            // total of 300 yields an increment of 300.
            lastBetData[0] = 0;
            lastBetData[1] = 0;
            lastBetData[2] = 0;
        }
        /// <summary>
        /// 别人自动下注数据处理
        /// </summary>
        private void DealAutoBet(UserBetResult data)
        {
            //自己当下所有下注总和
            deskPlayer.SetPlayerAfterBetMoney(data, true);
            // For this player the per-area own bet is drawn directly. For others, only area totals
            // arrive, so the increment since the last total is derived first.
            if (data.betUserSeatNo == RFB_GameLogicTable.Instance.MySeatNo)
            {
                chip.AutoBet(data.areaMyBetMoney, data.betUserSeatNo);
            }
            else
            {
                SettUserAutoBetMoney(data.areaTotalBetMoney);
                chip.AutoBet(userAutoBetData, data.betUserSeatNo);
            }
            betCount.SetMyBetNum(data.areaMyBetMoney);
            betCount.SetTotalNum(data.areaTotalBetMoney);
        }

        private void OnDestroy()
        {
            // Listeners are removed before the data objects are destroyed, so no handler fires
            // against a torn-down table.
            RemoveEvents();
            RFB_GameData.DestroySelf();
            // The IsAlive check matters because Instance creates a new table when none exists.
            if (RFB_GameLogicTable.IsAlive)
            {
                RFB_GameLogicTable.Instance.DestroySelf();
            }
        }

        private void RemoveEvents()
        {
            // Removal is skipped entirely when the event center is already gone.
            if (EventCenter.Instance != null)
            {
                //游戏阶段切换
                EventCenter.Instance.RemoveEventListener(GameEvent.Free, DealFree);
                EventCenter.Instance.RemoveEventListener(GameEvent.Bet, DealBet);
                EventCenter.Instance.RemoveEventListener(GameEvent.Card, DealCard);
                EventCenter.Instance.RemoveEventListener(GameEvent.Settle, DealSettle);
                EventCenter.Instance.RemoveEventListener(GameEvent.Jackpot, DealJackpot);
                //游戏阶段断线重连
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Free, DealGSFree);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Bet, DealGSBet);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Card, DealGSCard);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Settle, DealGSSettle);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Jackpot, DealGSJackpot);
                //下注失败
                EventCenter.Instance.RemoveEventListener(GameEvent.UserBetError, DealBetError);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            }
        }

        #endregion

        #region 断线重连下数据分发处理
        /// <summary>
        /// 断线重连下JackpotCG的显示
        /// </summary>
        private void DealGSJackpot(IEvent evt)
        {
            GS_JACKPOT data = evt as GS_JACKPOT;
            //先走数据初始化流程
            InitGameFun(data.data.settleData.baseCard.baseBet.baseData, GameState.Jackpot);
            reward.SetJackpot(data.data.jackpotData, deskPlayer);
            // Chips and cards from the interrupted round are cleared before the result is shown.
            chip.CleanChips();
            poker.CycleCard();
            bigWin.HideBigWin();
        }
        /// <summary>
        /// 断线重连下BigWin的显示
        /// </summary>
        private void DealGSSettle(IEvent evt)
        {
            GS_SETTLE data = evt as GS_SETTLE;
            //先走数据初始化流程
            InitGameFun(data.data.baseCard.baseBet.baseData, GameState.Settle);
            Debug.LogError("断线重连结算包基础数据：" + data.data.baseCard.baseBet.baseData.myCurrentMoney);
            // The table is cleared first, so the big-win panel appears over an empty board.
            chip.CleanChips();
            poker.CycleCard();
            bigWin.ShowBigWin(data.data);
        }
        /// <summary>
        /// 断线重连下WinArea、allocationCard的显示
        /// </summary>
        private void DealGSCard(IEvent evt)
        {
            GS_CARD data = evt as GS_CARD;
            // The card snapshot is shown as the Deing (card-opening) phase.
            InitGameFun(data.data.baseBet.baseData, GameState.Deing);
            betCount.SetTotalNum(data.data.baseBet.areaTotalMoney);
            betCount.SetMyBetNum(data.data.baseBet.areaMyMoney);
            // Chips are re-drawn from per-area totals in one step, because the snapshot carries
            // only totals and not individual bets.
            chip.ShowFastChip(data.data.baseBet.areaTotalMoney);
            // The server sends the winning area as a byte, which is cast straight to the WinArea
            // enum.
            winArea.ShowLight((WinArea)data.data.cardData.winArea);
        }
        /// <summary>
        /// 断线重连下游戏阶段中的下注数据分发处理
        /// </summary>
        private void DealGSBet(IEvent evt)
        {
            GS_BET data = evt as GS_BET;
            InitGameFun(data.data.baseData, GameState.Bet);
            betCount.SetTotalNum(data.data.areaTotalMoney);
            betCount.SetMyBetNum(data.data.areaMyMoney);
            chip.ShowFastChip(data.data.areaTotalMoney);
        }
        /// <summary>
        /// 断线重连下游戏阶段中的空闲数据分发处理
        /// </summary>
        private void DealGSFree(IEvent evt)
        {
            GS_FREE data = evt as GS_FREE;
            // The free-phase snapshot is the base data itself, with no nested wrapper.
            InitGameFun(data.data, GameState.Free);
        }
        #endregion

        /// <summary>
        /// 断线重连初始化数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="state"></param>
        private void InitGameFun(S_C_GS_Base data, GameState state)
        {
            // Runs first, so RFB_GameData holds the snapshot's chip values, limits, count times
            // and money before the UI below is set up.
            CopyPrefabData(data);
            SetState(state);
            DeskPlayerInfo info = GetMyInfo();
            // Auto-bet is switched off after every reconnect, whatever it was before.
            RFB_GameData.Instance.AutoBet = false;//默认自动下注是false
            RFB_GameData.Instance.myCurrentMoney = data.myCurrentMoney;//赋值玩家自己的现有游戏币
            deskPlayer.SetMyInfo(info, false);
            // Both the big-win and no-big-win panels get the same player info, so either can show
            // it at settlement.
            bigWin.bigWin.PlayerData = info;
            bigWin.noBigWin.PlayerData = info;
            betchipBtn.InitBtnText(data.myCurrentMoney);
            jackpotCG.num.InitNum(data.jackpotMoney);
            // The snapshot's history arrays are copied into lists because InitHistoryInfo takes
            // lists.
            List<byte> winAreaData = new List<byte>();
            List<byte> pokerTypeData = new List<byte>();
            winAreaData.AddRange(data.historyData.historyMap);
            pokerTypeData.AddRange(data.historyData.cardShape);
            history.InitHistoryInfo(winAreaData, pokerTypeData);
            SetDeskTotalPlayerNum(data.totalPlayer);
        }
        /// <summary>
        /// 显示桌号与桌是剩余玩家
        /// </summary>
        /// <param name="num"></param>
        private void SetDeskTotalPlayerNum(int num)
        {
            // The desk number comes from the cached lookup in GetMyDeskNo, so it shows 0 until the
            // player's own info is available.
            deskTotalPlayer.text = $"桌号：{GetMyDeskNo()}" + $"当前人数：{num}";
        }


        /// <summary>
        /// 获取游戏中的玩家自己的情况
        /// </summary>
        /// <returns></returns>
        private DeskPlayerInfo GetMyInfo()
        {
            // Returns an empty info when the logic table has no entry for this player yet.
            // Otherwise the nickname is converted to an sbyte array, and the VIP flag is stored as
            // 1 or 0.
            DeskPlayerInfo info = new DeskPlayerInfo();
            RoomPlayer player = RFB_GameLogicTable.Instance.myInfo;
            if (player == null)
                return info;
            info.userID = player.UserID;
            info.userSeatNo = player.LogicSeat;
            info.userMoney = player.Money;
            info.userName = HNNetToolKit.Instance.StringToSbyteArray(player.NickName);
            info.userIcon = (byte)player.LogoID;
            bool vip = GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName);
            info.isVip = vip ? (byte)1 : (byte)0;
            return info;
        }

        private void SetState(GameState state)
        {
            // The state is silently skipped when RFB_GameData has already been destroyed.
            if (RFB_GameData.IsAlive)
                RFB_GameData.Instance.currentGameState = state;
        }

        private void DealJackpot(IEvent evt)
        {
            JACKPOT jackpotEvt = evt as JACKPOT;
            SetState(GameState.Jackpot);
            // The rotation animation runs as a coroutine on this component, so it stops if this
            // object is destroyed.
            StartCoroutine(rotate.ShowCG(jackpotEvt.data.totalMoney));
            reward.SetJackpot(jackpotEvt.data, deskPlayer);
        }


        /// <summary>
        /// 经典结算流程的数据包处理
        /// </summary>
        private void DealSettle(IEvent evt)
        {
            SETTLE settle = evt as SETTLE;
            SetState(GameState.Settle);
            // Zeroes the auto-bet baselines so next round's increments start from nothing.
            ResetLastBetData();
            poker.CycleCard();
            // The desk display is updated before SetMyMoney, which still compares against the old
            // cached money.
            deskPlayer.SetMyMoney(settle.data.myCurrentMoney);
            //添加历史记录
            history.AddNewHistory(settle.data.history);
            betCount.HideAllText();
            // Must run once per settle packet, because a second call would compute a zero change.
            SetMyMoney(settle.data.myCurrentMoney);
            //结算显示
            ShowSettleResult(settle.data);
            deskPlayer.ResetAfterBetMoney();
        }
        /// <summary>
        /// 控制结算显示
        /// </summary>
        private void ShowSettleResult(S_C_Settle data)
        {
            //结算表现  
            StartCoroutine(bigWin.ShowBigWin(data));
        }

        /// <summary>
        /// 控制自己游戏币的最终变化
        /// </summary>
        /// <param name="myCurrentMoney">当前游戏币</param>
        private void SetMyMoney(long myCurrentMoney)
        {
            if (!RFB_GameData.IsAlive)
                return;
            // The change is measured against the previously cached money. For example, 1000 cached
            // and 1500 received gives myMoneyChange 500, and the cache becomes 1500.
            RFB_GameData.Instance.myMoneyChange = myCurrentMoney - RFB_GameData.Instance.myCurrentMoney;
            RFB_GameData.Instance.myCurrentMoney = myCurrentMoney;
        }

        /// <summary>
        /// 无等待发牌流程的数据包处理
        /// </summary>
        private void DealCard(IEvent evt)
        {
            CARD card = evt as CARD;
            SetState(GameState.Deing);
            // The card animation runs as a coroutine on the poker controller, while the delayed
            // win-area light runs on this component at the same time.
            poker.StartCoroutine(poker.SendAnoRotatePoker(card.data.cardPoints, card.data.cardResult));
            StartCoroutine(ShowWinArea(card.data.winArea));
            // Clearing the flag re-arms SendAutoBet, so one auto-bet request can go out in the
            // next bet phase.
            hasSendAutoBet = false;//允许自动下注
        }
        /// <summary>
        /// 延时显示中奖区域
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowWinArea(byte data)
        {
            // The win-area light comes on 8.5 seconds after the card packet arrives.
            yield return new WaitForSeconds(8.5f);
            winArea.ShowLight((WinArea)data);
        }



        /// <summary>
        /// 下注阶段流程的数据包处理
        /// </summary>
        private void DealBet(IEvent evt)
        {
            BET bet = evt as BET;
            SetState(GameState.Bet);
            // Stores the jackpot value announced with the new bet phase.
            RFB_GameData.Instance.currentJackpotValue = bet.data.rewardMoney;
            openCG.ShowOpenCG();
            // Cards and chips from the previous round are cleared as betting opens.
            poker.CycleCard();
            chip.CleanChips();
            SetDeskTotalPlayerNum(bet.data.totalPlayer);
        }
        /// <summary>
        /// 空闲阶段流程的数据包处理
        /// </summary>
        private void DealFree(IEvent evt)
        {
            // Clears the bet counters, chips and cards before marking the table idle.
            betCount.HideAllText();
            chip.CleanChips();
            poker.CycleCard();
            SetState(GameState.Free);
        }





        /// <summary>
        /// 获取我自己的桌号
        /// </summary>
        private int GetMyDeskNo()
        {
            // A value of -1 means not cached yet.
            if (myDeskNo != -1)
                return myDeskNo;
            // Returns 0 without caching, so a later call can still pick up the real desk number.
            if (!RFB_GameLogicTable.IsAlive)
                return 0;
            RoomPlayer room = RFB_GameLogicTable.Instance.myInfo;
            if (room != null)
            {
                myDeskNo = room.DeskNo;
                return room.DeskNo;
            }
            else
                return 0;
        }


        /// <summary>
        /// 投注界下注拷贝
        /// </summary>
        private void CopyPrefabData(S_C_GS_Base data)
        {
            // Chip values, chip limits and count times are copied into the shared RFB_GameData,
            // where other code reads them.
            NowRemainTime = data.remainTime;
            RFB_GameData.Instance.CopyChipValues(data.chipNums);
            RFB_GameData.Instance.CopyChipLimit(data.chipLimits);
            RFB_GameData.Instance.CopyCountTime(data.countTime);
            RFB_GameData.Instance.myCurrentMoney = data.myCurrentMoney;
        }



        #region 自动下注
        private void Update()
        {
            // The order per frame is: phase label refresh first, then queued bet results, then the
            // auto-bet check.
            SwitchStateTipShow();
            DealUserBetBack();
            SendAutoBet();
        }
        private void SendAutoBet()
        {
            // Proceeds only during the bet phase, and only if no auto-bet was sent since the last
            // card packet. At most one request goes out per round.
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.currentGameState != GameState.Bet || hasSendAutoBet)
                return;
            if (RFB_GameData.Instance.currentGameState == GameState.Bet && RFB_GameLogicTable.IsAlive && RFB_GameData.Instance.AutoBet)
            {
                RFB_GameLogicTable.Instance.AutoBetMsg();
                hasSendAutoBet = true;
            }
        }
        /// <summary>
        /// 控制其他用户确认下注的金额和位置生成
        /// </summary>
        private void DealUserBetBack()
        {
            // The lock matches the one taken when the network side enqueues, and every queued
            // result is drained in the same frame.
            if (RFB_GameLogicTable.IsAlive && RFB_GameLogicTable.Instance.BetPools.Count > 0)
            {
                float time = 0;
                lock (RFB_GameLogicTable.Instance.BetPools)
                {
                    while (RFB_GameLogicTable.Instance.BetPools.Count > 0)
                    {
                        UserBetResult data = RFB_GameLogicTable.Instance.BetPools.Dequeue();
                        // A bet area of 3 marks an auto-bet result, which matches the area
                        // AutoBetMsg sends. Otherwise the seat number decides between own bets and
                        // other players' bets.
                        if (data.betArea == 3)//自动下注
                            DealAutoBet(data);
                        else if (RFB_GameLogicTable.Instance.MySeatNo == data.betUserSeatNo)//自己下注
                            BetMySelf(ref data);
                        else//别人下注
                        {
                            BetPlayer(ref data, time);
                            time = time + 0.01f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 控制别的玩家下注
        /// </summary>
        private void BetPlayer(ref UserBetResult data, float time)
        {
            deskPlayer.SetPlayerAfterBetMoney(data, false);
            // The chip flies from the desk slot found by seat number and lands at the server-sent
            // position.
            chip.ShowChipNormal(data.betMoney, deskPlayer.GetUserIndexBySeatNo(data.betUserSeatNo), GetPositionByInt(data));
            betCount.SetTotalNum(data.areaTotalBetMoney);
        }
        private Vector3 GetPositionByInt(UserBetResult data)
        {
            //下注位置归一化
            float x = data.betX / 1000f;
            float y = data.betY / 1000f;
            return new Vector3(x, y, 0);
        }
        /// <summary>
        /// 控制自己下注
        /// </summary>
        private void BetMySelf(ref UserBetResult data)
        {
            //自己当下所有下注总和
            deskPlayer.SetPlayerAfterBetMoney(data, false);
            // Own chips use the fixed origin index 9 instead of a seat lookup.
            chip.ShowChipNormal(data.betMoney, 9, GetPositionByInt(data));
            betCount.SetMyBetNum(data.areaMyBetMoney);
            betCount.SetTotalNum(data.areaTotalBetMoney);
        }
        #endregion
        #region 状态测试
        private void SwitchStateTipShow()
        {
            // Polled every frame, and the label changes only when the stored phase differs.
            // nowState starts at the enum's default value, so a first phase equal to that value
            // leaves the label untouched.
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.currentGameState == nowState)
                return;
            this.nowState = RFB_GameData.Instance.currentGameState;
            ShowGameStateTip();
        }
        private void ShowGameStateTip()
        {
            // Unlisted states leave the label text as it was.
            switch (nowState)
            {
                case GameState.Free:
                    currentState.text = "等待开局";
                    break;
                case GameState.Bet:
                    currentState.text = "开始下注";
                    break;
                case GameState.Deing:
                    currentState.text = "正在开牌";
                    break;
                case GameState.Settle:
                    currentState.text = "正在结算";
                    break;
                case GameState.Jackpot:
                    currentState.text = "正在开奖";
                    break;
                default:
                    break;
            }

        }
        #endregion
    }
}
