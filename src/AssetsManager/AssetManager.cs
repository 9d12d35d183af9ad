#region 模块信息
//*********************************************************************************
//// Description  : 管理AssetBundle ,AssetDown。 资源加载入口
///                 一个AssetBundle 的加载过程
///                 1. 根据AssetBundle名称检查本地是否已经存在资源
///                 2. 已经存在 验证资源版本，服务器上的版本是否一致
///                 3. 不存在 加载服务器上的AssetBundle
///                 如果是更新界面，加载玩后需要保存在本地
//*********************************************************************************
#endregion
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using ClientPlat;
using System.Text;
using Tools;
using EventHandleModel;
using System.Xml;
using System.Xml.Serialization;

namespace AssetsManager
{
	/// <summary>
	/// Keeps a single persistent component that finds asset bundles and version files under the
	/// app's persistent data folder, syncs a local version XML with a copy downloaded from the
	/// server, and loads bundles on request. The Instance getter sets up all paths. Initialize
	/// reads the local version first and then downloads the server version. Parsing that version
	/// decides whether to prompt for an app update, wipe the downloaded bundles, or merge the game
	/// and bundle lists, and then raises an init-finished event. Requests check the LoadedAssets
	/// cache first. On a miss, a sync or async IAssetLoading is registered in LoadingAssets under
	/// the bundle name, and its completion callback removes it, loads the named asset, invokes the
	/// request callback and raises a loaded event. Unloading removes cache entries, but bundle
	/// types that IsReserved matches are never unloaded.
	/// </summary>
	public class AssetManager : MonoBehaviour
	{
		/// <summary>
		/// 根路径
		/// </summary>
        private string m_BaseLocalDownloadingURL = string.Empty;

		/// <summary>
		/// 资源存放路径
		/// </summary>
        public const string kAssetBundlesPath = "/AssetBundles/";

		/// <summary>
		/// 广告图片
		/// </summary>
		public const string kAdvertisePath = "/Advertisement/";

		/// <summary>
		/// 分享图片
		/// </summary>
		public const string kScreenShotPath = "/ScreenShots/";

		/// <summary>
		/// 写资源路径 更新时这个路径中下载的文件 永久路径
		/// </summary>
        private string WriteRoot = string.Empty; 

		/// <summary>
		/// 记录正在更新的资源
		/// </summary>
		private Dictionary<string, IAssetLoading> LoadingAssets = new Dictionary<string, IAssetLoading>();

		/// <summary>
		/// 记录已经加载的资源 其他已经加载的资源
		/// 所有的AssetBundle资源加载都还是用首先检查这个缓冲区 
		/// 如果没有再加载
		/// </summary>
		private Dictionary<string, AssetInfo> LoadedAssets = new Dictionary<string, AssetInfo>();

        /// <summary>
        /// Set by InitPath for the running platform. It is the sub-folder in every bundle path, and
        /// LoadConfig also uses it as the name of the manifest bundle.
        /// </summary>
        public string platformFolderForAssetBundles;

		/// <summary>
		/// Gets or sets the asset bundle manifest object.
		/// </summary>
		/// <value>The asset bundle manifest object.</value>
		public AssetBundleManifest AssetBundleManifestObject { 
			get{ return m_AssetBundleManifest;}
			set{ m_AssetBundleManifest = value;}
		}

        /// <summary>
        /// 资源管理器实例
        /// </summary>
        private static AssetManager instance = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static AssetManager Instance
        {
			get
            {
                // The first access creates a persistent GameObject and adds this component. Unity
                // runs Awake during AddComponent, so AssetDown exists before InitPath runs. Paths
                // are set only when the object is created through this getter.
                if (instance == null)
                {
                    GameObject go = new GameObject("AssetManager");
                    instance = go.AddComponent<AssetManager>();
                    DontDestroyOnLoad(go);
                    // InitPath must run before any path helper; otherwise the read and write roots
                    // and the platform folder are still empty strings.
                    instance.InitPath();
                }
                return instance;
            }
		}

        /// <summary>
        /// Created in Awake. Inside this class the plain name AssetDown binds to this field, which
        /// is why the static singleton is reached through the fully qualified type name further
        /// down.
        /// </summary>
        public AssetDown AssetDown;
       
        /// <summary>
        /// GetConfigPath joins this file name under /AssetBundles/ for both the local copy and the
        /// server copy, with no platform folder.
        /// </summary>
        public const string AppVersion = "AppVersion.xml";

        /// <summary>
        /// Null until InitCallback finds a manifest in the config bundle. UnloadDependencies
        /// dereferences it.
        /// </summary>
        private AssetBundleManifest m_AssetBundleManifest = null;

        /// <summary>
        /// Read from the persistent XML by LoadLocalVersion and may remain null. PaerseSeverVersion
        /// replaces it with the server object when it is null or when the server bundle version is
        /// higher.
        /// </summary>
        public VersionManager LocalVersion;

        /// <summary>
        /// Assigned a fresh object on every parse of the downloaded XML, before the parse runs, so
        /// after a failed parse it holds a partially filled instance.
        /// </summary>
        public VersionManager SeverVersion;

		#region MonoBehaviour Function

        /// <summary>
        /// Runs inside AddComponent, before InitPath.
        /// </summary>
        void Awake()
		{
			AssetDown = new AssetDown();
        }

        /// <summary>
        /// Returns before the result is known. Completion or failure is reported later through
        /// dialogs or the init-finished event raised by PaerseSeverVersion.
        /// </summary>
        public void Initialize()
        {
            HNLogger.Log("Initialize  AssetManager begin!");
            
            DontDestroyOnLoad(gameObject);

            LoadVersion();
            
        }

        void LoadVersion()
        {
            // The local version must be read first, because PaerseSeverVersion compares against
            // LocalVersion and substitutes the server copy when it is null.
            LoadLocalVersion();
            loadSeverVersionsync();
        }
             
