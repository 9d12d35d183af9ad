/*
 * Drives the Escape-key quit panel and the reconnection flows for the platform (hall) socket and
 * the room socket. Escape either scales in a quit panel, whose content depends on whether RunState
 * is InGame, or steps back one hall screen. The panel's buttons quit the application, return to
 * the hall or switch account. Disconnect events start coroutines that poll socket flags against a
 * 30-second budget, then log back into the hall, wait for the game list, reconnect the room and
 * sit again at TempDeskNo/TempSeat. Event-center listeners are added and removed as each step
 * finishes, and StopAllPorcess resets the shared flags and stops this behaviour's coroutines.
 */
using System.Collections;
using System.Threading;
using Tools;
using DG.Tweening;

public class UIQuitGameControl : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Reconnect budget in seconds. Every wait loop compares realtimeSinceStartup with its start
    /// time plus this value, so changing Time.timeScale neither stretches nor shrinks it.
    /// </summary>
    private const float ReConnect_TimeOut_Limit = 30f;
    public bool isFirstLogin = true;
    /// <summary>
    /// Seat re-requested by SendSit after a room reconnect during a game; HandlerUserSitEvent
    /// compares the server's reply with this and TempDeskNo but only logs a mismatch.
    /// </summary>
    public int TempSeat;
    public int TempDeskNo;
    /// <summary>
    /// Minimum whole seconds the app must stay paused during a game before resuming drops the room
    /// socket and schedules a reconnect.
    /// </summary>
    private int PauseTimeout = 2;

    /// <summary>
    /// Set by QuitGame and cleared by Close; static so it can be read without the instance.
    /// </summary>
    public static bool IsQuitGame;
    /// <summary>
    /// Static latch: once QuitGame has run its teardown, later calls set IsQuitGame and return
    /// without quitting again.
    /// </summary>
    private static bool isQuiting;
    /// <summary>
    /// True while the show tween runs. Close, the return and quit buttons and SwitchAccount all
    /// ignore clicks until DoScaleFinish clears it, so the panel cannot be dismissed mid-animation.
    /// </summary>
    private bool isDoScaleing;
    private bool isShowQuitUI;
    /// <summary>
    /// Guards CheckPlatConnect against a second start. It is set when that coroutine begins and
    /// cleared on each of its exits and by StopAllPorcess.
    /// </summary>
    private bool PlatIsReConnecting;
    /// <summary>
    /// Set when a hall reconnect runs out of time. While set, a hall disconnect event is ignored
    /// and a failed login ends the flow instead of retrying.
    /// </summary>
    private bool PlatReConectTimeOut;
    /// <summary>
    /// Limits the WeiXin and Fast branches of ReLoginHal to one AccountRegister call per reconnect
    /// attempt; CheckPlatConnect clears it just before the first call.
    /// </summary>
    private bool hasRegist;
    private bool RoomIsReConnecting;
    private bool RoomReConnectTimeOut;
    /// <summary>
    /// Cleared on a successful hall login and set by the game-list-finished handler;
    /// CheckPlatConnect waits on it as its last phase.
    /// </summary>
    private bool GameListComeOver;
    /// <summary>
    /// Static, so the state survives scene loads and is shared with any other instance; the
    /// RunState setter keeps LastRunState as the previous distinct value.
    /// </summary>
    private static HallUI.GameRunState CurrentRunState;
    private static HallUI.GameRunState LastRunState;
    private UnityEngine.Transform GameQuitContent;
    private UnityEngine.Transform HallQuitContent;
    private bool HallLoginIsSucess;
    private bool HallLoginIsFail;
    /// <summary>
    /// Counts failed hall login results in one reconnect attempt; reset before each attempt.
    /// </summary>
    private int LoginCount;
    /// <summary>
    /// DateTime ticks (100 ns units) taken when the application pauses, read back on resume.
    /// </summary>
    private long PauseTime;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static UIQuitGameControl Instance = null;
	
    /// <summary>
    /// Clears the hall timeout flag so a later disconnect event can start a fresh reconnect.
    /// </summary>
    public void SetPlatReConectTimeOut()
    {
        this.PlatReConectTimeOut = false;
    }
    /// <summary>
    /// The setter acts only on a change, so setting the same state twice leaves LastRunState
    /// untouched; SwitchState relies on that previous value.
    /// </summary>
    public static HallUI.GameRunState RunState
    {
        get
        {
            return CurrentRunState;
        }
        set
        {
            if (CurrentRunState != value)
            {
                LastRunState = CurrentRunState;
                CurrentRunState = value;
                HNLogger.Log("设定游戏运行状态:" + value, null, null);
            }
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Wires the buttons by child path. Transform.Find returns null when a path is absent, and the
    /// chained GetComponent would then throw, so these names must match the hierarchy. Two buttons
    /// close the panel and both quit buttons call QuitGame.
    /// </summary>
    private void FindChild()
    {
        transform.Find("CloseButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.Close));
        GameQuitContent = transform.Find("Content/GameQuitContent");
        GameQuitContent.Find("QuitGameButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.QuitGame));
        GameQuitContent.Find("ReturenGame").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.Close));
        GameQuitContent.Find("ReturnHall").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.GameReturnHall));
        HallQuitContent = transform.Find("Content/HallQuitContent");
        HallQuitContent.Find("QuitHallButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.QuitGame));
        HallQuitContent.Find("SwitchAccount").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.SwitchAccount));
        HallQuitContent.Find("ReturnHall").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.HallReturnHall));
    }

    private void Start()
    {
        // Buttons are wired before Close, which sets the scale to zero; isDoScaleing is still
        // false here, so the hide always goes through.
        FindChild();
        Close();
    }


    public void Close()
    {
        if (isDoScaleing)
        {
            return;
        }
        // The panel is hidden by scaling, not deactivated, so this object's Update keeps running
        // and Escape still works.
        IsQuitGame = false;
        isShowQuitUI = false;
        Hide();
    }

    /// <summary>
    /// Ignored while the panel is animating.
    /// </summary>
    public void GameReturnHall()
    {
        if (isDoScaleing)
        {
            return;
        }
        HNLogger.Log("从游戏退出，返回大厅", null, null);
        // The panel closes first; only confirming the message box runs gameReturnHall, while
        // cancelling leaves the game running.
        Close();

        //请求退出游戏
        UIShowBox.Instance.ShowBoxMsg("您确认要退出游戏吗?您现在退出游戏将会进入托管状态哦!", gameReturnHall);

    }

    /// <summary>
    /// 真正地执行退出游戏的方法
    /// </summary>
    public void gameReturnHall()
    {

        // Coroutines are stopped before teardown so no reconnect loop touches the socket being
        // closed. With a hall the Hall scene loads; otherwise the whole application quits.
        Close();
        StopAllCoroutines();
        QuitGameProcess();

        if (ClientPlat.GameListAdapter.isWithHall)
        {
            HallUI.TransitionalSence.LoadLevel("Hall", false);
        }
        else
        {
            QuitGame();
        }
    }

    //退出游戏流程
    private void QuitGameProcess()
    {
        // Both leave messages are sent before CloseRoom drops the connection. ClearClient runs
        // even when no service is registered.
        GameAdapter.ISocketSevice Sevice = Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.GetSocketSevice();
        if (Sevice != null)
        {
            Sevice.SendUp();					//发送游戏UP协议告知服务器正常离开

            Sevice.SendForceQuit();

            Sevice.CloseRoom();				//断开与房间服务器的连接
        }

        ClearClient();   //清理游戏客户端
    }

    /// <summary>
    /// 清理客户端
    /// </summary>
    public void ClearClient()
    {
        // The event center is cleared before the consumer is destroyed.
        if (Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.Clear();
        }

        GameAdapter.ISocketSevice Sevice = Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.GetSocketSevice();
        if (Sevice != null)
        {
            GameAdapter.ISocetConsumercs iscs = Sevice.GetConsumercs();
            if (iscs != null)
            {
                HNLogger.Log("清理客户端", "UIQuitGameControl", "GameReturnHall");
                iscs.DestroySelf();
            }
            else
            {
                HNLogger.Log("客户端已经被清理", "UIQuitGameControl", "GameReturnHall");
            }

            // Runs whether or not a consumer was found, so the service ends with none either way.
            Sevice.ClearConsumercs();
        }
    }

    /// <summary>
    /// From the hall panel, "return" only closes the panel, unless it is mid-animation.
    /// </summary>
    public void HallReturnHall()
    {
        if (isDoScaleing)
        {
            return;
        }
        Close();
    }

    private void Update()
    {
        // In a game, Escape opens the quit panel. In the hall it walks back one screen: InDeskList
        // goes to the room list, InRoomList to the game UI, and InGameList to the type list.
        // InGameTypeList opens the quit panel, and other states do nothing. With no hall control
        // it quits at once.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            if (isInGame)
            {
                ShowQuitUI();
            }
            else if (HallUI.HallUIControl.Instance != null)
            {
                switch (RunState)
                {
                    case HallUI.GameRunState.InGameTypeList:
                        ShowQuitUI();
                        break;
                    case HallUI.GameRunState.InGameList:
                        // Going back is refused while a game download is running, and a short tip
                        // is shown instead.
                        if (!HallUI.NewGameUI.Instance.isDowning)
                        {
                            HallUI.HallUIControl.Instance.ShowGameTypeList();
                        }
                        else
                        {
                            TextTip.Instance.ShowTip("游戏正在下载中，请耐心等待", 1f);
                        }
                        break;
                    case HallUI.GameRunState.InRoomList:
                        HallUI.HallUIControl.Instance.ShowNewGameUI();
                        break;
                    case HallUI.GameRunState.InDeskList:
                        HallUI.HallUIControl.Instance.ShowRoomList();
                        break;
                }
            }
            else
            {
                QuitGame();
            }
        }
    }

    /// <summary>
    /// 显示大厅(包含游戏列表、游戏类型列表、房间列表等)
    /// </summary>
    public void ShowHall()
    {
        // Reopens the hall screen that matches RunState. InGameList and InRoomList both open the
        // game UI, and InRoomList also re-selects the game. InGame and InLogin show nothing.
        if (HallUI.HallUIControl.Instance != null)
        {
            switch (RunState)
            {
                case HallUI.GameRunState.InGameTypeList:
                    HallUI.HallUIControl.Instance.ShowGameTypeList();
                    break;
                case HallUI.GameRunState.InGameList:
                    HallUI.HallUIControl.Instance.ShowNewGameUI();
                    break;
                case HallUI.GameRunState.InRoomList:
                    HallUI.HallUIControl.Instance.ShowNewGameUI();
                    if (HallUI.NewGameUI.Instance != null)
                    {
                        HallUI.NewGameUI.Instance.ShowSelectGame();
                    }
                    break;
                case HallUI.GameRunState.InDeskList:
                    HallUI.HallUIControl.Instance.ShowNewRoomList();
                    break;
            }
        }
        else
        {
            UnityEngine.Debug.LogError("HallUIControl.Instance == null");
        }
    }

    /// <summary>
    /// 切换帐号
    /// </summary>
    public void SwitchAccount()
    {
        // RunState becomes InLogin before the sockets close. If the last state was a hall list,
        // SwitchState is then true and HandlerPlatDisconnectEvent skips reconnecting when the
        // platform disconnect arrives.
        if (isDoScaleing)
        {
            return;
        }
        Tools.HNBehaviourSingleton<HNGamePoolManager>.Instance.DestroyPool();
        UIQuitGameControl.RunState = HallUI.GameRunState.InLogin;
        // Socket teardown and shared-data clearing are passed to Loom.StartSingleThread at normal
        // priority. The main-thread steps below hide overlays and load the login scene.
        Loom.StartSingleThread(() =>
        {
            ClientPlat.RoomSocket.Free();
            ClientPlat.PlatFormSocket.Instance.Close();

            Tools.HNSingleton<ShareData.DeskInfoModule>.Instance.ClearDeskStatus();
            Tools.HNSingleton<ShareData.RoomInfoModule>.Instance.Clear();
            GameController.Instance.RoomContent.ClearPlayers();
        }, ThreadPriority.Normal, true);

        TextTip.Instance.StartHide();
        UIShowBox.Instance.ForceHide();
        HallUI.RealSysNoticeControl.Instance.Hide();
        UIQuitGameControl.Instance.Hide();
        UnityEngine.Application.LoadLevel("login");

        Close();
    }

    public void QuitGame()
    {
        // Ignored mid-animation. IsQuitGame is set even on a repeat call, before the isQuiting
        // latch returns.
        if (isDoScaleing)
        {
            return;
        }

        HNLogger.Log("退出游戏", "UIQuitGameControl", "QuitGame");
        UIQuitGameControl.IsQuitGame = true;
        if (isQuiting)
        {
            return;
        }
        // With a hall, both sockets are freed before quitting; without one, no socket is freed
        // here.
        if (ClientPlat.GameListAdapter.isWithHall)
        {
            ClientPlat.RoomSocket.Free();
            ClientPlat.PlatFormSocket.Free();
        }
        else
        {

        }
        // Application.Quit does not end the current frame, so the following lines still run and
        // set the latch.
        UnityEngine.Application.Quit();
        Loom.AbortRunningThreads();
        isQuiting = true;
        HNLogger.Quit();
    }

    /// <summary>
    /// 显示游戏退出确认界面
    /// </summary>
    public void ShowQuitUI()
    {
        // isShowQuitUI is cleared only by Close, so repeated Escape presses do not restart the
        // tween.
        if (isShowQuitUI)
        {
            return;
        }
        isShowQuitUI = true;
        HNLogger.Log("显示退出游戏提示", "UIQuitGameControl", null);
        ShowButtons();
        ShowTween();
    }

    private void ShowButtons()
    {
        // Game content is shown only in the InGame state; in every other state the hall content is
        // shown.
        if (isInGame)
        {
            HallQuitContent.gameObject.SetActive(false);
            GameQuitContent.gameObject.SetActive(true);
        }
        else
        {
            HallQuitContent.gameObject.SetActive(true);
            GameQuitContent.gameObject.SetActive(false);
        }
    }

    public bool isInGame
    {
        get
        {
            return RunState == HallUI.GameRunState.InGame;
        }
    }

    public bool IsInRoom
    {
        get
        {
            return RunState == HallUI.GameRunState.InDeskList;
        }
    }

    /// <summary>
    /// OnComplete callback of ShowTween; re-enables the panel buttons.
    /// </summary>
    private void DoScaleFinish()
    {
        isDoScaleing = false;
    }

    public void ShowTween()
    {
        // The tween grows the panel from its hidden zero scale to one over one second with an
        // OutExpo ease.
        isDoScaleing = true;
        transform.DOScale(new UnityEngine.Vector3(1, 1, 1), 1.0f).SetEase(DG.Tweening.Ease.OutExpo).OnComplete(DoScaleFinish);

    }

    private void Hide()
    {
        transform.localScale = UnityEngine.Vector3.zero;
    }

    public bool SwitchState
    {
        get
        {
            // True only for a hall-screen state followed by InLogin. For example, InDeskList then
            // InLogin gives true, while InGame then InLogin gives false.
            bool isLastRun = LastRunState == HallUI.GameRunState.InRoomList || LastRunState == HallUI.GameRunState.InDeskList
                || LastRunState == HallUI.GameRunState.InGameList || LastRunState == HallUI.GameRunState.InGameTypeList;
            bool isCurrentRun = CurrentRunState == HallUI.GameRunState.InLogin;
            return isLastRun && isCurrentRun;
        }
    }

    private void HandlerPlatDisconnectEvent(EventHandleModel.IEvent evt)
    {
        // The cast uses "as", so an event of another type gives null, and reading Type then
        // throws.
        HallEvent.HNHallConnectEvent connectEvent = evt as HallEvent.HNHallConnectEvent;
        if (connectEvent.Type != Common.HNSocketType.PlatForm)
        {
            return;
        }
        if (!connectEvent.ConnectState)
        {
            // Login state is reset before any early return, so every later check sees the hall as
            // logged out.
            ClientPlat.PlatFormSocket.Instance.LoginState = false;
            HNLogger.Log("重置个人大厅登录状态和大厅服务器连接状态为false", "UIQuitGameControl", "HandlerPlatDisconnectEvent");

            if (isInGame || IsInRoom || PlatIsReConnecting)
            {
                return;
            }

            // If the platform socket reports not Ready, the only option offered is a box whose
            // button quits.
            if (!ClientPlat.PlatFormSocket.Instance.Ready)
            {
                TextTip.Instance.StartHide();
                UIShowBox.Instance.ShowBoxMsg("无法连接服务器!", QuitGame, null, true);
                return;
            }

            if (SwitchState)
            {
                HNLogger.Log("正在切换帐号中.大厅断线不做处理", "UIQuitGameControl", "HandlerPlatDisconnectEvent");
                return;
            }
            if (PlatReConectTimeOut)
            {
                return;
            }
            if (IsInRoom || isInGame)
            {
                HNLogger.Log("正在房间或者游戏中.大厅断线不做处理", "UIQuitGameControl", "HandlerPlatDisconnectEvent");
                return;
            }
            // Reached only outside a game or desk list, with no reconnect or timeout pending and
            // no account switch under way.
            ReConnectPlat();
        }
    }

    public void ReConnectPlat()
    {
        // Does nothing when already connected or reconnecting; otherwise clears the timeout flag
        // before starting the coroutine.
        if (ClientPlat.PlatFormSocket.Instance.isConnected)
        {
            HNLogger.Log("大厅已经处于登录状态", "UIQuitGameControl", "ReConnectPlat");
            return;
        }
        if (PlatIsReConnecting)
        {
            return;
        }
        PlatReConectTimeOut = false;
        StartCoroutine(CheckPlatConnect());
    }

    /// <summary>
    /// Runs up to four phases: connect, wait for LoginState, log in again, then wait for the game
    /// list. All phases share one deadline counted from timeBreak. For example, if connecting takes
    /// 20 s, login and game list share the remaining 10 s.
    /// </summary>
    public IEnumerator CheckPlatConnect()
    {
        HNLogger.Log("开始处理大厅断线重连", "UIQuitGameControl", "CheckPlatConnect");
        float duration = 0;
        float timeBreak = UnityEngine.Time.realtimeSinceStartup;

        PlatIsReConnecting = true;
        // While the socket is connecting it waits frame by frame. When it is neither connecting
        // nor connected, it waits 2 s and then calls ConnectSever.
        while (!ClientPlat.PlatFormSocket.Instance.isConnected && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
        {

            TextTip.Instance.ShowTipWithoutTween("正在重连大厅服务器...");
            while (ClientPlat.PlatFormSocket.Instance.isConnecting && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
            {
                yield return new UnityEngine.WaitForEndOfFrame();
            }
            if (!ClientPlat.PlatFormSocket.Instance.isConnecting && !ClientPlat.PlatFormSocket.Instance.isConnected)
            {
                yield return new UnityEngine.WaitForSeconds(2f);
                ClientPlat.PlatFormSocket.Instance.ConnectSever();
            }

        }
        //如果大厅连接异常
        if (UnityEngine.Time.realtimeSinceStartup > timeBreak + ReConnect_TimeOut_Limit)
        {
            // On timeout outside a game, a tip is shown and the account is switched. In a game the
            // coroutine just ends, leaving the room flow to decide.
            PlatReConectTimeOut = true;
            HNLogger.Log("连接 大厅服务器重连超时 duration:" + duration);
            PlatIsReConnecting = false;
            if (!isInGame)
            {
                TextTip.Instance.ShowTip("重连大厅服务器超时，程序将自动退出", false, true);
                SwitchAccount();
            }
            yield break;

        }

        if (ClientPlat.PlatFormSocket.Instance.isConnected && !ClientPlat.PlatFormSocket.Instance.LoginState)
        {
            // Connected but not yet logged in: waits for LoginState within the same deadline.
            while (ClientPlat.PlatFormSocket.Instance.isConnected
                && !ClientPlat.PlatFormSocket.Instance.LoginState
                && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
            {
                yield return new UnityEngine.WaitForEndOfFrame();
            }
            //如果大厅连接异常
            if (UnityEngine.Time.realtimeSinceStartup > timeBreak + ReConnect_TimeOut_Limit)
            {
                PlatReConectTimeOut = true;
                HNLogger.Log("未获取校验码 大厅服务器重连超时 duration:" + duration);
                PlatIsReConnecting = false;

                if (!isInGame)
                {
                    TextTip.Instance.StartHide();
                    UIShowBox.Instance.ShowBoxMsg("重连大厅服务器超时,请退出程序！", () =>
                    {
                        SwitchAccount();
                    });
                }
                yield break;

            }
        }

        //重新登录
        if (ClientPlat.PlatFormSocket.Instance.isConnected && ClientPlat.PlatFormSocket.Instance.LoginState && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
        {
            // The flags are reset and the login listener added before ReLoginHal, so an immediate
            // login result is not missed.
            HallLoginIsFail = false;
            HallLoginIsSucess = false;
            LoginCount = 0;
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_LoginHall_Event, HandlerHallLoginEvent);
            hasRegist = false;
            ReLoginHal();
            while (!HallLoginIsFail && !HallLoginIsSucess && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
            {
                yield return new UnityEngine.WaitForEndOfFrame();
            }

            if (UnityEngine.Time.realtimeSinceStartup > timeBreak + ReConnect_TimeOut_Limit)
            {
                PlatReConectTimeOut = true;
                PlatIsReConnecting = false;
                HNLogger.Log("未成功登录 大厅服务器重连超时 duration:" + duration);
                if (!isInGame)
                {
                    // On this timeout path the login listener is removed only outside a game.
                    Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_LoginHall_Event, HandlerHallLoginEvent);
                    TextTip.Instance.ShowTip("重连大厅服务器超时，程序将自动退出", false, true);
                    SwitchAccount();
                }
                yield break;
            }
            // Entered only after a successful login; a failed login skips this wait.
            while (HallLoginIsSucess && !GameListComeOver && UnityEngine.Time.realtimeSinceStartup < timeBreak + ReConnect_TimeOut_Limit)
            {
                yield return new UnityEngine.WaitForEndOfFrame();
            }
            if (UnityEngine.Time.realtimeSinceStartup > timeBreak + ReConnect_TimeOut_Limit)
            {
                PlatReConectTimeOut = true;
                PlatIsReConnecting = false;
                HNLogger.Log("未获取游戏列表 大厅服务器重连超时 duration:" + duration);
                if (!isInGame)
                {
                    TextTip.Instance.ShowTip("重连大厅服务器超时，程序将自动退出", false, true);
                    SwitchAccount();
                }
                yield break;
            }
        }
        // Reached on success and also when no phase condition held; both cases just end the
        // reconnect.
        PlatIsReConnecting = false;
        HNLogger.Log("大厅断线重连处理完毕!", "UIQuitGameControl", "CheckPlatConnect");
    }

    public void ReLoginHal()
    {
        	// The login path depends on the stored LogType. WeiXin registers with stored profile
        	// fields, Normal logs in with the stored account and MD5 password, Fast registers with
        	// empty fields, and any other value sends nothing.
        	TextTip.Instance.ShowTipWithoutTween("正在重新登录大厅服务器");
        //登录大厅
        string logType = Tools.HNDataSave.Instance.GetString("LogType");
        switch (logType)
        {
            case ("WeiXin"):
                {
                    if (!hasRegist)
                    {

                        ClientPlat.RegisterType v_regType = ClientPlat.RegisterType.WEIXIN;
                        string openid = Tools.HNDataSave.Instance.GetString("openid");
                        string screen_name = Tools.HNDataSave.Instance.GetString("screen_name");
                        string gender = Tools.HNDataSave.Instance.GetString("gender");
                        string profile_image_url = Tools.HNDataSave.Instance.GetString("profile_image_url");
                        // byte.Parse throws if the stored gender is not an integer from 0 to 255.
                        ClientPlat.PlatFormSocket.Instance.AccountRegister(null, null, (byte)v_regType, screen_name, byte.Parse(gender), profile_image_url, openid, null);
                        hasRegist = true;
                    }
                    break;
                }
            case ("Normal"):
                {
                    string name = GameController.Instance.UserContent.Detail.Account;
                    string pwd = GameController.Instance.UserContent.Detail.MD5Pass;
                    // Normal has no hasRegist guard, so each retry from HandlerHallLoginEvent
                    // sends a fresh Login.
                    ClientPlat.PlatFormSocket.Instance.Login(name, pwd);
                    break;
                }
            case ("Fast"):
                {
                    if (!hasRegist)
                    {
                        ClientPlat.PlatFormSocket.Instance.AccountRegister(null, null, 0, null, 0, null, null, null);
                        hasRegist = true;
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }

    }



    //注册大厅结果
    private void HandlerRegisterResultEvent(EventHandleModel.IEvent evt)
    {
        HallEvent.HNRegisterHallNoticeEvent registerEvent = evt as HallEvent.HNRegisterHallNoticeEvent;
        bool isSuccess = registerEvent.IsSuccess;
        string tip = registerEvent.tip;
        // The current tip is hidden, then the server's tip is shown when it is not empty.
        TextTip.Instance.StartHide();
        if (!string.IsNullOrEmpty(tip))
        {
            TextTip.Instance.ShowTip(tip, false, true);
        }

        if (isSuccess)
        {
            string user = registerEvent.UserName;
            string pwd = registerEvent.PassWord;
        }
        else
        {

        }
    }

    private void HandlerHallLoginEvent(EventHandleModel.IEvent evt)
    {
        // On success, the login listener is swapped for the game-list listener, which unblocks
        // CheckPlatConnect's wait loops.
        HallEvent.HNLoginHallNoticeEvent loginEvent = evt as HallEvent.HNLoginHallNoticeEvent;

        HNLogger.Log("收到大厅登录结果:" + loginEvent.IsSuccess, "UIQuitGameControl", "HandlerHallLoginEvent");
        if (loginEvent.IsSuccess)
        {
            PlatReConectTimeOut = false;
            HallLoginIsSucess = true;
            HallLoginIsFail = false;

            TextTip.Instance.StartHide();

            TextPop.Instance.ShowPopMessage("成功重连大厅服务器", 1f);
            GameListComeOver = false;
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_LoginHall_Event, HandlerHallLoginEvent);
        }
        else
        {
            // On failure after a timeout, all reconnect work stops. The user then returns to the
            // hall if in a game, or to login otherwise. Without a timeout the login is retried at
            // once.
            LoginCount++;
            if (PlatReConectTimeOut)
            {
                StopAllPorcess();
                Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_LoginHall_Event, HandlerHallLoginEvent);
                if (isInGame)
                {
                    TextTip.Instance.ShowTip("重连游戏失败,将自动返回大厅界面", false, true);
                    gameReturnHall();
                }
                else
                {
                    TextTip.Instance.ShowTip("重连大厅失败,将自动返回登录界面", false, true);
                    SwitchAccount();
                }
            }
            else
            {
                ReLoginHal();
            }
        }
    }

    /// <summary>
    /// 终止断线重连流程
    /// </summary>
    public void StopAllPorcess()
    {

        // Also cancels a StartReConnectRoom still pending from OnApplicationPause. It does not
        // remove event listeners; callers remove their own. GameListComeOver, hasRegist and
        // LoginCount keep their values.
        StopAllCoroutines();
        CancelInvoke();
        PlatIsReConnecting = false;
        RoomIsReConnecting = false;
        RoomReConnectTimeOut = false;
        PlatReConectTimeOut = false;
        HallLoginIsFail = false;
        HallLoginIsSucess = false;
    }

    private void HandlerHallRequestGameListFinishedEvent(EventHandleModel.IEvent evt)
    {
        // Unblocks the final wait in CheckPlatConnect and removes itself, so it runs once per
        // successful login.
        GameListComeOver = true;
        Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent);
        TextTip.Instance.ShowTip("重新获取游戏列表完成!", false, true);
    }

    private void HandlerRoomDisconnectEvent(EventHandleModel.IEvent evt)
    {
        HallEvent.HNHallConnectEvent connectEvent = evt as HallEvent.HNHallConnectEvent;
        // Room disconnects start a room reconnect; platform socket events are ignored here.
        if (connectEvent.Type != Common.HNSocketType.Room)
        {
            return;
        }

        if (!connectEvent.ConnectState)
        {
            StartReConnectRoom();
        }
    }

    /// <summary>
    /// Also called by name through Invoke in OnApplicationPause, so renaming it breaks that path.
    /// The hall flags are reset so the nested CheckPlatConnect can start.
    /// </summary>
    public void StartReConnectRoom()
    {
        if (RoomIsReConnecting)
        {
            return;
        }
        RoomReConnectTimeOut = false;
        PlatReConectTimeOut = false;
        PlatIsReConnecting = false;
        StartCoroutine(CheckConnectRoom());
    }

    private IEnumerator CheckConnectRoom()
    {
        // If the hall is down it is reconnected first, and this coroutine waits for that to
        // finish. The room is retried only when the hall is connected; otherwise the application
        // quits.
        RoomIsReConnecting = true;
        if (!ClientPlat.PlatFormSocket.Instance.isConnected)
        {
            yield return StartCoroutine(CheckPlatConnect());
        }
        GameAdapter.ISocketSevice sevice = Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.GetSocketSevice();
        //开始重连服务器
        if (ClientPlat.PlatFormSocket.Instance.isConnected)
        {
            yield return StartCoroutine(ReConnectRoom());
        }
        else if (!ClientPlat.PlatFormSocket.Instance.isConnected)
        {
            HNLogger.Log("登录大厅服务器失败");
            StopAllPorcess();
            TextTip.Instance.ShowTip("重连大厅服务器失败,将自动退出游戏", false, true);
            QuitGame();

        }
        else if (!sevice.isConnected)
        {
            StopAllPorcess();
            TextTip.Instance.ShowTip("重连房间服务器失败,将自动返回登录界面", false, true);
            yield return new UnityEngine.WaitForSeconds(1f);
            gameReturnHall();
        }

        // Also cleared by StopAllPorcess when a teardown path stops this coroutine before this
        // line.
        RoomIsReConnecting = false;

    }

    private IEnumerator ReConnectRoom()
    {

        float duration = 0;
        float timeOut = UnityEngine.Time.realtimeSinceStartup;
        // The login listener is added with an extra true argument, and HandlerRoomLoginEvent
        // removes it permanently.
        if (ClientPlat.RoomSocket.Instance.isConnected)
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_Login_Event, HandlerRoomLoginEvent, true);
            if (isInGame)
            {
                Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            }
        }
        // Polls every frame; ReConnect is called only when the socket is neither connected nor
        // connecting, so attempts do not overlap.
        while (!ClientPlat.RoomSocket.Instance.isConnected && UnityEngine.Time.realtimeSinceStartup < timeOut + ReConnect_TimeOut_Limit)
        {

            TextTip.Instance.ShowTipWithoutTween("正在重连房间服务器...");
            if (!ClientPlat.RoomSocket.Instance.isConnecting && !ClientPlat.RoomSocket.Instance.isConnected)
            {
                ClientPlat.RoomSocket.Instance.ReConnect();
            }
            yield return new UnityEngine.WaitForEndOfFrame();

        }
        if (ClientPlat.RoomSocket.Instance.isConnected)
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_Login_Event, HandlerRoomLoginEvent, true);
            if (isInGame)
            {
                Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            }
        }
        else
        {
            // On timeout it waits 1 s so the tip is seen. The loading text is cleared if the
            // previous state was the room list, then it returns to the hall and stops every flow.
            RoomReConnectTimeOut = true;
            TextTip.Instance.ShowTip("重连服务器超时,将自动返回大厅", false, true);
            yield return new UnityEngine.WaitForSeconds(1f);
            if (LastRunState == HallUI.GameRunState.InRoomList)
            {
                HallUI.GameLoadingBg.textForShow = string.Empty;
            }
            gameReturnHall();
            StopAllPorcess();
        }

    }

    private void HandlerRoomLoginEvent(EventHandleModel.IEvent evt)
    {
        HallEvent.HNRoomLoginEvent loginEvent = evt as HallEvent.HNRoomLoginEvent;
        // The listener is removed before any branch, so a repeated login event does not run this
        // again.
        Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListenerPermanently(HallEvent.HNHallEventID.Room_Login_Event, HandlerRoomLoginEvent);
        if (ClientPlat.RoomSocket.Instance.isConnected && loginEvent.IsSuccess)
        {
            RoomIsReConnecting = false;
            RoomReConnectTimeOut = false;
            if (isInGame)
            {
                //用户状态必须是处于游戏状态，或者坐下，或者断线,有其中一个状态即可重坐
                //可能服务器会出现用户处于状态ER_NET_GAME_MINTIME的情况，这种情况已经是错误的情况，但客户端需要退出
                RoomInterface.UserState userState = RoomInterface.UserState.USER_NO_STATE;
                HNLogger.Log("断线重连后，玩家状态为：" + userState, "UIQuitGameControl", "HandlerRoomLoginEvent");
                // Only a user who is playing, sitting, cut off or watching is sent back to
                // TempDeskNo/TempSeat; any other state returns to the hall.
                if (userState == RoomInterface.UserState.USER_CUT_GAME ||
                    userState == RoomInterface.UserState.USER_PLAY_GAME ||
                    userState == RoomInterface.UserState.USER_SITTING ||
                    userState == RoomInterface.UserState.USER_WATCH_GAME)
                {
                    TextTip.Instance.ShowTipWithoutTween("正在重新坐下...");
                    Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSitError_Event, HandlerUserSitErrorEvent);
                    Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
                    ClientPlat.RoomSocket.Instance.SendSit(TempDeskNo, TempSeat);
                }
                else
                {
                    TextTip.Instance.ShowTip("游戏已经结束，将返回大厅!", false, true);
                    gameReturnHall();
                }

            }
            else
            {
                // Outside a game a successful room login only shows a tip; no seat is requested.
                TextTip.Instance.ShowTip("成功重连房间服务器", 5f);
            }
        }
        else
        {
            TextTip.Instance.ShowTip("重连服务器失败,将自动返回大厅", 3f);
            this.gameReturnHall();
            StopAllPorcess();
        }
    }

    private void HandlerUserSitEvent(EventHandleModel.IEvent evt)
    {
        HallEvent.HNRoomUserSitEvent sitEvent = evt as HallEvent.HNRoomUserSitEvent;
        // Sit events for other users are ignored; the listener stays until the current user's
        // event arrives.
        if (sitEvent.UserID == GameController.Instance.UserContent.Detail.UserID)
        {
            if (sitEvent.LogicSeat != TempSeat || sitEvent.DeskNo != TempDeskNo)
            {
                string notice = string.Format("坐下位置不一致,TempDeskNo:{0},TempSeat:{1}", TempDeskNo, TempSeat);
                HNLogger.Log(notice, "UIQuitGameControl", "HandlerUserSitEvent");
            }
            GameAdapter.ISocketSevice Sevice = Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.GetSocketSevice();
            if (isInGame)
            {
                // Requests game info after sitting again, only while in a game.
                Sevice.SendGameInfo();
            }
            TextPop.Instance.ShowPopMessage("成功重连房间服务器", 1f);
            TextTip.Instance.StartHide();
            StopAllPorcess();
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSitError_Event, HandlerUserSitErrorEvent);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
        }
    }

    private void HandlerUserSitErrorEvent(EventHandleModel.IEvent evt)
    {
        // After a failed re-sit it stops every flow and requests a quick sit with the argument
        // 255; both sit listeners are then removed.
        TextTip.Instance.ShowTip("重新坐下失败,将自动返回大厅", false, true);
        StopAllPorcess();
        ClientPlat.RoomSocket.Instance.RequestQuickSit(255);
        Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSitError_Event, HandlerUserSitErrorEvent);
        Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
    }

    /// <summary>
    /// 启动游戏
    /// </summary>
    public void LaunchGame()
    {
        //准备启动游戏，注销Socket连接，设置游戏中运行状态
        string roomName = string.Empty;
        // roomName is the selected game's name plus two spaces, and stays empty when no room is
        // selected or the hall control is absent.
        if (ClientPlat.RoomSocket.Instance.SelectedRoom != null && HallUI.HallUIControl.Instance != null)
        {
            roomName = HallUI.HallUIControl.Instance.selectedGame.GameStruct.GameName + "  ";
        }

        ReadyStartGame();
        //初始化资源加载界面
        TextTip.Instance.StartHide();
        // SelectedRoom must be set; NameID is read from it without a null check.
        ShareData.IRoomInfo v_roomInfo = ClientPlat.RoomSocket.Instance.SelectedRoom;
        int gameid = (int)v_roomInfo.NameID;
        string bundlename = AssetBundleStr.GetGameLoadingIconBundle(gameid);
        HallUI.GameLoadingBg.textForShow = roomName;
        HallUI.GameLoadingBg.Instance.InitByInfo(roomName, HallUI.GameLoadingBg.spriteForShow);
    }

    /// <summary>
    /// 准备启动游戏
    /// </summary>
    public void ReadyStartGame()
    {
        // The room socket becomes the active service before the scene loads, so later quit,
        // cleanup and pause handling all address the room. Without a hall control the method
        // returns before loading any scene.
        AssetsManager.AssetAutoDown.Instance.StopAutoDown();
        Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.SetSocketSevice(ClientPlat.RoomSocket.Instance);
        if (HallUI.HallUIControl.Instance == null)
        {

            return;
        }
        int pck = (int)HallUI.HallUIControl.Instance.selectedGame.GameStruct.NameID;
        StartGame();
    }

    /// <summary>
    /// 启动游戏场景
    /// </summary>
    private void StartGame()
    {
        TextTip.Instance.StartHide();
        // The scene name is the game's NameID in decimal; for example, NameID 10100003 loads scene
        // "10100003".
        uint pck = HallUI.HallUIControl.Instance.selectedGame.GameStruct.NameID;

        string Levelname = pck.ToString();
        string notice = string.Format("加载游戏场景,NameId:{0},levelname:{1}", pck, Levelname);
        HNLogger.Log(notice, "UIQuitGameControl", "StartGame");

        HallUI.TransitionalSence.LoadLevel(Levelname, true);
    }

    private void OnApplicationPause(bool pause)
    {
        HNLogger.Log("游戏暂停:" + pause, "UIQuitGameControl", "OnApplicationPause");
        if (pause)
        {
            // Only the pause moment is recorded; all the work happens on resume.
            PauseTime = System.DateTime.Now.Ticks;
        }
        else
        {
            System.TimeSpan timeSpan = new System.TimeSpan((System.DateTime.Now.Ticks - PauseTime));
            // TotalSeconds is truncated. A 1.9 s pause gives 1 and triggers nothing; a 5 s pause
            // during a game flushes queued events, closes the room if still connected, and invokes
            // StartReConnectRoom 1 s later.
            int second = (int)timeSpan.TotalSeconds;
            HNLogger.Log("游戏暂停时间:" + second, "UIQuitGameControl", "OnApplicationPause");
            if (second >= PauseTimeout &&  isInGame)
            {
                Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.ProcessAndFilter(); //游戏暂停重连,将之前暂停时堆积的所有事件处理掉，但不反馈给界面
				GameAdapter.ISocketSevice v_mSocketSevice = Tools.HNSingleton<ClientPlat.GameListAdapter>.Instance.GetSocketSevice();
                if (v_mSocketSevice != null && v_mSocketSevice.isConnected)
                {
                    HNLogger.Log("房间没有断线,主动断线");
                    v_mSocketSevice.CloseRoom();
                }
                Invoke("StartReConnectRoom", 1f);
            }
        }
    }
}
