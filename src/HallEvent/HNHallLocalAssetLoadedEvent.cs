/*
 * Reports that loading one local asset bundle has ended, with the bundle's name, a success flag
 * and an AssetLoadingError code. The defaults are an empty name, false and NONE, so an event left
 * untouched reads as unsuccessful with no error code.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 本地资源加载完成事件 (one bundle, loaded or failed)
    /// </summary>
    public class HNHallLocalAssetLoadedEvent : IEvent, IDestroy
    {
        public string LoadedBundel = string.Empty;
        public bool isSuccess;
        public AssetsManager.AssetLoadingError ErrorCode = AssetsManager.AssetLoadingError.NONE;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_LocalAssetLoaded_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_LocalAssetLoaded_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