        /// <summary>
        /// Loads the config.
        /// </summary>
        public void LoadConfig()
        {
                // The manifest bundle is named after the platform folder. It is sent straight to
                // RequestLoading with sync and isLoadingAssetBundleManifest set to true, so the
                // cache lookup in Request is skipped.
                AssetInfo info = new AssetInfo(platformFolderForAssetBundles);
                AssetRequest request = new AssetRequest(info, InitCallback);
                RequestLoading(request,true,true);
        }

        /// <summary>
        /// Inits the callback.
        /// AssetBundleManifest文件的下载回调函数 必须在下载之后调用 否则资源路径的相关信息将是错误的
        /// </summary>
        /// <param name="info">Info.</param>
        void InitCallback(AssetRequest request)
        {
            // When the bundle failed to load, the only button of the dialog quits the application,
            // and the manifest stays unset.
            AssetInfo info = request.info;
			AssetBundle bundle = info.Bundle;
			if (bundle == null) {
				
				string msg = string.Format ("加载 {0} 失败，不能初始化 AssetManager，程序将退出", info.AssetBundleName);
				HNLogger.ErrorInfo(msg, "AssetManager", "InitCallback");
				ShowMesageBox (msg, QuitGame, null, true);
				return;
			}
			// "AssetBundleManifest" is the fixed asset name Unity gives the manifest inside the
			// platform manifest bundle.
			AssetBundleManifest temp = bundle.LoadAsset<AssetBundleManifest> ("AssetBundleManifest");
			// A missing manifest keeps whatever value was set before, so a later success message
			// may refer to an older manifest.
			if (temp != null) {
				AssetBundleManifestObject = temp;
			}

            if (AssetBundleManifestObject != null)
            {
                HNLogger.Log("init AssetBundleManifestObject finished!");
            }
            else
            {
                HNLogger.ErrorInfo("init AssetBundleManifestObject failed!");
            }
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <returns>The XM.</returns>
        /// <param name="path">Path.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T ReadXML<T> (string path) 
		{
			// Exceptions from a missing file or malformed XML propagate to the caller;
			// LoadLocalVersion catches them.
			XmlSerializer xs = new XmlSerializer (typeof(T));
			using (StreamReader reader = new StreamReader (path))
			using (XmlReader xmlReader = XmlReader.Create (reader))
			{
				return (T)xs.Deserialize (xmlReader);
			}

		}

		#endregion MonoBehaviour Function

		#region 版本数据

        public void LoadLocalVersion ()
		{
            // Reads persistentDataPath/AssetBundles/AppVersion.xml. Without that file the
            // downloaded bundles cannot be matched to versions, so they are deleted and
            // LocalVersion stays null.
            string file = GetConfigPath(AppVersion);
            try {
				if (File.Exists (file)) {
                    LocalVersion = ReadXML<VersionManager>(file);
					LocalVersion.Init ();
				} else {
					string info = string.Format("不存在文件:{0}",file);
					HNLogger.Log (info, "AssetManager", "LoadLocalVersion");
					DeletLocalAsset ();
				}
			}
			catch (Exception ex) {
				string info = ex.Message;
				HNLogger.LogException (ex);
				DeletLocalVersion();
				DeletLocalAsset ();

			}

		
		}

		private void DeletLocalVersion ()
		{
            // Failures while deleting are swallowed, so a locked file leaves the bad version in
            // place silently.
            string file = GetConfigPath(AppVersion);
			if (File.Exists (file)) {
				try
				{
					File.Delete(file);
				}
				catch(Exception)
				{
                  
				}
			}
			
		}

		public string GetAdvertiseMentCacheDir ()
		{
			// Only builds the path persistentDataPath + "/Advertisement/" and does not create the
			// directory.
			StringBuilder sb = new StringBuilder();
			sb.Append(GetWriteRelativeRoot());
			sb.Append(kAdvertisePath);
			return sb.ToString();
		}

		/// <summary>
		/// Caches the screenshot directory after the first call; the directory is created only
		/// during that first computation.
		/// </summary>
		string _SharePath = string.Empty;
		public string SharePicPath() {
			if (string.IsNullOrEmpty(_SharePath))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(GetWriteRelativeRoot());
				sb.Append(kScreenShotPath);
				_SharePath = sb.ToString();
				try
				{
					if (!Directory.Exists(_SharePath)) {
						Directory.CreateDirectory(_SharePath);
					}
				}
				catch (System.Exception ex) {
					// After a creation failure, _SharePath is already assigned. The next call
					// therefore skips this block and returns _SharePath + "/share_icon.png"
					// instead of this fallback.
					Debug.LogException(ex);
					return Application.persistentDataPath + "share_icon.png";
				}
			}
			return _SharePath + "/share_icon.png";
		}

