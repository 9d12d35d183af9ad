/*
 * Defines three event payloads for the seven-day login reward flow; each one reports a hall event
 * ID through EventType and a name string through ToSring, and has an empty DestroySelf.
 */
using System;

namespace RewardsInterface.Login7DaysReward
{
    public class NotifyOpen7DaysReward : Common.IDestroy, EventHandleModel.IEvent
    {
        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyOpen7DaysReward; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyOpen7DaysReward";
        }

        /// <summary>
        /// There is nothing to release, so the destroy hook is empty.
        /// </summary>
        public void DestroySelf()
        {
        }
    }

    public class NotifyGet7DaysReward : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Carries both the claimed reward result and the user sync data in one event; this class
        /// never assigns either field.
        /// </summary>
        public MSG_GP_S_7DAY_GETITEM RewardData;
        public UserInterface.MSG_GP_S_UserSyncData SyncData;

        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyGet7DaysRewards; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyGet7DaysRewards";
        }

        public void DestroySelf()
        {
        }
    }

    public class NotifyRefreshMainWindow : Common.IDestroy, EventHandleModel.IEvent
    {
        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyRefreshLogin7DaysMainWindow; }
        }

        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyRefreshMainWindow";
        }

        public void DestroySelf()
        {
        }
    }
}
