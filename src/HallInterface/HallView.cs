/*
 * The main hall page. Init caches HallContent, and GameObjectBind finds child widgets by hierarchy
 * path. While the platform is under Apple approval, exchange and bank are hidden, and the handsel
 * and recharge-box buttons are synced to their reward state. EventBind subscribes six hall events
 * and wires each button to open its content's page. It also starts a coroutine that waits for the
 * platform socket before asking HallContent for sign data. The result comes back as
 * Hall_SignCheckResult_Event and opens the sign turntable. EventRemove undoes the six
 * subscriptions and clears the click listeners of every button.
 */
using EventHandleModel;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CellInteraction;
using ClientPlat;
using Common;
using HallEvent;
using Tools;

namespace HallInterface
{
    public class HallView : UIPageBase
    {
        /// <summary>
        /// Set in Init. Read by RequestSign and the click handlers to reach gameController and the
        /// other contents.
        /// </summary>
        private HallContent _Content;

        public UnityEngine.Texture2D shareIcon;
        /// <summary>
        /// 用户信息
        /// </summary>
        public UnityEngine.Transform bottonBanner;
        public GameListManager gameListManager;
        public UserInfoView userInfoView;
        public AncillaryPanel ancillaryPanel;

        /// <summary>
        /// 左上角头像
        /// </summary>
        public UnityEngine.UI.Button ButtonUser;
        // 右上角区域
        // 特权按钮
        public UnityEngine.UI.Button ButtonFreeVip;
        public UnityEngine.UI.Button ButtonHandSel;
        public UnityEngine.UI.Button ButtonRechargeBox;
        // 左下角Bar
        // 活动
        public UnityEngine.UI.Button ButtonActive;
        // 钱柜
        public UnityEngine.UI.Button ButtonBank;
        // 兑换
        public UnityEngine.UI.Button ButtonExchange;
        // 任务
        public UnityEngine.UI.Button ButtonTask;
        // 邮箱
        public UnityEngine.UI.Button ButtonMail;
        // 排行
        public UnityEngine.UI.Button ButtonRank;
        // 客服
        public UnityEngine.UI.Button ButtonKefu;
        // 商店
        public UnityEngine.UI.Button ButtonStore;


        //附属panel
        public UnityEngine.UI.Button ButtonSetting;
        public UnityEngine.UI.Button ButtonShare;
        public UnityEngine.UI.Button ButtonGameManager;

        /// <summary>
        /// Marks the page as a normal page with no collider and no special mode. _Content must be
        /// set here because EventBind's lambdas and RequestSign use it.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            _Content = GameController.Instance.GetContent<HallContent>();
            this.type = CellInteraction.UIType.Normal;
            this.mode = UIMode.DoNothing;
            this.uiCollider = UICollider.None;
        }

