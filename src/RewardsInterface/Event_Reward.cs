/*
 * Defines the hall event payloads used by the reward activities. Each one reports a fixed
 * HallEvent.HNHallEventID through EventType and returns a name string from ToSring. DestroySelf is
 * empty in each of them. Some of them also carry one field of data for whoever handles the event.
 */
using RewardsInterface;

namespace RewardsInterface
{
    class NotifyEnterActiviyDialog : Common.IDestroy, EventHandleModel.IEvent
    {
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyEnterActiviyDialog; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyEnterActiviyDialog";
        }
        public void DestroySelf()
        {

        }
    }
    class NotifyRemoveActivityWindow : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The transform of the activity window to remove.
        /// </summary>
        public UnityEngine.Transform _RemoveTransform;
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyRemoveActivityWindow; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyRemoveActivityWindow";
        }
        public void DestroySelf()
        {

        }
    }
    class NotifyShowActivityRewards : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The whole claim reply, including the synced user data and the reward list.
        /// RechargeBoxContent fills it after a successful box draw.
        /// </summary>
        public RewardReceived _ReceivedRewards;
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyShowActivityReward; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyShowActivityReward";
        }
        public void DestroySelf()
        {

        }
    }
    class NotifyOpenHandselRankMain : Common.IDestroy, EventHandleModel.IEvent
    {
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyOpenHandselRankMain; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyOpenHandselRankMain";
        }
        public void DestroySelf()
        {

        }
    }
    class NotifyHandselDataUpdate : Common.IDestroy, EventHandleModel.IEvent
    {
        public int dataType;
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyHandselDataUpdate; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyHandselPreDataComplate";
        }
        public void DestroySelf()
        {

        }
    }
}
