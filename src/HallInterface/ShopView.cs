/*
 * Runs a Unity shop page with four tabs: gold items bought with diamonds, diamond recharge packs
 * paid in money, VIP cards, and a lucky-bag page. Hall events deliver each item list, which is
 * cached and drawn only when its tab is current, and the gold and diamond tabs share one pool of
 * cloned item objects. A diamond purchase opens a pay overlay, creates an order by HTTP GET, then
 * hands the order to the Android pay plugin on the main thread. The SDK completion event then
 * posts an order query that ShopContent handles. A gold purchase asks for confirmation and then
 * goes through ShopContent. EventBind uses the controls that GameObjectBind looks up, so they must
 * be bound first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using Content;
using Tools;

using HallUI;
using HallEvent;
using ClientPlat;

using MiniJSON;


namespace HallInterface
{
    /// <summary>
    /// Init sets this page to fixed type, fuzzy collider and hide-other mode, and caches
    /// ShopContent, which supplies balances and the gold exchange request.
    /// </summary>
    public class ShopView : CellInteraction.UIPageBase
    {
        /// <summary>
        /// Current tab. Only the toggle handlers and SwitchPage set it. The list-received handlers
        /// redraw only when it matches their tab, so a list that arrives while the page is still
        /// kDefault is only cached.
        /// </summary>
        private ShopPageType _PageType = ShopPageType.kDefault;
        /// <summary>
        /// Starts as AppStore and changes only when the WeChat or Alipay button is pressed; it is
        /// never reset afterwards. OnSdkPayComplate uses it to choose App Store receipt
        /// verification or the generic order query.
        /// </summary>
        private PayType _PayType = PayType.AppStore;

        #region UI控件
        /// <summary>
        /// Panels toggled by the tab handlers. Each is looked up once in GameObjectBind by path
        /// under the page.
        /// </summary>
        private ScrollRect SelectBtnRect;
        private ScrollRect GoodListRect;
        private RectTransform VipPageRect;
        private Transform LuckyBuyPage;

        private Toggle GoldBtn;
        private Toggle DiamendBtn;
        private Toggle VipBtn;
        private Toggle LuckyBuyBtn;
        /// <summary>
        /// Template item under the goods list content. CreateGoodItems clones it and parents each
        /// clone beside it.
        /// </summary>
        private GameObject GoodDemo;
        /// <summary>
        /// Overlay with the chosen pack's count, its price and the pay-method buttons.
        /// BuyDiamendBtnEvent opens it and a click on its background closes it.
        /// </summary>
        private GameObject PayPage;
        private Text UserGoldNum;
        private Text UserDiamendNum;
        private Text BuyDiamendNum;
        private Text PriceOfDiamend;
        private Button PayPageBGBtn;
        private Button WeiXinPayBtn;
        private Button ZhiFuBaoPayBtn;
        private Button ReturnBtn;

        #endregion

        private ShopContent _Content;
        /// <summary>
        /// Pool of cloned goods items shared by the gold and diamond tabs. Entry i shows data[i].
        /// It only grows, and surplus entries are hidden rather than destroyed. Only
        /// DestroyGoodsItem empties it.
        /// </summary>
        private List<GameObject> ExistGoodItemList = new List<GameObject>();
        /// <summary>
        /// Item counts of the last gold and diamond rebuilds. This file only writes them.
        /// </summary>
        private int GoldItemNum = 0;
        private int DiamendItemNum = 0;

        //商品信息集合
        private List<MSG_GP_MoneyExchage_List> GoldItemList = new List<MSG_GP_MoneyExchage_List>();
        private List<MSG_SC_DiamondInfo> DiamendItemList = new List<MSG_SC_DiamondInfo>();
        private List<MSG_GP_S_MemberCard_Item> VipItemList = new List<MSG_GP_S_MemberCard_Item>();

        /// <summary>
        /// Pack picked by the last diamond buy click, or null when the clicked item's name matched
        /// no cached pack. The pay buttons do nothing while it is null.
        /// </summary>
        private MSG_SC_DiamondInfo CurrentChargeDiamend = null;
        /// <summary>
        /// Pack the last order was created for. CreatOrderDetail sets it and DoPay reads it once
        /// the order reply arrives.
        /// </summary>
        private MSG_SC_DiamondInfo OrderChargeDiamend = null;

        /// <summary>
        /// Common view data for a gold or a diamond item. Each constructor sets the fields it does
        /// not use to -1, and the rest of the page treats Price != -1 as "gold item". For example,
        /// a gold item costing 50 gets Price 50 and PayRMB -1, while a diamond pack gets Price -1.
        /// </summary>
        private struct ItemInfo
        {
            public int id;
            public byte IconID;
            public int BuyCount;
            public int labelID;
            public int rewardCount;
            public int Price;

            public double PayRMB;
            public int ActivityCount;

            /// <summary>
            /// Gold-item form: price and reward count are set; PayRMB and ActivityCount are set to
            /// -1. The overload is picked by the type of the last argument.
            /// </summary>
            public ItemInfo(int id, byte iconid, int buyCount, int labelID, int rewardCount, int price)
            {
                this.id = id;
                this.IconID = iconid;
                this.BuyCount = buyCount;
                this.labelID = labelID;
                this.rewardCount = rewardCount;
                this.Price = price;

                PayRMB = -1f;
                ActivityCount = -1;
            }
            /// <summary>
            /// Diamond-pack form: ActivityCount and PayRMB are set; Price and rewardCount are set
            /// to -1.
            /// </summary>
            public ItemInfo(int id, byte iconid, int buyCount, int labelID, int activityCount, double RMB)
            {
                this.id = id;
                this.IconID = iconid;
                this.BuyCount = buyCount;
                this.labelID = labelID;
                this.ActivityCount = activityCount;
                this.PayRMB = RMB;

                this.rewardCount = -1;
                this.Price = -1;
            }
        }

        #region 初始化
        /// <summary>
        /// Runs base setup first, then fixes the page's display mode and fetches ShopContent, which
        /// every other part of the page reads through _Content.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            type = CellInteraction.UIType.Fixed;
            uiCollider = CellInteraction.UICollider.Fuzzy;
            mode = CellInteraction.UIMode.HideOther;
            _Content = GameController.Instance.GetContent<ShopContent>();
        }

        /// <summary>
        /// Resolves every control by path relative to the page root. Any path that is missing
        /// leaves its field null, and the later handlers that use it will fail.
        /// </summary>
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            SelectBtnRect = Bind<ScrollRect>("SelectBtn");
            GoodListRect = Bind<ScrollRect>("GoodsList");
            VipPageRect = Bind<RectTransform>("VipPage");
            LuckyBuyPage = Bind<Transform>("LuckyBuyPage");
            GoldBtn = Bind<Toggle>("SelectBtn/Mask/Content/GoldBtn");
            DiamendBtn = Bind<Toggle>("SelectBtn/Mask/Content/DiamendBtn");
            VipBtn = Bind<Toggle>("SelectBtn/Mask/Content/VipBtn");
            LuckyBuyBtn = Bind<Toggle>("SelectBtn/Mask/Content/LuckyBuyBtn");
            ReturnBtn = Bind<Button>("ReturnBtn");
            GoodDemo = Bind<Transform>("GoodsList/Mask/Content/GoodDemo").gameObject;
            PayPage = Bind<Transform>("PayPage").gameObject;
            UserGoldNum = Bind<Text>("MoneyInfo/GoldBG/Text");
            UserDiamendNum = Bind<Text>("MoneyInfo/Diamend/Text");
            BuyDiamendNum = Bind<Text>("PayPage/Text/ChargeNum");
            PriceOfDiamend = Bind<Text>("PayPage/Text/PayNum");
            PayPageBGBtn = Bind<Button>("PayPage/bg");
            WeiXinPayBtn = Bind<Button>("PayPage/Pay/Weixin");
            ZhiFuBaoPayBtn = Bind<Button>("PayPage/Pay/Zhifubao");
            // The lucky-bag page shows only when the lucky bag reports itself open. Any exception
            // along that chain of lookups hides the page instead.
            try
            {
                bool open = GameController.Instance.RewardContent.LuckyBagContent.IsOpened();
                LuckyBuyPage.gameObject.SetActive(open);
            }
            catch
            {
                LuckyBuyPage.gameObject.SetActive(false);
            }

            // Each pay-method button shows only when the platform server config enables that
            // channel.
            WeiXinPayBtn.gameObject.SetActive(PlatFormConfig.Instance.PlatformServerConfig.UseWxPay);
            ZhiFuBaoPayBtn.gameObject.SetActive(PlatFormConfig.Instance.PlatformServerConfig.UseAliPay);
        }

        /// <summary>
        /// Wires hall data events to the list, balance and purchase handlers, then the UI controls
        /// to their handlers. EventRemove undoes each of these one for one.
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
            AddListenEvent(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, SetGoldItemList);
            AddListenEvent(HNHallEventID.Hall_DiamondInfo_Recieve_Event, SetDiamendList);

            AddListenEvent(HNHallEventID.Hall_ExchangeMoneyComplete_Event, ShowExchangeMoneySucceed);
            AddListenEvent(HNHallEventID.NotifySDKPayComplate, OnSdkPayComplate);

            AddListenEvent(HNHallEventID.Hall_VIPItemRecieve_Event, SetVipItemList);
            AddListenEvent(HNHallEventID.Hall_VipBuyRecieve_Event, VipItemBuyListener);

            AddListenEvent(HNHallEventID.Hall_DiamondChange_Event, UpdateDiamond);
            AddListenEvent(HNHallEventID.Hall_MoneyChange_Event, UpdateMoney);

            UnityEvent unityEvent = PayPageBGBtn.onClick;
            unityEvent.AddListener(ExitPayPage);

            UnityEvent unityEvent1 = WeiXinPayBtn.onClick;
            unityEvent1.AddListener(WeiXinPay);

            UnityEvent unityEvent2 = ZhiFuBaoPayBtn.onClick;
            unityEvent2.AddListener(ZhiFuBaoPay);

            UnityEvent<bool> unityEvent3 = GoldBtn.onValueChanged;
            unityEvent3.AddListener(ShowGoldItemPage);

            UnityEvent<bool> unityEvent4 = DiamendBtn.onValueChanged;
            unityEvent4.AddListener(ShowDiamendPage);

            UnityEvent<bool> unityEvent5 = VipBtn.onValueChanged;
            unityEvent5.AddListener(ShowVipPage);

            UnityEvent<bool> unityEvent7 = LuckyBuyBtn.onValueChanged;
            unityEvent7.AddListener(ShowLuckyBuyPage);

            UnityEvent unityEvent6 = ReturnBtn.onClick;
            unityEvent6.AddListener(ActiveBindEvent);
        }

        /// <summary>
        /// Shows the raw gold number from UserContent.Detail. InitPageShow shows a formatted value
        /// from ShopContent.userInfo instead.
        /// </summary>
        void UpdateMoney(EventHandleModel.IEvent evt)
        {
            UserGoldNum.text = _Content.gameController.UserContent.Detail.Money.ToString();
        }
        void UpdateDiamond(EventHandleModel.IEvent evt)
        {
            UserDiamendNum.text = _Content.gameController.UserContent.Detail.Diamond.ToString();
        }

        /// <summary>
        /// Setting isOn fires the toggles' onValueChanged handlers; the handler of the toggle
        /// turned on records its page, and _PageType is also set below.
        /// </summary>
        public void SwitchPage(ShopPageType type)
        {
            // The toggles are set in this order: gold, diamond, VIP, lucky bag. A toggle whose
            // value really changes fires its handler, with false for the one turned off and true
            // for the one turned on. A toggle that is already on fires nothing, so nothing is
            // redrawn.
            GoldBtn.isOn = type == ShopPageType.kPageGold;
            DiamendBtn.isOn = type == ShopPageType.kPageDiamond;
            VipBtn.isOn = type == ShopPageType.kPageVip;
            LuckyBuyBtn.isOn = type == ShopPageType.kPageLuckyBuy;
            // Set last so the requested value holds in every case. For kDefault every toggle goes
            // off, no handler sets _PageType, and this line stores kDefault.
            _PageType = type;
        }

        /// <summary>
        /// Mirror of EventBind. Each listener removed here must match the one added there, or
        /// handlers would stay attached after the page is taken down.
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();
            RemoveListenEvent(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, SetGoldItemList);
            RemoveListenEvent(HNHallEventID.Hall_DiamondInfo_Recieve_Event, SetDiamendList);
            RemoveListenEvent(HNHallEventID.Hall_ExchangeMoneyComplete_Event, ShowExchangeMoneySucceed);
            RemoveListenEvent(HNHallEventID.NotifySDKPayComplate, OnSdkPayComplate);
            RemoveListenEvent(HNHallEventID.Hall_VIPItemRecieve_Event, SetVipItemList);
            RemoveListenEvent(HNHallEventID.Hall_VipBuyRecieve_Event, VipItemBuyListener);
            RemoveListenEvent(HNHallEventID.Hall_DiamondChange_Event, UpdateDiamond);
            RemoveListenEvent(HNHallEventID.Hall_MoneyChange_Event, UpdateMoney);

            UnityEvent unityEvent = PayPageBGBtn.onClick;
            unityEvent.RemoveListener(ExitPayPage);

            UnityEvent unityEvent1 = WeiXinPayBtn.onClick;
            unityEvent1.RemoveListener(WeiXinPay);

            UnityEvent unityEvent2 = ZhiFuBaoPayBtn.onClick;
            unityEvent2.RemoveListener(ZhiFuBaoPay);

            UnityEvent<bool> unityEvent3 = GoldBtn.onValueChanged;
            unityEvent3.RemoveListener(ShowGoldItemPage);

            UnityEvent<bool> unityEvent4 = DiamendBtn.onValueChanged;
            unityEvent4.RemoveListener(ShowDiamendPage);

            UnityEvent<bool> unityEvent5 = VipBtn.onValueChanged;
            unityEvent5.RemoveListener(ShowVipPage);

            UnityEvent<bool> unityEvent6 = LuckyBuyBtn.onValueChanged;
            unityEvent6.RemoveListener(ShowLuckyBuyPage);

            UnityEvent unityEvent7 = ReturnBtn.onClick;
            unityEvent7.RemoveListener(ActiveBindEvent);
        }

        /// <summary>
        /// Target of the return button. It only forwards to the base page behaviour.
        /// </summary>
        public override void ActiveBindEvent()
        {
            base.ActiveBindEvent();
        }

        #region 充值相关
        /// <summary>
        /// Alipay button. The pay type is stored before the order is built, because
        /// CreatOrderDetail writes its description into the order and DoPay reads it later.
        /// </summary>
        void ZhiFuBaoPay()
        {
            if (CurrentChargeDiamend != null)
            {
                _PayType = PayType.aliPay;
                CreatOrderDetail(CurrentChargeDiamend);
            }
        }
        /// <summary>
        /// WeChat button. It works the same way as ZhiFuBaoPay but stores the WeChat pay type.
        /// </summary>
        void WeiXinPay()
        {
            if (CurrentChargeDiamend != null)
            {
                _PayType = PayType.weiXinPay;
                CreatOrderDetail(CurrentChargeDiamend);
            }
        }
        /// <summary>
        /// Builds the order request as a GET query on the recharge URL. For example, pack ID 3 with
        /// PayRMB 6 gives type=AddOrder, payMoney=6, serialNumber=3, plus the account and the pay
        /// type's description followed by "支付". The URL is logged at error level, and the reply
        /// goes to CreatOrderCallback.
        /// </summary>
        void CreatOrderDetail(MSG_SC_DiamondInfo good)
        {
            string url = WebConfig.Instance.GetRechargeURL();
            url += "?type={0}&userName={1}&payMoney={2}&serialNumber={3}&typeInfoLog={4}";
            string account = _Content.gameController.UserContent.Detail.Account;
            string money = good.PayRMB.ToString();
            string orderId = good.ID.ToString();
            OrderChargeDiamend = good;
            url = string.Format(url, "AddOrder", account, money, orderId,
                HNPropertiesUtils.GetDescByProperties(_PayType) + "支付");
            Debug.LogError(url);

            HNHttpDwon doPost = HNHttpDwon.DoGet(url, CreatOrderCallback);
            doPost.StartDown();
        }
        /// <summary>
        /// Parses the order reply. A transport error, an rs value other than 1, a reply that is not
        /// a JSON object, or a missing key each leads to DoPay(false, null), which shows a failure
        /// tip. The last two cases do so through the catch below.
        /// </summary>
        void CreatOrderCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Debug.LogError("创建订单失败.");
                DoPay(false, null);
                return;
            }

            try
            {
                /*{"rs":1,"msg":"创建订单成功","OrderID":"2017040609001749983"}*/
                string jtext = down.GetResponseText();
                HNLogger.Log(jtext, "PayControl", "CreatOrderCallback");
                var json = HNJson.Deserialize(jtext) as Dictionary<string, object>;
                var rs = json["rs"];
                var msg = json["msg"];
                var orderId = json["OrderID"];
                // Comparing the string form means rs is accepted whether the JSON holds 1 as a
                // number or as a string. OrderID is passed on only if it is a string; otherwise it
                // becomes null.
                if (rs.ToString() == "1")
                {
                    string orderstr = orderId as string;
                    DoPay(true, orderstr);
                }
                else
                {
                    //创建订单失败
                    Debug.LogError("创建订单失败.");
                    DoPay(false, null);
                }
            }
            catch (System.Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                DoPay(false, null);
            }
        }
        /// <summary>
        /// The HTTP callback may not run on Unity's main thread. UI and plugin calls are therefore
        /// marshalled through Loom. The lambda uses the item the order was made for.
        /// </summary>
        void DoPay(bool OrderisSuccess, string orderId)
        {
            MSG_SC_DiamondInfo good = OrderChargeDiamend;
            Loom.DispatchToMainThread(() =>
            {
                if (OrderisSuccess)
                {
                    // _PayType is read when the lambda runs on the main thread, not when DoPay is
                    // called. The remark bytes of the pack are turned into a string and sent as
                    // the product remark.
                    Pay(_PayType, orderId, good.PayRMB, HNNetToolKit.Instance.SbyteArrayToString(good.Remark));
                }
                else
                {
                    TextTipView.Instance.ShowTip("创建订单号失败，请稍后再试!");
                }

            });
        }
        /// <summary>
        /// Shows a redirect tip and sets the global pay callback page for Alipay or WeChat. dinPay
        /// leaves the previous callback value as it was. Every type is then passed to PayAndroid.
        /// </summary>
        void Pay(PayType type, string OrderID, double PayMoney, string Remark)
        {
            TextTipView.Instance.ShowTip("正在跳转中...请稍后...");

            switch (type)
            {
                case PayType.aliPay:
                    WebConfig.payCallBack = "Public/Alipay_Mobile.aspx";
                    break;
                case PayType.dinPay:
                    break;
                case PayType.weiXinPay:
                    WebConfig.payCallBack = "Public/WxPay_Mobile.aspx";
                    break;
            }

            PayAndroid(type, OrderID, PayMoney, Remark);
        }
        /// <summary>
        /// Passes the enum name as the channel string and narrows the amount to float. cardPay does
        /// nothing here, and so does any type not listed, such as AppStore.
        /// </summary>
        void PayAndroid(PayType type, string OrderID, double PayMoney, string Remark)
        {
            switch (type)
            {
                case PayType.aliPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(PayType.aliPay.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.weiXinPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(PayType.weiXinPay.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.cardPay:
                    break;
                case PayType.dinPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(PayType.dinPay.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
            }
        }
        /// <summary>
        /// Fixed platform code that QueryOrderDetail sends as PayPlatform.
        /// </summary>
        public int GetPayPlatform()
        {
            return 1;
        }
        /// <summary>
        /// Searches the cached diamond packs by remark and returns the first match's PayRMB as
        /// text. If nothing matches, or the list is empty or cleared, it returns an empty string.
        /// </summary>
        public string GetGoodPriceByRemark(string remark)
        {
            foreach (MSG_SC_DiamondInfo item in DiamendItemList)
            {
                if (remark == HNNetToolKit.Instance.SbyteArrayToString(item.Remark))
                {
                    return item.PayRMB + string.Empty;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Fired when the platform SDK reports that a payment is done. Events of any other type are
        /// ignored. The query route depends on the last pay type stored.
        /// </summary>
        void OnSdkPayComplate(EventHandleModel.IEvent evt)
        {
            NotifySdkPayComplateEvent e = evt as NotifySdkPayComplateEvent;
            if (e != null)
            {
                if (_PayType == PayType.AppStore)
                {
                    GameController.Instance.PrintMsg("发起查询");
                    AppStoreQueryOrderDetail(e.OderId, e.PrductId, e.Receipt_data);
                }
                else
                {
                    QueryOrderDetail(e.OderId);
                }
            }
        }
        /// <summary>
        /// Posts a GetOrder query for the order ID. The Tag lets ShopContent's callback tell this
        /// reply apart from the App Store one.
        /// </summary>
        void QueryOrderDetail(string orderID)
        {
            string url = WebConfig.Instance.GetRechargeURL();
            HNHttpDwon doPost = HNHttpDwon.DoPost(url, QueryOrderCallback);
            doPost.Tag = "GetOrder";
            doPost.AddPostParam("type", "GetOrder");
            doPost.AddPostParam("OrderID", orderID);
            int payPlatform = GetPayPlatform();
            doPost.AddPostParam("PayPlatform", payPlatform.ToString());
            doPost.AddPostParam("ParaExtend", string.Empty);
            doPost.StartDown();
        }
        /// <summary>
        /// Static and resolves ShopContent afresh, so the reply is handled even without this view's
        /// fields. If no content is registered, the reply is dropped.
        /// </summary>
        static void QueryOrderCallback(HNHttpDwon down)
        {
            ShopContent _Content = GameController.Instance.GetContent<ShopContent>();
            if (_Content != null)
            {
                _Content.QueryOrderCallback(down);
            }
        }
        /// <summary>
        /// Posts the App Store receipt for server verification. The product ID is used as the pack
        /// remark to look up the price, so an unknown product sends an empty payMoney.
        /// </summary>
        void AppStoreQueryOrderDetail(string orderID, string productId, string receipt_data)
        {
            string url = WebConfig.Instance.GetRechargeURL();
            HNHttpDwon doPost = HNHttpDwon.DoPost(url, QueryOrderCallback);
            doPost.Tag = "PaySucceedByIOS";
            doPost.AddPostParam("type", "PaySucceedByIOS");
            string account = _Content.gameController.UserContent.Detail.Account;
            doPost.AddPostParam("userName", account);// (用户的登陆号码）
            doPost.AddPostParam("receipt_data", receipt_data);// (IOS充值的有效标志)
            doPost.AddPostParam("OrderID", orderID); //             (预下的交易ID）
            doPost.AddPostParam("payMoney", GetGoodPriceByRemark(productId)); //            /           （付款金额）
            doPost.AddPostParam("typeInfoLog", "苹果内购"); //            /           （预留字段）
            doPost.StartDown();
        }
        #endregion
        /// <summary>
        /// 退出充值界面
        /// </summary>
        void ExitPayPage()
        {
            if (PayPage.activeSelf == true)
                PayPage.SetActive(false);
        }
        #endregion

        #region 破产兑换
        /// <summary>
        /// Handles a finished gold exchange. The gain is the server's new gold minus the cached
        /// balance, so it must be computed before the cache is overwritten. For example, a cache of
        /// 1000 and a result of 6000 show a reward of 5000. Both cached balances and labels are
        /// then updated.
        /// </summary>
        void ShowExchangeMoneySucceed(EventHandleModel.IEvent evt)
        {
            ExchangeMoneyCompleteEvent e = evt as ExchangeMoneyCompleteEvent;

            long gold = (e.result.iUserMoney - _Content.userInfo.Money);

            _Content.userInfo.Money = e.result.iUserMoney;
            _Content.userInfo.Diamond = e.result.iUserDiamond;
            string money = UtilsTool.GetMoneyStringByLong((e.result.iUserMoney));
            string diamond = UtilsTool.GetMoneyStringByLong((e.result.iUserDiamond));
            UserGoldNum.text = money;
            UserDiamendNum.text = diamond;
            // The gain is narrowed to int for the reward item that the popup shows.
            HallItem item = CurrencyItem.CreateItem(1001, (int)gold);
            CellInteraction.PopReward.ShowReward(null, "兑换成功", item);
        }
        #endregion

        #region 购买钻石
        /// <summary>
        /// Clear empties the previous list object before the reference is replaced with the event's
        /// list. The pool is redrawn only while the diamond tab is current.
        /// </summary>
        void SetDiamendList(EventHandleModel.IEvent evt)
        {
            DiamondInfoRecieveEvent e = evt as DiamondInfoRecieveEvent;
            DiamendItemList.Clear();
            DiamendItemList = e.diamondInfo;
            if (_PageType == ShopPageType.kPageDiamond)
            {
                CreateAndSetDiamendItems(DiamendItemList);
                ShowItemLine();
            }
        }
        #endregion

        #region Vip
        /// <summary>
        /// Unlike the other lists, the VIP list is redrawn when the VIP panel object is active, not
        /// when _PageType matches.
        /// </summary>
        void SetVipItemList(EventHandleModel.IEvent evt)
        {
            VIPItemListEvent e = evt as VIPItemListEvent;
            VipItemList.Clear();
            VipItemList = e._exchangeList;
            if (VipPageRect.gameObject.activeSelf == true)
            {
                CreateAndSetVipItem(VipItemList);
            }
        }
        /// <summary>
        /// A non-empty message means the VIP purchase failed and is only shown. On success, the VIP
        /// permission and the diamond balance (from iUserRmb) are updated, and the label shows the
        /// new balance.
        /// </summary>
        void VipItemBuyListener(EventHandleModel.IEvent evt)
        {
            VIPChangeEvent e = evt as VIPChangeEvent;

            if (!string.IsNullOrEmpty(e.message))
            {
                ShowPop(e.message);
                return;
            }

            MessageBox.Show("您成功获得了" + RichBehaver.BytesToString(e.data.szTitle) + "特权", null, null);
            GameController.Instance.UserContent.VipPremission = e.data.vipValue;

            GameController.Instance.UserContent.Detail.Diamond = e.data.iUserRmb;

            UserDiamendNum.text = e.data.iUserRmb.ToString();
            // Finds the first card whose srcValue is 0. If the purchased card has the same title,
            // a FreeVipEvent with value false is pushed.
            var dt = VipItemList.Find(delegate (MSG_GP_S_MemberCard_Item p)
            {
                if (p.srcValue == 0)
                    return true;
                else
                    return false;
            });
            if (dt != null && RichBehaver.BytesToString(e.data.szTitle) == RichBehaver.BytesToString(dt.szTitle))
            {
                FreeVipEvent ev = new FreeVipEvent();
                ev.value = false;
                RichBehaver.PushEvent(ev);
            }
        }
        #endregion

        #region 元宝兑换
        /// <summary>
        /// Reuses the shared pool in three cases. With an empty pool and 5 packs, it clones 5. With
        /// 3 pooled and 5 packs, it clones 2 more and fills all 5. With 6 pooled and 4 packs, it
        /// hides entries 4 and 5 and fills 0 to 3. An empty list only logs and leaves the panels
        /// unchanged.
        /// </summary>
        void CreateAndSetDiamendItems(List<MSG_SC_DiamondInfo> data)
        {
            if (data.Count <= 0)
            {
                Debug.LogError("数据有误！");
                return;
            }
            GoodListRect.gameObject.SetActive(true);
            VipPageRect.gameObject.SetActive(false);
            LuckyBuyPage.gameObject.SetActive(false);
            DiamendItemNum = data.Count;
            int ExistDiamendItemCount = ExistGoodItemList.Count;
            int MorePageNum = DiamendItemNum - ExistDiamendItemCount;
            if (ExistDiamendItemCount <= 0)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    GameObject item = CreateGoodItems();
                    ExistGoodItemList.Add(item);
                    ItemInfo info = DiamendDataToItemInfo(data[i]);
                    SetGoodItemData(item, info, i);
                }
            }
            else if (MorePageNum >= 0)
            {
                for (int i = 0; i < MorePageNum; i++)
                {
                    GameObject item = CreateGoodItems();
                    ExistGoodItemList.Add(item);
                }

                for (int i = 0; i < data.Count; i++)
                {
                    ItemInfo info = DiamendDataToItemInfo(data[i]);
                    SetGoodItemData(ExistGoodItemList[i], info, i);
                }
            }
            else
            {
                for (int i = data.Count; i < ExistGoodItemList.Count; i++)
                {
                    // Hidden surplus entries keep their old name and click handler until
                    // SetGoodItemData reuses them.
                    ExistGoodItemList[i].SetActive(false);
                }
                for (int i = 0; i < data.Count; i++)
                {

                    ItemInfo info = DiamendDataToItemInfo(data[i]);
                    SetGoodItemData(ExistGoodItemList[i], info, i);
                }
            }
        }
        #endregion

        #region 金币兑换
        /// <summary>
        /// Same flow as SetDiamendList, for the gold exchange items and the gold tab.
        /// </summary>
        void SetGoldItemList(EventHandleModel.IEvent evt)
        {
            ExchangeMoneyListEvent e = evt as ExchangeMoneyListEvent;
            GoldItemList.Clear();
            GoldItemList = e._exchangeList;

            if (_PageType == ShopPageType.kPageGold)
            {
                CreateAndSetGoldItems(GoldItemList);
                ShowItemLine();
            }
        }
        /// <summary>
        /// Same pool reuse as CreateAndSetDiamendItems, but the items are built from
        /// GoldDataToItemInfo, and an empty list returns without logging.
        /// </summary>
        void CreateAndSetGoldItems(List<MSG_GP_MoneyExchage_List> data)
        {
            if (data.Count <= 0) return;
            GoodListRect.gameObject.SetActive(true);
            VipPageRect.gameObject.SetActive(false);
            LuckyBuyPage.gameObject.SetActive(false);
            GoldItemNum = data.Count;
            int ExistGoldItemCount = ExistGoodItemList.Count;
            int MorePageNum = GoldItemNum - ExistGoldItemCount;
            if (ExistGoldItemCount <= 0)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    GameObject item = CreateGoodItems();
                    ExistGoodItemList.Add(item);
                    ItemInfo info = GoldDataToItemInfo(data[i]);
                    SetGoodItemData(item, info, i);
                }
            }
            else if (MorePageNum >= 0)
            {
                for (int i = 0; i < MorePageNum; i++)
                {
                    GameObject item = CreateGoodItems();
                    ExistGoodItemList.Add(item);
                }

                for (int i = 0; i < data.Count; i++)
                {
                    ItemInfo info = GoldDataToItemInfo(data[i]);
                    SetGoodItemData(ExistGoodItemList[i], info, i);
                }
            }
            else
            {
                for (int i = data.Count; i < ExistGoodItemList.Count; i++)
                {
                    ExistGoodItemList[i].SetActive(false);
                }
                for (int i = 0; i < data.Count; i++)
                {

                    ItemInfo info = GoldDataToItemInfo(data[i]);
                    SetGoodItemData(ExistGoodItemList[i], info, i);
                }
            }
        }
        #endregion

        
        #region vipItem
        /// <summary>
        /// Uses the children of the template's parent as the pool. The first loop clones the
        /// template until there is one child per card: with 1 child and 3 cards, clones are made at
        /// i=1 and i=2. Children beyond the card count are hidden, and card i is bound to child i.
        /// </summary>
        void CreateAndSetVipItem(List<MSG_GP_S_MemberCard_Item> data)
        {
            if (data == null || data.Count == 0) return;
            Transform demoVipPage = RichBehaver.SearchChild<Transform>(VipPageRect, "Grid/VipItem");
            for (int i = 0; i < data.Count; i++)
            {
                if (demoVipPage.parent.childCount <= i)
                {
                    // Each clone is parented under the grid with its local position and scale
                    // reset, so the grid's layout places it.
                    GameObject item = GameObject.Instantiate(demoVipPage.gameObject);
                    item.transform.SetParent(demoVipPage.parent);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
            }
            for (int i = 0; i < demoVipPage.parent.childCount; i++)
            {
                if (i >= data.Count)
                {
                    demoVipPage.parent.GetChild(i).gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < data.Count; i++)
            {
                InitVipItemByInfo(demoVipPage.parent.GetChild(i), data[i]);
            }
        }

        /// <summary>
        /// Activates the child, which may have been hidden by an earlier, shorter list. The card
        /// data is then handed to its ShopVipItem component.
        /// </summary>
        void InitVipItemByInfo(Transform vipItem, MSG_GP_S_MemberCard_Item data)
        {
            vipItem.gameObject.SetActive(true);
            ShopVipItem vip = vipItem.GetComponent<ShopVipItem>();
            vip.ItemData = data;
        }

        #endregion

        /// <summary>
        /// costDiamond goes into Price, and that is what marks the result as a gold item everywhere
        /// else on the page.
        /// </summary>
        ItemInfo GoldDataToItemInfo(MSG_GP_MoneyExchage_List data)
        {
            ItemInfo temp = new ItemInfo(
                data.id, data.iconId, data.exchangeCount, data.labelId, data.rewardCount, data.costDiamond);
            return temp;
        }
        /// <summary>
        /// ICON is narrowed to byte for the sprite path, and ActivityType becomes the left-label
        /// ID. ActivityCount is the bonus that SetRightLabel applies as a percentage.
        /// </summary>
        ItemInfo DiamendDataToItemInfo(MSG_SC_DiamondInfo data)
        {
            ItemInfo temp = new ItemInfo(
                data.ID, (byte)data.ICON, data.DiamendNum, data.ActivityType, data.ActivityCount, data.PayRMB);
            return temp;
        }
        /// <summary>
        /// Clones the template under its own parent and resets the scale, so the clone sits in the
        /// same scrolling content.
        /// </summary>
        GameObject CreateGoodItems()
        {
            GameObject go = GameObject.Instantiate(GoodDemo) as GameObject;
            go.transform.parent = GoodDemo.transform.parent;
            go.transform.localScale = Vector3.one;
            return go;
        }
        /// <summary>
        /// Fills one pooled item. Its object name is set to the item ID, and the buy handlers parse
        /// that name to find the item again. The Line marker is turned off here, and ShowItemLine
        /// turns the right ones back on after the whole list is filled.
        /// </summary>
        void SetGoodItemData(GameObject goodItem, ItemInfo data, int index)
        {
            bool IsGoldItem = data.Price != -1 ? true : false;

            goodItem.SetActive(true);
            goodItem.name = data.id.ToString();
            GameObject line = goodItem.transform.Find("Line").gameObject;
            line.gameObject.SetActive(false);
            //金币和钻石共有一些控件
            Image SignLabel = RichBehaver.SearchChild<Image>(goodItem.transform, "LeftLabel");//左上角标记
            Image IconImage = RichBehaver.SearchChild<Image>(goodItem.transform, "Icon");
            GameObject bottombleGoldGo = RichBehaver.SearchChild<Transform>(goodItem.transform, "BottomLabel/Gold").gameObject;
            GameObject bottombleDiamendGo = RichBehaver.SearchChild<Transform>(goodItem.transform, "BottomLabel/Diamend").gameObject;
            Text RightLabel = RichBehaver.SearchChild<Text>(goodItem.transform, "RightLabel/Text");

            //金币和钻突不共有的一些控件
            Text bottombleGoldText = RichBehaver.SearchChild<Text>(bottombleGoldGo.transform, "Num");
            Text bottombleDiamendText = RichBehaver.SearchChild<Text>(bottombleDiamendGo.transform, "Text");

            Button BuyBtn = RichBehaver.SearchChild<Button>(goodItem.transform, "Button");
            GameObject BtnInfoGold = RichBehaver.SearchChild<Transform>(BuyBtn.transform, "Gold").gameObject;
            GameObject BtnInfoDiamend = RichBehaver.SearchChild<Transform>(BuyBtn.transform, "Diamend").gameObject;
            Text GoldNumOnBuyBtn = RichBehaver.SearchChild<Text>(BtnInfoGold.transform, "Text");
            Text DiamendNumOnBuyBtn = RichBehaver.SearchChild<Text>(BtnInfoDiamend.transform, "Text");
            SetLeftLabel(SignLabel, data.labelID);
            SetIcon(IconImage, data.IconID, IsGoldItem);
            SetRightLabel(RightLabel, data);
            SetBottomNumText(bottombleGoldText, bottombleDiamendText, data);
            SetBuyBtnInfo(GoldNumOnBuyBtn, DiamendNumOnBuyBtn, data);
            BindBuyBtnClickEvent(BuyBtn, IsGoldItem);            
        }
        /// <summary>
        /// Turns on the Line marker of every fourth active item, counting only active ones: 0, 4, 8
        /// and so on. With 6 active items, the first and fifth get a line. It only turns lines on
        /// and relies on SetGoodItemData having turned them off first.
        /// </summary>
        void ShowItemLine()
        {
            if (ExistGoodItemList.Count == 0) return;
            int count = 0;
            for (int i = 0; i < ExistGoodItemList.Count; i++)
            {
                if (ExistGoodItemList[i].activeSelf)
                {
                    if (count % 4 == 0)
                    {
                        GameObject line = ExistGoodItemList[i].transform.Find("Line").gameObject;
                        line.SetActive(true);
                    }
                    count++;
                }
            }
        }
        /// <summary>
        /// Clears earlier listeners first. A pooled item may switch between gold and diamond, and
        /// without this one click would fire both handlers.
        /// </summary>
        void BindBuyBtnClickEvent(Button buyBtn, bool IsGold)
        {
            EventTriggerListener temp = EventTriggerListener.Get(buyBtn.gameObject);
            temp.Clear();
            if (IsGold)
            {
                temp.onClick += this.BuyGoldBtnEvent;
            }
            else
            {
                temp.onClick += this.BuyDiamendBtnEvent;
            }
        }
        /// <summary>
        /// go is the buy button, so its parent is the item whose name holds the pack ID. The first
        /// cached pack with that ID is chosen and its count and price are shown on the pay overlay.
        /// A name that does not parse, or an ID that is not found, leaves the overlay closed.
        /// </summary>
        void BuyDiamendBtnEvent(GameObject go)
        {
            int GoodsID = 0;
            bool succeed = int.TryParse(go.transform.parent.gameObject.name, out GoodsID);
            CurrentChargeDiamend = null;
            if (succeed)
            {
                foreach (MSG_SC_DiamondInfo item in DiamendItemList)
                {
                    if (item.ID == GoodsID)
                    {
                        CurrentChargeDiamend = new MSG_SC_DiamondInfo();
                        CurrentChargeDiamend = item;
                        break;
                    }
                }
                if (CurrentChargeDiamend != null)
                {
                    BuyDiamendNum.text = CurrentChargeDiamend.DiamendNum.ToString() + "颗钻石";
                    PriceOfDiamend.text = CurrentChargeDiamend.PayRMB.ToString() + "元";
                    PayPage.SetActive(true);
                }
            }
        }
        /// <summary>
        /// The parsed ID is captured by the lambda, so the exchange request for that item is sent
        /// only from the message box's callback.
        /// </summary>
        void BuyGoldBtnEvent(GameObject go)
        {
            int GoodsID = 0;
            bool succeed = int.TryParse(go.transform.parent.gameObject.name, out GoodsID);
            if (succeed)
            {
                MessageBox.Show("是否购买金币?", null, () =>
                {
                    _Content.RequestExchangeGoldItem(GoodsID);
                }, "取消", "购买", false);
            }
        }
        /// <summary>
        /// Shows either the gold-cost block or the money block. Both texts are written anyway, so
        /// the hidden one holds -1. For example, a pack with PayRMB 6 reads "¥6".
        /// </summary>
        void SetBuyBtnInfo(Text goldNumOnBtn, Text diamendNumOnBtn, ItemInfo data)
        {
            bool IsGold = data.Price != -1 ? true : false;
            goldNumOnBtn.transform.parent.gameObject.SetActive(IsGold);
            diamendNumOnBtn.transform.parent.gameObject.SetActive(!IsGold);
            goldNumOnBtn.text = (data.Price).ToString();
            diamendNumOnBtn.text = "¥" + (data.PayRMB).ToString();
        }
        /// <summary>
        /// Both bottom texts get the formatted BuyCount, and only the block for the item's kind
        /// stays visible.
        /// </summary>
        void SetBottomNumText(Text bottomGoldText, Text bottomDiamendText, ItemInfo data)
        {
            bool IsGold = data.Price != -1 ? true : false;
            bottomGoldText.transform.parent.gameObject.SetActive(IsGold);
            bottomDiamendText.transform.parent.gameObject.SetActive(!IsGold);
            bottomGoldText.text = UtilsTool.GetMoneyStringByLong(data.BuyCount);
            bottomDiamendText.text = UtilsTool.GetMoneyStringByLong(data.BuyCount);
        }
        /// <summary>
        /// A gold item shows its reward count as the bonus, or no label when it is 0. A diamond
        /// pack shows BuyCount × ActivityCount / 100 in integer math: 600 and 10 give 60, while 55
        /// and 10 give 550/100 = 5.
        /// </summary>
        void SetRightLabel(Text rightLabel, ItemInfo data)
        {
            if (data.Price != -1)
            {
                if (data.rewardCount == 0)
                {
                    rightLabel.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    rightLabel.transform.parent.gameObject.SetActive(true);
                    rightLabel.text = string.Format("多送{0}", data.rewardCount);
                }
            }
            else
            {
                if (data.ActivityCount == 0) rightLabel.transform.parent.gameObject.SetActive(false);
                else
                {
                    int itemCount = data.BuyCount * data.ActivityCount / 100;
                    rightLabel.transform.parent.gameObject.SetActive(true);
                    rightLabel.text = string.Format("多送{0}", itemCount);
                }
            }
        }
        /// <summary>
        /// Builds the sprite path from the kind's prefix and the icon ID, so gold icon 2 loads
        /// "Sprite/Hall_Store_Gold2".
        /// </summary>
        void SetIcon(Image icon, byte iconId, bool IsGoldItem)
        {
            string path = string.Empty;
            if (IsGoldItem)
            {
                path = string.Format("Sprite/Hall_Store_Gold{0}", iconId);
            }
            else
            {
                path = string.Format("Sprite/Hall_Store_Token{0}", iconId);
            }
            icon.sprite = Utils.GetResourceByPath<Sprite>(path);
        }
        /// <summary>
        /// Label ID 0 hides the corner label. Any other ID loads the sprite from the
        /// "Sprites/LeftLabel" path with the ID added, which is a different folder prefix from
        /// SetIcon's.
        /// </summary>
        void SetLeftLabel(Image leftLabel, int id)
        {
            if (id == 0)
            {
                leftLabel.gameObject.SetActive(false);
            }
            else
            {
                leftLabel.gameObject.SetActive(true);
                string path = string.Format("Sprites/LeftLabel{0}", id);
                leftLabel.sprite = Utils.GetResourceByPath<Sprite>(path);
            }
        }
        #region 界面当前呈现效果

        /// <summary>
        /// Each refresh runs the base refresh, then resets scrolling and redraws the balances.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            InitPageShow();
        }
        /// <summary>
        /// Locks the tab bar's vertical scrolling and allows it on the goods list. The balances are
        /// read from ShopContent.userInfo and formatted.
        /// </summary>
        public void InitPageShow()
        {
            SelectBtnRect.vertical = false;
            GoodListRect.vertical = true;

            string money = UtilsTool.GetMoneyStringByLong(_Content.userInfo.Money);
            string diamond = UtilsTool.GetMoneyStringByLong(_Content.userInfo.Diamond);
            UserGoldNum.text = money;
            UserDiamendNum.text = diamond;

            
        }
        /// <summary>
        /// Records the tab only when turned on, and redraws only when it is on and packs are
        /// cached. Hiding the other panels happens inside CreateAndSetDiamendItems, so with no
        /// packs the previous panel stays visible.
        /// </summary>
        void ShowDiamendPage(bool isOn)
        {
            if (isOn) _PageType = ShopPageType.kPageDiamond;
            if (isOn && DiamendItemList.Count > 0)
            {
                CreateAndSetDiamendItems(DiamendItemList);
                ShowItemLine();
            }
            else
            {
                if (DiamendItemList.Count <= 0) Debug.LogWarning("当前无显示数据");
            }
        }
        /// <summary>
        /// Same as ShowDiamendPage, for the gold tab and the gold list.
        /// </summary>
        void ShowGoldItemPage(bool isOn)
        {
            if (isOn) _PageType = ShopPageType.kPageGold;
            if (isOn && GoldItemList.Count > 0)
            {
                CreateAndSetGoldItems(GoldItemList);
                ShowItemLine();
            }
            else
            {
                if (GoldItemList.Count <= 0) Debug.LogWarning("当前无显示数据");
            }
        }
        /// <summary>
        /// The panels switch to the VIP page for both toggle values. Cards are built only when the
        /// toggle is on and cards are cached.
        /// </summary>
        void ShowVipPage(bool value)
        {
            if (value) _PageType = ShopPageType.kPageVip;
            GoodListRect.gameObject.SetActive(false);
            VipPageRect.gameObject.SetActive(true);
            LuckyBuyPage.gameObject.SetActive(false);
            if (value && VipItemList.Count > 0)
            {
                CreateAndSetVipItem(VipItemList);
            }
            else
            {
                if (VipItemList.Count <= 0) Debug.LogWarning("当前无显示数据");
            }
        }

        /// <summary>
        /// Always shows the lucky-bag page, whatever the toggle value.
        /// </summary>
        void ShowLuckyBuyPage(bool v)
        {
            // _PageType changes only when the toggle turns on. The panel switch below runs for
            // both values.
            if (v) _PageType = ShopPageType.kPageLuckyBuy;
            LuckyBuyPage.gameObject.SetActive(true);
            GoodListRect.gameObject.SetActive(false);
            VipPageRect.gameObject.SetActive(false);
        }
        /// <summary>
        /// Destroys every pooled goods object and clears the gold and diamond caches, so those tabs
        /// stay empty until new list events arrive. VIP cards and their clones are not touched.
        /// </summary>
        public void DestroyGoodsItem()
        {
            if (ExistGoodItemList.Count > 0)
            {
                foreach (GameObject item in ExistGoodItemList)
                {
                    GameObject.Destroy(item);
                }
            }
            ExistGoodItemList.Clear();
            GoldItemList.Clear();
            DiamendItemList.Clear();
        }
        #endregion
    }
}