        /// <summary>
        /// Polls every 0.1 s with no time limit until the socket reports connected, then asks for
        /// sign data. Nothing here handles the reply; it arrives through
        /// HandlerSignCheckResultEvent.
        /// </summary>
        IEnumerator RequestSign()
        {
            while (!PlatFormSocket.Instance.ConnectState)
            {
                yield return new UnityEngine.WaitForSeconds(0.1f);
            }

            _Content.CheckSignData();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();

            // Order matters here. bottonBanner and ancillaryPanel must be found before the buttons
            // searched beneath them, and userInfoView before ButtonUser is taken from it.
            userInfoView = RichBehaver.SearchChild<UserInfoView>(transform, "Main/Top/UserInfoRoot/UserInfo");

            ButtonFreeVip = RichBehaver.SearchChild<UnityEngine.UI.Button>(transform,
                "Main/Top/TopBanner/ButtonTequan");
            ButtonHandSel = RichBehaver.SearchChild<UnityEngine.UI.Button>(transform,
                "Main/Top/TopBanner/ButtonShouchong");

            ButtonRechargeBox = RichBehaver.SearchChild<UnityEngine.UI.Button>(transform,
                "Main/Top/TopBanner/ButtonRechargeBox");

            gameListManager = RichBehaver.SearchChild<GameListManager>(transform, "Main/Right");
            bottonBanner = RichBehaver.SearchChild<UnityEngine.Transform>(transform,
                "Main/Bottom/BottomBannerRoot/BottomBanner/ButtonBanner");

            ancillaryPanel = RichBehaver.SearchChild<AncillaryPanel>(transform,
                "Main/Bottom/BottomBannerRoot/BottomPanel");

            // Not searched by path; reuses the personal-info button exposed by UserInfoView.
            ButtonUser = userInfoView.ButtonPersonalInfo;
            ButtonActive = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonActive");
            ButtonBank = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonBank");
            ButtonExchange = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonExchange");
            ButtonTask = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonTask");
            ButtonMail = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonMail");
            ButtonRank = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonRank");
            ButtonKefu = RichBehaver.SearchChild<UnityEngine.UI.Button>(bottonBanner,
                "Grid/ButtonKefu");

            ButtonStore = RichBehaver.SearchChild<UnityEngine.UI.Button>(transform,
                "Main/Bottom/BottomBannerRoot/BottomBanner/ButtonStore");

            ButtonSetting = RichBehaver.SearchChild<UnityEngine.UI.Button>(ancillaryPanel.transform,
                "ButtonRoot/ButtonSetting");
            ButtonShare = RichBehaver.SearchChild<UnityEngine.UI.Button>(ancillaryPanel.transform,
                "ButtonRoot/ButtonShare");
            ButtonGameManager = RichBehaver.SearchChild<UnityEngine.UI.Button>(ancillaryPanel.transform,
                "ButtonRoot/ButtonGameManager");

            // During Apple approval (IsAppleApproval true), exchange and bank are hidden;
            // otherwise they are shown.
            ButtonExchange.gameObject.SetActive(!Tools.HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.IsAppleApproval);
            ButtonBank.gameObject.SetActive(!Tools.HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.IsAppleApproval);

            // Both handlers ignore their argument, so null is passed just to set the initial
            // button state.
            OnHandSelStateChange(null);
            OnRechargeBoxUpdate(null);
        }

        /// <summary>
        /// The button is visible only while the handsel ranking is open. Its "dot" child marks a
        /// claimable reward. If no dot child exists, only the button is toggled.
        /// </summary>
        public void OnHandSelStateChange(IEvent evt)
        {
            ButtonHandSel.gameObject.SetActive(GameController.Instance.RewardContent.HandselRankContent.IsOpened());

            var child = ButtonHandSel.transform.Find("dot");
            if (child != null)
            {
                child.gameObject.SetActive(GameController.Instance.RewardContent.HandselRankContent.CanReward);
            }
        }

