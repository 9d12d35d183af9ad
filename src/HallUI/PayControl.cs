/*
 * Controls the shop window with its recharge and exchange tabs, and drives the purchase flow.
 * Awake publishes the instance and looks up children; OnEnable wires the tabs, scales the
 * background in and shows the selected panel, and OnDisable resets that state. A purchase runs
 * SelectedItem, then SelectPay once a payment type is picked, then Pay. For non-App Store types
 * Pay creates an order on the recharge server, and CreatOrderCallback and DoPay then pass the
 * order to the Android payment bridge. StartQueryOrderDetail later asks the server about an order,
 * and QueryOrderCallback updates the diamond count, sending UI work to the main thread through
 * Loom.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;
using ClientPlat;
using EventHandleModel;
using HallEvent;
using Store;
using MiniJSON;
using System.Collections.Generic;
using System;

namespace HallUI
{
    public class PayControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and read by GoodItem.Buy; the most recently woken instance replaces any
        /// earlier one.
        /// </summary>
        public static PayControl Instance;
        public PayType SelectPayType;
        Goods Good;

        bool isPaying;
        /// <summary>
        /// Reset to false in OnEnable and OnDisable; while it is false, every ShowShopListPanel
        /// call asks GoodsPanel for the list.
        /// </summary>
        public bool requested;  // 防止用户多次切换界面然后重新刷新界面

        GoodsManager GoodsPanel;
        ExchangeCenter ExchangePanel;
        Transform PaySelectpanel;
        Button BtnPayBack;
        /// <summary>
        /// Public so a caller can pick the tab before enabling the window; OnEnable shows that tab
        /// and OnDisable sets it back to PanelPay.
        /// </summary>
        public PayPanelType payPanelSelected = PayPanelType.PanelPay;

        string payTipStr = "充值请联系客服 QQ号 12345678";

        Text PayTipText;
        Button ReturnButton;
        RectTransform Bg;
        HNCardPayControl CardPay;
        RectTransform buttons;
        Button btnCharge;
        Button btnExchange;

        Text Text_Diamond;
        Text Text_Money;

        Image imageBlur;
        Sprite blurBK;

        /// <summary>
        /// The setter writes straight to imageBlur, so it works only after Awake has run FindChild.
        /// </summary>
        public Sprite BlurBK
        {
            get
            {
                return blurBK;
            }

            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        private void Awake()
        {
            Instance = this;
            payPanelSelected = PayPanelType.PanelPay;
            FindChild();
        }

        /// <summary>
        /// Each lookup uses a fixed child path and calls GetComponent on the result, so a renamed
        /// child makes Awake throw. The CardPay component is added here at runtime, and clicking
        /// the blur backdrop closes the window.
        /// </summary>
        void FindChild()
        {
            Bg = transform.Find("bg").GetComponent<RectTransform>();
            PaySelectpanel = Bg.Find("payTypeSelect");
            GoodsPanel = Bg.Find("shopPanel").GetComponent<GoodsManager>();
            ExchangePanel = Bg.Find("exchange").GetComponent<ExchangeCenter>();
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            ReturnButton = transform.Find("Panel/ReturnButton").GetComponent<Button>();
            PayTipText = Bg.Find("payTypeSelect/PayTip").GetComponent<Text>();
            BtnPayBack = Bg.Find("payTypeSelect/Bks/BkBlack").GetComponent<Button>();

            Text_Diamond = Bg.Find("payTypeSelect/Content/ContentDiamond").GetComponent<Text>();
            Text_Money = Bg.Find("payTypeSelect/Content/ContentMoney").GetComponent<Text>();

            buttons = transform.Find("Panel/Buttons") as RectTransform;
            btnCharge = buttons.Find("BtnChongzhi/Text_Chongzhi").GetComponent<Button>();
            btnExchange = buttons.Find("BtnDuihuan/Text_Duihuan").GetComponent<Button>();
            CardPay = Bg.Find("CardPayPanel").gameObject.AddComponent<HNCardPayControl>();
            imageBlur.GetComponent<Button>().onClick.AddListener(QuitPayWindow);
        }

        /// <summary>
        /// Runs each time the window is shown; the background scales to one over half a second, the
        /// reverse of QuitPayWindow.
        /// </summary>
        void OnEnable()
        {
            requested = false;
            AddEventListener();
            HallUIControl.Instance.OnPropWindow = true;
            Bg.DOScale(Vector3.one, 0.5f);
            btnCharge.onClick.AddListener(() =>
            {
                // A click on the tab already showing is ignored, so its list is not requested
                // again.
                if (!GoodsPanel.gameObject.activeSelf)
                {
                    switchPanel(PayPanelType.PanelPay);
                    ButtonChangeBk(btnCharge.gameObject);
                }
            });
            btnExchange.onClick.AddListener(() =>
            {
                if (!ExchangePanel.gameObject.activeSelf)
                {
                    switchPanel(PayPanelType.PanelExchange);
                    ButtonChangeBk(btnExchange.gameObject);
                }
            });

            BtnPayBack.onClick.AddListener(ShowShopListPanel);

            // Highlights the recharge tab's background and clears the exchange tab's each time the
            // window opens.
            btnCharge.transform.parent.GetComponent<Image>().enabled = true;
            btnExchange.transform.parent.GetComponent<Image>().enabled = false;

            switchPanel(payPanelSelected);
        }

        /// <summary>
        /// PayPanelType values other than PanelPay and PanelExchange leave the panels unchanged.
        /// </summary>
        void switchPanel(PayPanelType p)
        {
            if (p == PayPanelType.PanelPay)
            {
                ShowShopListPanel();
            }
            else if (p == PayPanelType.PanelExchange)
            {
                showExchangeListPanel();
            }
            else
            {
            }
        }

        void OnDisable()
        {
            // Clears the hall's prop-window flag that OnEnable set.
            HallUIControl.Instance.OnPropWindow = false;
            payPanelSelected = PayPanelType.PanelPay;
            RemoveEventListener();
            requested = false;
        }


        /// <summary>
        /// obj is the Text child of a tab, so each child of buttons is compared with obj's parent.
        /// Only that parent's Image stays enabled, which marks the active tab.
        /// </summary>
        void ButtonChangeBk(GameObject obj)
        {
            foreach (Transform g in buttons)
            {
                if (g != obj.transform.parent)
                {
                    if (g.GetComponent<Image>() != null)
                    {
                        g.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    if (g.GetComponent<Image>() != null)
                    {
                        g.GetComponent<Image>().enabled = true;
                    }
                }
            }
        }



        public void UpdateMoney()
        {
        }
          
        /// <summary>
        /// Stores the package so SelectPay can pay for it later. Platform code 2 goes straight to
        /// App Store payment; any other code shows the payment-type panel.
        /// </summary>
        public void SelectedItem(Goods good)
        {
            Good = good;
            if (GetPayPlatform() == 2)
            {
                SelectPayType = PayType.AppStore;
                Pay(good);
            }
            else
            {
                ShowPaySelectPanel();
            }


        }

        #region just show note
        void ShowPaySelectPanel()
        {
            // When App Store is the only configured type there is nothing to choose, so the shop
            // list stays up. QuitPayWindow is added to ReturnButton here because ShowShopListPanel
            // leaves that listener alone once SelectPayType is AppStore.
            if (HNSingleton<PayConfig>.Instance.PayTypeAvaible.Count == 1
                && HNSingleton<PayConfig>.Instance.PayTypeAvaible[0] == PayType.AppStore)
            {
                SelectPayType = PayType.AppStore;
                ReturnButton.onClick.AddListener(QuitPayWindow);
                ShowShopListPanel();
                return;
            }

            GoodsPanel.gameObject.SetActive(false);
            PaySelectpanel.gameObject.SetActive(true);
            CardPay.gameObject.SetActive(false);

            // While a type is being chosen, Return goes back to the shop list instead of closing
            // the window.
            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(ShowShopListPanel);
            Text_Diamond.text = string.Format("{0}颗钻石", Good.PayChip);
            Text_Money.text = string.Format("{0}元", Good.PayRMB);

            // With no configured payment types, the panel shows a contact tip instead.
            if (HNSingleton<PayConfig>.Instance.PayTypeAvaible.Count < 1)
            {
                PayTipText.gameObject.SetActive(true);
                PayTipText.text = payTipStr;
            }
            else
            {
                PayTipText.gameObject.SetActive(false);
            }
        }

        void ShowCardPointPanle()
        {
            PaySelectpanel.gameObject.SetActive(false);
            GoodsPanel.gameObject.SetActive(false);
            CardPay.gameObject.SetActive(true);
            CardPay.Show();
        }
        #endregion

  

        void ShowShopListPanel()
        {
            PaySelectpanel.gameObject.SetActive(false);
            GoodsPanel.gameObject.SetActive(true);
            CardPay.gameObject.SetActive(false);
            ExchangePanel.gameObject.SetActive(false);

            if (!requested)
            {
                GoodsPanel.StartRequestGoodsList();
            }

            if (SelectPayType != PayType.AppStore)
            {
                ReturnButton.onClick.RemoveAllListeners();
                ReturnButton.onClick.AddListener(QuitPayWindow);
            }
        }

        void showExchangeListPanel()
        {
            PaySelectpanel.gameObject.SetActive(false);
            GoodsPanel.gameObject.SetActive(false);
            CardPay.gameObject.SetActive(false);
            ExchangePanel.gameObject.SetActive(true);

            // The exchange list is requested again every time this tab opens.
            ExchangePanel.requestExchangeList();

            ReturnButton.onClick.RemoveAllListeners();
            ReturnButton.onClick.AddListener(QuitPayWindow);

        }

        void QuitPayWindow()
        {
            // Scales the background to zero over half a second, then deactivates the window, which
            // runs OnDisable.
            Bg.DOScale(Vector3.zero, 0.5f).OnComplete(Hide);
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Called when a payment type is chosen; does nothing while no package is selected.
        /// </summary>
        public void SelectPay(PayType paytype)
        {
            SelectPayType = paytype;
            if (Good != null)
            {
                Pay(Good);
            }
        }

        /// <summary>
        /// Builds a GET query for the AddOrder request with the account name and the pay type's
        /// description as typeInfoLog. For a package with PayRMB 6 and ID 3, the query carries
        /// payMoney=6 and serialNumber=3. The reply goes to CreatOrderCallback.
        /// </summary>
        private void CreatOrderDetail(Goods good)
        {
            string url = HNSingleton<WebConfig>.Instance.GetRechargeURL();
            url += "?type={0}&userName={1}&payMoney={2}&serialNumber={3}&typeInfoLog={4}";
            string userName = GameController.Instance.UserContent.Detail.Account;
            string payMoney = good.PayRMB.ToString();
            string serialNumber = good.ID.ToString();
            url = string.Format(url, "AddOrder", userName, payMoney, serialNumber, HNPropertiesUtils.GetDescByProperties(SelectPayType) + "支付");
            Debug.Log(url);
            HNHttpDwon downLoad = HNHttpDwon.DoGet(url, CreatOrderCallback);
            downLoad.StartDown();
        }

        public int GetPayPlatform()
        {
            // Fixed code that is sent as PayPlatform in GetOrder queries and compared with 2 in
            // SelectedItem.
            return 1;
        }

        void CreatOrderCallback(HNHttpDwon down)
        {
            // Transport errors and parse failures all end in DoPay(false), so the user sees the
            // same order-failed message.
            if (down.HaveError)
            {
                Debug.LogError("创建订单失败.");
                DoPay(false, null);
                return;
            }

            try
            {
                string jsonstr = down.GetResponseText();
                HNLogger.Log(jsonstr, this.GetType().Name, "CreatOrderCallback");
                Dictionary<string, object> jsonObjects = HNJson.Deserialize(jsonstr) as Dictionary<string, object>;
                // Indexing a missing key throws KeyNotFoundException, which the catch below turns
                // into a failed order.
                object rsCode = jsonObjects["rs"];
                object responseMessage = jsonObjects["msg"];
                object orderId = jsonObjects["OrderID"];
                // Comparing the string form accepts rs whether the JSON holds it as a number or as
                // the text 1.
                if (rsCode.ToString() == "1")
                {
                    // as string yields null when OrderID is not a JSON string, and that null is
                    // passed on as the order id.
                    string OrderID = orderId as string;
                    DoPay(true, OrderID);
                }
                else
                {
                    Debug.LogError("创建订单失败.");
                    DoPay(false, null);
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace, null, null);
                DoPay(false, null);
            }
        }


        /// <summary>
        /// App Store orders are confirmed by posting the receipt, and other types by asking the
        /// server for the order's state; both replies go to QueryOrderCallback.
        /// </summary>
        public void StartQueryOrderDetail(string orderID, string prductId = "", string receipt_data = "")
        {
            if (SelectPayType == PayType.AppStore)
            {
                AppStoreQueryOrderDetail(orderID, prductId, receipt_data);
            }
            else
            {
                QueryOrderDetail(orderID);
            }
        }

        void QueryOrderDetail(string orderID)
        {
            string url = HNSingleton<WebConfig>.Instance.GetRechargeURL();
            HNHttpDwon downLoad = HNHttpDwon.DoPost(url, QueryOrderCallback);
            downLoad.Tag = "GetOrder";
            downLoad.AddPostParam("type", "GetOrder");
            downLoad.AddPostParam("OrderID", orderID);
            int payPlatform = GetPayPlatform();
            downLoad.AddPostParam("PayPlatform", payPlatform.ToString());
            // ParaExtend is always sent, with an empty value.
            downLoad.AddPostParam("ParaExtend", string.Empty);
            downLoad.StartDown();
        }

        void AppStoreQueryOrderDetail(string orderID, string productId, string receipt_data)
        {
            string url = HNSingleton<WebConfig>.Instance.GetRechargeURL();
            HNHttpDwon downLoad = HNHttpDwon.DoPost(url, QueryOrderCallback);
            downLoad.Tag = "PaySucceedByIOS";
            downLoad.AddPostParam("type", "PaySucceedByIOS");
            string userName = GameController.Instance.UserContent.Detail.Account;
            downLoad.AddPostParam("userName", userName);
            downLoad.AddPostParam("receipt_data", receipt_data);
            downLoad.AddPostParam("OrderID", orderID);
            // productId is matched against goods remarks to find the price sent as payMoney.
            downLoad.AddPostParam("payMoney", GoodsPanel.GetGoodPriceByRemark(productId));
            downLoad.AddPostParam("typeInfoLog", "苹果内购");
            downLoad.StartDown();
            Debug.Log(string.Format("App pay:[productId:{0},pay money:{1},orderId:{2}]", productId, GoodsPanel.GetGoodPriceByRemark(productId), orderID));
        }

        void QueryOrderCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("充值异常，请联系客服");
                });

                return;
            }

            try
            {
                string jsonstr = down.GetResponseText();
                HNLogger.Log(jsonstr, this.GetType().Name, "QueryOrderCallback");
                Dictionary<string, object> jsonObjects = HNJson.Deserialize(jsonstr) as Dictionary<string, object>;

                // The unboxing cast succeeds only when rs was parsed as a long; any other type
                // throws and reaches the catch.
                long rs = (long)jsonObjects["rs"];
                if (rs == 1)
                {
                    // The lambda captures jsonObjects, so RMB is read on the main thread; a
                    // non-numeric RMB makes long.Parse throw there, outside this try.
                    Loom.DispatchToMainThread(() =>
                    {
                        GameController.Instance.UserContent.Detail.Diamond = long.Parse(jsonObjects["RMB"].ToString());
                        HallInterface.TELLENORUserUpdateDiamondEvent ev = new HallInterface.TELLENORUserUpdateDiamondEvent();
                        // The update event is raised after Detail.Diamond is set, so listeners
                        // read the new value.
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(ev);
                        string content = string.Format("充值成功，当前钻石剩余钻石:{0}", GameController.Instance.UserContent.Detail.Diamond);
                        MessageBox.Show(content);
                    });
                }
                else
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("充值失败");
                    });
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace, null, null);
                Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("参数异常");
                    });
            }
        }


        void RequestUpdateMoney()
        {
            HNSingleton<BankLogic>.Instance.RequestOpenBank();
        }

        void AddEventListener()
        {
            // Subscribed only while the window is enabled; OnDisable unsubscribes.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
        }

        void RemoveEventListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
            }
        }

        void HandlerBankOpenEvent(IEvent evt)
        {
            UpdateMoney();
        }

        #region 支付过程

        /// <summary>
        /// Good is overwritten so DoPay uses this package once the order exists. App Store skips
        /// server order creation and passes an empty order id; the UI select sound plays on both
        /// paths.
        /// </summary>
        public void Pay(Goods good)
        {
            Good = good;
            #region 支付
            if (SelectPayType == PayType.AppStore)
            {
                Pay(SelectPayType, string.Empty, Good.PayRMB,Good.Remark);
            }
            else
            {
                TextTipView.Instance.ShowTip("正在创建订单号...", 10.0f);
                CreatOrderDetail(good);
            }
            #endregion

            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
        }

        private void DoPay(bool OrderisSuccess, string orderId)
        {
            // Both outcomes are dispatched to the main thread. Good is read when the lambda runs,
            // so it reflects the selection at that moment.
            Loom.DispatchToMainThread(() =>
            {
                if (OrderisSuccess == true)
                {
                    Pay(SelectPayType, orderId, Good.PayRMB,Good.Remark);
                }
                else
                {
                    // Hides the order-creation tip that Pay showed, then reports the failure for 5
                    // seconds.
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("创建订单号失败，请稍后再试!", 5.0f);
                }
            });
        }

        void Pay(PayType type, string OrderID,double PayMoney,string Remark)
        {
          
            PopMessageView.Instance.ShowPopMessage("正在跳转中...请稍后...",2.0f);
            #region 安卓平台 微信/支付宝
            // payCallBack is static on WebConfig, so it is set before the platform call; dinPay
            // and other types keep the previous value.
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
            #endregion
        }

        private void PayAndroid(PayType type, string OrderID, double PayMoney,string Remark)
        {
            // aliPay, weiXinPay and dinPay are forwarded with the enum name as a string and the
            // price narrowed to float; cardPay and unlisted types do nothing.
            switch (type)
            {
                case PayType.aliPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.weiXinPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.cardPay:
                    break;
                case PayType.dinPay:
                    GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
            }
        }

        #endregion
    }
}
