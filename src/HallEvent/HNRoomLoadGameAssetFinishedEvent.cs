/*
 * Tells listeners that a game's assets are loaded and names the scene to open next, under the
 * Room_LoadGameSenceFinished_Event id. SenceName starts as an empty string, so a raiser that never
 * sets it passes an empty name rather than null.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏资源加载完成事件
    /// </summary>
    public class HNRoomLoadGameAssetFinishedEvent : IEvent, IDestroy
    {
        /// <summary>
        /// The scene to load: the game's NameId.
        /// </summary>
        public string SenceName = string.Empty;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_LoadGameSenceFinished_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Room_LoadGameSenceFinished_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