        /// <summary>
        /// Same pattern for the recharge box. The "Image" child is shown while a reward is
        /// drawable.
        /// </summary>
        public void OnRechargeBoxUpdate(IEvent evt)
        {
            ButtonRechargeBox.gameObject.SetActive(GameController.Instance.RewardContent.RechargeBoxContent.IsOpened());

            var child = ButtonRechargeBox.transform.Find("Image");
            if (child != null)
            {
                child.gameObject.SetActive(GameController.Instance.RewardContent.RechargeBoxContent.Drawable());
            }
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        private void OnExitAccountClick()
        {
            _Content.gameController.UserContent.SwitchAccount();
        }

        /// <summary>
        /// Every hall event subscribed here must be removed in EventRemove. Clicks are added as
        /// lambdas, so they can only be cleared with RemoveAllListeners.
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();

            //注册签到查询返回事件           传参 money
            AddListenEvent(HNHallEventID.Hall_SignCheckResult_Event, HandlerSignCheckResultEvent);
            AddListenEvent(HNHallEventID.NotifyEnterShop, OnEnterShopEvent);
            AddListenEvent(HNHallEventID.FreeVip_Event, ShowFreeVipBtn);
            AddListenEvent(HNHallEventID.Hall_VipBuyRecieve_Event, ShowCrown);
            AddListenEvent(HNHallEventID.NotifyHandselStateChanged, OnHandSelStateChange);
            AddListenEvent(HNHallEventID.NotifyRechargeBoxState, OnRechargeBoxUpdate);

            ButtonUser.onClick.AddListener(() => { _Content.gameController.GetContent<UserInfoContent>().RequestEnter(null); });
            ButtonActive.onClick.AddListener(() => { _Content.gameController.GetContent<ActiveContent>().RequestEnter(null); });
            ButtonBank.onClick.AddListener(() => { _Content.gameController.GetContent<BankContent>().RequestEnter(null); });
            ButtonExchange.onClick.AddListener(() => { _Content.gameController.GetContent<ExchangeContent>().RequestEnter(null); });
            ButtonTask.onClick.AddListener(() => { _Content.gameController.GetContent<TaskContent>().RequestEnter(null); });
            ButtonMail.onClick.AddListener(() => { _Content.gameController.GetContent<EmailContent>().RequestEnter(null); });
            ButtonRank.onClick.AddListener(() => { _Content.gameController.GetContent<RankContent>().RequestEnter(null); });
            ButtonKefu.onClick.AddListener(() => { Kefu(); });
            // Reuses the NotifyEnterShop path with a locally built event, so the store opens on
            // the diamond page.
            ButtonStore.onClick.AddListener(() =>
            {
                var info = new NotifyEnterShopEvent();
                info._PageType = ShopPageType.kPageDiamond;
                OnEnterShopEvent(info);
            });

            // Same path, but it opens the shop on the VIP page.
            ButtonFreeVip.onClick.AddListener(() =>
            {
                var info = new NotifyEnterShopEvent();
                info._PageType = ShopPageType.kPageVip;
                OnEnterShopEvent(info);
            });

            // Shows TextTipView first, then requests the default handsel ranking page. No page is
            // opened from here.
            ButtonHandSel.onClick.AddListener(() =>
            {
                TextTipView.Instance.Show();
                GameController.Instance.RewardContent.HandselRankContent.SendDefaultPageData();
            });

            ButtonRechargeBox.onClick.AddListener(() =>
            {
                TextTipView.Instance.Show();
                NSRechargeReward.RechargeBoxContent.OnSendRechargeInfo();
            });
            
            ButtonSetting.onClick.AddListener(() => { _Content.gameController.GetContent<SettingContent>().RequestEnter(null); });
            ButtonShare.onClick.AddListener(() => { Share(); });
            ButtonGameManager.onClick.AddListener(() => { _Content.gameController.GetContent<GameManagerContent>().RequestEnter(null); });

            // Started on every EventBind, so each bind triggers a fresh sign check once connected.
            StartCoroutine(RequestSign());
        }

        /// <summary>
        /// Three cases. A null event calls the parameterless ShowCrown. A non-empty message shows a
        /// popup and leaves the crown as it is. Otherwise bit 0x02 of vipValue decides the crown:
        /// vipValue 3 gives 3 &amp; 2 = 2, so true, while vipValue 1 gives 0, so false.
        /// </summary>
        public void ShowCrown(IEvent evt)
        {
            if(evt == null)
            {
                userInfoView.ShowCrown();
                return;
            }
            var data = evt as VIPChangeEvent;
            if(!string.IsNullOrEmpty(data.message))
            {
                ShowPop(data.message);
                return;
            }
            userInfoView.ShowCrown((data.data.vipValue & 0x02) == 0x02);
        }

        /// <summary>
        /// Visibility follows the event's value flag directly.
        /// </summary>
        private void ShowFreeVipBtn(IEvent evt)
        {
            FreeVipEvent data = evt as FreeVipEvent;
            ButtonFreeVip.gameObject.SetActive(data.value);
        }

