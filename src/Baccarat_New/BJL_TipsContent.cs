/*
 * Converts game-state snapshots into events for the UI. When IsNamal is true, CopyData first
 * raises a STATE_CHANGE_EVENT carrying whether the local player has bet. On every call it then
 * stores the phase countdown array and the remaining time, and raises a CURRENT_TIME_EVENT. The
 * bet flag is computed only from Deing data and is reused for Deal and Settle. Free and Bet events
 * always send false without clearing the stored flag.
 */
using Baccarat;
using System.Collections.Generic;
using UnityEngine;
using EventHandleModel;
using Tools;

namespace Baccarat_New
{
    /// <summary>
    /// UI逻辑处理
    /// </summary>
    public class BJL_TipsContent : BaseContent
    {
        /// <summary>
        /// Holds the countdown lengths in phase order and must have at least four entries.
        /// </summary>
        private List<int> _CountingTime = new List<int>();//状态倒计时

        public List<int> CountingTime
        {
            get
            {
                return _CountingTime;
            }
        }

        private int _currentTimes; //当前状态倒计时

        public int CurrentTimes
        {
            get
            {
                return _currentTimes;
            }
        }

        //玩家是否下注
        bool PlayerHasBet = false;
        /// <summary>
        /// 保存时间数据
        /// </summary>
        /// <param name="countTimes"></param>
        private void SaveCountTime(int[] countTimes, int times = 0)
        {
            // A short array is logged and rejected, so the previous list and current time stay
            // unchanged.
            if (countTimes.Length < 4)
            {
                Debug.LogError(string.Format("倒计时数据长度有误，长度为:{0}", countTimes.Length));
                return;
            }

            // Clear plus AddRange replaces the contents but keeps the same list object that
            // CountingTime hands out.
            this.CountingTime.Clear();
            this.CountingTime.AddRange(countTimes);

            _currentTimes = times;
        }

        protected override void AddView()
        {
            base.AddView();
            if (this.transform.GetComponent<BJL_TipsView>() == null)
            {
                this.gameObject.AddComponent<BJL_TipsView>();
            }
        }

        /// <summary>
        /// With IsNamal false the state-change events are skipped, and only the timers are stored
        /// and the time event raised.
        /// </summary>
        public void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
            if (IsNamal)
            {

                switch (state)
                {
                    case GameState.GS_Free:

                        // Free and Bet always report false for the bet flag.
                        STATE_CHANGE_EVENT changeFreeTo = new STATE_CHANGE_EVENT(GameState.GS_Free, false);
                        //逻辑层 处理  
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(changeFreeTo);
                        break;
                    case GameState.GS_Bet:
                        //把数据转换成事件 给展示UI用
                        STATE_CHANGE_EVENT changeBetTo = new STATE_CHANGE_EVENT(GameState.GS_Bet, false);
                        //逻辑层 处理  
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(changeBetTo);
                        break;
                    case GameState.GS_Deing:

                        // obj must be a GameStation_Deing when IsNamal is true, because DeingData
                        // is read here without a null check.
                        GameStation_Deing DeingData = obj as GameStation_Deing;
                        // Stored in a field so the Deal and Settle events can reuse it.
                        PlayerHasBet = JudegePlayerBet(DeingData.betData.MyBet);
                        STATE_CHANGE_EVENT changeDeingTo = new STATE_CHANGE_EVENT(GameState.GS_Deing, PlayerHasBet);
                        //逻辑层 处理  
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(changeDeingTo);
                        break;
                    case GameState.GS_Deal:
                        // Uses the value from the most recent Deing snapshot, or false if none has
                        // arrived since this object was created.
                        STATE_CHANGE_EVENT changeDealTo = new STATE_CHANGE_EVENT(GameState.GS_Deal, PlayerHasBet);
                        //逻辑层 处理  
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(changeDealTo);
                        break;
                    case GameState.GS_Settle:

                        STATE_CHANGE_EVENT changeSettleTo = new STATE_CHANGE_EVENT(GameState.GS_Settle, PlayerHasBet);
                        //逻辑层 处理  
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(changeSettleTo);
                        break;
                    default:
                        break;
                }

            }


