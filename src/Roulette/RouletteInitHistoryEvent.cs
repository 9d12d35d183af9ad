/*
 * Carries the roulette history records as a list set by the sender. EventType is fixed to
 * Roulette_InitHistory, and ToSring prints only the enum name.
 */
using System;
using System.Collections.Generic;
using Common;
using EventHandleModel;
using ClientPlat;
using HallEvent;

namespace Roulette
{
    /// <summary>
    /// 转盘历史记录事件
    /// </summary>
    public class RouletteInitHistoryEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Stays null unless it is assigned, so listeners must check it before iterating.
        /// </summary>
        public List<MSG_ZHUANPAN_History_Data> historyList;

        public RouletteInitHistoryEvent()
        {

        }

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Roulette_InitHistory;
            }
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion

        public string ToSring()
        {
            return HNHallEventID.Roulette_InitHistory.ToString();
        }
    }
}
