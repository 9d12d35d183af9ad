/*
 * Downloads an ordered list of bundles one at a time for a single request, such as all the bundles
 * of one game, and reports when the list is done. The constructor subscribes to the
 * download-complete event. Each success for the current bundle advances the index through
 * CheckNextDown, and passing the end calls OnFinished and resets the list. A failure for the
 * current bundle calls OnError and leaves the index where it is; DestroySelf unsubscribes.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Utils;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using EventHandleModel;
using System.Collections.Generic;
using Tools;
namespace AssetsManager
{
    public class AssetMultiDown : AssetDown
    {
        private CallBack OnFinished;
        public CallBackArg<string> OnError;
        public AssetMultiDown()
        {
            AddListen();
        }

        /// <summary>
        /// Order is loading icon, game icon, room, desk, then the resource bundles; repeated names
        /// are skipped.
        /// </summary>
        public void BeginDownGame(int NameId, CallBack onfinished = null)
        {
            List<string> AssetNames = new List<string>();
            string LoadingIcon = AssetBundleStr.GetGameLoadingIconBundle(NameId);
            string GameIcon = AssetBundleStr.GetGameIconBundle(NameId);
            string RoomIcon = AssetBundleStr.GetRoomBundle(NameId);
            string DeskIcon = AssetBundleStr.GetDeskBundle(NameId);

            List<string> GameResources = AssetBundleStr.GetGameResourceBundles(NameId);

            AssetNames.Add(LoadingIcon);
            AssetNames.Add(GameIcon);
            AssetNames.Add(RoomIcon);
            AssetNames.Add(DeskIcon);

            AssetNames.AddRange(GameResources);

            BeginMultiDown(AssetNames, onfinished);
        }


        /// <summary>
        /// Starts the bundles already queued with AddToDownList; the list is kept, not cleared.
        /// </summary>
        public void BeginMultiDown(CallBack onfinished = null)
        {
            OnFinished = onfinished;
            BeginCheckDown();
        }

        /// <summary>
        /// In this overload and the two below, Init runs before OnFinished is set, because Init
        /// clears it. Each name passes through the AddToDownList override, so the first add already
        /// starts a download.
        /// </summary>
        public void BeginMultiDown(string BundleName, CallBack onfinished = null)
        {
            Init();
            OnFinished = onfinished;
            AddToDownList(BundleName);
        }

        public void BeginMultiDown(string[] BundleName, CallBack onfinished = null)
        {
            Init();
            OnFinished = onfinished;
            AddToDownList(BundleName);
        }

        public void BeginMultiDown(List<string> BundleName, CallBack onfinished = null)
        {
            Init();
            OnFinished = onfinished;
            AddToDownList(BundleName);
        }

        /// <summary>
        /// Unlike the base method, bundles already present locally are kept, and DownAsset then
        /// raises a success event for them without downloading. Calling BeginCheckDown after each
        /// add does not restart the current bundle while it is in AssetDowning.
        /// </summary>
        public override void AddToDownList(string BundleName)
        {
            if (!CheckDownList.Contains(BundleName))
            {
                CheckDownList.Add(BundleName);
            }
            BeginCheckDown();
        }

        private void Init()
        {
            CheckDownList.Clear();
            CheckDownIndex = 0;
            OnFinished = null;
            IsDwoning = false;
        }

        public override void BeginCheckDown()
        {
            if (CheckDownList.Count > 0 && CheckDownIndex < CheckDownList.Count)
            {
                string BundleName = CheckDownList[CheckDownIndex];
                if (!AssetIsDowning(BundleName))
                {
                    DownAsset(BundleName);
                }
            }
        }

        protected void OnDownCompleteNotice()
        {
            // Example with 3 bundles: a success at index 2 makes CheckNextDown move the index to
            // 3, the list is over, and OnFinished fires.
            if (!CheckDownIsOver())
            {
                CheckNextDown();
                if (CheckDownIsOver())
                {
                    OnDownFinished();
                }
            }
            else
            {
                OnDownFinished();
            }
        }

        private void OnDownFinished()
        {
            if (OnFinished != null)
            {
                OnFinished();
            }
            // Init runs after the callback, so a list started from inside OnFinished is cleared as
            // well.
            Init();
        }

        public float GetDownProcess()
        {
            // Overall fraction is (index + current progress) / total. With 4 bundles, index 1 and
            // progress 0.5, it gives 1.5 / 4 = 0.375. With an empty list it is 0f / 0, which is
            // NaN.
            int maxCount = GetCheckDownTotalCount();
            string DownCurrent = CurrentDownAssetName;
            float temp = GetDownProcess(DownCurrent);
            temp += CheckDownIndex;
            float result = temp / maxCount;
            return result;
        }

        public bool InTask(string AssetBundleName)
        {
            return CheckDownList.Contains(AssetBundleName);
        }

        public bool IsEmpty()
        {
            return !IsDwoning && CheckDownList.Count == 0 && CheckDownIndex == 0;
        }

        public override void DestroySelf()
        {
            // An unfinished list has its current thread stopped and still calls OnDownFinished, so
            // OnFinished also runs on cancel.
            if (!CheckDownIsOver())
            {
                string BundleName = CurrentDownAssetName;
                if (AssetIsDowning(BundleName))
                {

                    Tools.HNLogger.Log("请求结束资源下载线程:" + BundleName, "AssetMultiDown", "DestroySelf");
                    DownloadThread thread = AssetDown.AssetDowning[BundleName];
                    thread.StopTask();



                }
                OnDownFinished();
            }
            RemoveListen();
            OnFinished = null;
            OnError = null;
            CheckDownIndex = 0;
            CheckDownList.Clear();
            // The list is null afterwards, so the instance cannot be reused.
            CheckDownList = null;
        }

        private void AddListen()
        {
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerDownAssetCompleteEvent, false);
        }

        private void RemoveListen()
        {
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerDownAssetCompleteEvent);
        }


        private void HandlerDownAssetCompleteEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNDownAssetComplete result = evt as HallEvent.HNDownAssetComplete;
            string BundleName = result.AssetBundleName;
            // Events for other bundles, including background auto downloads, are ignored.
            if (result.AssetBundleName == CurrentDownAssetName)
            {
                if (result.isSuccess)
                {
                    OnDownCompleteNotice();
                }
                else
                {
                    // Nothing restarts a failed bundle here; the owner has to act through OnError.
                    if (OnError != null)
                    {
                        OnError(result.ErrorTip);
                    }
                }
            }
        }
    }
}
