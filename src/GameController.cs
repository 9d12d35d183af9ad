using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Tools;
using Common;
using CellInteraction;

using ClientPlat;

using EventHandleModel;

using GameAdapter;

using AssetsManager;

public class GameController : RichBehaver
{
    static GameController				_Instance				= null;
    static object						_mutex					= null;
	static GameStatus					_GameStatus				= new GameStatus ();
	static bool							_IsQuitGame				= false;

	Dictionary<GameContentID, GameContent>	_Contents			= null;
	bool									_LoadComplate		= false;

	AssetMultiLoading						MultiLoading		= null;
	int										LoadGameNameId		= 0;
	RewardsInterface.RewardsContent			_UsuallyRewardContent = null;
	UserInterface.UserContent				_UsuallyUserContent = null;
	RoomInterface.RoomContent				_UsuallyRoomContent = null;
	private Dictionary<string, UIPageBase> uiPageDic            = null;
	string 								_printMsg				= string.Empty;
	short								line;
	string								currentBundleName;
	int									loadedCount;
	AsyncOperation						operation;
	AsyncOperation						_AsyncObject;
	string								UnloadGameId;


	GameController ()
	{
		currentBundleName = string.Empty;
		UnloadGameId = string.Empty;
		_printMsg = string.Empty;
    }


    static GameController ()
    {
        _Instance   = null;
        _mutex      = new object();
    }

	public bool InitComplate {
		get {
			return _LoadComplate;
		}
	}

    public static GameController Instance
    {
        get
        {
			if (_Instance == null) {
				lock (_mutex) {
					if (_Instance == null) {
						GameObject gameObject = new GameObject ("GameController");
						_Instance = gameObject.AddComponent<GameController> ();
						DontDestroyOnLoad (gameObject);
					}
				}
			}
            return _Instance;
        }
    }

	public void OnGameMemoryWarning(string msg)
	{
		try{
			PrintMsg ("Memory Warning:"+Status.RunningState.ToString()+"->>>msg:"+msg);
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		} catch (Exception e) {
			PrintMsg (e.Message);
		}
	}

    public static bool Alive
    {
        get
        {
            return _Instance != null;
        }
    }
    void    Init()
    {
		_Contents	    = new Dictionary<GameContentID, GameContent> ();
		MultiLoading    = new AssetMultiLoading ();
        InitGameContents    ();
		InitEventListener ();
		_LoadComplate = true;
    }

    public static void  DestroyInstance()
    {
        if (Alive)
        {
			_Instance._UsuallyUserContent = null;
			_Instance._UsuallyRoomContent = null;

            _Instance._Contents.Clear();

			_Instance.CleanEventListener ();

			DestroyObject (_Instance.gameObject);
        }
    }

    #region GameContent
	private void  InitGameContents()
    {

		AddContent (GameContentID.kUserContent, new UserInterface.UserContent());
		AddContent (GameContentID.kHallContent, new HallInterface.HallContent());
		AddContent (GameContentID.kRoomContent, new RoomInterface.RoomContent());
        AddContent(GameContentID.kBankContent, new HallInterface.BankContent());
        AddContent(GameContentID.kSettingContent, new HallInterface.SettingContent());
        AddContent(GameContentID.kChangePasswordContent, new HallInterface.ChangePasswordContent());
        AddContent(GameContentID.kPopWindowContent, new PopWindowContent());
        AddContent(GameContentID.kTaskContent, new HallInterface.TaskContent());
		AddContent (GameContentID.KEmailContent, new HallInterface.EmailContent ());
		AddContent (GameContentID.KSignTurnTable, new HallInterface.SignTurnTableContent ());
		AddContent (GameContentID.kRankContent, new HallInterface.RankContent ());
		AddContent (GameContentID.kUserInfoContent, new HallInterface.UserInfoContent ());
		AddContent (GameContentID.kShopContent, new HallInterface.ShopContent ());
		AddContent (GameContentID.kActiveContent, new HallInterface.ActiveContent ());
		AddContent (GameContentID.kOtherUserInfoContent,new HallInterface.OtherInfoContent());
		AddContent (GameContentID.kExchangeContent,new HallInterface.ExchangeContent());
		AddContent (GameContentID.kRedPointContent, new HallInterface.RedPointContent ());
		AddContent (GameContentID.kGameManagerContent, new HallInterface.GameManagerContent ());
		AddContent (GameContentID.kGameRewardContent,new RewardsInterface.RewardsContent());
    }

	/// <summary>
	/// Gets the reward content.
	/// </summary>
	/// <value>The reward content.</value>
	public RewardsInterface.RewardsContent RewardContent {
		get{ 
			if (_UsuallyRewardContent == null) {
				_UsuallyRewardContent = this.GetContent<RewardsInterface.RewardsContent> (GameContentID.kGameRewardContent);
			}
			return _UsuallyRewardContent;
		}
	}
    /// <summary>
    /// Gets the user content.
    /// </summary>
    /// <value>The user content.</value>
	public UserInterface.UserContent UserContent {
		get{ 
			if (_UsuallyUserContent == null) {
				_UsuallyUserContent = this.GetContent<UserInterface.UserContent> (GameContentID.kUserContent);
			}
			return _UsuallyUserContent;
		}
	}

