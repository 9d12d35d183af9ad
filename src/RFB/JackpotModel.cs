/*
 * Two jackpot events: SHOW_JACKPOT carries no payload and only signals GameEvent.ShowJackpot,
 * while SHOW_JACKPOT_NUM carries one long amount under GameEvent.ShowJackpotNum.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// 奖池信息
    /// </summary>
    //奖池展示
    public class SHOW_JACKPOT : IDestroy, EventHandleModel.IEvent
    {
        public SHOW_JACKPOT()
        {
          
        }

        public System.Enum EventType
        {
            get { return GameEvent.ShowJackpot; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class SHOW_JACKPOT_NUM : IDestroy, EventHandleModel.IEvent
    {
        public long data;

        /// <summary>
        /// The amount is stored exactly as passed, with no range or sign check.
        /// </summary>
        public SHOW_JACKPOT_NUM(long _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.ShowJackpotNum; }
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