		/// <summary>
		/// 判断广告图片是否存在
		/// </summary>
		/// <returns><c>true</c>, if image exist was advertiseMented, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public bool AdvertiseMentImageExist (string path,out string savepath)
		{
			// The argument is appended straight after the trailing slash of the cache dir, so pass
			// a relative file name: "a.png" gives persistentDataPath/Advertisement/a.png.
			savepath = GetAdvertiseMentCacheDir() + path;
			if (File.Exists(savepath))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 删除本地资源文件
		/// </summary>
		private void DeletLocalAsset ()
		{
			
			// Deletes persistentDataPath/AssetBundles/<platform folder> recursively. The version
			// file one level up is left alone.
			StringBuilder sb = new StringBuilder ();
            sb.Append(GetWriteRelativeRoot());
			sb.Append (kAssetBundlesPath);
			sb.Append (Instance.platformFolderForAssetBundles);
			HNLogger.Log ("删除所有资源文件", "AssetManager", "DeletLocalAsset");
			if (Directory.Exists (sb.ToString()))
			{
				Directory.Delete (sb.ToString (),true);
			}
		
			
		}

		public void loadSeverVersionsync ()
		{
            // With isLocal false, the root is DownLoadUpdateAddress when IsUserServerUpdateAddress
            // is set and that address is non-empty; otherwise it is BaseWebDownloadingURL.
            string file = GetConfigPath(AppVersion,false);
            HNLogger.Log(file, "AssetManager", "loadSeverVersionsync");

			// The download runs asynchronously, and DownSeverVersionCallback handles the result.
			HNHttpDwon.DoGet (file, DownSeverVersionCallback, "application/octet-stream").StartDown();
		}

		void DownSeverVersionCallback (HNHttpDwon down)
		{
			// A network error shows a dialog, dispatched through Loom to the main thread, that
			// quits the game. No init-finished event is raised.
			if (down.HaveError)
			{
                Loom.DispatchToMainThread(() => ShowMesageBox("网络异常，请重新进入游戏！",QuitGame,null,true),false,true);
				return;
			}

			string xml = down.GetResponseText ();
			PaerseSeverVersion (xml);
	
		}

		private void PaerseSeverVersion (string xmlStr)
		{
			HNLogger.Log (xmlStr, "AssetManager", "LoadSeverVersion");
            try
            {
                // Any exception while parsing or initialising the server version skips all later
                // steps, including the init-finished event, and offers the app update or quit.
                SeverVersion = new VersionManager();
                SeverVersion.ParseXml(xmlStr);
                SeverVersion.Init();
            }
            catch(Exception ex)
            {
                /// 解析异常，玩家需要更新
                {
                    HNLogger.Log(ex.Message + "/n/n" + ex.StackTrace);
                    int updateindex = 1;
                    string msg = "发现新版本,立即更新?" ;
                    Loom.DispatchToMainThread(
                        () => MessageBox.Show(msg, AppUpdate, QuitGame,false),
                        false, true);
                }
                return;
            }
			
			// On a first run, the server object itself becomes the local version and is written
			// out, so both references point to the same object and the comparisons below find no
			// difference.
			if (LocalVersion == null)
			{
				LocalVersion = SeverVersion;
				SeverVersion.WriteVersionToLocal(false);
			}
            // The forced app update is checked before the bundle check and returns early, so the
            // init-finished event is not raised while an update is pending.
            if (AppUpdateAvailable())
            {
                HNLogger.Log("检测到有强制更新");
                int updateindex = 0;
                string msg = "发现新版本,立即更新?";
                Loom.DispatchToMainThread(
                 () => MessageBox.Show(msg, AppUpdate, QuitGame, "更新", "退出", false),
                 false, true);
                return; 
               
            }

            // Server bundle version 5 against local 4 wipes every downloaded bundle and adopts and
            // persists the server version, so each bundle is fetched again.
            if (BundleUpdateAvailable())
            {
                DeletLocalAsset();
                LocalVersion = SeverVersion;
                SeverVersion.WriteVersionToLocal(false);
            }

            #region 检查子游戏资源状态， 判断是否可以添加新游戏过去

            Dictionary<int, GameAssetItem> list = SeverVersion.MapGameList;
            List<int> localGameIds = LocalVersion.GetAllGames();
            // New games are merged only when the server lists more games than the local version.
            // For example, server {1,2,3} against local {1,2} adds game 3 and then refreshes the
            // available games.
            if (list.Count > localGameIds.Count)
            {
                GameAssetItem lastitem = null;
                 foreach (var item in list)
                    {
                        // Both the game-id list and the dictionary are checked, so Add never
                        // throws on a key already in MapGameList.
                        if (!localGameIds.Contains(item.Key) && !LocalVersion.MapGameList.ContainsKey(item.Key))
                        {
                            LocalVersion.MapGameList.Add(item.Key, item.Value);
                            lastitem = item.Value;
                        }
                    }
                 if (lastitem != null)
                 {
                     LocalVersion.UpdateAvailbeGames();
                 }
            }
            #endregion
            #region 检查资源状态， 判断是否可以添加新游戏过去

            List<VersionItem> ServerList = SeverVersion.VersionItems;
            List<VersionItem> LocalList = LocalVersion.VersionItems;
            
            // List.Equals is reference equality, so a non-empty server list replaces the local
            // contents whenever the two lists are different objects. When both versions are the
            // same object, the guard prevents clearing the list that is about to be copied.
            if (ServerList.Count > 0 && !ServerList.Equals(LocalList) )
            {
                LocalList.Clear();
                LocalList.AddRange(ServerList);
            }
            #endregion

            // Reaches the static singleton of the AssetDown type, not the field of the same name.
            AssetsManager.AssetDown.Instance.InitCheckDownAssetList ();

			// Reached only when the server version parsed and no forced app update is pending.
			// Listeners learn from this event that both versions are ready.
			HallEvent.HNAssetManagerInitFinishedEvent initfinishEvent = new HallEvent.HNAssetManagerInitFinishedEvent();
            initfinishEvent.Result = true;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(initfinishEvent);
		}

        private static bool ItemsContainItem(ref List<VersionItem> lst,string name)
        {
            // Linear scan. string.CompareTo is a culture-sensitive comparison and returns 0 when
            // the names match, which ends the search at the first match.
            for (int i = lst.Count, j = 0; j < i; j++)
            {
                if (lst[j].AssetBundleName.CompareTo(name) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 提示框
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="confirmEvent">Confirm event.</param>
        /// <param name="CancelEvent">Cancel event.</param>
        /// <param name="isOnlyConfirm">If set to <c>true</c> is only confirm.</param>
        void ShowMesageBox (string msg, CallBack confirmEvent = null, CallBack CancelEvent = null, bool isOnlyConfirm = false)
		{
			// Null callbacks are wrapped in lambdas that check for null, so MessageBox always
			// receives non-null delegates.
			MessageBox.Show(msg,
				() => { if (confirmEvent != null) confirmEvent(); },
				() => { if (CancelEvent != null) CancelEvent(); },
				false);
		}

        /// <summary>
        /// 确认资源包是否需要更新
        /// </summary>
        /// <returns><c>true</c>, if update available was bundle d, <c>false</c> otherwise.</returns>
        public bool BundleUpdateAvailable()
        {
            // Returns false outside the hall build, when there is no server version, or when the
            // server bundle version is 0. It is true only when the server version is strictly
            // greater, and LocalVersion must be non-null at that point.
            if (!GameListAdapter.isWithHall) return false;
            if(SeverVersion == null)
            {
                string Message = string.Format("服务器资源版本控制为空，不更新程序");
                HNLogger.Log(Message, "AssetManager", "CheckAppUpdate");
                return false;
            }
            if (SeverVersion.BundleVersion.CurrentVersion == 0) 
                return false;

            if (SeverVersion.BundleVersion.CurrentVersion > LocalVersion.BundleVersion.CurrentVersion)
                return true;

            return false;
        }

        /// <summary>
        /// 确认应用是否需要更新
        /// </summary>
        /// <returns></returns>
        public bool AppUpdateAvailable()
        {
            if (!GameListAdapter.isWithHall) return false;
            if (SeverVersion == null)
            {
                string Message = string.Format("服务器资源版本控制为空，不更新程序");
                HNLogger.Log(Message, "AssetManager", "CheckAppUpdate");
                return false;
            }

            // The server app version is compared only with the fixed value 2.81, never with the
            // local version: 2.9 returns true and 2.81 returns false.
            if (SeverVersion.AppVersion.CurrentVersion > 2.81) return true;

            return false;
        }

        void QuitGame ()
		{
            HNLogger.Log("取消强制更新，程序退出");
            // Destroys every in-flight loader and empties the registry before quitting.
            foreach (var load in LoadingAssets.Values)
            {
                load.DestroySelf();
            }
            LoadingAssets.Clear();
            Application.Quit();
		}

		void AppUpdate()
		{
            // An empty update URL makes this do nothing, and the dialog that called it is already
            // closed.
            string packageUrl = SeverVersion.UpdateUrl.CurrentUrl;
            if (!string.IsNullOrEmpty(packageUrl))
                PackageManager.Instance.StartDownload(packageUrl);

		}

		#endregion 版本数据

		#region 缓冲 管理

        /// <summary>
        /// Request the specified assetName, callback, resName, type and Sync.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="resName">Name of the res.</param>
        /// <param name="type">Type.</param>
        public void Request(string assetName, CallBackArg<AssetRequest> callback = null, 
                            string resName = "" ,System.Type type = null ,CallBack onFinish = null,bool Sync = true)
        {
            // resName names the asset inside the bundle. When it or type is missing, only the
            // bundle is loaded and the callback receives the request with no target.
            AssetInfo info = new AssetInfo(assetName);

            AssetRequest request = new AssetRequest(info, callback);
            request.assetName = resName;
            request.type = type;
            request.SetOnFinished(onFinish);
            Request(request, Sync);
        }

		/// <summary>
		/// Request the specified assetName
		/// Asynch
		/// </summary>
		/// <param name="assetName">Asset name.</param>
		public void Request(AssetRequest request, bool Sync = true)
        {
            // Invalid requests are dropped without invoking any callback.
            if (request == null || request.info == null
                || string.IsNullOrEmpty(request.info.AssetBundleName))
            {
                return;
            }

            string assetName = request.info.AssetBundleName;
            // On a cache hit, the cached AssetInfo replaces the request's own info and the loaded
            // event fires at once. The callback then runs from a coroutine, even when Sync is
            // true.
            AssetInfo _Asset = GetAssetFromCache(assetName);
            if (_Asset != null)
            {
                if (_Asset.Bundle != null)
                {
                    string info = string.Format("缓存中已经包含资源:{0},直接获取", assetName);
                    HNLogger.Log(info, "AssetManager", "Request");

                    request.info = _Asset;

                    //添加缓存之后发送加载成功消息
                    HallEvent.HNHallLocalAssetLoadedEvent loadedEvent = new HallEvent.HNHallLocalAssetLoadedEvent();
                    loadedEvent.isSuccess = true;
                    loadedEvent.ErrorCode = AssetLoadingError.NONE;
                    loadedEvent.LoadedBundel = assetName;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(loadedEvent);

                    StartCoroutine(ReadyCallBack(request));
                    return;
                }
                else
                {
                    // A cached entry without a bundle is evicted and the bundle is loaded again.
                    RemoveLoadedAsset(_Asset);
                }
            }
            RequestLoading(request, Sync);
        }

        private void RequestLoading(AssetRequest request , bool sync = false, bool isLoadingAssetBundleManifest = false)
        {
            string assetName = request.info.AssetBundleName;
            // A second request for a bundle that is already loading is not queued, so its callback
            // is not called by this class.
            if (AssetIsLoading(assetName))
            {
                HNLogger.WarningInfo("该请求已经发起:" + assetName, "AssetManager", "Request");
                return;
            }

            if (string.IsNullOrEmpty(assetName))
            {
                Debug.LogError("[RequestLoading]AssetBundleName is null");
                return;
            }
            // The loader always reads the local path
            // persistentDataPath/AssetBundles/<platform>/<name>, never the server address.
            string bundlePath = GetAssetPath(assetName, true);
            IAssetLoading loading = null;

            if (sync)
            {
                // The sync path finishes in OnRequestCallBackSync. The async path goes through
                // OnRequestCallBack, which defers the work to a coroutine.
                loading = new AssetLoadingSync();
                loading.Init(request, OnRequestCallBackSync);
            }
            else
            {
                loading = AssetLoading.Create();
                loading.Init(request, OnRequestCallBack);
            }
            loading.isLoadingAssetBundleManifest = isLoadingAssetBundleManifest;
            loading.LoadPath = bundlePath;
            // The loader is registered before StartLoad, so a loader that completes inside
            // StartLoad still finds its entry when the callback removes it.
            AddLoadingAsset(loading);
            loading.StartLoad();
        }

        private void OnRequestCallBack(IAssetLoading loading)
        {
            StartCoroutine(ReadyDestroyloading(loading));
        }

        IEnumerator ReadyDestroyloading(IAssetLoading loading)
        {
            AssetRequest request = loading.request;

            string assetName = request.info.AssetBundleName;
            // Removing the entry before waiting lets a new request for the same bundle start while
            // this one is finishing.
            RemoveLoadingAsset(loading);
            if (!loading.HaveError)
            {
                // The asset is loaded and the request callback invoked before the loaded event is
                // raised. On error, the request callback is not invoked at all.
                yield return StartCoroutine(ReadyCallBack(request));
            }
            else
            {
                // Only creation and IO errors delete the bundle file at the write path; other
                // error codes keep it.
                if (loading.Error == AssetLoadingError.CreatError || loading.Error == AssetLoadingError.IOError)
                {
                    HNLogger.Log("资源加载出现异常.删除本地文件:" + assetName, "AssetManager", "ReadyDestroyloading");
                    DeleteLocalBundle(assetName);
                }
            }
            HallEvent.HNHallLocalAssetLoadedEvent loadedEvent = new HallEvent.HNHallLocalAssetLoadedEvent();
            loadedEvent.isSuccess = !loading.HaveError;
            loadedEvent.ErrorCode = loading.Error;
            loadedEvent.LoadedBundel = assetName;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(loadedEvent);
            request.DestroySelf();
            loading.DestroySelf();
        }

        IEnumerator ReadyCallBack(AssetRequest request)
        {
            yield return StartCoroutine(LoadAssetRes(request));
            
            request.ReadCallBack();
            request.DestroySelf(); 
        }

        /// <summary>
        /// Any missing asset name, bundle or type ends the coroutine without setting target.
        /// ReadyCallBack still invokes the request callback.
        /// </summary>
        IEnumerator LoadAssetRes(AssetRequest request)
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(request.assetName))
            {
                isValid = false;
                yield break;
            }
            if(request.info == null || request.info.Bundle == null)
            {
                isValid = false;
                yield break;
            }
            if (request.type == null)
            {
                isValid = false;
                yield break;
            }

            if (isValid)
            {
                AssetBundle bundle = request.info.Bundle;
                string AssetName = request.assetName;
                System.Type type = request.type;

                AssetBundleRequest br = bundle.LoadAssetAsync(AssetName, type);
                yield return br;
                if (br.isDone)
                {
                    // A failed lookup is logged, and target is still assigned, as null.
                    if (br.asset == null)
                    {
                        string msg = string.Format("[AssetManager][LoadAssetRes]加载资源失败，资源名称：{0},类型:{1}",AssetName,type.ToString());
                        Debug.LogError(msg);
                    }
                    request.target = br.asset;
                }
            }
        }

        /// <summary>
        /// Mirrors ReadyDestroyloading, but runs inline within the loader's callback instead of a
        /// coroutine.
        /// </summary>
        private void OnRequestCallBackSync(IAssetLoading loading)
        {
            AssetRequest request = loading.request;

            string assetName = request.info.AssetBundleName;
            RemoveLoadingAsset(loading);
            if (!loading.HaveError)
            {
                ReadyCallBackSync(request);
            }
            else
            {
                if (loading.Error == AssetLoadingError.CreatError || loading.Error == AssetLoadingError.IOError)
                {
                    HNLogger.Log("资源加载出现异常.删除本地文件:" + assetName, "AssetManager", "ReadyDestroyloading");
                    DeleteLocalBundle(assetName);
                }
            }
            HallEvent.HNHallLocalAssetLoadedEvent loadedEvent = new HallEvent.HNHallLocalAssetLoadedEvent();
            loadedEvent.isSuccess = !loading.HaveError;
            loadedEvent.ErrorCode = loading.Error;
            loadedEvent.LoadedBundel = assetName;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(loadedEvent);
            request.DestroySelf();
            loading.DestroySelf();
        }

        /// <summary>
        /// Same checks as LoadAssetRes, using the blocking LoadAsset. The callback runs whether or
        /// not an asset was loaded.
        /// </summary>
        void ReadyCallBackSync(AssetRequest request)
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(request.assetName))
            {
                isValid = false;
            }
            if (request.info == null || request.info.Bundle == null)
            {
                isValid = false;
            }
            if (request.type == null)
            {
                isValid = false;
            }
            if (isValid)
            {
                AssetBundle bundle = request.info.Bundle;
                string AssetName = request.assetName;
                System.Type type = request.type;

                request.target = bundle.LoadAsset(AssetName, type);

            }
            request.ReadCallBack();
            request.DestroySelf();
        }


