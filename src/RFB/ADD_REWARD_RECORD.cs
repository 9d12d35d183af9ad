/*
 * Wraps the newest lottery win record as an event typed GameEvent.AddRewardRecord; the record is
 * passed in through the constructor and read back from data.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// 中奖记录
    /// </summary>
    public class ADD_REWARD_RECORD : IDestroy, EventHandleModel.IEvent
    {
        //最新的中奖纪录
        public LotteryData data;

        public ADD_REWARD_RECORD(LotteryData _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.AddRewardRecord; }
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
