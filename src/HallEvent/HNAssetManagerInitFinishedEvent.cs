/*
 * A tip event raised when the asset manager finishes starting up. It fixes its id as
 * AssetManagerInitFinished_Event and its type string as that member's name, and inherits its other
 * behaviour from HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 资源管理器初始化完成事件 (version files compared, download list ready)
    /// </summary>
    public class HNAssetManagerInitFinishedEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.AssetManagerInitFinished_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.AssetManagerInitFinished_Event.ToString();
            }
        }
        #endregion
    }
}