        #region 更新资源相关


        /// <summary>
        /// 资源正在更新
        /// </summary>
        /// <returns><c>true</c>, if latest asset available was checked, <c>false</c> otherwise.</returns>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        public bool CheckLatestAssetAvailbale(string AssetBundleName)
        {
            // Returns false without a server version and true without a local version. Otherwise
            // any difference counts, in either direction: server 3 against local 4 also returns
            // true. The write-finished flag is only logged.
            string Message = null;
            if (SeverVersion == null)
            {
                Message = "服务器版本控制为空";
                HNLogger.Log(Message, "AssetManager", "CheckLatestAssetAvailbale");
                return false;
            }

            if (LocalVersion == null)
            {
                Message = "本地版本控制为空";
                HNLogger.Log(Message, "AssetManager", "CheckLatestAssetAvailbale");
                return true;
            }


            double Version1 = SeverVersion.GetBundleVersion(AssetBundleName);
            double Version2 = LocalVersion.GetBundleVersion(AssetBundleName);

            bool isWritingFinished = LocalVersion.isWritingFinished(AssetBundleName);

            if (Version1 != Version2)
            {
                Message = string.Format("检测资源本地版本号,资源名称:{0},本地版本号:{1},服务器版本号:{2},是否已经完成写入:{3}", AssetBundleName, Version2, Version1, isWritingFinished);
                HNLogger.Log(Message, "AssetManager", "CheckLatestAssetAvailbale");
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// 资源下载完成
        /// </summary>
        /// <returns><c>true</c>, if dowmload finished was checked, <c>false</c> otherwise.</returns>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        public bool isWritingFinished(string AssetBundleName)
        {
            // LocalVersion must be non-null.
            return LocalVersion.isWritingFinished(AssetBundleName);
        }

        public void SetWritingFinished(string AssetBundleName,bool isFinished)
        {
            LocalVersion.SetWritingFinished(AssetBundleName, isFinished);
        }

        public void DeleteLocalBundle(string AssetBundleName)
        {
            // The same path as GetWritePath. Exceptions from File.Delete propagate to the caller.
            string assetPath = GetWritePath(AssetBundleName);
            if (File.Exists(assetPath))
            {
                string info1 = string.Format("删除已经存在文件：{0}", assetPath);
                HNLogger.Log(info1, "AssetManager", "DeleteLocalBundle");
                File.Delete(assetPath);
            }
        }

        public void DeleteAllLocalBundle()
        {
            // Removes the entire persistent AssetBundles folder, including AppVersion.xml.
            // DirectoryInfo.Delete throws when the folder is missing.
            string path = m_BaseLocalDownloadingURL + kAssetBundlesPath;
            DirectoryInfo directorInfo = new DirectoryInfo(path);
            directorInfo.Delete(true);
        }

        /// <summary>
        /// 初始化资源时，检查本地包的资源和文件系统中的资源的版本
        /// 如果本地包中的版本更新，则删除要文件系统中的版本文件，使用本地的文件
        /// </summary>
        /// <returns><c>true</c>, if local resource was initialized, <c>false</c> otherwise.</returns>
        public bool InitializeLocalResource()
        {
            // Returns true when the resources are usable now. False means a background copy has
            // started and its end is signalled by the HNInitializeComplate event.
            string path = m_BaseLocalDownloadingURL + "/AssetBundles/AppVersion.xml";
            //判断平台资源目录是否存在
            if (File.Exists(path))
            {
                string local_version = Application.streamingAssetsPath + "/AssetBundles/AppVersion.xml";
                // The packaged resources are copied when the persistent version is older than the
                // packaged one. For example, 1.2 against 1.5 gives -1 and a copy.
                if (Compare2Version(path, local_version) < 0)
                {
                    //删除了重新拷贝一次
                    return CopyPackageResourceToLoacalPath();
                }
            }
            else
            {
                return CopyPackageResourceToLoacalPath();
            }
            return true;
        }


        protected static int Compare2Version(string version1,string version2)
        {
            try
            {
                XmlDocument doc1 = new XmlDocument();
                // Disabling the resolver stops XmlDocument from fetching external DTDs or entities
                // while loading.
                doc1.XmlResolver = null;
                doc1.Load(version1);
                XmlDocument doc2 = new XmlDocument();
                doc2.XmlResolver = null;
                doc2.Load(version2);

                XmlElement root1 = (XmlElement)doc1.SelectSingleNode(@"VersionManager/BundleVersion");
                XmlElement root2 = (XmlElement)doc2.SelectSingleNode(@"VersionManager/BundleVersion");
                if (root1 == null || root2 == null)
                {

                    // A missing BundleVersion node in the first document gives -1, and a missing
                    // one in the second gives 1.
                    return root1 == null ? -1 : 1;
                }
                else
                {

                    string android = string.Empty;

                    android = "AndroidVersion";

                    string version1Str = root1.GetAttribute(android);
                    string version2Str = root2.GetAttribute(android);
                    double version1D = Convert.ToDouble(version1Str);
                    double version2D = Convert.ToDouble(version2Str);
                    if (version1D > version2D) return 1;
                    else if (version1D < version2D) return -1;
                    else return 0;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            return 0;
        }

        /// <summary>
        /// 拷贝安装包资源到主目录下
        /// </summary>
        /// <returns><c>true</c>, if package resource to loacal path was copyed, <c>false</c> otherwise.</returns>
        public bool CopyPackageResourceToLoacalPath()
        {
            // The copy runs on a background thread, so false is returned at once to mean pending.
            // Without a packaged AssetBundles folder there is nothing to copy and true is
            // returned.
            string source = Application.streamingAssetsPath + kAssetBundlesPath;
            if (Directory.Exists(source))
            {
                string dest = m_BaseLocalDownloadingURL + kAssetBundlesPath;
                string source2 = Application.streamingAssetsPath + kAssetBundlesPath;
                MoveDetail move = new MoveDetail();
                move.source = source2;
                move.dest = dest;
                Thread move_thread = new Thread(new ParameterizedThreadStart(doMoveResource));
                move_thread.IsBackground = true;
                move_thread.Start(move);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the destination first so no stale files survive, then copies recursively. The
        /// completion event is triggered from this worker thread even after a failure.
        /// </summary>
        private void doMoveResource(object move)
        {
            
            try
            {
                MoveDetail detail = (MoveDetail)move;
                if (Directory.Exists(detail.dest))
                {
                    Directory.Delete(detail.dest,true);
                }
                CopyDirectory(detail.source, detail.dest);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
            
            HallEvent.HNInitializeComplate evt = new HallEvent.HNInitializeComplate();
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
        }
        /// <summary>
        /// Carries both paths to the worker thread, boxed through ParameterizedThreadStart's object
        /// argument.
        /// </summary>
        struct MoveDetail
        {
            public string source;
            public string dest;
        }

        private static void CopyDirectory(string srcDir, string tgtDir)
        {
            DirectoryInfo source = new DirectoryInfo(srcDir);
            DirectoryInfo target = new DirectoryInfo(tgtDir);

            // A target inside the source would copy into itself endlessly, so a case-insensitive
            // prefix match throws.
            if (target.FullName.StartsWith(source.FullName, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new Exception("父目录不能拷贝到子目录！");
            }

            if (!source.Exists)
            {
                return;
            }

            if (!target.Exists)
            {
                target.Create();
            }

            FileInfo[] files = source.GetFiles();

            for (int i = 0; i < files.Length; i++)
            {
                // Existing files in the target are overwritten.
                File.Copy(files[i].FullName, Path.Combine(target.FullName, files[i].Name), true);
            }

            DirectoryInfo[] dirs = source.GetDirectories();

            for (int j = 0; j < dirs.Length; j++)
            {
                CopyDirectory(dirs[j].FullName, Path.Combine(target.FullName, dirs[j].Name));
            }
        }



        /// <summary>
        /// 更新本地资源版本
        /// </summary>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        /// <param name="isWritingFinished">If set to <c>true</c> is writing finished.</param>
        public void UpdateLocalVersion(string AssetBundleName, bool isWritingFinished)
        {
            // Copies the server version number of one bundle into the local version and rewrites
            // the file. Both versions must be non-null.
            double Version = SeverVersion.GetBundleVersion(AssetBundleName);
            LocalVersion.SetBundleVersion(AssetBundleName,Version,isWritingFinished);
            LocalVersion.WriteVersionToLocal(false);
        }


        #endregion



        /// <summary>
        /// 记录正在更新的资源
        /// </summary>
        /// <returns><c>true</c>, if asset is loading was ared, <c>false</c> otherwise.</returns>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        public bool AssetIsLoading(string AssetBundleName)
        {
            return LoadingAssets.ContainsKey(AssetBundleName);
        }

        public IAssetLoading GetLoadingAsset(string AssetBundleName)
        {
            if (AssetIsLoading(AssetBundleName)) {
                return LoadingAssets[AssetBundleName];
            }
            return null;
        }

        /// <summary>
        /// Keyed by bundle name. Returns false for invalid requests or a name that is already
        /// loading, and the existing loader stays.
        /// </summary>
        private bool AddLoadingAsset(IAssetLoading loading)
        {
            AssetRequest request = loading.request;
            if (request == null || request.info == null
                || string.IsNullOrEmpty(request.info.AssetBundleName))
            {
                return false;
            }
            if (AssetIsLoading(request.info.AssetBundleName))
            {
                return false;
            }
            LoadingAssets.Add(request.info.AssetBundleName, loading);
            return true;
        }

        /// <summary>
        /// 刷新缓冲区
        /// </summary>
        /// <param name="info">Info.</param>
        private bool RemoveLoadingAsset(IAssetLoading loading)
        {
            // Only the bundle name is used, so removal succeeds even when the registered loader is
            // a different object with the same name.
            AssetRequest request = loading.request;
            if (request == null || request.info == null
                || string.IsNullOrEmpty(request.info.AssetBundleName))
            {
                return false;
            }
            if (!AssetIsLoading(request.info.AssetBundleName))
            {
                return false;
            }
            LoadingAssets.Remove(request.info.AssetBundleName);
            return true;
        }


        /// <summary>
        /// 从缓冲区(已经加载)中获取资源
        /// </summary>
        /// <returns>The asset from cache.</returns>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        public AssetInfo GetAssetFromCache(string AssetBundleName)
        {
            if (AssetIsCached(AssetBundleName)) {
                return LoadedAssets[AssetBundleName];
            }
            return null;
        }
        /// <summary>
        /// 缓冲区中是否已经有加载好的资源
        /// </summary>
        /// <returns><c>true</c>, if asset is cached was ared, <c>false</c> otherwise.</returns>
        /// <param name="AssetBundleName">Asset bundle name.</param>
        public bool AssetIsCached(string AssetBundleName)
        {
            return LoadedAssets.ContainsKey(AssetBundleName);
        }

        /// <summary>
        /// 添加资源到缓冲区
        /// </summary>
        /// <param name="info">Info.</param>
        public bool AddLoadedAsset(AssetInfo info)
        {
            // The first registration wins: a duplicate name returns false and the entry is not
            // replaced.
            if (info == null
                || string.IsNullOrEmpty(info.AssetBundleName))
            {
                return false;
            }
            string AssetBundleName = info.AssetBundleName;
            if (AssetIsCached(AssetBundleName))
            {
                return false;
            }
            LoadedAssets.Add(AssetBundleName, info);
            return true;
        }

        public bool RemoveLoadedAsset(AssetInfo info)
        {
            if (info == null
                || string.IsNullOrEmpty(info.AssetBundleName))
            {
                return false;
            }
            string AssetBundleName = info.AssetBundleName;
            if (!AssetIsCached(AssetBundleName))
            {
                return false;
            }
            LoadedAssets.Remove(AssetBundleName);
            return true;
        }

		#endregion 缓冲 管理

		#region 卸载 AssetBundle

		#region 直接卸载Bundle

		/// <summary>
		/// 卸载所有的AssetBundle
		/// </summary>
        public void UnLoadAllAssetBundle (List<string> reserved = null)
        {
            // Names are collected first because unloading removes entries from LoadedAssets, which
            // cannot change while it is being enumerated. The caller's reserved list gets the
            // config bundle added to it.
            List<string> LoadedAssetNames = new List<string>();
            if (reserved == null) reserved = new List<string>();
            reserved.Add(AssetBundleStr.Config);
            foreach (string AssetName in LoadedAssets.Keys)
            {
                if (reserved.Contains(AssetName) )
                {
                    continue;
                }
                LoadedAssetNames.Add(AssetName);
            }
        
			for (int i = 0; i < LoadedAssetNames.Count; i++) {
				string item = LoadedAssetNames[i];
				UnloadAssetBundle (item);
			}
		}

		/// <summary>
		/// 卸载AssetBundle
		/// </summary>
		/// <param name="assetBundleName">Asset bundle name.</param>
		public void UnloadAssetBundle (string assetBundleName)
		{
			// Forces a full garbage collection after every bundle, so UnLoadAllAssetBundle
			// collects once per bundle.
			string info = string.Format("卸载 资源:{0}", assetBundleName);
			HNLogger.Log(info, "AssetManager", "UnloadAssetBundle");
			UnloadAssetBundleInternal (assetBundleName);
			System.GC.Collect();
		}

		protected void UnloadDependencies (string assetBundleName)
		{
			// Needs the manifest set by LoadConfig. Each dependency goes through the same reserved
			// check as a direct unload.
			string[] dependencies = this.AssetBundleManifestObject.GetAllDependencies(assetBundleName);
			if (dependencies.Length == 0)
			{
				return;
			}
			foreach (string dependency in dependencies)
			{
                UnloadAssetBundleInternal(dependency);
			}
		}

		protected void UnloadAssetBundleInternal (string assetBundleName)
		{
			// Reserved bundles are neither unloaded nor removed from the cache.
			if (IsReserved (assetBundleName)) {
				return;
			}
			AssetInfo info = this.GetAssetFromCache (assetBundleName);
			if (info == null) {
				string wrongInfo = string.Format("资源:{0}不存在",assetBundleName);
				HNLogger.ErrorInfo(wrongInfo, "AssetManager", "UnloadAssetBundleInternal");
				if(LoadedAssets.ContainsKey(assetBundleName)){
					LoadedAssets.Remove(assetBundleName);
				}
				return;
			}
			// The entry leaves the cache before UnLoad runs, so a Request made during unloading
			// loads the bundle again.
			RemoveLoadedAsset (info);
			info.UnLoad ();
		}

        public void ReleaseSomeMemory(string name)
        {
            // Unlike UnloadAssetBundleInternal, this skips the reserved check, calls UnLoadBundle
            // instead of UnLoad, and forces no garbage collection.
            AssetInfo info = this.GetAssetFromCache(name);
            if (info == null)
            {
                string wrongInfo = string.Format("资源:{0}不存在", "halluiprefab");
                HNLogger.ErrorInfo(wrongInfo, "AssetManager", "UnloadAssetBundleInternal");
                if (LoadedAssets.ContainsKey(name))
                {
                    LoadedAssets.Remove(name);
                }
                return;
            }
            RemoveLoadedAsset(info);
            info.UnLoadBundle();
        }

		/// <summary>
		/// 游戏图标和其他类型的资源不进行卸载
		/// </summary>
		/// <returns><c>true</c>, if reserved was ised, <c>false</c> otherwise.</returns>
		/// <param name="BundleName">Bundle name.</param>
		protected bool IsReserved (string BundleName)
		{
            // Game icon bundles and the Others type are kept. Every other type returned by
            // AssetBundleStr can be unloaded.
            AssetType type = AssetBundleStr.GetAssetType(BundleName);

            if (type == AssetType.GameIconItem) { 
                return true; 
            }

            if (type == AssetType.Others) { 
                return true; 
            }
			return false;
		}


		#endregion 直接卸载Bundle

		#endregion 卸载 AssetBundle

		#region 路径相关信息

    /// <summary>
    /// Inits the path.
    /// </summary>
		void InitPath ()
		{
            // Both the read root and the write root resolve to Application.persistentDataPath.
            platformFolderForAssetBundles = BaseLoader.GetPlatformFolderForAssetBundles(Application.platform);
            m_BaseLocalDownloadingURL = GetReadRelativeRoot(); 

            InitWriteRoot();
		}

        private string getAbsoluteURL(string Root)
        {
            // With Root "/data" and platform folder "P", this gives "/data/AssetBundles/P/".
            string bundlePath= string.Format("{0}{1}{2}/", Root, kAssetBundlesPath, platformFolderForAssetBundles);
            return bundlePath;
        }


        /// <summary>
        /// Gets the asset path.
        /// </summary>
        /// <returns>The asset path.</returns>
        /// <param name="name">Name.</param>
        /// <param name="isLocal">If set to <c>true</c> is local.</param>
        public string GetAssetPath(string name, bool isLocal)
		{
            // A local request for "ui" gives "/data/AssetBundles/P/ui". Remote roots follow the
            // same update-address rule as GetConfigPath.
            string bundlePath = null;
            if(isLocal)
            {
                bundlePath = getAbsoluteURL(m_BaseLocalDownloadingURL) + name;
            }
			else if (HNSingleton<PlatFormConfig>.Instance.IsUserServerUpdateAddress
                && !string.IsNullOrEmpty(HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress ))
            {
                bundlePath = getAbsoluteURL(HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress) + name;
            }
			else
			{
                bundlePath = getAbsoluteURL(HNSingleton<PlatFormConfig>.Instance.BaseWebDownloadingURL) + name;
            }
			return bundlePath;
		}

        /// <summary>
        /// 资源是否已经在沙河区下载
        /// </summary>
        /// <param name="AssetBundleName">资源名称</param>
        /// <returns></returns>
        public bool CheckLocalAssetExits(string AssetBundleName)
        {
            string file = GetWritePath(AssetBundleName);
            return File.Exists(file);
        }

        public string GetWritePath(string AssetBundleName)
        {
            // The same layout as the local asset path: "/data" and "ui" give
            // "/data/AssetBundles/P/ui".
            StringBuilder sb = new StringBuilder();
            sb.Append(GetWriteRelativeRoot());
            sb.Append(kAssetBundlesPath);
            sb.Append(Instance.platformFolderForAssetBundles);
            sb.Append("/").Append(AssetBundleName);

            string file = sb.ToString();
            return file;
        }



		/// <summary>
		/// Gets the config path.
		/// </summary>
		/// <returns>The config path.</returns>
		/// <param name="ConfigName">Config name.</param>
		public string GetConfigPath (string ConfigName, bool isLocal = true)
		{
			// Config files have no platform folder: the local AppVersion.xml resolves to
			// "/data/AssetBundles/AppVersion.xml".
			StringBuilder sb = new StringBuilder();
            string rootPath = null;
            if (isLocal)
            {
                rootPath = GetWriteRelativeRoot();
            }
			else if(HNSingleton<PlatFormConfig>.Instance.IsUserServerUpdateAddress  && !string.IsNullOrEmpty(HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress ))
			{
                rootPath = HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress;
            }
			else
			{
                rootPath = HNSingleton<PlatFormConfig>.Instance.BaseWebDownloadingURL;
            }
			sb.Append(rootPath);
			sb.Append(kAssetBundlesPath);
			sb.Append(ConfigName);
			return sb.ToString();
		}

        /// <summary>
        /// Inits the write root.
        /// </summary>
        private void InitWriteRoot()
        {
            string path = null ;
            path = Application.persistentDataPath;
			WriteRoot = path;
        }

        public string GetWriteRelativeRoot()
        {
            return WriteRoot;
        }

        /// <summary>
        /// Recomputed on each call instead of being read from a field.
        /// </summary>
        public string GetReadRelativeRoot()
        {
            string path = null;
            path = Application.persistentDataPath;
            return path;
        }


       
		#endregion 路径相关信息

        void OnDestroy()
        {
            // Tears down the AssetDown singleton together with this component.
            if (AssetsManager.AssetDown.Instance != null)
                AssetsManager.AssetDown.Instance.DestroySelf();
        }
    }
}
