/*
 * Signals that local resource initialisation has finished, under the
 * Game_Initialize_Complate_Event id. It carries no data, so listeners react only to its arrival,
 * and DestroySelf has nothing to free.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 本地资源初始化完成 (the packaged bundles are copied to the write folder)
    /// </summary>
    public class HNInitializeComplate : IEvent, IDestroy
    {

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Game_Initialize_Complate_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Game_Initialize_Complate_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
