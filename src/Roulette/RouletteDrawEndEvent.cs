/*
 * Carries the result of a roulette draw: the list of prize entries plus money and diamond amounts.
 * EventType is fixed to Roulette_Draw, and ToSring logs only that name.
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
    /// 转盘抽奖结束事件
    /// </summary>
    public class RouletteDrawEndEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Null until the sender assigns a list.
        /// </summary>
        public List<MSG_ZHUANPAN_DATA> dataList;
        public long money;
        public long diamond;

        public RouletteDrawEndEvent()
        {

        }

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Roulette_Draw;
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
            return HNHallEventID.Roulette_Draw.ToString();
        }
    }
}
