/*
 * Signals a quit from the game under the hall quit-game id, with no fields. ToSring gives that
 * id's name, and DestroySelf is empty because the event holds nothing to release.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 退出游戏事件
    /// </summary>
    public class HNHallQuitGameEvent : IEvent, IDestroy
    {

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_QuitGame_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_QuitGame_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