    /// <summary>
    /// Gets the room content.
    /// </summary>
    /// <value>The room content.</value>
	public RoomInterface.RoomContent RoomContent {
		get{ 
			if (_UsuallyRoomContent == null) {
				_UsuallyRoomContent = this.GetContent<RoomInterface.RoomContent> (GameContentID.kRoomContent);
			}
			return _UsuallyRoomContent;
		}
	}

	void  AddContent(GameContentID id,GameContent gc)
    {
        if (gc != null)
        {
            gc.gameController = this;
            _Contents.Add(id, gc);
        }
    }

    public T GetContent<T>(GameContentID id) where T : GameContent
	{
		if (_Contents.ContainsKey(id)) {
			return _Contents[id] as T;
		}
		return null;
	}

	void	OnLeaveHall()
	{
		foreach (var item in _Contents) {
			item.Value.OnLeaveHall ();
		}
	}

	public T GetContent<T>() where T : GameContent
	{
		foreach (var item in _Contents) {
			if (item.Value.GetType () == typeof(T)) {
				return item.Value as T;
			}
		}
		return null;
	}
    #endregion

	#region UI Page 窗口的管理

	/// <summary>
	/// Adds the page.
	/// </summary>
	/// <returns><c>true</c>, if page was added, <c>false</c> otherwise.</returns>
	/// <param name="page">Page.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// 
	public bool AddPage<T> (T page) where T : UIPageBase
	{
		if (uiPageDic == null) {
			uiPageDic = new Dictionary<string, UIPageBase> ();
		}
		if (uiPageDic.ContainsKey (typeof(T).ToString())) {
			return false;
		}
        string keyName = typeof(T).ToString();
        uiPageDic.Add (keyName, page);
		return true;
	}

	/// <summary>
	/// Adds the page.
	/// </summary>
	/// <returns><c>true</c>, if page was added, <c>false</c> otherwise.</returns>
	/// <param name="page">Page.</param>
	public bool AddPage(UIPageBase page)
	{
		if (uiPageDic == null) {
			uiPageDic = new Dictionary<string, UIPageBase> ();
		}
		if (uiPageDic.ContainsKey (page.GetType().ToString())) {
			return false;
		}
        string keyName = page.GetType().ToString();

        uiPageDic.Add(keyName, page);
        return true;
	}
		
	/// <summary>
	/// Removes the page.
	/// </summary>
	/// <returns><c>true</c>, if page was removed, <c>false</c> otherwise.</returns>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public bool RemovePage<T> () where T: UIPageBase
	{
		if (uiPageDic == null) {
			uiPageDic = new Dictionary<string, UIPageBase> ();
		}
		if (uiPageDic.ContainsKey (typeof(T).ToString())) {
            string key = typeof(T).ToString();
			uiPageDic [key].Dispose ();
			uiPageDic.Remove (key);
			return true;
		}
		return false;
	}

	public void DisableAllFixedView()
	{
		if (this.uiPageDic == null) {
			return;
		}
		foreach (var item in this.uiPageDic) {
			if (item.Value.type == UIType.Fixed && item.Value.gameObject != null) {
				item.Value.gameObject.SetActive (false);
			}
		}
		UIRoot.Instance.fixedBg.gameObject.SetActive (false);
	}

    /// <summary>
    /// Gets the page.
    /// </summary>
    /// <returns>The page.</returns>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T GetPage<T>() where T : UIPageBase
    {
        if (uiPageDic == null)
        {
            uiPageDic = new Dictionary<string, UIPageBase>();
        }
        if (uiPageDic.ContainsKey(typeof(T).ToString()))
        {
            return uiPageDic[typeof(T).ToString()] as T;
        }
        return null;
    }

	#endregion


    void Awake()
    {
		Init ();
    }

    void Start()
    {
    }
    void Update()
    {
		if (Input.GetKeyDown (KeyCode.Escape) && !Status.IsShowingQuitPanel) {
			Status.IsShowingQuitPanel = true;
			if (Status.RunningState == BLMGameRunState.InGame) {
				PopGameSetting.ShowOptions(()=>{
					Status.IsShowingQuitPanel = false;
				});
			} else {
				//弹出确认退出游戏
				MessageBox.Show("是否要退出游戏?",()=>{
					Status.IsShowingQuitPanel = false;
				},()=>{
					HallEvent.HNHallQuitGameEvent quit = new HallEvent.HNHallQuitGameEvent();
					RichBehaver.PushEvent(quit);
					Status.IsShowingQuitPanel = false;
				});
			}
		}
    }

    void OnDestroy()
    {
		_GameStatus = null;
		_Contents = null;
		_mutex = null;
		if (MultiLoading != null)
		{
			MultiLoading.DestroySelf();
			MultiLoading = null;
		}
		_Instance = null;
     }

    #region Test UI
	public void PrintMsg(string msg)
	{
	}

    void OnGUI()
	{
    }
    #endregion

	#region 截屏分享

	public void ShareGameScreen(string content)
	{
		string path = CaptureScreenshot ();
		if (!string.IsNullOrEmpty (path)) {
			HallInterface.NotifyWXShare share = new HallInterface.NotifyWXShare ();
			share._TexturePath = path;
			if (!string.IsNullOrEmpty (content)) {
				share._Content = content;
			}
			RichBehaver.PushEvent (share);
		}
	}

