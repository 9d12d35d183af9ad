/*
 * Three event wrappers, each pairing one payload with a fixed GameEvent value: a list of chip
 * amounts for RecycleChips, a one-byte position for ShowBlackBG, and an AutoBet object for
 * AutoBet.
 */
using Common;

using System.Collections.Generic;

namespace RFB
{
    /// <summary>
    /// 龙虎斗大厅筹码的使用的和筹码堆的堆砌
    /// </summary>
    public class RECYCLE_CHIPS : IDestroy, EventHandleModel.IEvent
    {
        public List<long> data;

        public RECYCLE_CHIPS(List<long> _data)
        {
            // The list reference itself is kept, so later changes the caller makes to that list
            // are seen by whoever reads data.
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.RecycleChips; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    /// <summary>
    /// 龙虎斗出现黑瓶效果
    /// </summary>
    public class SHOW_BLACK_BG : IDestroy, EventHandleModel.IEvent
    {
        public byte data; //1上 2下

        public SHOW_BLACK_BG(byte _data)
        {
            // Per the field's note, 1 means upper and 2 means lower; any byte is stored as given.
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.ShowBlackBG; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    /// <summary>
    /// 龙虎斗自动下注
    /// </summary>
    public class AUTO_BET : IDestroy, EventHandleModel.IEvent
    {
        public AutoBet data;

        public AUTO_BET(AutoBet _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.AutoBet; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
