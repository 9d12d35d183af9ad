/*
 * Declares the two tip events for the hall's share tasks. One carries the list of received task
 * items. The other carries the result of claiming a task reward: its amount, a success flag and
 * the task id. Each returns its own event ID from EventType and that ID's name from enumType, and
 * neither frees anything in DestroySelf.
 */
using System;
using System.Collections.Generic;
using HallUI;
using EventHandleModel;


namespace HallEvent
{
    /// <summary>
    /// 分享任务接收事件
    /// </summary>
    public class HNHallTaskEvent : HNTipEvent
    {
        public List<TaskItem> taskItems;
        public override Enum EventType
        {
            get { return HNHallEventID.Quest_Recieved_Event; }
        }

        public override void DestroySelf()
        {
            
        }

      
        public override string enumType
        {
            get { return HNHallEventID.Quest_Recieved_Event.ToString(); }
        }
    }

    /// <summary>
    /// 领取分享任务
    /// </summary>
    public class HNHallTaskGetRewardEvent : HNTipEvent
    {
        public int reward;

        public bool result;

        public int taskId;

        public override Enum EventType
        {
            get { return HNHallEventID.Quest_GetReward_Event; }
        }

        public override void DestroySelf()
        {
           
        }

      
        public override string enumType
        {
            get { return HNHallEventID.Quest_GetReward_Event.ToString(); }
        }
    }
}