	public string CaptureScreenshot()
	{
		string path = AssetManager.Instance.SharePicPath ();
		Texture2D texture = CaptureScreenshot2 (new Rect (0f, 0f, Screen.width, Screen.height), path);
		if (texture != null) {
			return path;
		}
		return string.Empty;
	}

	public static Texture2D CaptureScreenshot2(Rect rect, string filename)
	{
		Texture2D texture = new Texture2D ((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		texture.ReadPixels (rect, 0, 0);
		texture.Apply ();
		byte[] bytes = texture.EncodeToPNG ();
		File.WriteAllBytes (filename, bytes);
		Debug.Log (string.Format ("截屏了一张图片: {0}", filename));
		return texture;
	}

	#endregion

    #region  初始化消息事件

	private void InitEventListener()
	{
		//1.监听大厅连接事件
		AddListenEvent(HallEvent.HNHallEventID.Hall_Connect_Event,OnConnectEvent,true);
		//2.登陆房间成功
		AddListenEvent(HallEvent.HNHallEventID.Room_Login_Event,OnLoginRoomResult,true);
		//3.用户坐下事件(检测登陆游戏)
		AddListenEvent(HallEvent.HNHallEventID.Room_UserSit_Event,OnQueueSitEvent,true);
		//5.该账号已经别人登陆  
		AddListenEvent(HallEvent.HNHallEventID.NotifyWasKickOutGame,OnUserMakeOffLine,true);
		//6.退出游戏
		AddListenEvent(HallEvent.HNHallEventID.Hall_QuitGame_Event,OnQuitGameEevent,true);
		//7.服务器通知您当前仍处于游戏中
		AddListenEvent(HallEvent.HNHallEventID.NotifyUserIsPlaying,OnNotifyPlayerIsPlaying,true);
		//8.加载游戏资源完成
		AddListenEvent(HallEvent.HNHallEventID.Room_LoadGameSenceFinished_Event, OnLoadGameAssetComplate,true);
		//9.其他人登陆账号
		AddListenEvent(HallEvent.HNHallEventID.NotifyOtherLogin, OnOtherUserLogin,true);
		//10.重连平台登陆结果
		AddListenEvent(HallEvent.HNHallEventID.NotifyLoginResult, OnNotifyLoginResult,true);
		//11.坐下出错
		AddListenEvent(HallEvent.HNHallEventID.Room_UserSitError_Event, OnSitError,true);
		//12.微信分享事件
		AddListenEvent(HallEvent.HNHallEventID.NotifyWXShare,OnWXShareEvent,true);
	}

	private	  void CleanEventListener()
	{
		RemoveListenEvent (HallEvent.HNHallEventID.Hall_Connect_Event,OnConnectEvent,true);
		RemoveListenEvent (HallEvent.HNHallEventID.Room_Login_Event,OnLoginRoomResult,true);
		RemoveListenEvent (HallEvent.HNHallEventID.Room_UserSit_Event,OnQueueSitEvent,true);
		RemoveListenEvent (HallEvent.HNHallEventID.Hall_QuitGame_Event,OnQuitGameEevent,true);
		RemoveListenEvent (HallEvent.HNHallEventID.NotifyWasKickOutGame,OnUserMakeOffLine,true);
		RemoveListenEvent (HallEvent.HNHallEventID.NotifyUserIsPlaying,OnNotifyPlayerIsPlaying,true);
		RemoveListenEvent (HallEvent.HNHallEventID.Room_LoadGameSenceFinished_Event, OnLoadGameAssetComplate,true);
		RemoveListenEvent (HallEvent.HNHallEventID.NotifyOtherLogin, OnOtherUserLogin,true);
		RemoveListenEvent (HallEvent.HNHallEventID.NotifyLoginResult, OnNotifyLoginResult,true);
		RemoveListenEvent (HallEvent.HNHallEventID.Room_UserSitError_Event, OnSitError,true);
		RemoveListenEvent (HallEvent.HNHallEventID.NotifyWXShare,OnWXShareEvent,true);
	}
	#endregion

	#region 微信分享处理逻辑

	void OnWXShareEvent(EventHandleModel.IEvent evt)
	{
		HallInterface.NotifyWXShare shareEvent = evt as HallInterface.NotifyWXShare;
		//路径
        string path = shareEvent._TexturePath;

        string url = shareEvent._Url;

        string title = "【" + Application.productName + "】" + UserContent.Detail.NickName + ":" + shareEvent._Content;

		Platform[] pList = {Platform.WEIXIN,Platform.WEIXIN_CIRCLE,Platform.QZONE};

		GarreTro.Social.ShareDelegate shareCallback = (pl, stCode, errorMsg) => {
			if(stCode == 200)
			{
				Debug.Log("分享成功");
			}else
			{
				Debug.Log("分享失败"+errorMsg);
			}
		};
		if (url.Contains("?")) {
			url = url + "&invite_code=" + Instance.UserContent.Detail.UserID;
		} else {
			url = url + "?invite_code=" + Instance.UserContent.Detail.UserID;
		}
		GarreTro.Social.OpenShareWithImagePath (pList, title,path,"星趣游戏,一起来玩吧",url, shareCallback);
	}

	#endregion

	#region 资源下载事件处理

	void  HallAssetLoadedEvent(EventHandleModel.IEvent evt)
	{
		string msg = string.Empty;
		HallEvent.HNHallLocalAssetLoadedEvent evt1 = evt as HallEvent.HNHallLocalAssetLoadedEvent;
		if (this.currentBundleName != evt1.LoadedBundel) {
			return ;
		}

		if (evt1.isSuccess == false) {
			switch (evt1.ErrorCode) {
			case AssetLoadingError.IOError:
				msg = "读取资源文件出现异常，可能是本地资源文件损害导致，需要重新下载吗？";
				break;
			case AssetLoadingError.CreatError:
				msg = "创建资源文件出现异常，可能是本地资源文件损害导致，需要重新下载吗？";
				break;
			}
			MessageBox.Show (msg, () => {
				AssetManager.Instance.DeleteLocalBundle(currentBundleName);
				AssetDown.Instance.DownAsset(currentBundleName);
				loadedCount = 0;
			}, Application.Quit,"重新下载","退出");
			return;
		}

		if (this.currentBundleName == AssetBundleStr.Config)
		{
			TextTipView.Instance.ShowTip("正在载入音乐..",30);
			currentBundleName = "hall/audioclip";
			ResourceCacheManager.Instance.LoadHallMusic();
		}else if(currentBundleName == "hall/audioclip")
		{
			TextTipView.Instance.ShowTip("正在载入大厅图标..",30);
			currentBundleName = "hall/gameiconbase";
			ResourceCacheManager.Instance.LoadAsset(currentBundleName, null);
		}else if(currentBundleName == "hall/gameiconbase")
		{
			TextTipView.Instance.ShowTip("正在房间列表..",30);
			currentBundleName = "hall/roombase";
			ResourceCacheManager.Instance.LoadAsset(currentBundleName, null);
		}else if(currentBundleName == "hall/roombase")
		{
			TextTipView.Instance.ShowTip("正在为您加载大厅其他资源！马上就好",30);
			currentBundleName = "hall/others";
			ResourceCacheManager.Instance.LoadAsset(currentBundleName, null);
		}else if(currentBundleName == "hall/others")
		{
			TextTipView.Instance.ShowTip("正在为您加载大厅场景！请稍候...",10);
			OnLoadingComplate();
			currentBundleName = null;
		}
    }
    #endregion

	void OnSitError(EventHandleModel.IEvent evt)
	{
		HallEvent.HNRoomUserSitErrorEvent sit = evt as HallEvent.HNRoomUserSitErrorEvent;
		if (sit != null) {
			MessageBox.Show (sit.Tip);
		}
		TextTipView.Instance.Hide();
	}

    #region socket事件处理


    /// <summary>
    /// 登陆房间游戏结果
    /// </summary>
    /// <param name="evt">Evt.</param>
	void OnLoginRoomResult(EventHandleModel.IEvent evt)
	{
		HallEvent.HNRoomLoginEvent login = evt as HallEvent.HNRoomLoginEvent;
		if (login.IsSuccess && login.IsFinished) {
			PrintMsg ("登陆房间成功,快速坐下");
			TextTipView.Instance.ShowTip("正在分配位置...",10);
			Status.RoomState = BLMRoomState.kRoomLogined;
			RoomContent.RequestQuickSit (255);
		} else {
			Status.RoomState = BLMRoomState.kConnected;
			PrintMsg(login.CodeTip);
			TextTipView.Instance.Hide();
		}
	}



	void OnOtherUserLogin(EventHandleModel.IEvent evt)
	{
		PrintMsg ("其他人登陆了账号");
		Status.IsAccountLoginOther = true;
		UserContent.IsLogin = false;
		UserContent.Detail.Kick = true;
		MessageBox.Show ("你的账号被其他人登陆！点击确定重新登陆，点击取消退出游戏", ReturnToLogin, Quit, "重新登陆", "退出游戏");
	}

	void ReturnToLogin()
	{
		if (Status.RunningState == BLMGameRunState.InGame) {
			RoomInterface.NotifyCallGameQuitEvent quit = new RoomInterface.NotifyCallGameQuitEvent ();
			quit.GameNameID = RoomSocket.Instance.ConnectDetail.nameId;
			quit.NextState = BLMGameRunState.InLogin;
			RichBehaver.PushEvent (quit);
		} else {
			ChangeState (BLMGameRunState.InLogin);
		}
	}
	void  ReturnToHall()
	{
		if (Status.RunningState == BLMGameRunState.InGame) {
			RoomInterface.NotifyCallGameQuitEvent quit = new RoomInterface.NotifyCallGameQuitEvent ();
			quit.GameNameID = RoomSocket.Instance.ConnectDetail.nameId;
			quit.NextState = BLMGameRunState.InHall;
			RichBehaver.PushEvent (quit);
		} else if (Status.RunningState != BLMGameRunState.InHall) {
			ChangeState (BLMGameRunState.InHall);
		}
	}

	void	KickOutRoom()
	{
		if (Status.RunningState == BLMGameRunState.InGame) {
			RoomInterface.NotifyCallGameQuitEvent quit = new RoomInterface.NotifyCallGameQuitEvent ();
			quit.GameNameID = RoomSocket.Instance.ConnectDetail.nameId;
			quit.NextState = Status.preState;
			RichBehaver.PushEvent (quit);
		}else if(Status.RunningState != BLMGameRunState.InHall){   
            ChangeState (BLMGameRunState.InHall);
        }      
	}

	/// <summary>
	/// 游戏内部通知你已被服务器踢出
	/// </summary>
	/// <param name="evt">Evt.</param>
	void  OnUserMakeOffLine(EventHandleModel.IEvent evt)
	{
		RoomInterface.NotifyWasKickOutGameEvent evt1 = evt as RoomInterface.NotifyWasKickOutGameEvent;
		if (evt1.UserID == GameController.Instance.UserContent.Detail.UserID) {
			MessageBox.Show("系统请您离开房间",()=>{
				KickOutRoom();		
			});
		}
	}

	/// <summary>
	/// Ons the notify player is playing.
	/// 服务器通知你当前正在游戏游戏
	/// </summary>
	/// <param name="evt">Evt.</param>
	void  OnNotifyPlayerIsPlaying(EventHandleModel.IEvent evt)
	{
		RoomInterface.NotifyUserIsPlayingEvent evt1 = evt as RoomInterface.NotifyUserIsPlayingEvent;
		if(evt1 != null && evt1._connect != null)
		{
			string msg = string.Format ("您当前处于游戏【{0}】中,是否立即进入房间?",evt1._connect.roomName);
			PrintMsg (msg);
			RoomContent.ConnectDetail = evt1._connect; 
			MessageBox.Show (msg, () => {
				RoomContent.TryEnterRoom (RoomContent.ConnectDetail);
			});
		}
	}

	/// <summary>
	/// 用户坐下  状态
	/// </summary>
	/// <param name="evt">Evt.</param>
	void OnQueueSitEvent(EventHandleModel.IEvent evt)
	{
		HallEvent.HNRoomUserSitEvent sitEvent = evt as HallEvent.HNRoomUserSitEvent;
		if (sitEvent.bSuccess) {
			if (sitEvent.UserID == UserContent.Detail.UserID) {
				if (Status.RoomState == BLMRoomState.kLoadingRoom && Status.RunningState != BLMGameRunState.InGame) {
					RichBehaver.PushEvent (new RoomInterface.NotifyUserEnterRoomEvent () {
						GameNameID = RoomContent.ConnectDetail.nameId
					});
					TextTipView.Instance.ShowTip("正在启动游戏...",30);
					RoomContent.LaunchGame ();
				} else if (Status.RunningState == BLMGameRunState.InGame) {//游戏中取消退出房间
					//游戏中用户坐下
					RichBehaver.PushEvent (new RoomInterface.NotifyUserEnterRoomEvent () {
						GameNameID = RoomContent.ConnectDetail.nameId
					});
					TextTipView.Instance.Hide();
				}
			}
		} else {
			if (sitEvent.UserID == UserContent.Detail.UserID) {
				MessageBox.Show ("座位分配失败,错误码:" + sitEvent.errCode.ToString ());
				RoomContent.CloseRoomSocket();
			}
		}
	}

    /// <summary>
    /// Ons the quit game eevent.
    /// 请求退出游戏事件
    /// </summary>
    /// <param name="evt">Evt.</param>
	void OnQuitGameEevent(EventHandleModel.IEvent evt)
	{
		Quit ();
	}

	void Quit()
	{
		Status.RunningState = BLMGameRunState.QuitGame;
		QuitGameProcess ();
		QuitGame ();
	}

    /// <summary>
    /// 推出时指向的逻辑
    /// </summary>
	public  void     QuitGameProcess()
	{
		ISocketSevice game = GameListAdapter.Instance.GetSocketSevice ();
		if (game != null) {
			game.SendUp ();
			game.SendForceQuit ();
			game.CloseRoom();
		}
		ClearClient ();
	}

    /// <summary>
    /// 退出游戏
    /// </summary>
	public void QuitGame()
	{
		RoomSocket.Free ();
		PlatFormSocket.Free ();
		Application.Quit();
		#if !UNITY_WEBGL
		Loom.AbortRunningThreads();
		#endif
		HNLogger.Quit ();
	}

    /// <summary>
    /// Clears the client.
    /// </summary>
	public void ClearClient()
	{
		if (HNBehaviourSingleton<EventCenter>.Instance != null) {
			HNBehaviourSingleton<EventCenter>.Instance.Clear ();
		}

		ISocketSevice game = GameListAdapter.Instance.GetSocketSevice ();
		if (game != null) {
			ISocetConsumercs sock = game.GetConsumercs ();
			if (sock != null) {
				HNLogger.Log ("清理客户端", "UIQuitGameControl", "GameReturnHall");
				sock.DestroySelf ();
			} else {
				HNLogger.Log ("客户端已经被清理", "UIQuitGameControl", "GameReturnHall");
			}
			game.ClearConsumercs ();
		}
    }

    void OnConnectEvent(EventHandleModel.IEvent evt)
    {
		HallEvent.HNHallConnectEvent conn = evt as HallEvent.HNHallConnectEvent;
		if (conn.Type == HNSocketType.kSocketTypePlatform) {
			OnPlatConnectState (conn.ConnectState);
		} else if (conn.Type == HNSocketType.kSocketTypeRoom) {
			OnRoomConnectState (conn.ConnectState);
		}
    }

    /// <summary>
    /// 大厅连接事件
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
	void  OnPlatConnectState(bool state)
	{
		if (Status.IsAccountLoginOther == true) {
			return ;
        }
		if (state == false) {//断开连接
			if (Status.ClosePlatformSocketSelf) {
				PrintMsg("自己断开的大厅，不用进行重连了");
				return ;
			}
			//重连大厅
            if (Status.RunningState != BLMGameRunState.InGame)
            {
			    if (ReConnectPlatform ())
			    {
				    PrintMsg ("正在连接大厅..");
			    }
            }
		} else {//大厅连接之后

			if (Status.RunningState == BLMGameRunState.InRoom || Status.RunningState == BLMGameRunState.InHall) {
				PrintMsg ("大厅正常连接");
				//游戏中不需要登陆大厅
				//大厅已经登陆的状态;说明断开之后重连
				this.StartCoroutine (DelayExecute (1, () => {
					UserInterface.UserContent userContent = this.UserContent;
					if (userContent != null) {
						TextTipView.Instance.ShowTip("正在重新登陆...",10);
						userContent.Relogin ();
					}
				}));
			} 
			Status.ClosePlatformSocketSelf = false;
		}
    }

    /// <summary>
    /// Reconnects the platform.
    /// </summary>
    /// <returns><c>true</c>, if platform was reconnected, <c>false</c> otherwise.</returns>
	public bool  ReConnectPlatform()
	{
		if (PlatFormSocket.Instance.isConnecting || Status.RunningState == BLMGameRunState.InGame || Status.RunningState == BLMGameRunState.SwitchAccount) {
			return false;
		}
        
		if (PlatFormSocket.Instance.ConnectState == false) {
			if (PlatFormSocket.Instance.Ready) {
                if (Application.internetReachability == NetworkReachability.NotReachable) {
                    MessageBox.Show("当前网络不可用,请开启网络连接再试", () => {
                        OnPlatConnectState(false);
                    });
                    return false;
                }

				if (Status.PlatFormConnectTimes > 10) {
					TextTipView.Instance.Hide();
					MessageBox.Show("当前无法连接到大厅服务器,请稍后重试!",()=>{
						Status.PlatFormConnectTimes = 0;
						OnPlatConnectState(false);
					},()=>{
						Status.PlatFormConnectTimes = 0;
						ChangeState(BLMGameRunState.InLogin);
					},"重试", "退出登陆");
					return false;
				}
				TextTipView.Instance.ShowTip("正在重连大厅服务器...",10);
				PlatFormSocket.Instance.ConnectSever ();
				PlatFormSocket.Instance.isConnecting = true;
				Status.PlatFormConnectTimes++;
				return true;
			} else {
				Debug.Log ("Wait 4 ready");
			}
		} else {
			TextTipView.Instance.Hide ();
		}
		return false;
	}

	/// <summary>
	/// Ons the room connect state.
	/// 游戏房间连接事件
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	void  OnRoomConnectState(bool state)
	{
		Status.RoomState = state ? BLMRoomState.kRoomConnected : BLMRoomState.kConnected;
		if (state == false && UserContent.Detail.Kick == false) {
			if (RoomSocket.Instance.CloseSelf == true) {
				TextTipView.Instance.Hide ();
				return ;
			}
			if (Status.RoomReConnectTimes > 3) {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					MessageBox.Show ("当前网络无法连接无法器,请检查网络后重试", () => {
						Status.RoomReConnectTimes = 0;
						RoomSocket.Instance.ConnectDetail = null;
						RoomContent.ConnectDetail = null;
					}, () => {
						Status.RoomReConnectTimes = 0;
						OnRoomConnectState(false);
					},"取消","重试");
				} else if (Status.RunningState == BLMGameRunState.InGame) {
					MessageBox.Show ("房间连接已断开,可能正在维护，请稍后再试！", () => {
						//主动推荐游戏的退出
						RichBehaver.PushEvent (new RoomInterface.NotifyCallGameQuitEvent () {
							GameNameID = RoomSocket.Instance.ConnectDetail.nameId
						});
					},"退出房间");
				} else {
					MessageBox.Show ("当前房间无法连接,可能正在维护中,请稍后再试", () => {
						Status.RoomReConnectTimes = 0;
						RoomSocket.Instance.ConnectDetail = null;
						RoomContent.ConnectDetail = null;
					});
				}
				TextTipView.Instance.Hide ();
				return ;
			}
			if (RoomContent.Reconnect ()) {
				PrintMsg ("正在重连房间服务器");
				TextTipView.Instance.ShowTip("正在连接房间服务器",10);
				Status.RoomReConnectTimes++;
				return;
			}
		} else if (state) {
			PrintMsg ("尝试登录游戏房间");
			TextTipView.Instance.ShowTip("正在登陆房间服务器",10);
			this.StartCoroutine(DelayExecute(0.5f,()=>{
				RoomContent.TryEnterGame();
			}));
		}
	}

    IEnumerator DelayExecute(float time, Tools.CallBack call)
    {
        yield return new WaitForSeconds(time);
        if (call != null)
        {
            call();
        }
    }

	public void OnNotifyLoginResult(EventHandleModel.IEvent evt)
	{
		UserInterface.NotifyLoginResultEvent result = evt as UserInterface.NotifyLoginResultEvent;
		if (result != null) {
			if (result.NeedRelogin && Status.RunningState != BLMGameRunState.InLogin) {
				//需要重新登陆
				MessageBox.Show (result.tips, () => {
					SwitchAccount();//切换账号
				});
			} else {
				PrintMsg(result.tips);
			}
		}
	}

	/// <summary>
	/// 切换账号
	/// </summary>
	public void  SwitchAccount()
	{
		OnLeaveHall ();
		UserContent.SwitchAccount ();
		Status.Reset ();
		RemovePage<HallInterface.HallView> ();
		DisableAllFixedView ();
        UserContent.RequestEnter(null);       
	}

    #endregion
    public void OnLoadingComplate()
    {
		this.StartCoroutine (LoadScene ("Main", () => {
			if (Status.RunningState == BLMGameRunState.Initialize) {
				UserInterface.UserContent userContent = this.GetContent<UserInterface.UserContent> (GameContentID.kUserContent);
				UIPageBase page = userContent.RequestEnter (null);
                page.gameObject.SetActive(true);
				Status.RunningState = BLMGameRunState.InLogin;

			} else {
				PrintMsg("流程错误");
			}

			foreach ( var item in _Contents ) {
				GameContent gc = item.Value;
				gc.OnLoginComplate ();
			}
            HallUI.TransitionalSence.Instance.ReadyDestory();
        }));
    }

    public void OnGameToHallRoom(string nameId,BLMGameRunState nextState)
    {       
        UnloadGameId = nameId;
        this.StartCoroutine(LoadScene("Main", () => {
			ChangeState(nextState);
			if (PlatFormSocket.Instance.ConnectState == false && nextState != BLMGameRunState.InLogin) {
				Status.ClosePlatformSocketSelf = false;
				if (ReConnectPlatform ()) {
					PrintMsg ("正在连接大厅..");
				}
			}
			try
			{
				SceneManager.UnloadScene(UnloadGameId);
				ResourceCacheManager.Instance.UnLoadGameResource(Int32.Parse(UnloadGameId));
				ResourceCacheManager.Instance.DestroyHallSprite();
				UnloadGameId = string.Empty;
				GC.Collect();
				ResourceCacheManager.Instance.PlayHallMusic();
			} catch (Exception e) {
				Debug.LogException (e);
			}
        }));
        
    }

	IEnumerator  LoadScene(string name, Tools.CallBack complate)
	{
		PrintMsg("加载游戏场景:" + name+" ");
		_AsyncObject = null;
		_AsyncObject = SceneManager.LoadSceneAsync(name);
		_AsyncObject.allowSceneActivation = false;
		GC.Collect ();
		while (true) {
            yield return new WaitForSeconds(0.1f);

            if (_AsyncObject.progress >= 0.90f) {
				break;
			}
		}
		_AsyncObject.allowSceneActivation = true;

		while (_AsyncObject.isDone == false) {
			yield return new WaitForEndOfFrame ();
		}
		if (complate != null) {
			complate ();
		}
	}

	public void    OnHallRoomToGame(string nameId)
	{
        OnLeaveHall ();		
		LoadGameNameId = Int32.Parse (nameId);
		//加载游戏资源
		LoadGameSence (LoadGameNameId);
	}




	/// <summary>
	/// Ons the load game asset complate.
	/// </summary>
	/// <param name="evt">Evt.</param>
	void  OnLoadGameAssetComplate(EventHandleModel.IEvent evt)
	{
		HallEvent.HNRoomLoadGameAssetFinishedEvent loadAssetEvent = evt as HallEvent.HNRoomLoadGameAssetFinishedEvent;

		if (loadAssetEvent != null) 
        {
			if (loadAssetEvent.SenceName.CompareTo (LoadGameNameId.ToString ()) == 0) {
				this.StartCoroutine (LoadScene (LoadGameNameId.ToString (), () => {
					SceneManager.UnloadScene ("Main");
					Status.preState = Status.RunningState;
					ChangeState (BLMGameRunState.InGame);
					//游戏中,断开大厅的连接
					ClosePlatformSocket ();
					Status.RoomState = BLMRoomState.kIsPlaying;
					TextTipView.Instance.Hide ();
				}));
			}
		} else {
			MessageBox.Show ("资源加载失败,请重新下载游戏资源");
			TextTipView.Instance.Hide ();
		}
	}

    public  void    LoadGameSence(int NameId)
    {
        ResourceCacheManager.Instance.SetGameResourceBundleName(NameId);
		List<string> list = AssetBundleStr.GetGameResourceBundles(NameId);
		MultiLoading.Reset ();
		MultiLoading.LoadAssetAsync (list,LoadLevelCallback,OnStartLoadAsset,LoadGameError);
    }

	#region 资源加载完成统一回调
	//加载游戏
	void  LoadLevelCallback()
	{
		HallEvent.HNRoomLoadGameAssetFinishedEvent load = new HallEvent.HNRoomLoadGameAssetFinishedEvent (); 
		load.SenceName = LoadGameNameId.ToString();
        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(load);
	}
	#endregion

	void  OnStartLoadAsset(string bundleName)
	{

	}

	void  LoadGameError(string errorGame)
	{
		string bundleName = AssetBundleStr.GetGameLoadingIconBundle (LoadGameNameId);
		AssetManager.Instance.UnloadAssetBundle (bundleName);
		TextTipView.Instance.Hide ();
		MessageBox.Show (string.Format("加载资源{0}出现异常！是否继续游戏？",errorGame), Quit);
	}



    #region   GameContent  回调游戏的生命周期
	/// <summary>
	/// Ons the login complate.
	/// </summary>
	public void OnLoginComplate()
	{
		ChangeState (BLMGameRunState.InHall);
	}

	/// <summary>
	/// Ons the enter hall.
	/// </summary>
	/// <param name="bFristEnter">If set to <c>true</c> b frist enter.</param>
	public void    OnEnterHall(bool bFristEnter)
	{
		foreach (var item in _Contents ) {
			item.Value.OnEnterHall (bFristEnter);
		}
	}
    /// <summary>
    /// Ons the relogin result.
    /// </summary>
    /// <param name="code">Code.</param>
    /// <param name="msg">Message.</param>
    public void OnReloginResult(uint code, string msg)
    {
		if (code == 0) {
			PrintMsg ("重新登陆成功");
			HallInterface.BankContent bank = this.GetContent<HallInterface.BankContent> ();
			if (bank != null) {
				bank.RequestOpenBank ();
			}
			HallInterface.RedPointContent redPoint =  this.GetContent<HallInterface.RedPointContent> ();
			if (redPoint != null) {
				redPoint.RequestRedPoint ();
			}
            RewardContent.OnEnterHall(false);
        } else {
			bool normal = (code == 100 || code == 101 || code == 105 || code == 107);
			RichBehaver.PushEvent (new UserInterface.NotifyLoginResultEvent () {
				tips = msg,
				NeedRelogin = normal
			});
        }
		TextTipView.Instance.Hide ();
    }

	/// <summary>
	/// Ons the enter main.
	/// </summary>
	public	  void   OnEnterMain()
	{

	}

	/// <summary>
	/// Ons the application quit.
	/// </summary>
	public void  OnApplicationQuit()
	{
        HNLogger.Log("程序正在退出.....",null, null);
		if (IsQuitGame == false) {
			if (Status.RunningState == BLMGameRunState.InLogin) {
				return;
			}
			Application.CancelQuit();
			QuitGameProcess ();
			IsQuitGame = true;
			QuitGame ();
		} else {
			QuitGame ();
		}
        if (Alive)
        {
            DestroyInstance();
        }       
	}
    #endregion
    
	#region 状态相关
	public static bool   IsQuitGame
	{
		get { 
			return _IsQuitGame;
		}
		set {
			_IsQuitGame = value;
		}
	}

	public static GameStatus   Status {
		get{ return _GameStatus; }
	}

	/// <summary>
	/// Closes the platform socket.
	/// 关闭大厅连接
	/// </summary>
	public void   ClosePlatformSocket()
	{
		Status.ClosePlatformSocketSelf = true;
		PlatFormSocket.Instance.Close();
	}

	void RefreshState(BLMGameRunState state)
	{
		switch (state) {
		case BLMGameRunState.Initialize:
			break;
		case BLMGameRunState.InLogin:
			if (Status.RunningState == BLMGameRunState.InHall || Status.RunningState == BLMGameRunState.InRoom) {
				SwitchAccount ();
			} else if (Status.RunningState == BLMGameRunState.InGame) {
                SwitchAccount ();
			}
			break;
		case BLMGameRunState.InHall:
			if (Status.RunningState == BLMGameRunState.InLogin) {
				HallInterface.HallContent hall = this.GetContent<HallInterface.HallContent> (GameContentID.kHallContent);
				hall.RequestEnter (null);
				this.RemovePage<UserInterface.LoginView> ();
			} else if (Status.RunningState == BLMGameRunState.InGame) {
				this.GetPage<HallInterface.HallView> ().Show ();
			} else if (Status.RunningState == BLMGameRunState.InRoom) {
				this.GetPage<HallInterface.HallView> ().gameListManager.ReturnClick ();
			}
			if (PlatFormSocket.Instance.ConnectState) {
				HallInterface.RedPointContent redPoint = this.GetContent<HallInterface.RedPointContent> ();
				if (redPoint != null)
				{
					redPoint.RequestRedPoint ();
				}
			}
			break;
		case BLMGameRunState.InRoom:
			if (Status.RunningState == BLMGameRunState.InGame) {
				this.GetPage<HallInterface.HallView> ().Show ();
			} else if (Status.RunningState == BLMGameRunState.InRoom) {
			}
			break;
		case BLMGameRunState.InGame:
			if (Status.RunningState == BLMGameRunState.InRoom || Status.RunningState == BLMGameRunState.InHall) {
				this.GetPage<HallInterface.HallView> ().Hide ();
			}
			break;
		}
		Status.RunningState = state;
		HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent (new HallEvent.RunStateChangeEvent (Status.RunningState));
	}

	public void   ChangeState( BLMGameRunState state )
	{
		RefreshState (state);
	}
    #endregion
}