        /// <summary>
        /// The shop is always entered. The page is switched only when both the cast event and the
        /// returned ShopView are non-null, so any other event opens the shop on its default page.
        /// </summary>
        private void OnEnterShopEvent(IEvent evt)
        {
            var tmp = evt as NotifyEnterShopEvent;
            ShopView shopView = _Content.gameController.GetContent<ShopContent>().RequestEnter(null) as ShopView;
            if (null != shopView && null != tmp)
            {
                shopView.SwitchPage(tmp._PageType);
            }
        }

        /// <summary>
        /// Mirrors EventBind; removing the same handler methods that EventBind added.
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();

            RemoveListenEvent(HNHallEventID.Hall_SignCheckResult_Event, HandlerSignCheckResultEvent);
            RemoveListenEvent(HNHallEventID.NotifyEnterShop, OnEnterShopEvent);
            RemoveListenEvent(HNHallEventID.FreeVip_Event, ShowFreeVipBtn);
            RemoveListenEvent(HNHallEventID.Hall_VipBuyRecieve_Event, ShowCrown);
            RemoveListenEvent(HNHallEventID.NotifyHandselStateChanged, OnHandSelStateChange);
            RemoveListenEvent(HNHallEventID.NotifyRechargeBoxState, OnRechargeBoxUpdate);

            ButtonUser.onClick.RemoveAllListeners();
            ButtonActive.onClick.RemoveAllListeners();
            ButtonBank.onClick.RemoveAllListeners();
            ButtonExchange.onClick.RemoveAllListeners();
            ButtonTask.onClick.RemoveAllListeners();
            ButtonMail.onClick.RemoveAllListeners();
            ButtonRank.onClick.RemoveAllListeners();
            ButtonKefu.onClick.RemoveAllListeners();
            ButtonStore.onClick.RemoveAllListeners();
            ButtonFreeVip.onClick.RemoveAllListeners();
            ButtonSetting.onClick.RemoveAllListeners();
            ButtonShare.onClick.RemoveAllListeners();
            ButtonGameManager.onClick.RemoveAllListeners();
            ButtonHandSel.onClick.RemoveAllListeners();
            ButtonRechargeBox.onClick.RemoveAllListeners();
        }

        private void HanderGetRoomInfoListOver(IEvent evt)
        {
            var tmp = evt as HallEvent.HNHallRequestRoomListFinishedEvent;
            if (tmp.bHasList)
                return;
        }

        /// <summary>
        /// Passes the money array from the sign check unchanged as the turntable's RequestEnter
        /// argument.
        /// </summary>
        private void HandlerSignCheckResultEvent(IEvent evt)
        {
            var tmp = evt as HallSignCheckResultEvent;
            ShowHallRotateWindow(tmp.money);
        }

        void ShowHallRotateWindow(int[] money)
        {
            _Content.gameController.GetContent<SignTurnTableContent>().RequestEnter(money);
        }

        /// <summary>
        /// 客服
        /// </summary>
        public void Kefu()
        {
            // Opens the contact URL from WebConfig through Unity's Application.OpenURL.
            UnityEngine.Application.OpenURL(Tools.HNSingleton<WebConfig>.Instance.ContactUrl);
        }

        /// <summary>
        /// 分享
        /// </summary>
        public void Share()
        {
            // Builds a share event that carries a file path rather than the texture itself.
            var evt = new NotifyWXShare();
            // Loaded from Resources at most once; later calls reuse the cached texture.
            if (shareIcon == null)
            {
                shareIcon = UnityEngine.Resources.Load<UnityEngine.Texture2D>("Image/shareicon");
            }
            // Overwrites icon.png in persistentDataPath on every share. The same path is then put
            // on the event before it is pushed.
            File.WriteAllBytes(UnityEngine.Application.persistentDataPath + "/icon.png", shareIcon.EncodeToPNG());
            evt._TexturePath = UnityEngine.Application.persistentDataPath + "/icon.png";
            RichBehaver.PushEvent(evt);
        }
    }
}
