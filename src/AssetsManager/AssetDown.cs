/*
 * Base downloader for asset bundles. A sequential check list holds bundles that are missing,
 * outdated or not fully written; BeginCheckDown starts index 0 and each CheckNextDown call
 * advances one bundle, each through DownAsset. DownAsset either raises HNDownAssetComplete at once
 * for a usable local bundle or starts a DownloadThread registered in the static AssetDowning
 * dictionary, which all instances and subclasses share as the record of active downloads.
 * OnDownComplete raises the same event, updates or deletes the local bundle and drops the entry.
 * Every new download notifies AssetAutoDown so its background task can yield.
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
using EventHandleModel;
using Tools;
using UnityEngine;
namespace AssetsManager
{
    public class AssetDown
    {
        private static AssetDown instance = null;
        /// <summary>
        /// Returns null if the game is quitting and no instance exists yet. An instance created
        /// earlier is still returned.
        /// </summary>
        public static AssetDown Instance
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

                    instance = new AssetDown();
                }
                return instance;
            }
        }

        protected bool IsDwoning = false;
        protected int CheckDownIndex = 0;
        protected List<string> CheckDownList = new List<string>();
        //只有资源版本不一致的时候才加入
        public virtual void InitCheckDownAssetList()
        {
            // The list is rebuilt from scratch on each call. AddToDownList keeps only bundles that
            // LocalBundleAvaible rejects, so building the list also deletes outdated local copies
            // as a side effect.
            CheckDownList.Clear();
            AddToDownList(AssetBundleStr.Config);//更新游戏的时候，重置版本后又会回到老版本

            if (ClientPlat.GameListAdapter.isWithHall)
            {

                AddToDownList("hall/audioclip");
                AddToDownList("hall/roombase");
                AddGameIconAsset();
                AddToDownList("hall/others");

                // With a hall, every bundle in the local version list is checked as well. The
                // duplicate check in AddToDownList stops a hall bundle that also appears there
                // from being queued twice.
                List<VersionItem> list = AssetManager.Instance.LocalVersion.VersionItems;
                for (int index = 0; index < list.Count; index++)
                {
                    string BundleName = list[index].AssetBundleName;
                    AddToDownList(BundleName);
                }
            }

            CheckDownIndex = 0;
            HNLogger.Log("需要下载资源的个数:" + CheckDownList.Count, "AssetDown", "AddCheckDownAssetList");
        }

        public virtual void AddToDownList(string BundleName)
        {
            // A bundle is queued only when it is missing, outdated or not fully written, and only
            // once.
            if (!LocalBundleAvaible(BundleName) && !CheckDownList.Contains(BundleName))
            {
                CheckDownList.Add(BundleName);
            }
        }
        public virtual void AddToDownList(string[] BundleName)
        {
            if (BundleName != null && BundleName.Length > 0)
            {
                for (int index = 0; index < BundleName.Length; index++)
                {
                    string bundle = BundleName[index];
                    AddToDownList(bundle);
                }
            }

        }
        /// <summary>
        /// Both collection overloads end in the single-name overload, which is virtual, so a
        /// subclass override applies to every element.
        /// </summary>
        public virtual void AddToDownList(List<string> BundleName)
        {
            if (BundleName != null && BundleName.Count > 0)
            {
                AddToDownList(BundleName.ToArray());
            }
        }

        public virtual void BeginCheckDown()
        {
            CheckDownIndex = 0;
            // Starts only the first bundle. The rest follow only as the owner calls CheckNextDown.
            if (CheckDownList.Count > 0)
            {
                string BundleName = CheckDownList[CheckDownIndex];
                DownAsset(BundleName);
            }
        }

        /// <summary>
        /// Empty string when the list is empty or the index has run past the end.
        /// </summary>
        public string CurrentDownAssetName
        {
            get
            {
                if (CheckDownList.Count == 0)
                {
                    return string.Empty;
                }
                if (CheckDownIndex < CheckDownList.Count && CheckDownIndex >= 0)
                {
                    string item = CheckDownList[CheckDownIndex];
                    return item;
                }
                return string.Empty;
            }

        }

        public void CheckNextDown()
        {
            // The index moves before the end check, so after the last bundle it equals Count and
            // CheckDownIsOver reports true. Example: with 3 bundles, the call made at index 2 sets
            // it to 3 and starts nothing.
            CheckDownIndex++;
            if (!CheckDownIsOver())
            {
                string AssetBundleName = CheckDownList[CheckDownIndex];

                string str = string.Format("当前指针:{0},下载资源:{1}", CheckDownIndex, AssetBundleName);
                HNLogger.Log(AssetBundleName, "AssetDown", "CheckNextDown");
                DownAsset(AssetBundleName);
            }

        }

        public int GetCheckDownTotalCount()
        {
            return CheckDownList.Count;
        }

        public bool CheckDownIsOver()
        {
            if (CheckDownList.Count == 0)
            {
                return true;
            }
            if (CheckDownIndex < CheckDownList.Count)
            {
                return false;
            }
            return true;
        }

        private void AddBaseMovies()
        {
            AddToDownList("hall/hnhall");
            AddToDownList("hall/hnroom");
        }



        private void AddGameIconAsset()
        {
            AddToDownList("hall/gameiconbase");
        }




        private void AddRoomAsset()
        {


            // Added without the availability and duplicate checks that AddToDownList applies.
            CheckDownList.Add("hall/roombase");//自建房间图标和底框

            List<int> SelectIDList = GameManager.Instance.SelectedGames;
            for (int index = 0; index < SelectIDList.Count; index++)
            {
                int NameID = SelectIDList[index];
                string BundleName = AssetBundleStr.GetRoomBundle(NameID);
                AddToDownList(BundleName);
            }
        }

        private void AddDeskAsset()
        {
            List<int> SelectIDList = GameManager.Instance.SelectedGames;
            for (int index = 0; index < SelectIDList.Count; index++)
            {
                int NameID = SelectIDList[index];
                string BundleName = AssetBundleStr.GetDeskBundle(NameID);
                AddToDownList(BundleName);
            }
        }



        public virtual void DestroySelf()
        {
            // AssetDowning is static, so this reaches threads started by every downloader
            // instance, not just this one.
            foreach (DownloadThread thread in AssetDowning.Values)
            {
                thread.DestroySelf();
            }
        }

        /// <summary>
        /// Key presence is the is-downloading test throughout. StartLoading adds entries and
        /// OnDownComplete removes them.
        /// </summary>
        protected static Dictionary<string, DownloadThread> AssetDowning = new Dictionary<string, DownloadThread>();
        public string GetDownSpeed()
        {
            // Reports only the speed of the check list's current bundle, and "0b/s" when that
            // bundle is not downloading.
            if (AssetDowning.ContainsKey(CurrentDownAssetName))
            {
                return AssetDowning[CurrentDownAssetName].GetDownSpeed();
            }
            return "0b/s";
        }

        public float GetDownProcess(string AssetBundleName)
        {
            // Reads 0 for a bundle that has finished or never started, since it has no entry.
            if (AssetDowning.ContainsKey(AssetBundleName))
            {
                return AssetDowning[AssetBundleName].progress;
            }
            return 0;
        }

        public bool IsDeCompress()
        {
            if (AssetDowning.ContainsKey(CurrentDownAssetName))
            {
                return AssetDowning[CurrentDownAssetName].IsDecompress;
            }
            return false;

        }

        public void DownAsset(string AssetBundleName)
        {

            // Checked first so a bundle that is already downloading is not registered twice,
            // because Dictionary.Add in StartLoading throws on a repeated key.
            if (AssetIsDowning(AssetBundleName))
            {
                HNLogger.Log("正在下载中 :" + AssetBundleName, "AssetDown", "AssetBundleName");
                return;
            }
            HNLogger.Log("Start Down Asset :" + AssetBundleName, "AssetDown", "AssetBundleName");

            // LocalBundleAvaible may delete an outdated copy here, in which case the bundle is
            // downloaded again. A usable bundle gets a success event without any thread or
            // OnDownComplete call.
            if (LocalBundleAvaible(AssetBundleName))
            {
                AssetBundleIsUsable(AssetBundleName);
            }
            else
            {
                StartLoading(AssetBundleName, OnDownComplete);
            }
        }

        /// <summary>
        /// 本地文件是否可用
        /// </summary>
        /// <param name="AssetBundleName"></param>
        /// <returns></returns>
        public bool LocalBundleAvaible(string AssetBundleName)
        {
            // Order matters. The version check runs only on an existing file, and a bundle that
            // CheckLatestAssetAvailbale flags is deleted before false is returned, so the caller
            // fetches a fresh copy. A file still being written also reads as unavailable but is
            // not deleted.
            bool isExist = AssetManager.Instance.CheckLocalAssetExits(AssetBundleName);
            if (!isExist)
            {
                return false;
            }
            bool isOld = AssetManager.Instance.CheckLatestAssetAvailbale(AssetBundleName);
            if (isOld)
            {
                AssetManager.Instance.DeleteLocalBundle(AssetBundleName);
                return false;
            }
            //需要在写完成之后
            if (!AssetManager.Instance.isWritingFinished(AssetBundleName))
            {
                HNLogger.Log(AssetBundleName + "下载未完成，需要重新下载", "AssetDown", "LocalBundleAvaible");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 本地文件是否存在
        /// </summary>
        /// <param name="AssetBundleName"></param>
        /// <returns></returns>
        public bool LocalBundleIsExit(string AssetBundleName)
        {
            // Unlike LocalBundleAvaible, this ignores versions and never deletes.
            bool isExist = AssetManager.Instance.CheckLocalAssetExits(AssetBundleName);
            bool isFinish = AssetManager.Instance.isWritingFinished(AssetBundleName);
            return isExist && isFinish;
        }

        /// <summary>
        /// 判断资源是否正在下载
        /// </summary>
        /// <returns></returns>
        public bool AssetIsDowning(string AssetBundleName)
        {
            return AssetDowning.ContainsKey(AssetBundleName);
        }

        //不存在其下载，开始下载，或者下载后继续下载
        public void StartLoading(string AssetBundleName, CallBackArg<DownloadThread> callback)
        {
            HNLogger.Log("开始下载资源：" + AssetBundleName, "AssetDown", "StartLoading");           
            string writePath = AssetManager.Instance.GetWritePath(AssetBundleName);
            string www_path = AssetManager.Instance.GetAssetPath(AssetBundleName, false);
            DownloadThread thread = new DownloadThread(writePath, www_path, true, callback, AssetBundleName);
            // Registered before the notice, so the bundle already counts as downloading by the
            // time AssetAutoDown reacts.
            AssetDowning.Add(AssetBundleName, thread);
            StartDownNotice(AssetBundleName);
        }

        private void StartDownNotice(string AssetBundleName)
        {
            AssetAutoDown.Instance.OtherDownNotice(AssetBundleName);
        }

        protected virtual void OnDownComplete(DownloadThread down)
        {
            HNLogger.Log("下载资源回调:" + down.AssetBundleName, null, null);
            // The event is triggered before the local version is updated and before the entry
            // leaves AssetDowning.
            HallEvent.HNDownAssetComplete evt = new HallEvent.HNDownAssetComplete();
            evt.AssetBundleName = down.AssetBundleName;
            evt.isHaveError = down.hasError;
            evt.isSuccess = !down.hasError;
            evt.ErrorTip = down.GetErrorTip();
            evt.FilePath = down.filePath;
            evt.ErrorCode = down.errorCode;
            EventCenter.Instance.TriggerEvent(evt);
            // On error the local bundle is deleted and the local version is left unchanged.
            if (!down.hasError)//下载成功，刷新本地资源,未下载完成之前不刷新版本
            {
                AssetManager.Instance.UpdateLocalVersion(down.AssetBundleName, true);
            }
            else
            {
                HNLogger.Log("资源下载出现异常", "AssetDown", "OnDownComplete");
                AssetManager.Instance.DeleteLocalBundle(down.AssetBundleName);
            }
            AssetDowning.Remove(down.AssetBundleName);

        }

        private void AssetBundleIsUsable(string AssetBundleName)
        {

            // FilePath and ErrorCode keep their defaults here, unlike the event built in
            // OnDownComplete.
            HallEvent.HNDownAssetComplete evt = new HallEvent.HNDownAssetComplete();
            evt.AssetBundleName = AssetBundleName;
            evt.isHaveError = false;
            evt.isSuccess = true;
            evt.ErrorTip = string.Empty;
            EventCenter.Instance.TriggerEvent(evt);
        }

        public static bool isOnWifi = true;
        /// <summary>
        /// Unity's ReachableViaLocalAreaNetwork covers both Wi-Fi and cable, so any local-network
        /// connection counts. The result is cached in isOnWifi for AssetAutoDown's Waiting check.
        /// </summary>
        public static bool isWifi()
        {
            bool result = (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
            isOnWifi = result;
            return result;
        }
    }

}
