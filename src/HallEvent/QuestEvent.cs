/*
 * Defines the event objects that QuestSocket raises through EventCenter. Each one carries decoded
 * reply data and reports its HNHallEventID through EventType, the ID that listeners subscribe to.
 * ToSring returns that ID's name, and DestroySelf does nothing.
 */
using UnityEngine;
using ClientPlat;
using EventHandleModel;
using System;

namespace HallEvent
{
    /// <summary>
    /// 获取单个任务
    /// </summary>
    public class HallRecieveQuestEvent : Common.IDestroy, IEvent
    {
        /// <summary>
        /// One quest row per event. HallQuestView appends a row for each event it receives.
        /// </summary>
        public MSG_SC_QUEST_ITEM questItem;
        public System.Enum EventType
        {
            get
            {
                return HNHallEventID.Quest_Recieved_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Quest_Recieved_Event.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class QuestGetRewardEvent : Common.IDestroy, IEvent
    {
        public int reward;
        /// <summary>
        /// True only when the server's taskState was 0. taskId lets each QuestItem pick out the
        /// reply meant for it.
        /// </summary>
        public bool result;
        public int taskId;

        public void DestroySelf()
        {

        }
        public System.Enum EventType
        {
            get
            {
                return HNHallEventID.Quest_GetReward_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Quest_GetReward_Event.ToString();
        }
    }

    public class OnLineConfigEvent : Common.IDestroy, IEvent
    {
        public MSG_SC_Online_S_CFG config;
        public System.Enum EventType
        {
            get
            {
                return HNHallEventID.OnLine_Config_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.OnLine_Config_Event.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class OnLineRewardEvent : Common.IDestroy, IEvent
    {
        public MSG_SC_ONLINEREWARD reward;
        /// <summary>
        /// The raw HandleCode of the reply; 0 means the claim went through.
        /// </summary>
        public int errorCode;
        public System.Enum EventType
        {
            get
            {
                return HNHallEventID.Online_Reward_Event;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return HNHallEventID.Online_Reward_Event.ToString();
        }
    }
}
