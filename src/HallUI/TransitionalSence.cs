/*
 * Drives the loading screen that sits between the hall and game scenes. A static LoadLevel call
 * records the target and switches to the "Transitional" scene. The component there waits for the
 * game controller, then does one of two things. If no asset manifest is loaded, it fetches server
 * addresses over HTTP and logs in to the central server. Otherwise it goes straight to loading
 * hall or game bundles. From then on, EventCenter events (asset-manager init, per-bundle download
 * completion, local bundle loaded) advance a fixed chain of hall bundles, tracked in
 * currentBundleName and loadedCount. Three mode flags choose how CheckLoadingProcess moves the
 * slider on each FixedUpdate. When an async scene load reaches 0.9, Update activates it and
 * unloads the transitional scene; about a second later the object removes its listeners and
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using AssetsManager;
using ClientPlat;
using EventHandleModel;
using HallEvent;
using GarreTro;
using Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// Lives in the Transitional scene. Awake publishes it through Instance, and DelayStart marks
    /// it DontDestroyOnLoad, so it outlives the scene it came from until ReadyDestory destroys it.
    /// </summary>
    public class TransitionalSence : MonoBehaviour
    {
        public static TransitionalSence Instance;

        /// <summary>
        /// StartLoadResource waits on this every frame. GetHttpServerCallBack clears it once a
        /// server is selected and either no notice is shown or the notice allows login.
        /// </summary>
        private bool isFirstConnecting = true;
        public  AsyncOperation               async;
        private Slider                       slider;
        private Text                         tip;
        private Text                         countTip;
        private Text                         downSpeedTip;
        /// <summary>
        /// Static, so it carries over from LoadLevel to the new instance and chooses BeginLoadGame
        /// or BeginLoadHall. When true, NextLevelName must parse as an int game id, because
        /// BeginLoadGame, LoadGameError and OnDestroy all call int.Parse on it.
        /// </summary>
        public  static bool                  IsGame;
        /// <summary>
        /// Set once scene activation is allowed; after that, Update adds frame time to delay until
        /// it passes one second.
        /// </summary>
        private bool                         DestorysSelf;
        /// <summary>
        /// Denominator for the "(loaded/total)" text and for the progress target in
        /// CheckLoadingProcess. It is 5 for the hall chain (config, audioclip, gameiconbase,
        /// roombase, others), 2 for a game, or the download count reported by AssetDown.
        /// </summary>
        private int                          TotalLoadingCount = 5;
        /// <summary>
        /// HallAssetLoadedEvent treats this name like hall/others, as the end of the chain. With
        /// its initial value it matches only a bundle literally named "-1".
        /// </summary>
        private string                       queueBundleName   = "-1";

        [SerializeField] private string LoadingAsset;
        /// <summary>
        /// The bundle whose download or load is in progress. HallAssetLoadedEvent ignores loaded
        /// events for any other name.
        /// </summary>
        [SerializeField] private string currentBundleName;
        /// <summary>
        /// Mode flags that CheckLoadingProcess checks in the order downloading, loading resources,
        /// loading scene. The handlers below assign all three together.
        /// </summary>
        [SerializeField] private bool   isLoaidngResource;
        [SerializeField] private bool   isDowningResource;
        [SerializeField] private bool   isloadingSecen;
        /// <summary>
        /// Numerator of the progress count. In the hall chain, HallAssetLoadedEvent sets it step by
        /// step from 0 to 5.
        /// </summary>
        [SerializeField] private int    loadedCount;

        /// <summary>
        /// Holds a scene name for the hall, or a numeric game id string for a game. LoadGameError
        /// resets it to "Hall".
        /// </summary>
        public static string NextLevelName    = "Main";
        /// <summary>
        /// Until this is true, FixedUpdate and Update return at once, so the slider and the
        /// scene-activation checks stay idle.
        /// </summary>
        private       bool   AssetManagerInited;

        private AssetMultiLoading  MultiLoading;
        private float              nowTime;
        /// <summary>
        /// Static, so it stays true across transitional instances until
        /// Game_Initialize_Complate_Event clears it. It also ends the loop in ShowInitializeText.
        /// </summary>
        private static bool        firstTimeEnter = true;
        private        BaseConfig  baseConfig;
        private        float       process;
        private        float       value;
        /// <summary>
        /// Seconds accumulated since DestorysSelf was set; DelayStart resets it to zero.
        /// </summary>
        private        float       delay;
        Queue<VersionItem>         loadQueue;
        static CallBack            agq;
        /// <summary>
        /// Entry point used by other screens. It pauses background music and stores the target in
        /// the static fields. It then loads the Transitional scene, whose new instance reads those
        /// fields from Start onward.
        /// </summary>
        public static void LoadLevel(string levelName, bool isGame)
        {
            HNAudioManager.Instance.Pausebgm();
            NextLevelName = levelName;
            IsGame = isGame;
            SceneManager.LoadScene("Transitional");
        }

        /// <summary>
        /// The count text uses the current fields, so callers set loadedCount and TotalLoadingCount
        /// before calling. For example, loadedCount 2 and TotalLoadingCount 5 show "(2/5)".
        /// </summary>
        private void ShowSlider(string tip = "")
        {
            this.tip.text = tip;
            countTip.text = string.Format("({0}/{1})", loadedCount, TotalLoadingCount);
            HNLogger.Log(tip, "TransitionalSence", "ShowSlider");
        }

        private void SetSlider(float Process = 0f)
        {
            slider.value = Process;
        }

        /// <summary>
        /// Keeps the screen awake and caps the frame rate at 30 on every platform. On the Windows
        /// player only, it picks a windowed 16:9 size that leaves a margin below the screen height.
        /// For example, on 1920x1080 the offset is 213, so height is 867 and width is
        /// round(16/9*867) = 1541.
        /// </summary>
        void SetResolution()
        {
            Screen.sleepTimeout     = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                int width  = Screen.currentResolution.width;
                int height = Screen.currentResolution.height;
                HNLogger.Log("屏幕分辨率:" + width + "x" + height);
                int offet = width / 9;
                // Enforces a minimum margin: a 720-wide screen gives 80, which is raised to 100.
                if (offet < 100)
                {
                    offet = 100;
                }

                width  = Mathf.RoundToInt(16f / 9 * (height - offet));
                height -= offet;

                // On tall screens the 16:9 width can overflow. For example, 1280x1024 gives offset
                // 142, height 882 and width 1568, which is clamped to 1280.
                if (width > Screen.currentResolution.width)
                {
                    HNLogger.Log("宽度超出:" + width);
                    width = Screen.currentResolution.width;
                }

                HNLogger.Log("使用分辨率:" + width + "x" + height);
                Screen.SetResolution(width, height, false);
            }
        }

        /// <summary>
        /// Calling ToString on each Instance runs its singleton getter here, before FindChild and
        /// the later steps use them; the results are discarded.
        /// </summary>
        void Awake()
        {
            var aa = GameController.Instance.ToString();
            Loom.Init();
            var bc = HNLogger.Instance.ToString();
            CellInteraction.UIRoot.Instance.ToString();
            FindChild();
            Instance               = this;
            AssetManagerInited     = false;
            GameListAdapter.isWithHall = true; //设置是否启用大厅

            GameAdapter.ISocketSevice socketSevice = HNSingleton<GameListAdapter>.Instance.GetSocketSevice();
            if (socketSevice != null)
            {
                socketSevice.ClearConsumercs(); //清理网络接收器
            }

            // The field starts null on every new instance, so each Awake loads the BaseConfig
            // prefab from Resources and calls Init.
            if (baseConfig == null)
            {
                baseConfig = (Resources.Load("BaseConfig") as GameObject).GetComponent<BaseConfig>();
                baseConfig.Init();
            }

            // Resets the slider to 0 for this transition.
            SetSlider();
            AddFPSTest();
            MultiLoading = new AssetMultiLoading();
        }

        void FindChild()
        {
            slider       = transform.Find("Slider").GetComponent<Slider>();
            tip          = transform.Find("Tip").GetComponent<Text>();
            countTip     = transform.Find("CountTip").GetComponent<Text>();
            downSpeedTip = transform.Find("DownSpeedTip").GetComponent<Text>();
        }

        void DisplayInitiaizeText()
        {
            StartCoroutine(ShowInitializeText());
        }

        /// <summary>
        /// Resets the text every fifth tick (every 2.5 s) and appends one dot every 0.5 s. Counts 0
        /// to 4 therefore show one to five dots, then the cycle repeats. It stops once
        /// HandleInitialize_Complate_Event clears firstTimeEnter.
        /// </summary>
        IEnumerator ShowInitializeText()
        {
            int count = 0;
            while (firstTimeEnter)
            {
                if (count % 5 == 0)
                {
                    this.tip.text = "正在初始化运行环境,一小会儿就好";
                }

                this.tip.text = this.tip.text + ".";
                count++;
                yield return new WaitForSeconds(0.5f);
            }
        }

        void AddFPSTest()
        {
            // Creates at most one persistent ShowFPS object in debug mode. The FindObjectOfType
            // check stops repeated transitions from adding duplicates.
            if (Common.GameConfig.DebugModule)
            {
                var fps = FindObjectOfType<HNShowFPS>();
                if (fps == null)
                {
                    GameObject fpsH = new GameObject("ShowFPS");
                    DontDestroyOnLoad(fpsH);
                    fpsH.AddComponent<HNShowFPS>();
                }
            }
               
        }

        /// <summary>
        /// Polls once per frame until GameController reports InitComplate. It then sets the
        /// resolution, keeps this object alive, clears EventCenter and the game pool, and registers
        /// this object's listeners. On first entry with local resources not yet ready, it only
        /// shows the initialising text; StartLoad then waits for Game_Initialize_Complate_Event.
        /// </summary>
        private IEnumerator DelayStart()
        {
            while (!GameController.Instance.InitComplate)
            {
                yield return new WaitForEndOfFrame();
            }
            if (UIQuitGameControl.RunState == GameRunState.InGame)
            {
                GameLoadingBg.Instance.InitByInfo();
                GameLoadingBg.Instance.SetLoadAnime();
            }

            SetResolution();
            // Keeps the loader alive while LoadSceneAsync replaces the Transitional scene, until
            // ReadyDestory destroys it.
            DontDestroyOnLoad(gameObject);
            EventCenter.Instance.Clear();
            if (HNGamePoolManager.Instance != null)
            {
                HNGamePoolManager.Instance.DestroyPool();
            }

            AddEventListenter();
            delay = 0;
            if (!IsGame)
            {
                ResourceCacheManager.Instance.PlayHallMusic();
            }

            if (firstTimeEnter)
            {
                if (AssetManager.Instance.InitializeLocalResource())
                {
                    StartLoad();
                }
                else
                {
                    DisplayInitiaizeText();
                }
            }
            else
            {
                StartLoad();
            }
        }

        void Start()
        {
            StartCoroutine(DelayStart());
        }

        /// <summary>
        /// Reached from DelayStart, from HandleInitialize_Complate_Event, and again from the
        /// login-failure path after another server is chosen.
        /// </summary>
        private void StartLoad()
        {
            StartCoroutine(StartLoadResource());
            AndroidPlatformUtil.instance.Init();
        }

        /// <summary>
        /// Without a loaded manifest, it requests the server list, waits for isFirstConnecting to
        /// clear, then connects to the central server on the main thread. The result comes back as
        /// Hall_LoginCenterSeverResult_Event. With a manifest, it hides the progress UI and goes
        /// straight to the hall or game path.
        /// </summary>
        private IEnumerator StartLoadResource()
        {
            if (AssetManager.Instance == null || AssetManager.Instance.AssetBundleManifestObject == null)
            {
                this.slider.gameObject.SetActive(false);
                // Keeps Update and FixedUpdate idle until HandlerAssetManagerInitFinishedEvent
                // sets this.
                AssetManagerInited = false;
                GetHttpServer();
                TextTipView.Instance.ShowTip("正在连接中心服务器,请稍后...");
                while (isFirstConnecting)
                {
                    yield return new WaitForEndOfFrame();
                }

                Loom.DispatchToMainThread(PlatFormSocket.Instance.StartConnectCenterSever);
            }
            else
            {
                this.slider.gameObject.SetActive(false);
                this.tip.gameObject.SetActive(false);
                this.countTip.gameObject.SetActive(false);
                AssetManagerInited = true;
                if (!IsGame)
                {
                    BeginLoadHall();
                }
                else
                {
                    UIQuitGameControl.RunState = GameRunState.InGame;
                    BeginLoadGame();
                }
            }
        }

        /// <summary>
        /// Sends a GET to the configured HTTP server address. The callback routes its UI calls
        /// through Loom.DispatchToMainThread.
        /// </summary>
        private void GetHttpServer()
        {
            string         strUrl       = HNSingleton<PlatFormConfig>.Instance.HttpServerAddress;
            HNHttpDwon httpDwon = HNHttpDwon.DoGet(strUrl, GetHttpServerCallBack);
            if (httpDwon != null)
            {
                httpDwon.StartDown();
            }
        }

        private void ReTryRequestServer()
        {
            TextTipView.Instance.ShowTip("正在获取服务器地址");
            GetHttpServer();
        }

        /// <summary>
        /// On error, it offers a retry. Otherwise it passes the body through
        /// UtilsTool.EncryptString and parses the result as XML. It reads the Advertise and Notice
        /// nodes and the server list under /url/root/android, then lets SelectServer pick an entry.
        /// That entry's update URL, center address, port and contact URL are stored, and the socket
        /// is pointed at it. Any exception is logged and leads to a retry after three seconds.
        /// </summary>
        private void GetHttpServerCallBack(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(delegate
                {
                    MessageBox.Show("服务器地址获取失败", ReTryRequestServer, "重试");
                });
            }
            else
            {
                try
                {
                    string xml = UtilsTool.EncryptString(down.data);
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the document.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(xml);
                    var AdvertiseNode = xmlDoc.SelectSingleNode("url/Advertise") as XmlElement;
                    HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.SetAdvertiseNode(AdvertiseNode);
                    AdvertiseNode = xmlDoc.SelectSingleNode("url/Notice") as XmlElement;
                    HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.SetNoticeNode(AdvertiseNode);
                    XmlElement        aherverNode;
                    aherverNode = xmlDoc.SelectSingleNode("/url/root/android") as XmlElement;
                    HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.ReadDateFromXml(aherverNode);
                    ServerUrlNode serverUrl;
                    serverUrl = new ServerUrlNode();
                    if (HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.SelectServer(ref serverUrl))
                    {
                        HNSingleton<PlatFormConfig>.Instance.BaseWebDownloadingURL =
                            serverUrl._UpdateUrl;
                        HNSingleton<PlatFormConfig>.Instance.CenterServerAddress    = serverUrl._AserverIp;
                        HNSingleton<PlatFormConfig>.Instance.CenterServerPort       = serverUrl._AserverPort;
                        HNSingleton<WebConfig>.Instance.ContactUrl                  = serverUrl._ContactUrl;
                        PlatFormSocket.Instance.SetLoginCenterServer(serverUrl._AserverIp, serverUrl._AserverPort);
                        if (HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig._NoticeMgr._bShow)
                        {
                            // If a notice is shown with _bCouldLogin false, this stays true, so
                            // StartLoadResource keeps waiting and never starts the central
                            // connection.
                            isFirstConnecting = !HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig
                                .                  _NoticeMgr._bCouldLogin;
                            Loom.DispatchToMainThread(delegate
                            {
                                TextTipView.Instance.Hide();
                                NoticeController.ShowNitice(HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig
                                                                                       ._NoticeMgr);
                            });
                        }
                        else
                        {
                            isFirstConnecting = false;
                        }
                    }
                    else
                    {
                        // SelectServer found no usable entry, so the user is offered a retry of
                        // the whole request.
                        Loom.DispatchToMainThread(delegate { MessageBox.Show("服务器地址获取失败", ReTryRequestServer); });
                    }
                }
                catch (Exception e)
                {
                    Loom.DispatchToMainThread(delegate
                    {
                        HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                        TimeOutReq(e.StackTrace);
                    });
                }
            }
        }

        private void TimeOutReq(string value)
        {
            StartCoroutine(TimeOutRequest(value));
        }

        /// <summary>
        /// Shows the error, waits three seconds, then requests the server list again. Each failed
        /// parse schedules another attempt.
        /// </summary>
        IEnumerator TimeOutRequest(string error)
        {
            PopMessageView.Instance.ShowPopMessage(error);
            yield return new WaitForSeconds(3);
            GetHttpServer();
        }

        //与中心服务器连接成功
        void ConnectSeverCallback()
        {
            // Runs after a successful central login. It switches to download mode and calls
            // AssetManager.Initialize, whose completion arrives as AssetManagerInitFinished_Event.
            slider.gameObject.SetActive(true);
            isloadingSecen     = false;
            isLoaidngResource  = false;
            isDowningResource  = true;
            ShowSlider("正在检查版本更新！请稍后...");
            AssetManager.Instance.Initialize();
        }

        /// <summary>
        /// Also wired as the "enter hall" button in LoadGameError. It unloads all cached resources
        /// and starts the five-step hall chain at the Config bundle. The finished config load comes
        /// back as Hall_LocalAssetLoaded_Event, which HallAssetLoadedEvent handles.
        /// </summary>
        private                 void BeginLoadHall()
        {
            ResourceCacheManager.Instance.UnLoadAllResource();
            GC.Collect();
            UIQuitGameControl.RunState = GameRunState.InRoomList;
            GameLoadingBg.Instance.InitByInfo();
            GameLoadingBg.Instance.SetQuit(true);
            GameLoadingBg.Instance.SetLoadAnime();
            currentBundleName    = AssetBundleStr.Config;
            isloadingSecen       = false;
            isLoaidngResource    = true;
            isDowningResource    = false;
            loadedCount          = 0;
            TotalLoadingCount    = 5;
            ShowSlider("正在为您加载配置文件！请稍候...");
            ResourceCacheManager.Instance.TrigerLoadedConfig();
        }

        /// <summary>
        /// NextLevelName must be a numeric game id, or int.Parse throws. Everything except that
        /// game's loading-icon bundle is unloaded. The total is 2: the resource bundles, then the
        /// scene load that LoadLevelCallback triggers.
        /// </summary>
        private void BeginLoadGame()
        {
            int nameId = int.Parse(NextLevelName);
            ResourceCacheManager.Instance.SetGameResourceBundleName(nameId);
            string icon = AssetBundleStr.GetGameLoadingIconBundle(nameId);
            List<string> removes = new List<string>();
            removes.Add(icon);
            ResourceCacheManager.Instance.UnLoadAllResource(removes);
            UIQuitGameControl.RunState = GameRunState.InGame;
            GC.Collect();
            TotalLoadingCount = 2;
            loadedCount       = 0;
            LoadGameSence(nameId);
            isloadingSecen     = false;
            isLoaidngResource  = true;
            isDowningResource  = false;
            ShowSlider("正在为您加载游戏场景资源！请稍后...");
        }


        /// <summary>
        /// A progress of zero or less keeps the slider where it is. The percentage rounds up, so
        /// 0.423 shows 43%.
        /// </summary>
        public  void ShowDownPackageProgress(float progress)
        {
            if (progress > 0)
                this.slider.value = progress;
            this.tip.text     = "正在下载安装包(" + Mathf.Ceil(this.slider.value * 100f) + "%)";
            this.countTip.text = string.Empty;
        }

        /// <summary>
        /// Resets MultiLoading, then loads the game's bundles. OnStartLoadAsset tracks the current
        /// name, LoadLevelCallback runs when all finish, and LoadGameError runs on failure.
        /// </summary>
        public void LoadGameSence(int NameId)
        {
            var AssetBundles = AssetBundleStr.GetGameResourceBundles(NameId);
            MultiLoading.Init();
            MultiLoading.LoadAsset(AssetBundles, LoadLevelCallback, OnStartLoadAsset, LoadGameError);
        }

        /// <summary>
        /// Raises Room_LoadGameSenceFinished_Event, which this object handles itself in
        /// HallLoadGameAssetFinishedEvent to start the async scene load.
        /// </summary>
        private void LoadLevelCallback()
        {
            HNRoomLoadGameAssetFinishedEvent e = new HNRoomLoadGameAssetFinishedEvent();
            e.SenceName = NextLevelName;
            EventCenter.Instance.TriggerEvent(e);
        }

        private void OnStartLoadAsset(string bundleName)
        {
            currentBundleName = bundleName;
        }


        /// <summary>
        /// IsGame is read before being reset, so the game's loading-icon bundle is unloaded while
        /// the id is still in NextLevelName. The user then chooses between quitting and entering
        /// the hall.
        /// </summary>
        private void LoadGameError(string errorGame)
        {
            if (IsGame)
            {
                int nameId = int.Parse(NextLevelName);
                string icon = AssetBundleStr.GetGameLoadingIconBundle(nameId);
                AssetManager.Instance.UnloadAssetBundle(icon);
            }

            NextLevelName = "Hall";
            IsGame = false;
            MessageBox.Show(string.Format("加载资源{0}出现异常！是否继续游戏？", errorGame), UIQuitGameControl.Instance.QuitGame,BeginLoadHall,"退出游戏","进入大厅",false);
        }

        /// <summary>
        /// Once the icon step's callback runs, it switches to scene-loading mode, records the start
        /// time for ReadyDestory's log, and hands control to GameController.OnLoadingComplate.
        /// </summary>
        void LoadHall()
        {
            LoadAllGameIconAssets(delegate
            {
                Application.backgroundLoadingPriority = ThreadPriority.Low;
                this.isloadingSecen                   = true;
                this.isLoaidngResource                = false;
                this.isDowningResource                = false;
                HNLogger.Log("开始加载大厅场景");
                nowTime = Time.realtimeSinceStartup;
                GameController.Instance.OnLoadingComplate();
            });
        }

        /// <summary>
        /// Collects the icon bundle name of each selected game. onFinish is invoked synchronously
        /// whether or not any games are selected, and before IconIDConfig.Initialize runs.
        /// </summary>
        public void LoadAllGameIconAssets(CallBack onFinish = null)
        {
            List<int> list = HNSingleton<GameManager>.Instance.SelectedGames;
            List<string> bundles = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                int         gameID      = list[i];
                string icon = AssetBundleStr.GetGameIconBundle(gameID);
                bundles.Add(icon);
            }

            if (bundles.Count > 0)
            {
                MultiLoading.Init();
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            else
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }

            IconIDConfig.Initialize();
        }


        /// <summary>
        /// The first button continues with the next asset. The second deletes the local copy of the
        /// failed bundle, downloads it again and resets the count.
        /// </summary>
        void LoadIconError(string errorIcon)
        {
            MessageBox.Show(string.Format("加载{0}资源出现异常，是否重新下载", errorIcon), MultiLoading.LoadNextAsset, delegate
            {
                AssetManager.Instance.DeleteLocalBundle(errorIcon);
                AssetDown.Instance.DownAsset(errorIcon);
                loadedCount = 0;
            }, false);
        }

        /// <summary>
        /// Starts loading NextLevelName asynchronously with activation held back; Update releases
        /// it once progress reaches 0.9.
        /// </summary>
        void LoadHallSence()
        {
            async = null;
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            async                                 = SceneManager.LoadSceneAsync(NextLevelName);
            // With activation disabled, Unity stops reported progress at 0.9. Update's check for
            // 0.9 or more relies on this.
            async.allowSceneActivation            = false;
            GC.Collect();
            isloadingSecen     = true;
            isLoaidngResource  = false;
            isDowningResource  = false;
            HNLogger.Log("开始加载大厅场景");
            nowTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// In download mode, it shows AssetDown's progress for the current bundle, falling back to
        /// a small frame-based value while that is zero. In resource mode, it eases toward
        /// (loadedCount+1)/TotalLoadingCount. For example, loadedCount 1 of 5 gives a target of
        /// 0.4; from 0.2 with a 0.02 s step, the slider gains 0.2*0.02*3 = 0.012. In scene mode, it
        /// mirrors async.progress.
        /// </summary>
        void CheckLoadingProcess()
        {
            value = slider.value;
            if (isDowningResource)
            {
                if (string.IsNullOrEmpty(currentBundleName))
                {
                    Debug.LogError("currentBundleName==null");
                    return;
                }

                process = AssetDown.Instance.GetDownProcess(currentBundleName);
                if (process > 0)
                {
                    slider.value = process;
                }
                else
                {
                    slider.value = 10 * Time.deltaTime;
                }
            }
            else if (isLoaidngResource)
            {
                // Skips the step when the total is zero.
                if (TotalLoadingCount > 0)
                {
                    int        loaded      = this.loadedCount + 1;
                    process = loaded * 1.0f / TotalLoadingCount;
                    if (value < process)
                    {
                        slider.value += (process - value) * Time.deltaTime * 3;
                    }
                    else
                    {
                        // At or above the target, the slider still creeps up in proportion to its
                        // own value.
                        slider.value += value * Time.deltaTime;
                    }
                }
            }
            else if (isloadingSecen && async!=null)
            {
                slider.value = async.progress;
            }
        }

        /// <summary>
        /// Runs on the fixed timestep, so Time.deltaTime inside CheckLoadingProcess is the fixed
        /// step length.
        /// </summary>
        public void FixedUpdate()
        {
            if (!AssetManagerInited)
            {
                return;
            }

            CheckLoadingProcess();
        }

        public object HNIpv6 { get; private set; }

        /// <summary>
        /// Checked every frame while async is set. Once progress reaches 0.9, it allows activation
        /// and unloads the Transitional scene. It then destroys this object after more than one
        /// second of accumulated delay.
        /// </summary>
        void Update()
        {
            if (!AssetManagerInited)
            {
                return;
            }

            if (async != null)
            {
                if (async.progress >= 0.9f)
                {
                    async.allowSceneActivation = true;
                    DestorysSelf               = true;
                    SceneManager.UnloadScene("Transitional");
                }
            }


            if (DestorysSelf)
            {
                delay += Time.deltaTime;
                if (delay > 1)
                {
                    ReadyDestory();
                }
            }
        }

        /// <summary>
        /// Logs the seconds elapsed since nowTime was recorded at the start of the scene load. It
        /// removes the listeners before Destroy, which leads to OnDestroy.
        /// </summary>
        public void ReadyDestory()
        {
            float dateTime = Time.realtimeSinceStartup - nowTime;
            HNLogger.Log("销毁过度场景,加载新场景所消耗时间,秒:" + dateTime);
            RemoveEventListenter();
            Destroy(gameObject);
        }


        #region----EventHandCall

        /// <summary>
        /// Starts the async game scene load and shares the operation with GameLoadingBg. Activation
        /// is held back until Update sees 0.9. loadedCount 1 makes the count read "(1/2)".
        /// </summary>
        private void HallLoadGameAssetFinishedEvent(IEvent evt)
        {
            HNRoomLoadGameAssetFinishedEvent hnRoomLoadGameAssetFinishedEvent =
                evt as HNRoomLoadGameAssetFinishedEvent;
            async = null;
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            async                                 = SceneManager.LoadSceneAsync(hnRoomLoadGameAssetFinishedEvent.SenceName);
            GameLoadingBg.Instance.SetLoadTransitionalScene(async);
            async.allowSceneActivation = false;
            isloadingSecen             = true;
            isLoaidngResource          = false;
            isDowningResource          = false;
            GC.Collect();
            loadedCount = 1;
            ShowSlider("正在为您加载游戏场景！请稍候...");
            nowTime = Time.realtimeSinceStartup; 
        }

        /// <summary>
        /// Clearing firstTimeEnter ends the dot animation and makes later transitions skip the
        /// local-resource check in DelayStart.
        /// </summary>
        private void HandleInitialize_Complate_Event(IEvent evt)
        {
            firstTimeEnter = false;
            StartLoad();
        }

        /// <summary>
        /// RemoveEventListenter must list the same six id and handler pairs, so both methods change
        /// together.
        /// </summary>
        private void AddEventListenter()
        {
            HNLogger.Log("添加事件监听：", "TransitionalSence", "AddEventListenter");
            EventCenter.Instance.AddEventListener(HNHallEventID.Room_LoadGameSenceFinished_Event,
                HallLoadGameAssetFinishedEvent);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_LocalAssetLoaded_Event,
                HallAssetLoadedEvent);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event,
                HallAssetDownFinishedEvent);
            EventCenter.Instance.AddEventListener(HNHallEventID.AssetManagerInitFinished_Event,
                HandlerAssetManagerInitFinishedEvent);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_LoginCenterSeverResult_Event,
                HandlerHallLoginCenterResultEvent);
            EventCenter.Instance.AddEventListener(HNHallEventID.Game_Initialize_Complate_Event,
                HandleInitialize_Complate_Event);
        }


        private void RemoveEventListenter()
        {
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Room_LoadGameSenceFinished_Event,
                HallLoadGameAssetFinishedEvent);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_LocalAssetLoaded_Event, HallAssetLoadedEvent);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event,
                HallAssetDownFinishedEvent);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.AssetManagerInitFinished_Event,
                HandlerAssetManagerInitFinishedEvent);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_LoginCenterSeverResult_Event,
                HandlerHallLoginCenterResultEvent);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Game_Initialize_Complate_Event,
                HandleInitialize_Complate_Event);
        }

        /// <summary>
        /// On success, it continues to the version check. On failure, it asks SelectServer for
        /// another entry, stores it, frees the socket and restarts through StartLoad. When
        /// SelectServer returns false, the only choice is to quit.
        /// </summary>
        void HandlerHallLoginCenterResultEvent(IEvent evt)
        {
            TextTipView.Instance.Hide();
            HNHallLoginCenterResultEvent e = evt as HNHallLoginCenterResultEvent;
            if (e.Result) //请求服务器成功
            {
                ConnectSeverCallback();
            }
            else
            {
                ServerUrlNode serverUrl;
                serverUrl = new ServerUrlNode();
                if (HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.SelectServer(ref serverUrl))
                {
                    HNSingleton<PlatFormConfig>.Instance.BaseWebDownloadingURL =
                        serverUrl._UpdateUrl;
                    HNSingleton<PlatFormConfig>.Instance.CenterServerAddress    = serverUrl._AserverIp;
                    HNSingleton<PlatFormConfig>.Instance.CenterServerPort       = serverUrl._AserverPort;
                    HNSingleton<WebConfig>.Instance.ContactUrl                  = serverUrl._ContactUrl;
                    TextTipView.Instance.ShowTip("正在连接中心服务器,请稍后...");
                    PlatFormSocket.Free();
                    StartLoad();
                }
                else
                {
                    MessageBox.Show("无法连接服务器!", Application.Quit);
                }
            }
        }

        //---1、AssetManager 检查资源清单文件，并开始检查更新，
        void HandlerAssetManagerInitFinishedEvent(IEvent evt)
        {
            // Enables the per-frame updates. The total becomes the number of bundles AssetDown
            // must fetch. If that is above zero, downloads begin with a speed display; otherwise
            // the config chain starts at once with a total of 5.
            AssetManagerInited = true;
            TotalLoadingCount  = AssetDown.Instance.GetCheckDownTotalCount();
            if (TotalLoadingCount > 0)
            {
                AssetDown.Instance.BeginCheckDown();
                StartCoroutine(ShowDownSpeed());
                currentBundleName = AssetDown.Instance.CurrentDownAssetName;
                loadedCount       = 0;
                ShowSlider("正在为您更新配置文件！请稍候...");
            }
            else //跳过下载，直接加载配置文件及其他资源
            {
                isloadingSecen     = false;
                isLoaidngResource  = true;
                isDowningResource  = false;
                process            = 0;
                slider.value       = process;
                currentBundleName  = AssetBundleStr.Config;
                AssetManager.Instance.LoadConfig();
                TotalLoadingCount = 5;
                loadedCount       = 0;
                ShowSlider("正在为您加载配置文件！请稍候...");
            }
        }

        //---2、检查资源下载完毕，
        void HallAssetDownFinishedEvent(IEvent evt)
        {
            // Each successful download increments the count, and CheckNextDown moves to the next
            // bundle. Once all downloads are over, it switches to the same config chain as the
            // no-download path. A failed download leads to a quit dialog.
            HNDownAssetComplete hnAssetDownComplete1 = evt as HNDownAssetComplete;
            isloadingSecen    = false;
            isLoaidngResource = false;
            isDowningResource = true;
            if (hnAssetDownComplete1.isSuccess)
            {
                loadedCount++;
                AssetDown.Instance.CheckNextDown();
                if (!AssetDown.Instance.CheckDownIsOver())
                {
                    currentBundleName = AssetDown.Instance.CurrentDownAssetName;
                    CheckDownTip(currentBundleName);
                }
                else //下载完毕，
                {
                    isloadingSecen     = false;
                    isLoaidngResource  = true;
                    isDowningResource  = false;
                    process            = 0;
                    slider.value       = process;
                    currentBundleName  = AssetBundleStr.Config;
                    AssetManager.Instance.LoadConfig();
                    TotalLoadingCount = 5;
                    loadedCount       = 0;
                    ShowSlider("正在为您加载配置文件！请稍候...");
                }
            }
            else
            {
                MessageBox.Show(hnAssetDownComplete1.ErrorTip + "无法连接服务器！", Application.Quit);
            }
        }

        /// <summary>
        /// Refreshes the speed label once per second and hides it when CheckDownIsOver reports
        /// true.
        /// </summary>
        IEnumerator ShowDownSpeed()
        {
            downSpeedTip.gameObject.SetActive(true);
            while (!AssetDown.Instance.CheckDownIsOver())
            {
                downSpeedTip.text = ("下载速度:" + AssetDown.Instance.GetDownSpeed());
                yield return new WaitForSeconds(1);
            }

            downSpeedTip.gameObject.SetActive(false);
        }

        /// <summary>
        /// Picks the label by bundle name; the first matching branch wins. For example,
        /// "hall/roombase" always takes the room branch, and any name ending in "gameicon" gets the
        /// icon text.
        /// </summary>
        void CheckDownTip(string AssetBundleName)
        {
            string         hint  = string.Empty;
            if (AssetBundleName == AssetBundleStr.Config)
            {
                ShowSlider("正在为您加载配置文件！请稍候...");
                isloadingSecen     = false;
                isLoaidngResource  = true;
                isDowningResource  = false;
            }
            else if (AssetBundleName == "hall/hnhall" || AssetBundleName == "hall/hnroom")
            {
                hint = "正在为您更新大厅基本资源！请稍候...";
            }
            else if (AssetBundleName == "hall/audioclip")
            {
                hint = "正在为您更新大厅音乐组件！请稍候...";
            }
            else if (AssetBundleName == "hall/gameiconbase" || AssetBundleName.EndsWith("gameicon"))
            {
                hint = "正在为您更新大厅房间列表图标！请稍候...";
            }
            else if (AssetBundleName == "hall/roombase" || AssetBundleName.EndsWith("room"))
            {
                hint = "正在为您更新大厅房间列表图标！请稍候...";
            }
            else if (AssetBundleName == "hall/roombase" || AssetBundleName.EndsWith("desk"))
            {
                hint = "正在为您更新大厅桌子列表图标！请稍候...";
            }
            else
            {
                hint = "正在为您更新大厅资源包！请稍候...";
            }

            ShowSlider(hint);
        }

        //--3--资源下载  和  配置资源加载完毕，
        void HallAssetLoadedEvent(IEvent evt)
        {
            // Advances the hall chain one bundle per event. Events for any bundle other than
            // currentBundleName are ignored. A failed load offers a re-download or quit. Bundles
            // named hall/halluiprefab or containing "spritepack" have their GameObjects copied
            // into ResourceCacheManager before memory is released.
            string str = string.Empty;
            isloadingSecen    = false;
            isLoaidngResource = true;
            isDowningResource = false;
           
            HNHallLocalAssetLoadedEvent hn1 = evt as HNHallLocalAssetLoadedEvent;
            // currentBundleName is set to the next bundle before its load is requested, so a late
            // event for an earlier bundle is dropped. The mode flags above are still set for it.
            if (currentBundleName != hn1.LoadedBundel)
            {
                return;
            }

            if (!hn1.isSuccess)
            {
                // Error codes other than IOError and CreatError leave the message empty.
                switch ((AssetLoadingError)hn1.ErrorCode)
                {
                    case AssetLoadingError.IOError:
                        str = "读取资源文件出现异常，可能是本地资源文件损害导致，需要重新下载吗？";
                        break;
                    case AssetLoadingError.CreatError:
                        str = "创建资源文件出现异常，可能是本地资源文件损害导致，需要重新下载吗？";
                        break;
                }

                MessageBox.Show(str, delegate
                {
                    AssetManager.Instance.DeleteLocalBundle(currentBundleName);
                    AssetDown.Instance.DownAsset(currentBundleName);
                    loadedCount = 0;
                }, Application.Quit, "重新下载", "退出", false);
                return;
            }

           
            if (currentBundleName == "hall/halluiprefab")
            {
                AssetInfo               assetInfo = AssetManager.Instance.GetAssetFromCache(currentBundleName);
                GameObject[] gameObjects        = assetInfo.Bundle.LoadAllAssets<GameObject>();
                ResourceCacheManager.Instance.AddGameIcons(ref gameObjects);
                AssetManager.Instance.ReleaseSomeMemory(currentBundleName);
            }
            else if (currentBundleName.Contains("spritepack"))
            {
                AssetInfo               assetInfo = AssetManager.Instance.GetAssetFromCache(currentBundleName);
                GameObject[] gameObjects        = assetInfo.Bundle.LoadAllAssets<GameObject>();
                ResourceCacheManager.Instance.AddCustomGameObject(ref gameObjects);
                AssetManager.Instance.ReleaseSomeMemory(currentBundleName);
            }

            
            // For example, when Config finishes, loadedCount becomes 1, so CheckLoadingProcess
            // targets (1+1)/5 = 0.4 while the audio clips load.
            if (currentBundleName == AssetBundleStr.Config)
            {
                ShowSlider("正在为您加载大厅音乐组件！请稍候...");
                currentBundleName = "hall/audioclip";
                ResourceCacheManager.Instance.LoadHallMusic();
                loadedCount = 1;
            }
            else if (currentBundleName == "hall/audioclip")
            {
                ShowSlider("正在为您加载大厅游戏列表图标！请稍候...");
                currentBundleName = "hall/gameiconbase";
                ResourceCacheManager.Instance.LoadAsset(currentBundleName);
                loadedCount = 2;
            }
            else if (currentBundleName == "hall/gameiconbase")
            {
                loadedCount = 3;
                ShowSlider("正在为您加载大厅房间列表图标！请稍候...");
                currentBundleName = "hall/roombase";
                ResourceCacheManager.Instance.LoadAsset(currentBundleName);
            }
            else if (currentBundleName == "hall/roombase")
            {
                loadedCount = 4;
                ShowSlider("正在为您加载大厅其他资源！请稍候...");
                currentBundleName = "hall/others";
                ResourceCacheManager.Instance.LoadAsset(currentBundleName);
            }
            else if (currentBundleName == "hall/others")
            {
                // Setting currentBundleName to null ends the chain, so any later loaded event with
                // a name is ignored.
                loadedCount = 5;
                ShowSlider("正在为您加载大厅场景！请稍候...");
                LoadHall();
                currentBundleName = null;
            }
            else if (currentBundleName == queueBundleName)
            {
                loadedCount = 5;
                ShowSlider("正在为您加载大厅场景！请稍候...");
                LoadHall();
                currentBundleName = null;
            }
        }

        #endregion

        public void OnDestroy()
        {
            // In game mode, unloads the loading-icon bundle again by its parsed id. MultiLoading
            // is destroyed and cleared only once, thanks to the null check.
            if (IsGame)
            {
                int nameId = int.Parse(NextLevelName);
                string icon = AssetBundleStr.GetGameLoadingIconBundle(nameId);
                AssetManager.Instance.UnloadAssetBundle(icon);
            }

            if (MultiLoading != null)
            {
                MultiLoading.DestroySelf();
                MultiLoading = null;
            }
        }
    }
}
