/*
 * Wraps a decoded CMD_S_StockOperateResult so the event queue can deliver it under
 * DataEventID.UpdateStock. SUB_S_STOCK_OPERATE_RESULT in GameLogicTable creates it after an
 * AssertSize call. DestroySelf has nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class SUB_S_STOCK_OPERATE_resultEvent : IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_StockOperateResult data;
        public SUB_S_STOCK_OPERATE_resultEvent(CMD_S_StockOperateResult config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.UpdateStock;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.UpdateStock.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
