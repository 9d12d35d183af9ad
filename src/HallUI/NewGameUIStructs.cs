/*
 * Drives one game tile in the hall's game carousel, plus the page-indicator dots under the
 * carousel. A tile checks whether its game is installed, needs an update or is already
 * downloading. It then asks to download, opens the room list or explains why it cannot. Downloads
 * run through an AssetMultiDown instance: two coroutines poll its progress and speed, while
 * EventCenter events report per-bundle failures. Download end paths go through LoadingOver or
 * EndLoadGame, which reset the tile and the isDowning/downingItem state kept on NewGameUI.
 * UIGameDarkPoint rebuilds one dot per page whenever the scroll's page count changes, and lights
 * the dot of the current page.
 */
namespace HallUI
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using EventHandleModel;
	using AssetsManager;
	using HallEvent;
	using UnityEngine;
	using System.Text;
	using UnityEngine.EventSystems;
	using UnityEngine.Events;
	using UnityEngine.UI;
	using ShareData;
	using Tools;
	using ClientPlat;



	/// <summary>
	/// Drag events are forwarded to the parent NewGameUI's scroll, so a swipe that starts on a tile
	/// still pages the carousel. Clicks arrive through EventTriggerListener rather than a Button.
	/// </summary>
	public class NewGameUIItem : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler,IDragHandler
	{
		[HideInInspector]
		public int Index = 0;
		[HideInInspector]
		public int nameId;  //游戏名字码
		[HideInInspector]
		public NewGameUI UIGameManager;
		/// <summary>
		/// GameStruct.NameID drives the install checks, bundle lists and room lookup. The separate
		/// nameId field is used only for the room bundle name and for unloading cached resources.
		/// </summary>
		public GameInfo GameInfo;
		Button DownButton;
		Button ReDownButton;
		Transform slider;
		Image DownloadProcess;
		Text tips;
		Text processText;
		GameObject bk_enable;
		GameObject bk_disable;
		Transform GameIcon;

		/// <summary>
		/// Set by the room-list event handler and polled by EnterGameRoom so its wait can end
		/// early.
		/// </summary>
		private bool RequestRoomListInfoOver = false;
		/// <summary>
		/// While true, ShowInfo treats the tile as installed even if the install check fails, so
		/// the enabled look stays during an update download. LoadingOver and EndLoadGame clear it.
		/// </summary>
		private bool isForcedUpdating = false;
		/// <summary>
		/// Blocks re-entry while a room request or confirm dialog is pending. The cancel, failure
		/// and finish paths set it back to false.
		/// </summary>
		private bool IsEntering = false;
		/// <summary>
		/// Created in Start, so ShowRoomList and any download need Start to have run. EndLoadGame
		/// replaces it with a fresh instance.
		/// </summary>
		AssetMultiDown multiDown = null;
		AssetMultiLoading multiLoading = null;

		void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
			UIGameManager.scroll.OnBeginDrag(eventData);
		}

		void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
			UIGameManager.scroll.OnEndDrag(eventData);
		}

		public bool SetIsEntering { set { IsEntering = value; } }

		/// <summary>
		/// Instantiates the shared download widget under SliderParrent and caches its parts.
		/// OnEnable runs after Awake, so AddListen can rely on DownButton and ReDownButton already
		/// existing.
		/// </summary>
		void Awake()
		{
			GameIcon = transform.Find("GameIcon");
			bk_enable = transform.Find("Image/Bk_enable").gameObject;
			bk_disable = transform.Find("Image/Bk_disable").gameObject;

			GameObject prefabSlider = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("DownItems","hall/gameiconbase");
			GameObject objSlider = GameObject.Instantiate(prefabSlider) as GameObject;
			objSlider.transform.SetParent(transform.Find("SliderParrent"));
			objSlider.transform.localPosition = Vector3.zero;
			objSlider.transform.localScale = Vector3.one;

			slider = objSlider.transform.Find("Sliders");
			DownloadProcess = slider.Find("Sliderpercent").GetComponent<Image>();
			processText = slider.Find("Text").GetComponent<Text>();
			DownButton = objSlider.transform.Find("DwonButton").GetComponent<Button>();
			ReDownButton = objSlider.transform.Find("ReDownButton").GetComponent<Button>();
			tips = objSlider.transform.Find("Text").GetComponent<Text>();
			// The tip and the progress bar start hidden; only the download coroutine shows them.
			tips.gameObject.SetActive(false);
			slider.gameObject.SetActive(false);
		}

		void Start()
		{
			multiDown = new AssetMultiDown();
			multiLoading = new AssetMultiLoading();
			ShowInfo();
		}

		void OnClick(GameObject go){
			HNSingleton<HNAudioResource>.Instance.PlayUISelect();
			OnBtnClick();
		}
		
		void OnEnable()
		{
			AddListen();
		}

		void OnDisable()
		{
			RemoveListen();
		}

		/// <summary>
		/// Ignored while the carousel is animating, and refused while any download runs. An
		/// installed game with an update opens a dialog whose callbacks either clear IsEntering or
		/// start StartLoadWondGame. An up-to-date game goes to the room list. An uninstalled game
		/// only gets a prompt, because downloads are started from DownButton.
		/// </summary>
		public void OnBtnClick()
		{
			if (UIGameManager.isMoving)
			{//当前是移动的
				return;
			}
			if (UIGameManager.isDowning)
			{//正在下载其他的游戏
				PopMessageView.Instance.ShowPopMessage("游戏正在下载中，请耐心等待", 1);
				return;
			}
			if (!IsEntering) {
				int NameId = (int)GameInfo.GameStruct.NameID;
				INameInfo gameInfo = GameInfo.GameStruct;
				if (Tools.HNSingleton<GameListAdapter>.Instance.IsInstalledGame(NameId))
				{
					if(Tools.HNSingleton<GameListAdapter>.Instance.isUpdateGameAvailable(NameId))
					{//需要更新
						if (!UIGameManager.isDowning)
						{
							// Set before ShowInfo so the tile keeps its enabled look while the
							// update downloads.
							isForcedUpdating = true;
							//需要更新
							StringBuilder strBuilder = new StringBuilder();
							if(!AssetDown.isWifi())
							{
								strBuilder.Append("当前是移动网络");
							}
							strBuilder.Append("有版本要更新，确定要更新到最新版本吗？");
							MessageBox.Show(strBuilder.ToString(), () => { IsEntering = false; },StartLoadWondGame,false);
							ShowInfo();
						}
						else
						{
							PopMessageView.Instance.ShowPopMessage("正在为您拼命下载游戏。请稍后。。。", 5);
						}
					}
					else
					{
						IsEntering = true;
						StartEnterGameRoom(gameInfo);
					}
				}
				else
				{//还没下载
					PopMessageView.Instance.ShowPopMessage("请先下载游戏",2);
					return;
				}	
			} else {
				Debug.LogError("IsEntering=true");
			}


		}

		/// <summary>
		/// Uses cached room info when RoomInfoModule has it. Otherwise it subscribes to the
		/// room-list event before sending the request, then starts EnterGameRoom as a timeout
		/// guard.
		/// </summary>
		private void StartEnterGameRoom( INameInfo info)
		{
			IRoomInfo roomInfo = Tools.HNSingleton<RoomInfoModule>.Instance.FindRoomByNameID(info.NameID);
			if(roomInfo == null)
			{
				RequestRoomListInfoOver = false;
				HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);
				PlatFormSocket.Instance.RequestRoomListInfo(info.KindID, info.NameID);
				HNLogger.Log("进入房间:" +  info.NameID);
				StartCoroutine(EnterGameRoom());
			}
			else
			{
				EnterRoom();
			}
		}

		/// <summary>
		/// EnterRoom runs first and removes this listener; the flag then lets EnterGameRoom stop
		/// waiting.
		/// </summary>
		void HallRequestRoomListOverEvent(IEvent evt)
		{
			EnterRoom();
			RequestRoomListInfoOver = true;
		}

		/// <summary>
		/// Waits at most about 5 seconds of accumulated frame time, e.g. roughly 300 frames at 60
		/// fps. Success is detected by EnterRoom having hidden the tip. If the tip is still
		/// showing, the request counts as failed: the listener is removed and IsEntering cleared.
		/// </summary>
		System.Collections.IEnumerator EnterGameRoom()
		{
			TextTipView.Instance.ShowTip("正在请求房间信息。请稍后。。。",10f);
			float timeout = 0;
			while (!RequestRoomListInfoOver && timeout < 5.0f)
			{
				yield return new WaitForEndOfFrame();
				timeout += Time.deltaTime;
			}

			if(TextTipView.Instance.isShowing)
			{
				TextTipView.Instance.Hide();
				IsEntering = false;
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);
				PopMessageView.Instance.ShowPopMessage("连接服务器失败！");
			}
		}

		void EnterRoom()
		{
			// Stores a blurred background on NewGameUI, then hands this tile's game to
			// HallUIControl and opens the room list.
			UIGameManager.bkForRoom = FrostedGlassPanel.Instance.BackgroundGaussian();
			TextTipView.Instance.Hide();

			HallUIControl.Instance.selectedGame = this.GameInfo;
			HallUIControl.Instance.ShowNewRoomList();
			IsEntering = false;
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);
		}

		/// <summary>
		/// 加载游戏房间资源后显示房间列表
		/// </summary>
		public void ShowRoomList()
		{
			// Loads only the room bundle for nameId, after resetting multiLoading with Init.
			// Success opens the room list; failure goes to LoadRoomAssetError.
			string RoomBundle = AssetBundleStr.GetRoomBundle(nameId);
			List<string> RoomBundles = new List<string>();
			RoomBundles.Add(RoomBundle);
			multiLoading.Init();
			multiLoading.LoadAsset(RoomBundles, HallUIControl.Instance.ShowNewRoomList, null, LoadRoomAssetError);
		}
		/// <summary>
		/// 加载房间资源出错处理方法
		/// </summary>
		/// <param name="roomAsset"></param>
		void LoadRoomAssetError(string roomAsset)
		{
			// Restores the tile look and re-allows clicks before naming the bundle that failed.
			ShowInfo();
			IsEntering = false;
			PopMessageView.Instance.ShowPopMessage(string.Format("加载资源{0}出现异常，点击游戏继续下载!", roomAsset));
		}
		/// <summary>
		/// Only a game that is not installed, but that GameManager reports as finished, can be
		/// downloaded; others get a coming-soon notice. With no download running, it confirms and
		/// then starts one. If another tile is downloading, it refuses. If this tile is the one
		/// downloading, it offers to stop via EndLoadGame.
		/// </summary>
		void ButtonDownload()
		{
			int NameId = (int)GameInfo.GameStruct.NameID;
			INameInfo gameInfo = GameInfo.GameStruct;
			if (!Tools.HNSingleton<GameListAdapter>.Instance.IsInstalledGame(NameId) && Tools.HNSingleton<GameManager>.Instance.IsFinishedGame(NameId))
			{
				if (!UIGameManager.isDowning)
				{
					ShowInfo();
					StringBuilder strBuilder = new StringBuilder();
					if(!AssetDown.isWifi()) {
						strBuilder.Append("当前是移动网络");
					}
					strBuilder.Append(string.Format("确定要下载{0}游戏吗?",gameInfo.GameName));
					MessageBox.Show(strBuilder.ToString(), () => { IsEntering = false; },StartLoadWondGame,false);
				}
				else
				{
					if (UIGameManager.isDowning && UIGameManager.downingItem != this)
					{//正在下载其他的游戏
						PopMessageView.Instance.ShowPopMessage("正在下载其他游戏", 1);
						return;
					}
					//是正在下载的游戏，是否停止下载
					MessageBox.Show("确认要停止下载吗?", null, EndLoadGame,false);            
				}
			}
			else
			{
				string briefStr = "敬请期待......";
				PopMessageView.Instance.ShowPopMessage(briefStr, 5);
				IsEntering = false;
			}
		}

		/// <summary>
		/// Refuses while any download runs, including this tile's own, then asks for confirmation
		/// before ReDownItem.
		/// </summary>
		void BtnReDownClick()
		{
			if (UIGameManager.isDowning )
			{//正在下载其他的游戏
				PopMessageView.Instance.ShowPopMessage("正在下载其他游戏", 1); 
				return;
			}
			MessageBox.Show(string.Format("是否重新下载{0}?", GameInfo.GameStruct.GameName), null, ReDownItem, false);
		}

		/// <summary>
		/// Deletes only the first resource bundle (index 0) from local storage, if it exists. It
		/// then shows the progress views again and restarts the full bundle download.
		/// </summary>
		void ReDownItem()
		{
			int NameId = (int)GameInfo.GameStruct.NameID;
			string AssetName = AssetBundleStr.GetGameResourceBundle(NameId, 0);
			string path = AssetManager.Instance.GetAssetPath(AssetName, true);
			if(File.Exists(path))
			{
				File.Delete(path);
			}
			ReDownButton.gameObject.SetActive(false);
			processText.gameObject.SetActive(true);
			DownloadProcess.gameObject.SetActive(true);
			StartLoadWondGame();
		}
        
		/// <summary>
		/// Downloads every resource bundle of the game, passing LoadingOver as the completion
		/// callback. It marks NewGameUI busy with this tile so other tiles refuse clicks, listens
		/// for per-bundle failures and starts the progress coroutine.
		/// </summary>
		void StartLoadWondGame()
		{
			int NameID = (int)GameInfo.GameStruct.NameID;
			List<string> assetBundleList = new List<string>();
			List<string> bundles = AssetBundleStr.GetGameResourceBundles(NameID);
			assetBundleList.AddRange(bundles);

			multiDown.BeginMultiDown(assetBundleList, LoadingOver);
			UIGameManager.isDowning = true;
			UIGameManager.downingItem = this;
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
			StartCoroutine(CheckLoadingProcess());
		}
        
		/// <summary>
		/// Cancels by destroying the AssetMultiDown and replacing it, so the next download starts
		/// on a fresh instance. It then resets the flags and the widget and drops the failure
		/// listener.
		/// </summary>
		public void EndLoadGame()
		{
			multiDown.DestroySelf();
			multiDown = new AssetMultiDown();
			UIGameManager.isDowning = false;
			IsEntering = false;
			DownButton.gameObject.SetActive(true);
			DownButton.GetComponent<Image>().color = new Color(255, 255, 255, 255);
			tips.gameObject.SetActive(false);
			slider.gameObject.SetActive(false);
			DownloadProcess.gameObject.SetActive(false);
 			isForcedUpdating = false;
			ShowInfo();
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
		}

		/// <summary>
		/// Runs once per frame until CheckDownIsOver is true, then calls LoadingOver. fillAmount
		/// takes progress in 0..1, and the label shows the whole percent, e.g. 0.457 shows 45. When
		/// progress reaches 1 during decompression, the percent label is hidden and the tip shows
		/// the unpacking text instead.
		/// </summary>
		System.Collections.IEnumerator CheckLoadingProcess()
		{
			if (GameInfo != null)
			{//只让这个人看到进度
				uint NameID = GameInfo.GameStruct.NameID;
				slider.gameObject.SetActive(true);
				DownloadProcess.gameObject.SetActive(true);
				DownButton.GetComponent<Image>().color = new Color(0, 0, 0, 0);
				StartCoroutine(CheckDownSpeed());
				while (!multiDown.CheckDownIsOver())
				{
						float progress = multiDown.GetDownProcess();
						DownloadProcess.fillAmount = progress;
						processText.text = string.Format("<size=60>{0}</size><size=40>%</size>",(int)(progress * 100));
						if (multiDown.IsDeCompress() && progress == 1)
						{
							processText.text = string.Format("<size=60>{0}</size><size=40>%</size>",(int)(progress * 100));
							multiDown.GetDownSpeed();
							tips.gameObject.SetActive(true);
							processText.gameObject.SetActive(false);
							tips.text = "正在解压";
						}
						else
						{
							tips.gameObject.SetActive(false);
						}
					yield return new WaitForEndOfFrame();
				}

				LoadingOver();
			}
		}

		/// <summary>
		/// Pushes the current speed to NewGameUI once per second until the download ends;
		/// LoadingOver hides the speed afterwards.
		/// </summary>
		System.Collections.IEnumerator CheckDownSpeed()
		{
			while (!multiDown.CheckDownIsOver()) {
				UIGameManager.ShowDownSpeed(multiDown.GetDownSpeed(),true);
				yield return new WaitForSeconds(1);
			}
		}
		/// <summary>
		/// 下载资源资源完成时
		/// </summary>
		/// <param name="evt">释放下载了资源包的Evt.</param>
		void HallAssetLoadedEvent(IEvent evt)
		{
			HNDownAssetComplete downComplete = evt as HNDownAssetComplete;
			uint nameID = GameInfo.GameStruct.NameID;

			if (multiDown == null)
			{
				return;
			}
			if (multiDown.InTask(downComplete.AssetBundleName) && !downComplete.isSuccess)
			{//下载出错
				StopAllCoroutines();

				LoadingOver();
				MessageBox.Show(downComplete.ErrorTip);
			}

		}

		/// <summary>
		/// Shared end of a download, whether it finished or failed. The button states set here are
		/// provisional: ShowInfo then picks the Down or ReDown button from the install state.
		/// Cached resources for nameId are unloaded and the failure listener removed last.
		/// </summary>
		void LoadingOver()
		{
			slider.gameObject.SetActive(false);
			DownButton.gameObject.SetActive(false);
			DownButton.GetComponent<Image>().color = new Color(255, 255, 255, 255);
			ReDownButton.gameObject.SetActive(true);
			tips.gameObject.SetActive(false);
			isForcedUpdating = false;
			IsEntering = false;
			UIGameManager.isDowning = false;
			UIGameManager.ShowDownSpeed(null,false);
			DownloadProcess.gameObject.SetActive(false);

			ShowInfo();
			Tools.HNSingleton<ResourceCacheManager>.Instance.UnLoadGameResource(this.nameId);
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
		}



		/// <summary>
		/// Paired with RemoveListen through OnEnable and OnDisable. The asset-complete listener
		/// added here refreshes the tile whenever a game bundle finishes.
		/// </summary>
		void AddListen()
		{

			EventTriggerListener listener = EventTriggerListener.Get(gameObject);
			listener.onClick = OnClick;
			listener.onDown += HallUIControl.ButtonAnimeEnter;
			listener.onUp += HallUIControl.ButtonAnimeExit;
			DownButton.onClick.AddListener(ButtonDownload);
			ReDownButton.onClick.AddListener(BtnReDownClick);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
		}

		/// <summary>
		/// The EventCenter instance is null-checked before removal, and all button listeners are
		/// cleared.
		/// </summary>
		void RemoveListen()
		{
			if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null)
			{
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
			}
			DownButton.onClick.RemoveAllListeners();
			ReDownButton.onClick.RemoveAllListeners(); 

		}

		/// <summary>
		/// Any game-item bundle that completes triggers a refresh, not only this tile's. Other
		/// asset types and events that are not HNDownAssetComplete are ignored.
		/// </summary>
		void HandlerAssetDownEvent(IEvent evt)
		{
			HNDownAssetComplete downEvent = evt as HNDownAssetComplete;
			if(downEvent != null)
			{
				string AssetName = downEvent.AssetBundleName;
				AssetType type = AssetBundleStr.GetAssetType(AssetName);
				if(type == AssetType.GameItem)
				{
					ShowInfo();
				}
			}
		}

		/// <summary>
		/// An installed game, or any game being force-updated, shows the enabled background and the
		/// redownload button. Any other game shows the disabled background and the download button.
		/// </summary>
		public void ShowInfo()
		{
			if (Tools.HNSingleton<GameListAdapter>.Instance.IsInstalledGame((int)GameInfo.GameStruct.NameID) || isForcedUpdating)
			{
				bk_enable.SetActive(true);
				bk_disable.SetActive(false);
				DownButton.gameObject.SetActive(false);
				ReDownButton.gameObject.SetActive(true);
			}
			else
			{
				bk_enable.SetActive(false);
				bk_disable.SetActive(true);
				DownButton.gameObject.SetActive(true);
				ReDownButton.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Sets _IsGrey to 0 on the material of each child image under GameIcon; SetGay sets it to
		/// 1.
		/// </summary>
		void SetHighLight()
		{
			foreach (Transform child in GameIcon)
			{
				Image img = child.GetComponent<Image>();
				img.material.SetFloat("_IsGrey", 0);
			}
		}

		void SetGay()
		{
			foreach (Transform child in GameIcon)
			{
				Image img = child.GetComponent<Image>();
				img.material.SetFloat("_IsGrey", 1);
			}

		}

		public void OnDrag(PointerEventData eventData) {
			UIGameManager.scroll.OnDrag(eventData);
		}

	}


	/// <summary>
	/// Page-indicator dots driven by the UIGameScrollRect on the same object: initCallBack rebuilds
	/// them and callBack moves the lit dot.
	/// </summary>
	[RequireComponent(typeof(UIGameScrollRect))]
	public class UIGameDarkPoint : MonoBehaviour
	{
		UIGameScrollRect scroll;
		List<GameObject> items;
		Transform template;

		private void Awake()
		{
			items = new List<GameObject>();
			scroll = GetComponent<UIGameScrollRect>();
			template = transform.Find("PointList/PointItem");
		}

		private void OnEnable()
		{
			scroll.initCallBack += InitByScroll;
			scroll.callBack += ShowPointLight;
		}

		private void OnDisable()
		{
			if (scroll != null)
			{
				scroll.initCallBack -= InitByScroll;
				scroll.callBack -= ShowPointLight;
			}
		}

		/// <summary>
		/// Child 0 of the dot list is kept and the rest are destroyed, e.g. with 4 children the
		/// loop removes 3, 2 and 1. They are hidden first because Destroy only takes effect at the
		/// end of the frame. Then count clones of the template are made and the first page is lit.
		/// </summary>
		private void InitByScroll(int count)
		{
			items.Clear();;
			//全部单位都重新生成一次
			items = new List<GameObject>();
			//销毁原有节点
			//先把已经创建的单位全部都隐藏掉
			GameObject prefab = template.gameObject;
			for (int j = template.parent.childCount - 1; j > 0; j--)
			{
				template.parent.GetChild(j).gameObject.SetActive(false);
				Destroy(template.parent.GetChild(j).gameObject);
			}
			for (int i = 0; i < count; i++)
			{
				GameObject go = Instantiate(prefab) as GameObject;
				go.transform.parent = template.parent;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				go.SetActive(true);
				items.Add(go);
			}
			if (count > 0)
			{
				ShowPointLight(0);
			}
		}

		/// <summary>
		/// Lights only the dot at index current; an index outside 0..Count-1 leaves every dot off.
		/// </summary>
		private void ShowPointLight(int current)
		{
			if (items == null)
			{
				return;
			}
			for (int i = 0; i < items.Count; i++)
			{
				items[i].transform.Find("PointLight").gameObject.SetActive(false);
				if (current == i)
				{
					items[i].transform.Find("PointLight").gameObject.SetActive(true);
				}
			}
		}
	}
}
