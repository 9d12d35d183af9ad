/*
 * Reports the outcome of one asset bundle download to hall listeners under
 * Hall_SeverAssetDownComplete_Event. The sender fills the public fields. Strings start empty
 * rather than null and ErrorCode starts at NONE, so a listener can read any field even when only
 * some were set.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 资源下载完成事件 (one bundle, downloaded, already usable locally, or failed)
    /// </summary>
    public class HNDownAssetComplete : IEvent, IDestroy
    {
        public string AssetBundleName = string.Empty;
        public string FilePath = string.Empty;
        public bool isSuccess;
        public bool isHaveError;
        public string ErrorTip = string.Empty;
        public AssetsManager.DownloadErrorCode ErrorCode = AssetsManager.DownloadErrorCode.NONE;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_SeverAssetDownComplete_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_SeverAssetDownComplete_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        /// <summary>
        /// Nothing is held that needs releasing.
        /// </summary>
        public void DestroySelf()
        {
        }
        #endregion
    }
}