            // Runs for both IsNamal values. A snapshot of the wrong type for its state is skipped
            // without an event.
            switch (state)
            {
                case GameState.GS_Free:
                    GameStation_Free FreeData = obj as GameStation_Free;
                    if (FreeData != null)
                    {
                        // The countdown is saved before the event is raised, so CountingTime and
                        // CurrentTimes already hold the new values when listeners run.
                        SaveCountTime(FreeData.countTime.countTime, FreeData.CurrentCountTime);

                        // Calls the private two-argument CopyData overload, chosen by its argument
                        // types, and not the public method recursively.
                        CurrentTime currentFreeFreeTime = CopyData(GameState.GS_Free, FreeData.CurrentCountTime);
                        CURRENT_TIME_EVENT CurrentTimeData2Event = new CURRENT_TIME_EVENT(currentFreeFreeTime);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CurrentTimeData2Event);
                    }

                    break;
                case GameState.GS_Bet:
                    GameStation_Bet BetData = obj as GameStation_Bet;
                    if (BetData != null)
                    {
                        SaveCountTime(BetData.countTime.countTime, BetData.CurrentCountTime);
                        CurrentTime currentBetTime = CopyData(GameState.GS_Bet, BetData.CurrentCountTime);
                        CURRENT_TIME_EVENT CurrentTimeBetEvent = new CURRENT_TIME_EVENT(currentBetTime);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CurrentTimeBetEvent);
                    }
                    break;
                case GameState.GS_Deing:
                    GameStation_Deing DeingData = obj as GameStation_Deing;
                    if (DeingData != null)
                    {
                        SaveCountTime(DeingData.countTime.countTime, DeingData.CurrentCountTime);
                        CurrentTime currentDeingTime = CopyData(GameState.GS_Deing, DeingData.CurrentCountTime);
                        CURRENT_TIME_EVENT CurrentTimeDeingEvent = new CURRENT_TIME_EVENT(currentDeingTime);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CurrentTimeDeingEvent);
                    }
                    break;
                case GameState.GS_Deal:
                    GameStation_Deal DealData = obj as GameStation_Deal;
                    if (DealData != null)
                    {
                        SaveCountTime(DealData.countTime.countTime, DealData.CurrentCountTime);
                        CurrentTime currentDealTime = CopyData(GameState.GS_Deal, DealData.CurrentCountTime);
                        CURRENT_TIME_EVENT CurrentTimeDealEvent = new CURRENT_TIME_EVENT(currentDealTime);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CurrentTimeDealEvent);
                    }
                    break;
                case GameState.GS_Settle:
                    GameStation_Settle SettleData = obj as GameStation_Settle;
                    if (SettleData != null)
                    {
                        SaveCountTime(SettleData.countTime.countTime, SettleData.CurrentCountTime);
                        CurrentTime currentSettleTime = CopyData(GameState.GS_Settle, SettleData.CurrentCountTime);
                        CURRENT_TIME_EVENT CurrentTimeSettleEvent = new CURRENT_TIME_EVENT(currentSettleTime);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CurrentTimeSettleEvent);
                    }
                    break;
                default:
                    break;
            }

        }

        private CurrentTime CopyData(GameState state, int currentTime)
        {
            // Wraps the state and remaining seconds in a CurrentTime for CURRENT_TIME_EVENT.
            CurrentTime time = new CurrentTime()
            {
                currentState = state,
                currentTime = currentTime
            };
            return time;
        }


        /// <summary>
        /// 判断当前玩家是否已经下注
        /// </summary>
        /// <param name="betMoney"></param>
        /// <returns></returns>
        private bool JudegePlayerBet(long[] betMoney)
        {
            // True only when the sum of all entries is positive. For example, {0, 200, 0} gives
            // true, while null, an empty array or {100, -100} gives false.
            bool playerHasBet = false;
            if (betMoney != null)
            {
                long currentPlayerBet = 0;

                for (int i = 0; i < betMoney.Length; i++)
                {
                    currentPlayerBet += betMoney[i];
                }
                if (currentPlayerBet > 0)
                {
                    playerHasBet = true;
                }
            }
            return playerHasBet;
        }

    }
}
