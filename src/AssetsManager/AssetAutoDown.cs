/*
 * Keeps a priority-sorted queue of game bundles and downloads them one at a time on a background
 * thread while the device is on Wi-Fi and no other download is active. InitAutoDownList fills the
 * queue through AddAssetToDownList. The AutoDown loop calls SelectNextAndDown, which starts the
 * tail bundle through the inherited DownAsset, and OnDownComplete clears the busy state when that
 * bundle ends. Every download started through StartLoading calls OtherDownNotice, so a request for
 * another bundle stops the auto task and requeues its bundle. AutoDownFlag, isAutoDonwing and
 * CurrentAutoDowningBundle are shared between the worker thread and the callers.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Utils;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using System.Threading;
using Tools;
using UnityEngine;
namespace AssetsManager
{
    /// <summary>
    /// Background queue of game bundles, selected games first. The list is sorted by priority, and the
    /// worker always takes the tail item. All access to the list, except reading Count, goes
    /// through lock(AutoDownList).
    /// </summary>
    public class AssetAutoDown : AssetDown
    {
        /// <summary>
        /// Keeps the worker loop running. StartAutoDown sets it and StopAutoDown clears it, after
        /// which the thread leaves its loop once its current wait ends.
        /// </summary>
        private bool AutoDownFlag = false;
        private Thread AutoDownThread;
        /// <summary>
        /// True from the moment SelectNextAndDown hands a bundle to DownAsset until that bundle's
        /// OnDownComplete or StopCurrentAutoDownTask. While it is true the worker only polls once a
        /// second.
        /// </summary>
        private bool isAutoDonwing = false;
        /// <summary>
        /// OnDownComplete and OtherDownNotice compare against this name to tell the auto task apart
        /// from other downloads.
        /// </summary>
        private string CurrentAutoDowningBundle = null;
        private List<AutoDownItem> AutoDownList = new List<AutoDownItem>();
        private static AssetAutoDown instance = null;
        /// <summary>
        /// Hides AssetDown.Instance. On first use it fills the queue from all the games. After
        /// the game has quit it returns null, so callers must check for null.
        /// </summary>
        public static new AssetAutoDown Instance
        {
            get
            {
                if (instance == null)
                {
                    if (GameController.IsQuitGame)
                    {
                        HNLogger.Log("程序已经退出，不再创建对象,返回 NULL!", "AssetDown", "Instance");
                        return null;
                    }

                    instance = new AssetAutoDown();
                    instance.InitAutoDownList();
                }
                return instance;
            }
        }

        /// <summary>
        /// Set while AddAssetToDownList holds the lock, so the worker waits a second rather than
        /// picking from a list that is being re-sorted.
        /// </summary>
        private bool isAdding = false;
        /// <summary>
        /// Bundles that LocalBundleAvaible accepts are never queued, and that check may also delete
        /// an outdated local copy. An existing entry is not duplicated: every entry with that name
        /// takes the new priority, even a lower one, and the whole list is re-sorted.
        /// </summary>
        public void AddAssetToDownList(string BundleName, AutoDownPriority priority = AutoDownPriority.Lowest)
        {
            bool hasExist = false;
            if (!LocalBundleAvaible(BundleName))
            {
                lock (AutoDownList)
                {
                    isAdding = true;
                    for (int index = 0; index < AutoDownList.Count; index++)
                    {
                        AutoDownItem item = AutoDownList[index];
                        if (item.BundleName == BundleName)
                        {
                            item.priority = priority;
                            hasExist = true;
                        }
                    }

                    if (!hasExist)
                    {
                        AutoDownItem item = new AutoDownItem();
                        item.BundleName = BundleName;
                        item.priority = priority;
                        AutoDownList.Add(item);
                    }
                    SortAutoDownList();
                    isAdding = false;
                }

            }
        }

        /// <summary>
        /// Re-adds each selected game's icon, room, desk, loading and resource bundles with the
        /// selected-game priorities. This changes the priority of entries that are already queued
        /// and queues any that are missing.
        /// </summary>
        public void UpdateDownPriority()
        {
            for (int index = 0; index < GameManager.Instance.SelectedGames.Count; index++)
            {
                int NameId = GameManager.Instance.SelectedGames[index];

                string GameIconBundle = AssetBundleStr.GetGameIconBundle(NameId);
                string RoomBundle = AssetBundleStr.GetRoomBundle(NameId);
                string DeskBundle = AssetBundleStr.GetDeskBundle(NameId);
                string LoadingBundle = AssetBundleStr.GetGameLoadingIconBundle(NameId);
                List<string> GameResources = AssetBundleStr.GetGameResourceBundles(NameId);

                if (!LocalBundleAvaible(GameIconBundle))
                {
                    AddAssetToDownList(GameIconBundle, AutoDownPriority.SelectedGameIcon);
                }
                if (!LocalBundleAvaible(RoomBundle))
                {
                    AddAssetToDownList(RoomBundle, AutoDownPriority.SelectedRoomIcon);
                }
                if (!LocalBundleAvaible(DeskBundle))
                {
                    AddAssetToDownList(DeskBundle, AutoDownPriority.SelectedDeskIcon);
                }
                if (!LocalBundleAvaible(LoadingBundle))
                {
                    AddAssetToDownList(LoadingBundle, AutoDownPriority.SelectedLoadingIcon);
                }

                for (int indey = 0; indey < GameResources.Count; indey++)
                {
                    string GameResouce = GameResources[indey];
                    if (!LocalBundleAvaible(GameResouce))
                    {
                        AddAssetToDownList(GameResouce, AutoDownPriority.SelectGameResource);
                    }
                }
            }

        }

        /// <summary>
        /// The base handler raises the completion event, updates or deletes the local bundle and
        /// removes it from AssetDowning. This override also logs errors for the auto task's own
        /// bundle and clears the auto task's busy state when that bundle finishes.
        /// </summary>
        protected override void OnDownComplete(DownloadThread down)
        {
            HNLogger.Log("自动下载完成回调", "AssetAutoDown", "OnDownComplete");
            // The base call runs first, so the bundle is already out of AssetDowning by the time
            // isAutoDonwing is cleared. The worker's next Waiting check therefore does not count
            // it.
            base.OnDownComplete(down);
            if (down.AssetBundleName == CurrentAutoDowningBundle)//当前正在下载的任务完成了
            {
                if (down.hasError)
                {
                    string str = string.Format("自动下载资源出现异常:" + down.threadException.ToString());
                    HNLogger.Log(str, "AssetAutoDown", "AutoDown");
                }
                CurrentAutoDowningBundle = null;
                isAutoDonwing = false;
            }
        }


        /// <summary>
        /// Does nothing off Wi-Fi or when AutoDownFlag is already on. Otherwise it sets
        /// AutoDownFlag and starts the worker thread unless one is still running.
        /// </summary>
        public void StartAutoDown()
        {
            HNLogger.Log("请求开启自动下载线程", "AssetAutoDown", "AutoDown");
            // isWifi also refreshes the static isOnWifi that the worker's Waiting check reads.
            if (!isWifi())//如果是wifi才下载
            {
                return;
            }

            if (AutoDownFlag)//当前已经有线程工作
            {
                return;
            }

            AutoDownFlag = true;
            // If StopAutoDown was called but the old thread has not yet left its loop, that thread
            // is still alive. Setting the flag back to true lets it keep running, so no second
            // thread is created.
            if (AutoDownThread == null || !AutoDownThread.IsAlive)
            {
                AutoDownThread = new Thread(AutoDown);
                AutoDownThread.IsBackground = true;
                AutoDownThread.Start();
            }
        }



        /// <summary>
        /// The worker sees the cleared flag only at its next loop check, so it may still be inside
        /// a wait of up to 10 seconds. The current auto download is stopped at once.
        /// </summary>
        public void StopAutoDown()
        {

            HNLogger.Log("请求结束自动下载线程", "AssetAutoDown", "AutoDown");
            AutoDownFlag = false;
            StopCurrentAutoDownTask();
        }

        /// <summary>
        /// Acts only while the auto task is busy. If its bundle is still in AssetDowning, that
        /// thread is stopped and the bundle is re-added with HeadSelect priority. It is re-added
        /// only if LocalBundleAvaible still rejects it.
        /// </summary>
        public void StopCurrentAutoDownTask()
        {
            if (isAutoDonwing)
            {
                if (!string.IsNullOrEmpty(CurrentAutoDowningBundle) && AssetDowning.ContainsKey(CurrentAutoDowningBundle))
                {

                    HNLogger.Log("请求结束资源下载线程:" + CurrentAutoDowningBundle, "AssetAutoDown", "AutoDown");
                    DownloadThread thread = AssetDown.AssetDowning[CurrentAutoDowningBundle];
                    thread.StopTask();
                    AddAssetToDownList(CurrentAutoDowningBundle, AutoDownPriority.HeadSelect);//终止了当前下载任务
                }


                CurrentAutoDowningBundle = null;
            }

            isAutoDonwing = false;
        }


        /// <summary>
        /// Returns false, and the worker then waits three seconds, when the flag is off, the queue
        /// is empty, or every tail item is already present or downloading. Example: if the queue
        /// holds two bundles, the tail one downloading and the other fully written locally, both
        /// are removed and the call returns false with an empty list.
        /// </summary>
        public bool SelectNextAndDown()
        {
            if (!AutoDownFlag)
                return false;
            int Count = AutoDownList.Count;
            if (Count == 0)
                return false;

            int lastIndex = Count - 1;

            AutoDownItem lastItem = AutoDownList[lastIndex];

            // Drops finished or in-progress bundles from the tail without downloading them.
            while (AssetIsTimeout(lastItem.BundleName))
            {
                lock (AutoDownList)
                {
                    AutoDownList.RemoveAt(lastIndex);
                }

                Count = AutoDownList.Count;
                lastIndex = Count - 1;
                if (lastIndex < 0)
                {
                    lastItem = null;
                    return false;
                }

                lastItem = AutoDownList[lastIndex];
            }

            if (!AutoDownFlag)
                return false;

            if (lastItem != null)
            {
                HNLogger.Log("自动下载资源:" + lastItem, "AssetAutoDown", "AutoDown");
                // The name is set before DownAsset because DownAsset reaches StartLoading, which
                // calls OtherDownNotice. Since the name already matches, the auto task does not
                // stop its own new download.
                CurrentAutoDowningBundle = lastItem.BundleName;

                DownAsset(CurrentAutoDowningBundle);

                lock (AutoDownList)
                {
                    AutoDownList.RemoveAt(lastIndex);
                }

            }

            isAutoDonwing = true;
            return true;
        }
        /// <summary>
        /// 检测这个资源是否已经存在或者正在下载了
        /// </summary>
        /// <param name="BundleName"></param>
        /// <returns></returns>
        private bool AssetIsTimeout(string BundleName)
        {
            // Unlike LocalBundleAvaible, this neither compares versions nor deletes anything. A
            // fully written but outdated bundle therefore counts as present and leaves the queue.
            if (LocalBundleIsExit(BundleName))
            {
                return true;
            }
            if (AssetIsDowning(BundleName))
            {
                return true;
            }

            return false;
        }

        private void SortAutoDownList()
        {
            // Larger enum values sort to the front, so the tail that the worker takes holds the
            // smallest numeric priority. List.Sort is not stable, so items of equal priority can
            // change order on each re-sort.
            AutoDownList.Sort(delegate (AutoDownItem item1, AutoDownItem item2)
            {
                if ((int)item1.priority > (int)item2.priority)
                    return -1;

                if (item1.priority == item2.priority)
                    return 0;

                return 1;
            });
        }

        /// <summary>
        /// 初始化自动下载
        /// </summary>
        public void InitAutoDownList()
        {
            AddSelectedAsset();
            AddUnSelectedAsset();
        }


        private void AddSelectedAsset()
        {
            // Queues each selected game's resource bundles at SelectGameResource.
            List<int> SelectIDList = GameManager.Instance.SelectedGames;
            for (int index = 0; index < SelectIDList.Count; index++)
            {
                int ID = SelectIDList[index];
                string GameIconBundle = AssetBundleStr.GetGameIconBundle(ID);
                string RoomBundle = AssetBundleStr.GetRoomBundle(ID);
                string DeskBundle = AssetBundleStr.GetDeskBundle(ID);
                string LoadingBundle = AssetBundleStr.GetGameLoadingIconBundle(ID);
                List<string> GameResources = AssetBundleStr.GetGameResourceBundles(ID);
                for (int indey = 0; indey < GameResources.Count; indey++)
                {
                    string GameResouce = GameResources[indey];
                    AddAssetToDownList(GameResouce, AutoDownPriority.SelectGameResource);
                }
            }

        }

        private void AddUnSelectedAsset()
        {
            List<int> UnSelectIDList = GameManager.Instance.GetAllGames();
            // Removes the selected games from the list. Without this, the second pass would
            // overwrite their SelectGameResource priority with UnSelectGameResource, because
            // re-adding changes the priority in place.
            UnSelectIDList.RemoveAll(GameManager.Instance.SelectedGames.Contains);
            for (int index = 0; index < UnSelectIDList.Count; index++)
            {
                int ID = UnSelectIDList[index];
                string GameIconBundle = AssetBundleStr.GetGameIconBundle(ID);
                string RoomBundle = AssetBundleStr.GetRoomBundle(ID);
                string DeskBundle = AssetBundleStr.GetDeskBundle(ID);
                string LoadingBundle = AssetBundleStr.GetGameLoadingIconBundle(ID);
                List<string> GameResources = AssetBundleStr.GetGameResourceBundles(ID);
                for (int indey = 0; indey < GameResources.Count; indey++)
                {
                    string GameResouce = GameResources[indey];
                    AddAssetToDownList(GameResouce, AutoDownPriority.UnSelectGameResource);
                }
            }
        }



        /// <summary>
        /// True while any bundle is in AssetDowning, including foreground downloads by other
        /// AssetDown instances, or while the cached isOnWifi is false. It reads the value stored by
        /// the last isWifi call and does not query the network.
        /// </summary>
        private bool Waiting
        {
            get
            {
                if (AssetDown.AssetDowning.Count > 0)//有资源正在下载中，就等待
                {
                    return true;
                }
                if (!AssetDown.isOnWifi)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Called from StartLoading for each new download. A different bundle makes the auto task
        /// stop and requeue its own bundle, so foreground downloads take over. The auto task's own
        /// start passes the same name and is left running.
        /// </summary>
        public void OtherDownNotice(string AssetBundleName)
        {
            Debug.Log("StartDownNotice:" + AssetBundleName);
            if (CurrentAutoDowningBundle != AssetBundleName)
            {
                StopCurrentAutoDownTask();
            }
        }

        void AutoDown()
        {
            Loom.WaitForSeconds(1);
            HNLogger.Log("自动下载资源线程开启", "AssetAutoDown", "AutoDown");
            // Each pass does one of three things: waits 1 s while busy, waits 10 s while Waiting,
            // or tries to select a bundle. With an empty queue the select branch waits 1 s, then
            // SelectNextAndDown returns false and adds 3 s, so an idle queue is polled every 4 s.
            while (AutoDownFlag)
            {
                if (isAutoDonwing)
                {
                    Loom.WaitForSeconds(1);
                }
                else if (Waiting)
                {
                    Loom.WaitForSeconds(10);
                }
                else
                {
                    if (AutoDownList.Count < 1)
                    {
                        Loom.WaitForSeconds(1);
                    }
                    // Checked after the empty-list wait, so a list being filled during that second
                    // is not read while it is being sorted.
                    if (isAdding)
                    {
                        Loom.WaitForSeconds(1);
                    }
                    else if (!SelectNextAndDown())
                    {
                        Loom.WaitForSeconds(3);
                    }
                }
            }
            HNLogger.Log("自动下载资源线程自然结束", "AssetAutoDown", "AutoDown");
        }
    }

    /// <summary>
    /// One queue entry. AddAssetToDownList changes its priority in place while the item stays in
    /// the list, and the worker's log line uses ToString.
    /// </summary>
    public class AutoDownItem
    {
        public AutoDownItem()
        {

        }

        public AutoDownItem(string bundleName, AutoDownPriority priority = AutoDownPriority.Lowest)
        {
            this.BundleName = bundleName;
            this.priority = priority;
        }

        public string BundleName;
        public AutoDownPriority priority;

        public override string ToString()
        {
            string str = string.Format("[BundleName:{0},priority:{1}]", BundleName, priority);
            return str;
        }
    }


}
