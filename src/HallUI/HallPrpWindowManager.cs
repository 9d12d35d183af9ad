/*
 * Opens the hall's pop-up windows on demand and keeps a single cached instance of each. Every Show
 * method follows the same path: if its cached field is null, it loads the window prefab through
 * ResourceCacheManager, clones it, parents the clone under this object, resets its transform and
 * attaches the window's controller component, which it then caches; otherwise it reactivates the
 * cached window. Many windows are also handed a blurred background sprite from getBlur, and
 * sub-pages get the GameObject they were opened from. The manager also listens for the sign-in
 * check result and opens the rotating wheel window when the player has not signed yet.
 */
using ClientPlat;
using EventHandleModel;
using Roulette;
using Store;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// Every window it builds becomes a child of this component's GameObject, so windows are laid
    /// out inside it and are destroyed along with it.
    /// </summary>
    public class HallPrpWindowManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake to whichever instance woke most recently, with no check for an
        /// existing one; callers elsewhere reach the Show methods through it.
        /// </summary>
        public static HallPrpWindowManager Instance;
        /// <summary>
        /// Each field below caches the controller of one window once it is built. Null means the
        /// window has not been created yet. Through Unity's overloaded equality it also means the
        /// window's GameObject has been destroyed, and in that case the next Show call builds it
        /// again from the prefab.
        /// </summary>
        private HNUIBankControl BankWindow;
        private BindPhoneWindow BindPhonePanel;
        private CustomerWindow CustomerPanel;
        private HallGoldRouletteControl HallGoldRouletteControl;
        private ExchangeCenter ExchangeWindow;
        private HallFamilyWindow FamilyWindow;
        private GameManagerUI GameManagerWindow;
        private ModifyPassWindow ModifyPassPanel;
        private ModifyBankPassWindow ModifyBankPassPanel;
        private TaskControl DailyTaskWindow;
        private HallQuestView QuestView;
        private NewPlayerRewardWindow NewPlayerRewardWindow;
        private CardChargeWindow CardChargeWindow;
        private ModifyNicknameWindow ModifyNicknameWindow;
        private HallOnLineAward OnLineAwardWindow;
        private TaskControl TaskWindow;
        private ModifyHeadIconWindow ModifyHeadIconWindow;
        private PayControl PayWindow;
        private StoreControl StoreControl;
        private PersonalCenterWindow PersonalCenterPanel;
        private PlayerInfoWindow PlayerInfoWindow;
        private RankControl RankWindow;
        private HallRotateController RotateWindow;
        private PopSettingWindow SoundSettingWindow;
        private SwitchAccountWindow SwitchAccountPanel;
        private SysNoticePanelControl SysNoticeWindow;
        private HallMailView HallMailView;
        private SpreadUI SpreadWindow;
        private HNRoomPsdInputPanel roomPsdInput;
        private AnnouncementWindow AnnouncementWindow;

        /// <summary>
        /// The sign-check listener is registered before sign data is requested, so a result event
        /// raised in response can already reach HandlerSignCheckResultEvent. The request is made
        /// only when FeatureConfig reports the signin feature as open.
        /// </summary>
        void Awake()
        {
            Instance = this;
            this.AddEventListen();
            if (HNSingleton<FeatureConfig>.Instance.FeatureIsOpen(FeatureType.signin))
            {
                PlatFormSocket.Instance.CheckSignData();
            }
        }

        /// <summary>
        /// Paired with OnDisable, so the manager stops reacting to sign-check results while it is
        /// inactive and starts again when it is re-enabled.
        /// </summary>
        void OnEnable()
        {
            this.AddEventListen();
        }

        void OnDisable()
        {
            this.RemoveEventListen();
        }

        void AddEventListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SignCheckResult_Event,
                this.HandlerSignCheckResultEvent);
        }

        /// <summary>
        /// The null check keeps OnDisable from throwing a NullReferenceException when the
        /// EventCenter singleton is already gone, for example while the scene is being torn down.
        /// </summary>
        void RemoveEventListen()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_SignCheckResult_Event,
                    this.HandlerSignCheckResultEvent);
            }
        }

        /// <summary>
        /// The event is cast directly, so any other IEvent type raised under this ID would throw
        /// InvalidCastException. An already signed player gets nothing. Otherwise the wheel window
        /// opens with the event's money array unchanged; an unsigned result carrying {100, 200,
        /// 500} reaches ShowHallRotateWindow with exactly those three values.
        /// </summary>
        void HandlerSignCheckResultEvent(IEvent evt)
        {
            HallEvent.HallSignCheckResultEvent e = (HallEvent.HallSignCheckResultEvent)evt;
            if (e.isSigned)
            {
                return;
            }
            ShowHallRotateWindow(e.money);
        }

        public void ShowBankWindow()
        {
            // The blur sprite is fetched before the window is built or reactivated. It is assigned
            // afterwards on both paths, so each opening gets a freshly computed background, not
            // only the first one.
            Sprite blur = getBlur();
            if (this.BankWindow == null)
            {
                // InstantiateResources returns a GameObject, which is then cloned again with
                // Instantiate. The clone, not the returned object, becomes the window that is
                // parented and cached.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/BankWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                // SetParent keeps the world position by default, which changes the local position,
                // rotation and scale. The two resets run after it so the values they set are not
                // shifted by the re-parenting.
                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                // This cast throws InvalidCastException if the prefab root has a plain Transform
                // instead of a RectTransform.
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                // The controller is added at runtime rather than read from the prefab. If the
                // clone is active, Unity runs the component's Awake and OnEnable inside
                // AddComponent, before BlurBK is assigned below.
                this.BankWindow = clone.AddComponent<HNUIBankControl>();
            }
            else
                this.BankWindow.gameObject.SetActive(true);

            this.BankWindow.BlurBK = blur;
        }

        /// <summary>
        /// The fathor argument is written to historyWindow on every call, so opening the panel
        /// again from a different page replaces the previous value.
        /// </summary>
        public void ShowBindPhoneWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.BindPhonePanel == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/BindPhoneWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.BindPhonePanel = clone.AddComponent<BindPhoneWindow>();
            }
            else
                this.BindPhonePanel.gameObject.SetActive(true);

            // historyWindow and BlurBK are set after creation or reactivation, so a window that
            // reads them while being enabled still sees the values from its previous opening.
            this.BindPhonePanel.historyWindow = fathor;
            this.BindPhonePanel.BlurBK = blur;
        }

        /// <summary>
        /// The customer window gets no blur, tween or history object; it is only created or
        /// reactivated.
        /// </summary>
        public void ShowCustomerWindow()
        {
            if (this.CustomerPanel == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/CustomerWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.CustomerPanel = clone.AddComponent<CustomerWindow>();
            }
            else
                this.CustomerPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// The roulette window is loaded from its own prefab and cached separately from the rotate
        /// wheel that ShowHallRotateWindow opens.
        /// </summary>
        public void ShowRouletteWindow()
        {
            if (this.HallGoldRouletteControl == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/HallRouletteWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.HallGoldRouletteControl = clone.AddComponent<HallGoldRouletteControl>();
            }
            else
                this.HallGoldRouletteControl.gameObject.SetActive(true);
        }

        public void ShowExchangeWindow()
        {
            if (this.ExchangeWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/ExchangeWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                // The enable and disable tween components are added only once, when the window is
                // created. They stay on the clone, so they remain attached through every later
                // hide and show of the same instance.
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.ExchangeWindow = clone.AddComponent<ExchangeCenter>();
            }
            else
                this.ExchangeWindow.gameObject.SetActive(true);
        }

        public void ShowAnnouncementWindow()
        {
            // The announcement window follows the same build-or-reactivate path as the bank
            // window, with the blur assigned after either branch.
            Sprite blur = getBlur();
            if (this.AnnouncementWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/AnnouncementWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.AnnouncementWindow = clone.AddComponent<AnnouncementWindow>();
            }
            else
                this.AnnouncementWindow.gameObject.SetActive(true);

            this.AnnouncementWindow.BlurBK = blur;
        }

        public void ShowFamilyWindow()
        {
            if (this.FamilyWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/HallFamilyWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                // The family window gets the same pair of tween components as the exchange window,
                // added before its controller.
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.FamilyWindow = clone.AddComponent<HallFamilyWindow>();
            }
            else
                this.FamilyWindow.gameObject.SetActive(true);
        }

        public void ShowGameManagerWindow()
        {
            // While UIGame reports a download in progress, a pop-up message says the game manager
            // cannot be opened during a download, and the method returns without building or
            // showing anything.
            if (UIGame.Instance.isDowning)
            {
                PopMessageView.Instance.ShowPopMessage("正在下载游戏，不能打开游戏管理器");
                return;
            }
            if (this.GameManagerWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/GameManagerPanel");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.GameManagerWindow = clone.AddComponent<GameManagerUI>();
            }
            // Here SetActive(true) runs after the creation block on both paths, so a newly cloned
            // manager panel is shown even if its prefab was saved inactive.
            this.GameManagerWindow.gameObject.SetActive(true);
        }

        public void ShowModifyPassWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.ModifyPassPanel == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/ModifyPassWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.ModifyPassPanel = clone.AddComponent<ModifyPassWindow>();
            }
            else
                this.ModifyPassPanel.gameObject.SetActive(true);

            this.ModifyPassPanel.historyWindow = fathor;
            this.ModifyPassPanel.BlurBK = blur;
        }

        public void ShowModifyBankPassWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.ModifyBankPassPanel == null)
            {
                // The same prefab path as ShowModifyPassWindow is loaded, but a
                // ModifyBankPassWindow controller is attached and cached in its own field. The two
                // password windows are therefore separate clones that can exist side by side.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/ModifyPassWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.ModifyBankPassPanel = clone.AddComponent<ModifyBankPassWindow>();
            }
            else
                this.ModifyBankPassPanel.gameObject.SetActive(true);

            this.ModifyBankPassPanel.historyWindow = fathor;
            this.ModifyBankPassPanel.BlurBK = blur;
        }

        public void ShowModifyNicknameWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.ModifyNicknameWindow == null)
            {
                // The nickname window is loaded from the ChangeNicknameWindow prefab; its history
                // object and blur are refreshed on every call.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/ChangeNicknameWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.ModifyNicknameWindow = clone.AddComponent<ModifyNicknameWindow>();
            }
            else
                this.ModifyNicknameWindow.gameObject.SetActive(true);

            this.ModifyNicknameWindow.historyWindow = fathor;
            this.ModifyNicknameWindow.BlurBK = blur;
        }

        public void ShowNewPlayerRewardWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.NewPlayerRewardWindow == null)
            {
                // The new-player reward controller is attached to a clone of the InvitationWindow
                // prefab.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/InvitationWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.NewPlayerRewardWindow = clone.AddComponent<NewPlayerRewardWindow>();
            }
            else
                this.NewPlayerRewardWindow.gameObject.SetActive(true);

            this.NewPlayerRewardWindow.historyWindow = fathor;
            this.NewPlayerRewardWindow.BlurBK = blur;
        }

        public void ShowCardChargeWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.CardChargeWindow == null)
            {
                // The card charge window receives the page it was opened from, and that page is
                // replaced on each call.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/CardChargeWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.CardChargeWindow = clone.AddComponent<CardChargeWindow>();
            }
            else
                this.CardChargeWindow.gameObject.SetActive(true);

            this.CardChargeWindow.historyWindow = fathor;
            this.CardChargeWindow.BlurBK = blur;
        }

        public void ShowTaskWindow()
        {
            Sprite blur = getBlur();
            if (this.TaskWindow == null)
            {
                // The task window is built from the OnRewardWindow prefab with a TaskControl
                // controller. Its blur is assigned after either branch.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/OnRewardWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.TaskWindow = clone.AddComponent<TaskControl>();
            }
            else
                this.TaskWindow.gameObject.SetActive(true);
            this.TaskWindow.BlurBK = blur;
        }

        public void ShowQuestWindow()
        {
            Sprite blur = getBlur();
            if (this.QuestView == null)
            {
                // The quest view follows the same order as the task window: the blur is fetched
                // first, the view is built or reactivated, then BlurBK is set.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/QuestWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.QuestView = clone.AddComponent<HallQuestView>();
            }
            else
                this.QuestView.gameObject.SetActive(true);
            this.QuestView.BlurBK = blur;
        }

        public void ShowModifyHeadIconWindow(GameObject fathor)
        {
            Sprite blur = getBlur();
            if (this.ModifyHeadIconWindow == null)
            {
                // The head icon window is cloned from PopChangeHeadIconWindow and receives both a
                // history object and a blur.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PopChangeHeadIconWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.ModifyHeadIconWindow = clone.AddComponent<ModifyHeadIconWindow>();
            }
            else
                this.ModifyHeadIconWindow.gameObject.SetActive(true);

            this.ModifyHeadIconWindow.historyWindow = fathor;
            this.ModifyHeadIconWindow.BlurBK = blur;
        }

        public void ShowOnLineAwardWindow()
        {
            if (this.OnLineAwardWindow == null)
            {
                // The online award window gets the enable and disable tweens but no blur sprite.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/OnLineWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.OnLineAwardWindow = clone.AddComponent<HallOnLineAward>();
            }
            else
                this.OnLineAwardWindow.gameObject.SetActive(true);
        }

        public void ShowPayWindow()
        {
            // The UI select sound plays first, on every call, whether or not the window has to be
            // built.
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            Sprite blur = getBlur();

            if (this.PayWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/payWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.PayWindow = clone.AddComponent<PayControl>();
            }
            // The pay window is activated on both paths, then given its blur, so a fresh clone
            // shows even if its prefab is inactive.
            this.PayWindow.gameObject.SetActive(true);
            this.PayWindow.BlurBK = blur;
        }

        public void ShowStoreControl()
        {
            // The store also plays the select sound before anything else, and it is activated
            // unconditionally after the build step.
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            if (this.StoreControl == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/StoreWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.StoreControl = clone.AddComponent<StoreControl>();
            }
            this.StoreControl.gameObject.SetActive(true);
        }

        private void OpenRechargeUrl()
        {
            // The recharge address comes from WebConfig and is handed to Application.OpenURL,
            // which opens it outside the app.
            string url = HNSingleton<WebConfig>.Instance.GetRechargeURL();
            Application.OpenURL(url);
        }

        public void ShowPersonalCenterWindow()
        {
            Sprite blur = getBlur();
            if (this.PersonalCenterPanel == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PersonalCenterWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.PersonalCenterPanel = clone.AddComponent<PersonalCenterWindow>();
            }
            else
                this.PersonalCenterPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns the cached controller, the same instance on every call, so the caller can fill
        /// in player data right after the window appears.
        /// </summary>
        public PlayerInfoWindow ShowPlayerInfoWindow()
        {
            if (this.PlayerInfoWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PlayerInfoWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.PlayerInfoWindow = clone.AddComponent<PlayerInfoWindow>();
            }
            else
                this.PlayerInfoWindow.gameObject.SetActive(true);

            return this.PlayerInfoWindow;
        }

        public void ShowRankWindow()
        {
            Sprite blur = getBlur();
            if (this.RankWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/RankWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                // The RectTransform is read with GetComponent rather than a cast, and the first
                // reset goes through UGUITools.ResetTransform instead of UtilsTool.
                RectTransform trans = clone.GetComponent<RectTransform>();

                UGUITools.ResetTransform(trans);
                UGUITools.ResetRectTransform(trans);
                this.RankWindow = clone.AddComponent<RankControl>();
                // BlurBK is assigned inside each branch separately, so both the first opening and
                // later ones get the sprite fetched at the start of this call.
                this.RankWindow.BlurBK = blur;
            }
            else
            {
                this.RankWindow.gameObject.SetActive(true);
                this.RankWindow.BlurBK = blur;
            }
        }

        /// <summary>
        /// 转盘
        /// </summary>
        public void ShowHallRotateWindow(int[] money)
        {
            // InitRotate runs after creation or reactivation on every call, so the wheel is
            // re-initialised with the latest money array each time it opens. The array is passed
            // on as received.
            if (this.RotateWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/HallRotate");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.RotateWindow = clone.AddComponent<HallRotateController>();
            }
            else
                this.RotateWindow.gameObject.SetActive(true);
            this.RotateWindow.InitRotate(money);
        }

        public void ShowSoundSettingWindow()
        {
            Sprite blur = getBlur();
            if (this.SoundSettingWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PopSettingWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);
                // The controller is added before the clone is parented, and then fetched again
                // with GetComponent, which returns the component just added.
                this.SoundSettingWindow = clone.AddComponent<PopSettingWindow>();
                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.SoundSettingWindow = clone.GetComponent<PopSettingWindow>();
            }
            else
                this.SoundSettingWindow.gameObject.SetActive(true);
            // The settings window's blur is refreshed after both the creation and the reactivation
            // paths.
            this.SoundSettingWindow.BlurBK = blur;
        }

        public void ShowSwitchAccountWindow()
        {
            // This path resets only the Transform and skips ResetRectTransform, so the clone's
            // anchors and size stay as saved in the prefab.
            if (this.SwitchAccountPanel == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/SwitchAccountWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.SwitchAccountPanel = clone.AddComponent<SwitchAccountWindow>();
            }
            // Activation happens after the build step on both paths.
            this.SwitchAccountPanel.gameObject.SetActive(true);
        }

        public void ShowSysNoticeWindow()
        {
            // The system notice panel gets no tweens and no blur, and it is switched on
            // unconditionally after the build step.
            if (this.SysNoticeWindow == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/SysNoticePanel");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.SysNoticeWindow = clone.AddComponent<SysNoticePanelControl>();
            }
            this.SysNoticeWindow.gameObject.SetActive(true);
        }

        public void ShowMailWindow()
        {
            Sprite blur = getBlur();
            if (this.HallMailView == null)
            {
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PopMailWindow");
                GameObject clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                this.HallMailView = clone.AddComponent<HallMailView>();
            }
            // Here BlurBK is assigned before the window is activated, so the sprite is already in
            // place by the time activation runs.
            this.HallMailView.BlurBK = blur;

            this.HallMailView.gameObject.SetActive(true);
        }

        public void ShowSpreadWindow()
        {
            if (this.SpreadWindow == null)
            {
                // The prefab path is used exactly as written; it must match the resource name for
                // InstantiateResources to find it.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/SpeadWindow");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.SpreadWindow = clone.AddComponent<SpreadUI>();
            }
            this.SpreadWindow.gameObject.SetActive(true);
        }



        public void ShowRoomPsdInputWindow()
        {
            if (this.roomPsdInput == null)
            {
                // The room password panel gets the enable and disable tweens when built, then is
                // activated on every call.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/RoomPsdInputPanel");
                var clone = GameObject.Instantiate<GameObject>(prefab);

                clone.transform.SetParent(this.transform);
                UtilsTool.ResetTransform(clone.transform);
                UGUITools.ResetRectTransform((RectTransform)clone.transform);
                clone.AddComponent<UIOnEnableTween>();
                clone.AddComponent<UIOnDisableTween>();
                this.roomPsdInput = clone.AddComponent<HNRoomPsdInputPanel>();
            }
            this.roomPsdInput.gameObject.SetActive(true);
        }

        /// <summary>
        /// The single place where windows get their blurred background. FrostedGlassPanel.Instance
        /// is dereferenced without a check, so it must exist whenever a window that calls getBlur
        /// is opened.
        /// </summary>
        private Sprite getBlur()
        {
            return FrostedGlassPanel.Instance.BackgroundGaussian();
        }
    }
}
