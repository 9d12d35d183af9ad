/*
 * Drives the lobby screen: Awake registers this object as the static instance, looks up fixed
 * child paths under Middle, adds the panel components at runtime and binds the buttons to windows
 * on the prop-window manager. The Show methods then switch between the five center panels. Each
 * one sets which parts are visible, places the shared Return button and rebinds its single click
 * handler. The room and desk views load an asset bundle first and show the panel only in the load
 * callback, using CurrunRoom, which Start copies from the room socket. Most child lookups are
 * required; only Settings is checked for absence.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace HallUI
{
    public class HallUIControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and
        /// after it is destroyed; Share reads shareIcon through it.
        /// </summary>
        public static HallUIControl Instance;
        public bool OnPropWindow;
        [HideInInspector]
        public GameTypeList GameTypeList;
        [HideInInspector]
        public NewGameUI Gamelist;
        [HideInInspector]
        public EnterRoomButton RoomEnter;
        [HideInInspector]
        public NewRoomUI RoomUI;
        [HideInInspector]
        public UIDesk DeskList;
        [HideInInspector]
        public HNMatchRoom matchRoom;
        /// <summary>
        /// The one Return button shared by all views; each view method removes all its listeners
        /// before adding one, so only one click handler is bound at a time.
        /// </summary>
        private Button ReturnButton;
        [HideInInspector]
        public HallPrpWindowManager PropWindow;
        [HideInInspector]
        public ShareData.IRoomInfo CurrunRoom;
        [HideInInspector]
        public GameInfo selectedGame;
        public Texture2D shareIcon;
        [HideInInspector]
        public RealSysNoticeControl realSysNotice;
        [HideInInspector]
        public GameObject bottom;
        [HideInInspector]
        public GameObject top;
        private Transform logo;

        private void Awake()
        {
            // Set before FindChild so Instance is already available while the panels are built.
            Instance = this;
            FindChild();
        }

        private void Update()
        {
        }

        private void FindChild()
        {
            // Added before any button is wired, because most listeners below are its instance
            // methods bound as method groups, which need the object to exist when bound.
            PropWindow = transform.Find("PropWindow").gameObject.AddComponent<HallPrpWindowManager>();
            Transform middle = transform.Find("Middle");
            // Uses the notice control's own static Instance, which must already exist; it is shown
            // here and asked to initialise later in Start.
            realSysNotice = RealSysNoticeControl.Instance;
            realSysNotice.Show();
            ReturnButton = middle.Find("Return").GetComponent<Button>();
            top = middle.Find("Top").gameObject;
            Transform topSwitchPanel = top.transform.Find("SwitchPanel");

            Button customerButton = topSwitchPanel.Find("Customer").GetComponent<Button>();
            customerButton.onClick.AddListener(PropWindow.ShowCustomerWindow);
            IconButtonItem customerItem = customerButton.gameObject.AddComponent<IconButtonItem>();
            // The customer, bank, exchange, share and recharge buttons each get an IconButtonItem
            // tagged with their own FeatureType.
            customerItem.AddFeature(ClientPlat.FeatureType.service);

            // These server flags are read once here, so they decide which top buttons stay visible
            // only at setup.
            ServerConfig serverConfig = Tools.HNSingleton<ClientPlat.PlatFormConfig>.Instance.PlatformServerConfig;

            // Roulette, FreeGold and FirstRecharge look for their Button among children, and the
            // hide applies to the Button's parent, so the whole wrapper object is toggled.
            Button rouletteButton = topSwitchPanel.Find("Roulette").GetComponentInChildren<Button>();
            rouletteButton.onClick.AddListener(PropWindow.ShowRouletteWindow);
            rouletteButton.transform.parent.gameObject.SetActive(serverConfig.LuckyTurntableOpend);

            Button freeGoldButton = topSwitchPanel.Find("FreeGold").GetComponentInChildren<Button>();
            freeGoldButton.onClick.AddListener(() =>
            {
                // Wrapped in a lambda because the window method takes an argument; null is passed
                // for it.
                PropWindow.ShowCardChargeWindow(null);
            });
            freeGoldButton.transform.parent.gameObject.SetActive(serverConfig.PointCardOpend);

            Button firstRechargeButton = topSwitchPanel.Find("FirstRecharge").GetComponentInChildren<Button>();
            firstRechargeButton.transform.parent.gameObject.SetActive(serverConfig.NoviceCardOpend);
            firstRechargeButton.onClick.AddListener(() =>
            {
                PropWindow.ShowNewPlayerRewardWindow(null);
            });

            bottom = middle.Find("Bottom").gameObject;
            Transform bottomSwitchPanel = bottom.transform.Find("SwitchPanel");
            Transform ancillaryButtons = bottom.transform.Find("AncillaryPanel/Btns");

            // If this node is missing, no sound settings button is wired and setup continues.
            Transform settings = ancillaryButtons.Find("Settings");
            if (settings != null)
            {
                Button settingsButton = settings.GetComponent<Button>();
                settingsButton.onClick.AddListener(PropWindow.ShowSoundSettingWindow);
            }

            Button kefuButton = bottomSwitchPanel.Find("Kefu").GetComponent<Button>();
            // Reads the approval flag at click time rather than at setup. When the flag is set,
            // the button shows a 3-second pop message instead of opening the contact URL.
            kefuButton.onClick.AddListener(() =>
            {
                if (Tools.HNSingleton<ClientPlat.PlatFormConfig>.Instance.PlatformServerConfig.IsAppleApproval)
                {
                    PopMessageView.Instance.ShowPopMessage("功能暂未开发", 3f);
                }
                else
                {
                    Application.OpenURL(Tools.HNSingleton<ClientPlat.WebConfig>.Instance.ContactUrl);
                }
            });

            Button taskButton = bottomSwitchPanel.Find("Task").GetComponent<Button>();
            taskButton.onClick.AddListener(PropWindow.ShowQuestWindow);

            Button noticeButton = bottomSwitchPanel.Find("SysNoticeButton").GetComponent<Button>();
            noticeButton.onClick.AddListener(PropWindow.ShowAnnouncementWindow);

            Button rankButton = bottomSwitchPanel.Find("Rank").GetComponent<Button>();
            rankButton.onClick.AddListener(PropWindow.ShowRankWindow);

            Button bankButton = bottomSwitchPanel.Find("Bank").GetComponent<Button>();
            bankButton.onClick.AddListener(PropWindow.ShowBankWindow);
            IconButtonItem bankItem = bankButton.gameObject.AddComponent<IconButtonItem>();
            bankItem.AddFeature(ClientPlat.FeatureType.coffer);

            Button exchangeButton = bottomSwitchPanel.Find("Exchange").GetComponent<Button>();
            exchangeButton.onClick.AddListener(PropWindow.ShowExchangeWindow);
            IconButtonItem exchangeItem = exchangeButton.gameObject.AddComponent<IconButtonItem>();
            exchangeItem.AddFeature(ClientPlat.FeatureType.exchange);

            Button shareButton = ancillaryButtons.Find("share").GetComponent<Button>();
            shareButton.onClick.AddListener(Share);
            IconButtonItem shareItem = shareButton.gameObject.AddComponent<IconButtonItem>();
            shareItem.AddFeature(ClientPlat.FeatureType.share);

            Button gameManagerButton = bottomSwitchPanel.Find("GameManagerButton").GetComponent<Button>();
            gameManagerButton.onClick.AddListener(PropWindow.ShowGameManagerWindow);

            Button mailButton = bottomSwitchPanel.Find("Mail").GetComponent<Button>();
            mailButton.onClick.AddListener(PropWindow.ShowMailWindow);

            Button rechargeButton = bottom.transform.Find("Recharge").GetComponent<Button>();
            rechargeButton.onClick.AddListener(PropWindow.ShowStoreControl);
            IconButtonItem rechargeItem = rechargeButton.gameObject.AddComponent<IconButtonItem>();
            rechargeItem.AddFeature(ClientPlat.FeatureType.mall);

            // The same PersonInfoWindow is later fetched by its full path in the view methods to
            // toggle the character info.
            Transform personInfo = middle.Find("Top/PersionInfo");
            personInfo.gameObject.AddComponent<PersonInfoWindow>();

            Transform center = middle.Find("Center");
            // The center panels are components added to existing children; the view methods below
            // switch between these five objects.
            this.GameTypeList = center.Find("GameTypeList").gameObject.AddComponent<GameTypeList>();
            Gamelist = center.Find("NewGameList").gameObject.AddComponent<NewGameUI>();
            RoomUI = center.Find("NewRooms").gameObject.AddComponent<NewRoomUI>();
            DeskList = center.Find("Desk").gameObject.AddComponent<UIDesk>();
            matchRoom = center.Find("Match").gameObject.AddComponent<HNMatchRoom>();
            // Runs after all wiring and gathers Buttons only at this moment, so buttons created
            // later get no press animation.
            EventBind();
        }

        private void EventBind()
        {
            // GetComponentsInChildren without includeInactive skips Buttons on inactive objects,
            // so those also get no press scaling.
            foreach (Button button in transform.gameObject.GetComponentsInChildren<Button>())
            {
                EventTriggerListener listener = EventTriggerListener.Get(button.gameObject);
                // A press scales the object to 0.9 and plays the select sound; release tweens it
                // back to 1. Both tweens take 0.2 seconds.
                listener.onDown = ButtonAnimeEnter;
                listener.onUp = ButtonAnimeExit;
            }
        }

        private void Start()
        {
            // Both the socket singleton and its selection are checked, so a missing socket or an
            // unselected room leaves CurrunRoom unchanged.
            if (ClientPlat.RoomSocket.Instance != null && ClientPlat.RoomSocket.Instance.SelectedRoom != null)
            {
                CurrunRoom = ClientPlat.RoomSocket.Instance.SelectedRoom;
            }
            // OpenBank is called by name through Invoke, two seconds after Start; renaming the
            // method would stop the bank request without a compile error.
            Invoke("OpenBank", 2f);
            AssetsManager.AssetAutoDown.Instance.StartAutoDown();
            Tools.HNSingleton<ResourceCacheManager>.Instance.PlayHallMusic();
            // Paired with the Show call in FindChild: the notice is shown during Awake and only
            // asked to initialise here.
            realSysNotice.RequestInit();
        }

        public void OpenBank()
        {
            Tools.HNSingleton<ClientPlat.BankLogic>.Instance.RequestOpenBank();
        }

        /// <summary>
        /// Top-level lobby view: the type list is shown, the other center panels are hidden and the
        /// top and bottom bars are visible. Return is hidden, placed 10 units below the parent's
        /// bottom edge, and bound to account switching.
        /// </summary>
        public void ShowGameTypeList()
        {
            this.GameTypeList.gameObject.SetActive(true);
            RoomUI.gameObject.SetActive(false);
            DeskList.gameObject.SetActive(false);
            matchRoom.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(false);
            ReturnButton.gameObject.SetActive(false);
            bottom.SetActive(true);
            top.SetActive(true);
            realSysNotice.gameObject.SetActive(true);
            top.transform.Find("SwitchPanel").gameObject.SetActive(true);
            transform.Find("Middle/Top/PersionInfo").GetComponent<PersonInfoWindow>().SetCharInfoShow(true);
            RectTransform rect = ReturnButton.GetComponent<RectTransform>();
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, -10f, rect.sizeDelta.y);
            // The room socket is told to close whenever this view is entered.
            ClientPlat.RoomSocket.Instance.CloseRoom();
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(PropWindow.ShowSwitchAccountWindow);
        }

        public void ShowNewGameUI()
        {
            // Cached room info is cleared before the game list is shown, so a newly picked game
            // starts from an empty room set.
            Tools.HNSingleton<ShareData.RoomInfoModule>.Instance.Clear();
            this.GameTypeList.gameObject.SetActive(false);
            RoomUI.gameObject.SetActive(false);
            DeskList.gameObject.SetActive(false);
            matchRoom.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(true);
            ReturnButton.gameObject.SetActive(true);
            bottom.SetActive(false);
            top.SetActive(true);
            top.transform.Find("SwitchPanel").gameObject.SetActive(false);
            transform.Find("Middle/Top/PersionInfo").GetComponent<PersonInfoWindow>().SetCharInfoShow(false);
            realSysNotice.gameObject.SetActive(true);
            RectTransform rect = ReturnButton.GetComponent<RectTransform>();
            // The two calls anchor Return at the top-left, 34 units in from the left and 10 down
            // from the top, keeping its current width and height.
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 34f, rect.sizeDelta.x);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 10f, rect.sizeDelta.y);
            ClientPlat.RoomSocket.Instance.CloseRoom();
            ReturnButton.onClick.RemoveAllListeners();
            // Return goes back to the type list through NewGameUI's static Instance, not through
            // the Gamelist field.
            ReturnButton.onClick.AddListener(NewGameUI.Instance.ReturnGameTypeList);
        }

        /// <summary>
        /// Like ShowNewGameUI, but it keeps the bottom bar, hides Return and records InGameList as
        /// the quit state; it hides RoomEnter instead of the type list.
        /// </summary>
        public void ShowGameList()
        {
            Tools.HNSingleton<ShareData.RoomInfoModule>.Instance.Clear();
            RoomEnter.gameObject.SetActive(false);
            DeskList.gameObject.SetActive(false);
            matchRoom.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(true);
            ReturnButton.gameObject.SetActive(false);
            bottom.SetActive(true);
            top.SetActive(true);
            realSysNotice.gameObject.SetActive(true);
            RectTransform rect = ReturnButton.GetComponent<RectTransform>();
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, -10f, rect.sizeDelta.y);
            UIQuitGameControl.RunState = GameRunState.InGameList;
            ClientPlat.RoomSocket.Instance.CloseRoom();
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(PropWindow.ShowSwitchAccountWindow);
        }

        /// <summary>
        /// Unlike the game views, it neither clears room info nor closes the room socket, so the
        /// selected room stays in place while its list is shown.
        /// </summary>
        public void ShowNewRoomList()
        {
            RoomUI.gameObject.SetActive(true);
            this.GameTypeList.gameObject.SetActive(false);
            DeskList.gameObject.SetActive(false);
            matchRoom.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(false);
            ReturnButton.gameObject.SetActive(true);
            bottom.SetActive(false);
            top.SetActive(true);
            top.transform.Find("SwitchPanel").gameObject.SetActive(false);
            transform.Find("Middle/Top/PersionInfo").GetComponent<PersonInfoWindow>().SetCharInfoShow(false);
            realSysNotice.gameObject.SetActive(true);
            RectTransform rect = ReturnButton.GetComponent<RectTransform>();
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 34f, rect.sizeDelta.x);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 10f, rect.sizeDelta.y);
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(RoomUI.ReturnHall);
            HNLogger.Log("显示房间", null, null);
        }

        /// <summary>
        /// Shows the room view asynchronously: the bundle chosen from CurrunRoom.NameID is loaded
        /// and ShowRoom runs as the callback. CurrunRoom must be set, or this throws before any
        /// load starts.
        /// </summary>
        public void ShowRoomList()
        {
            int nameId = (int)CurrunRoom.NameID;
            string bundle = AssetBundleStr.GetRoomBundle(nameId);
            Tools.HNSingleton<ResourceCacheManager>.Instance.LoadAsset(bundle, new Tools.CallBack(ShowRoom));
        }

        public void ShowRoom()
        {
            RoomEnter.gameObject.SetActive(true);
            DeskList.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(false);
            matchRoom.gameObject.SetActive(false);
            ReturnButton.gameObject.SetActive(true);
            bottom.SetActive(false);
            top.SetActive(false);
            realSysNotice.gameObject.SetActive(true);
            RectTransform rect = ReturnButton.GetComponent<RectTransform>();
            // Only the top inset is set here, 20 units, so the horizontal placement left by the
            // previous view is kept.
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 20f, rect.sizeDelta.y);
            UIQuitGameControl.RunState = GameRunState.InRoomList;
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(RoomEnter.ReturnHall);
            HNLogger.Log("显示房间", null, null);
        }

        public void ShowDeskList()
        {
            int nameId = (int)CurrunRoom.NameID;
            string bundle = AssetBundleStr.GetDeskBundle(nameId);
            Tools.HNSingleton<ResourceCacheManager>.Instance.LoadAsset(bundle, new Tools.CallBack(ShowDesk));
        }

        /// <summary>
        /// Leaves the top bar, bottom bar and Return placement as the room view left them; only the
        /// center panel swaps and the quit state becomes InDeskList.
        /// </summary>
        public void ShowDesk()
        {
            RoomEnter.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(false);
            UIQuitGameControl.RunState = GameRunState.InDeskList;
            DeskList.gameObject.SetActive(true);
            DeskList.ShowInfo();
            ReturnButton.onClick.RemoveAllListeners();
            // Return goes through ShowRoomList, so the room bundle is loaded again before ShowRoom
            // runs.
            ReturnButton.onClick.AddListener(ShowRoomList);
        }

        public void ShowMatchRoom(DateTime TimingBegin)
        {
            RoomEnter.gameObject.SetActive(false);
            Gamelist.gameObject.SetActive(false);
            UIQuitGameControl.RunState = GameRunState.InMatchRoom;
            matchRoom.gameObject.SetActive(true);
            // TimingBegin is passed straight to the match room; Return goes back through
            // ShowRoomList, as in the desk view.
            matchRoom.ShowInfo(TimingBegin);
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(ShowRoomList);
        }

        public void OpenHomeWeb()
        {
            string address = Tools.HNSingleton<ClientPlat.WebConfig>.Instance.HomeWebAddress;
            Application.OpenURL(address);
        }

        public void Share()
        {
            // The icon is written to persistent storage as icon.png on every share, replacing the
            // previous file, since the share call below takes an image path.
            File.WriteAllBytes(Application.persistentDataPath + "/icon.png", Instance.shareIcon.EncodeToPNG());
            string imagePath = Application.persistentDataPath + "/icon.png";
            string shareUrl = Tools.HNSingleton<ClientPlat.FeatureConfig>.Instance.ShareUrl;
            string shareContent = Tools.HNSingleton<ClientPlat.FeatureConfig>.Instance.ShareContent;
            // The same content, image and link are offered to three target platforms in one call.
            Platform[] platforms = new Platform[] { Platform.WEIXIN, Platform.WEIXIN_CIRCLE, Platform.QZONE };
            GarreTro.Social.ShareDelegate callback = (Platform pl, int stCode, string errorMsg) =>
            {
                // Status code 200 counts as success; any other code logs a failure with the error
                // message.
                if (stCode == 200)
                {
                    Debug.Log("分享成功");
                }
                else
                {
                    Debug.Log("分享失败" + errorMsg);
                }
            };
            GarreTro.Social.OpenShareWithImagePath(platforms, shareContent, imagePath, "分享", shareUrl, callback);
        }

        public static void ButtonAnimeEnter(GameObject go)
        {
            go.transform.DOScale(0.9f, 0.2f);
            Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
        }

        public static void ButtonAnimeExit(GameObject go)
        {
            go.transform.DOScale(1f, 0.2f);
        }

        public void OnDestroy()
        {
            // Clearing the static Instance keeps a destroyed controller from being reached through
            // it; the other fields are cleared only on this object.
            Instance = null;
            RoomEnter = null;
            DeskList = null;
            Gamelist = null;
            ReturnButton = null;
            shareIcon = null;
        }
    }
}
