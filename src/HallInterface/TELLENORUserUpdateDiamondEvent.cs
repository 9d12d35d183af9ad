/*
 * Carries no data and is identified only by User_Update_Diamond. Listeners get no amount with it
 * and must read the current diamond count elsewhere; DestroySelf has nothing to release.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;

namespace HallInterface
{
    /// <summary>
    /// 用户钻石刷新，提取到公用事件,避免显示不及时导致的数据错乱
    /// </summary>
    public class TELLENORUserUpdateDiamondEvent :  IDestroy ,IEvent
    {
        public Enum EventType
        {
            get
            {
                return HNHallEventID.User_Update_Diamond;
            }
        }

        public void DestroySelf()
        {
            
        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.User_Update_Diamond);
            return str;
        }
    }
}
