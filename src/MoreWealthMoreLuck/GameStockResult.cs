/*
 * Event tagged GameEventID.Game_StockResult. GameLogicTable raises it for S_C_MSG_STORE with the
 * CMD_S_STOREMSG struct read from the message bytes.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///库存比例百分比
    /// </summary>
    public class GameStockResult : IDestroy, IEvent
    {
        public CMD_S_STOREMSG data;

        public GameStockResult(CMD_S_STOREMSG _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_StockResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_StockResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
