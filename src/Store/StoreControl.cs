/*
 * Runs the store screen. On enable it wires the buttons and event-center listeners, then opens the
 * diamond page. Pages 1 and 2 fill one shared item grid: page 1 from a gold-exchange list that
 * arrives through an event, page 2 from a diamond goods list fetched over HTTP. Page 3 shows a
 * card-charge form. Buying gold spends diamonds through ShopContent, while buying diamonds either
 * takes the AppStore path or opens a pay-type window whose choice calls SelectPay. Other pay types
 * first create an order by HTTP GET, and DoPay then passes it to the Android pay call on the main
 * thread. StartQueryOrderDetail later posts the order and applies the returned diamond total, with
 * the shared fields Good and SelectPayType linking these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using HallEvent;
using EventHandleModel;
using MiniJSON;
using HallInterface;
using ClientPlat;
using HallUI;
using Tools;

namespace Store
{
    public class StoreControl : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake and not reset anywhere in this class, so it refers to the last
        /// StoreControl that woke.
        /// </summary>
        public static StoreControl Instance;
        /// <summary>
        /// Added at runtime in FindChild rather than found. OnEnable selects its buttons[1], and
        /// GoPage switches pages through its SendClickEventById.
        /// </summary>
        public StoreLeftButtonPanel leftBtnManager;
        /// <summary>
        /// Set true by GetGoldList. ShowPage uses it to choose between requesting the gold list and
        /// rebuilding from the cached GoldList, and OnEnable clears it so every opening fetches
        /// again.
        /// </summary>
        private bool goldInitial = false;
        /// <summary>
        /// Set true by ParseGoodsList, even when the reply was empty. It plays the same role for
        /// the diamond page as goldInitial does for the gold page.
        /// </summary>
        private bool diamondInitial = false;
        /// <summary>
        /// 退出按钮.
        /// </summary>
        private Button ButtonReturn;
        private ScrollRect itemScroll;
        private Transform _TeQuanPanel;
        private GridLayoutGroup cell4Grid;
        /// <summary>
        /// Child 0 is the template cell and stays hidden. The gold and diamond pages both build
        /// their cells here, so whichever build runs last decides what the grid shows.
        /// </summary>
        private GridLayoutGroup itemsGrid;
        private Text textGold;
        private Text textDiamond;
        /// <summary>
        /// Recreated in OnEnable and filled by ParseGoodsList. ShowBuyPath looks entries up by ID
        /// and GetGoodPriceByRemark by Remark.
        /// </summary>
        private List<Goods> DiamondList;
        /// <summary>
        /// Recreated in OnEnable, filled by GetGoldList and searched by id in ShowBuyPath.
        /// </summary>
        private List<MSG_GP_MoneyExchage_List> GoldList;
        /// <summary>
        /// The diamond package last chosen. ShowPaySelectPanel, SelectPay and DoPay all read it, so
        /// ShowBuyPath or Pay must set it before those run.
        /// </summary>
        private Goods Good;

        /// <summary>
        /// The chosen pay channel. Pay and StartQueryOrderDetail branch on AppStore, and DoPay
        /// reuses the value after the order round trip, so it must not change in between.
        /// </summary>
        public PayType SelectPayType;
        private Text PayTipText;
        private Transform paySelectWindow;
        private InputField IdInputField;
        private InputField passwordInputField;
        /// <summary>
        /// Shown in the pay window only when PayConfig lists no available pay types.
        /// </summary>
        string payTipStr = "充值请联系客服";
        /// <summary>
        /// Holds the raw reply of the last order query whose rs was not 1.
        /// </summary>
        string QureyOrderResult = string.Empty;


        /// <summary>
        /// Unity calls Awake before OnEnable on an active object, so the references that OnEnable
        /// relies on (ButtonReturn, paySelectWindow, leftBtnManager) are resolved first.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            FindChild();
        }

        /// <summary>
        /// Resolves every child by a fixed hierarchy path, so the prefab must contain each of these
        /// paths. A missing one makes Find return null and the GetComponent call on it fail.
        /// </summary>
        void FindChild()
        {
            Transform headInfo = transform.Find("SmallItem");
            ButtonReturn = headInfo.Find("Button_Return").GetComponent<Button>();
            textGold = headInfo.Find("Gold/Text").GetComponent<Text>();
            textDiamond = headInfo.Find("Diamond/Text").GetComponent<Text>();
            IdInputField = transform.Find("CardCharge/Input/InputCardId").GetComponent<InputField>();
            passwordInputField = transform.Find("CardCharge/Input/InputPsd").GetComponent<InputField>();
            _TeQuanPanel = UGUITools.SearchChild<Transform>(transform, "VipPanel/Scroll View/Viewport/Content");
            // The card-charge button is wired once here, unlike the listeners that OnEnable adds
            // on every opening.
            transform.Find("CardCharge/Button").GetComponent<Button>().onClick.AddListener(OnClick);

            ///切换按钮
            GridLayoutGroup LeftButtons = transform.Find("LeftButtons/Grid").GetComponent<GridLayoutGroup>();
            // Each StoreLeftButton under LeftButtons/Grid is registered in child order, so
            // buttons[1] in OnEnable is the second one found.
            leftBtnManager = transform.Find("LeftButtons").gameObject.AddComponent<StoreLeftButtonPanel>();
            StoreLeftButton[] buttons = LeftButtons.GetComponentsInChildren<StoreLeftButton>();
            for (int i = 0; i < buttons.Length; i++)
            {
                leftBtnManager.AddChild(buttons[i]);

                // The button whose nameId is 3 is shown only when the platform server config turns
                // point cards on. Every other button keeps its prefab state.
                if (buttons[i].nameId == 3)
                {
                    buttons[i].gameObject.SetActive(HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.PointCardOpend);
                }
            }

            itemScroll = transform.Find("ItemPage/Scroll View").GetComponent<ScrollRect>();
            cell4Grid = itemScroll.content.Find("Cells4/Grid").GetComponent<GridLayoutGroup>();
            itemsGrid = itemScroll.content.Find("Items4/Grid").GetComponent<GridLayoutGroup>();
            paySelectWindow = transform.Find("payTypeSelect");
            PayTipText = paySelectWindow.Find("PayTip").GetComponent<Text>();
        }

        /// <summary>
        /// Starts every opening from empty lists and cleared flags, so both lists are fetched again
        /// rather than reused from a previous visit.
        /// </summary>
        void OnEnable()
        {
            DiamondList = new List<Goods>();
            GoldList = new List<MSG_GP_MoneyExchage_List>();
            goldInitial = false;
            diamondInitial = false;
            ButtonReturn.onClick.AddListener(BtnExit);
            paySelectWindow.Find("Bks/BkBlack").GetComponent<Button>().onClick.AddListener(HidePaySelectPanel);
            // These three listeners are removed in OnDisable. The pair keeps each opening to a
            // single subscription per event.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, GetGoldList);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnExchangeComplate);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.ChargeCardInput_Event, HandlerCardSuccessCallBack);
            // Marks the second left button as selected and shows page 2 directly. Because
            // diamondInitial was just cleared, ShowPage(2) starts the goods-list HTTP request.
            leftBtnManager.SelecetedChild(leftBtnManager.buttons[1]);
            ShowPage(2);
            SetGoldAndToken();
        }

        void OnDisable() {
            // Removal is skipped when the EventCenter instance is null.
            if ((HNBehaviourSingleton<EventCenter>.Instance) != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, GetGoldList);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnExchangeComplate);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.ChargeCardInput_Event, HandlerCardSuccessCallBack);
            }
        }

        /// <summary>
        /// Formats the header balances from UserContent. It runs on opening and again after a gold
        /// exchange or a recharge replaces the stored values.
        /// </summary>
        void SetGoldAndToken()
        {
            textGold.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Money);
            textDiamond.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Diamond);
        }

        /// <summary>
        /// Used by the insufficient-diamond prompt to move to id 2 through the left button panel
        /// instead of calling ShowPage itself.
        /// </summary>
        void GoPage(int Id)
        {
            leftBtnManager.SendClickEventById(Id);
        }

        /// <summary>
        /// Ids 1 and 2 show ItemPage, 3 shows CardCharge and 5 hides both; any other id changes
        /// nothing. For example, the first ShowPage(1) after opening calls RequestExchangeList, and
        /// once GetGoldList has set goldInitial a later ShowPage(1) only rebuilds from GoldList.
        /// </summary>
        public void ShowPage(int Id)
        {
            Debug.Log(Id);
            if (Id == 1)
            {
                transform.Find("ItemPage").gameObject.SetActive(true);
                transform.Find("CardCharge").gameObject.SetActive(false);
                if (!goldInitial)
                {
                    RequestExchangeList();
                }
                else {
                    CreateGoldItem();
                }
            }
            if (Id == 2)
            {
                transform.Find("ItemPage").gameObject.SetActive(true);
                transform.Find("CardCharge").gameObject.SetActive(false);
                if (!diamondInitial)
                {
                    StartRequestGoodsList();
                }
                else {
                    CreateDiamondItem();
                }
            }

            if (Id == 3)
            {
                transform.Find("ItemPage").gameObject.SetActive(false);
                transform.Find("CardCharge").gameObject.SetActive(true);
                // Clears the card number and password each time the card page is shown.
                IdInputField.text = string.Empty;
                passwordInputField.text = string.Empty;
            }
            if (Id == 5)
            {
                transform.Find("ItemPage").gameObject.SetActive(false);
                transform.Find("CardCharge").gameObject.SetActive(false);
            }
       
        }

        /// <summary>
        /// The list comes back through Hall_ExchangeMoneyItemsReceived_Event to GetGoldList, which
        /// hides this tip.
        /// </summary>
        public void RequestExchangeList()
        {
            TextTipView.Instance.ShowTip("正在获取兑换列表...", 10);
            GameController.Instance.GetContent<ShopContent>().RequestGoldList();
        }

        /// <summary>
        /// Replaces GoldList with the event's items, marks gold as loaded, hides the loading tip
        /// and builds the gold cells.
        /// </summary>
        public void GetGoldList(IEvent evt)
        {
            ExchangeMoneyListEvent _evt = evt as ExchangeMoneyListEvent;
            GoldList.Clear();
            foreach (MSG_GP_MoneyExchage_List list in _evt._exchangeList)
            {
                GoldList.Add(list);
            }
            goldInitial = true;
            TextTipView.Instance.Hide();
            CreateGoldItem();
        }

        void RefreshTeQuan()
        {
            // Fixes the panel at five entries. The loops below clone and bind children to match
            // that length.
            UserInterface.VipPayItem[] TeQuanList = new UserInterface.VipPayItem[5];

            int storeChildCount = _TeQuanPanel.childCount;
            // Clones child 0 until the panel holds five children, so the panel needs at least one
            // child to copy. With 2 children, 3 clones are added.
            if (TeQuanList.Length > storeChildCount)
            {
                int newItemNum = TeQuanList.Length - storeChildCount;
                for (int i = 0; i < newItemNum; i++)
                {
                    GameObject goNew = UnityEngine.Object.Instantiate(_TeQuanPanel.GetChild(0).gameObject) as GameObject;
                    UGUITools.ResetRectTransform(goNew.GetComponent<RectTransform>());
                    goNew.transform.localScale = Vector3.one;
                    goNew.transform.SetParent(_TeQuanPanel);
                }
            }


            //1.Cell item数据更新
            int itemChildCount = _TeQuanPanel.childCount;
            // j is declared outside the first loop so the second loop starts at the first child
            // that was not bound. With 7 children, children 0–4 are bound and 5–6 hidden.
            int j = 0;
            for (int size = TeQuanList.Length; j < size; j++)
            {
                TeQuanItem itemSc = _TeQuanPanel.GetChild(j).GetComponent<TeQuanItem>();
                if (itemSc != null)
                {
                    itemSc.gameObject.SetActive(true);
                    itemSc.SetItemData(TeQuanList[j]);
                }
            }
            for (; j < itemChildCount; j++)
            {
                TeQuanItem itemSc = _TeQuanPanel.GetChild(j).GetComponent<TeQuanItem>();
                if (itemSc != null)
                {
                    itemSc.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 创建金币项.
        /// </summary>
        private void CreateGoldItem()
        {
            //隐藏基础Cell
            if ((GoldList != null) && (GoldList.Count > 0))
            {
                // The template at index 0 is never shown; entry i goes into child i + 1. With 3
                // entries and 2 children, child 1 is reused and two clones are added as children 2
                // and 3.
                GameObject goodsItemObject = itemsGrid.transform.GetChild(0).gameObject;

                // Hides every child first, so cells left from the other page or from a longer
                // earlier list do not stay visible. With an empty list this block is skipped and
                // the grid keeps what it last showed.
                for (int i = 0; i < goodsItemObject.transform.parent.childCount; i++)
                {
                    goodsItemObject.transform.parent.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < GoldList.Count; i++)
                {
                    GameObject goItem;
                    //更新Cell
                    if (itemsGrid.transform.childCount > i + 1)
                    {//如果当前子节点还够用
                        goItem = itemsGrid.transform.GetChild(i + 1).gameObject;
                    }
                    else
                    {//不够用 实例Cell
                        goItem = GameObject.Instantiate(goodsItemObject) as GameObject;
                        // Setting transform.parent keeps the world position, so scale and local
                        // position are reset right after.
                        goItem.transform.parent = goodsItemObject.transform.parent;
                        goItem.transform.localScale = Vector3.one;
                        goItem.transform.localPosition = Vector3.zero;
                    }
                    goItem.gameObject.SetActive(true);

                    // Adds StoreItem when the cell has none, so a template without the component
                    // still works.
                    StoreItem scallItemCell = goItem.GetComponent<StoreItem>();
                    if (scallItemCell == null)
                    {
                        scallItemCell = goItem.AddComponent<StoreItem>();
                    }
                    scallItemCell.Init(GoldList[i]);
                }
            }
        }

        /// <summary>
        /// 开始请求商品列表
        /// </summary>
        public void StartRequestGoodsList()
        {
            // The list is cleared before the request because ParseGoodsList only appends.
            HNLogger.Log("请求获取商品列表....", "GoodsManager", "StartRequestGoodsList");
            DiamondList.Clear();
            RequestGoodsList();
        }
        /// <summary>
        /// 请求商品列表
        /// </summary>
        private void RequestGoodsList()
        {
            // The reply goes to RequestGoodsListCallback, which sends its UI work to the main
            // thread through Loom.
            String urlPath = HNSingleton<WebConfig>.Instance.getGoodsListUrl();
            TextTipView.Instance.ShowTip("正在加载商品列表...", 10);
            HNHttpDwon httpDwon = HNHttpDwon.DoGet(urlPath, RequestGoodsListCallback);
            httpDwon.StartDown();
        }

        private void RequestGoodsListCallback(HNHttpDwon down)
        {
            // On a network error the tip is hidden, a message is shown and the store closes
            // through BtnExit. Each step is dispatched to the main thread separately.
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(TextTipView.Instance.Hide);


                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("网络异常!", 1);
                });

                Loom.DispatchToMainThread(BtnExit);

                return;
            }

            Loom.DispatchToMainThread(TextTipView.Instance.Hide);
            String jsonStr = down.GetResponseText();
            // Parsing runs on the callback thread; only the cell build inside ParseGoodsList is
            // dispatched.
            ParseGoodsList(jsonStr);
        }

        /// <summary>
        /// Parses the goods list.
        /// </summary>
        /// <param name="jsonStr">Json Parameter is a list of the following protocol:
        ///id,RMB,chip,ICON 
        ///chip: The amount of points needed to exchange, point;
        ///id: Exchange of ID, by sending shopping requests, you can buy corresponding to this id prop; 
        ///RMB: The amount of money needed for exchange, unit: yuan;
        ///ICON: for downloading points pictures url, do not download the picture every time, make your own local cache;
        ///Remark: Prop description of this exchange.</param>
        private void ParseGoodsList(string jsonStr)
        {
            // Expects a top-level object with a "list" array whose fields are strings parsed into
            // numbers. For example, ID "3", PayRMB "6" and PayChip "60" give 3, 6.0 and 60. A
            // field sent as a JSON number fails the string cast. Any exception is rethrown, which
            // skips setting diamondInitial and building cells. A null or empty reply skips
            // parsing, yet still marks the list as loaded.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                try
                {
                    Dictionary<string, object> jsonObjects = HNJson.Deserialize(jsonStr) as Dictionary<string, object>;
                    List<object> list = jsonObjects["list"] as List<object>;
                    for (int i = 0; i < list.Count; i++)
                    {
                        Dictionary<string, object> itemInfo = list[i] as Dictionary<string, object>;
                        Goods goods = new Goods();
                        goods.ID = int.Parse((string)itemInfo["ID"]);
                        goods.PayRMB = double.Parse((string)itemInfo["PayRMB"]);
                        goods.PayChip = int.Parse((string)itemInfo["PayChip"]);
                        goods.Remark = (string)itemInfo["Remark"];
                        goods.GameType = (string)itemInfo["GameType"];
                        goods.ICON = int.Parse((string)itemInfo["ICON"]);
                        DiamondList.Add(goods);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            diamondInitial = true;
            // Building cells touches Unity objects, so it is dispatched to the main thread.
            Loom.DispatchToMainThread(CreateDiamondItem);

        }

        /// <summary>
        /// 创建商品项.
        /// </summary>
        private void CreateDiamondItem()
        {
            //隐藏基础Cell
            if ((DiamondList != null) && (DiamondList.Count > 0))
            {
                // Mirrors CreateGoldItem with Goods entries: child 0 is the template and entry i
                // fills child i + 1.
                GameObject goodsItemObject = itemsGrid.transform.GetChild(0).gameObject;

                // Hides all cells first, so gold cells from page 1 disappear when the diamond page
                // is rebuilt.
                for (int i = 0; i < goodsItemObject.transform.parent.childCount; i++)
                {
                    goodsItemObject.transform.parent.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < DiamondList.Count; i++)
                {
                    GameObject goItem;
                    //更新Cell
                    if (itemsGrid.transform.childCount > i + 1)
                    {//如果当前子节点还够用
                        goItem = itemsGrid.transform.GetChild(i + 1).gameObject;
                    }
                    else
                    {//不够用 实例Cell
                        goItem = GameObject.Instantiate(goodsItemObject) as GameObject;
                        goItem.transform.parent = goodsItemObject.transform.parent;
                        goItem.transform.localScale = Vector3.one;
                        goItem.transform.localPosition = Vector3.zero;
                    }
                    goItem.gameObject.SetActive(true);

                    StoreItem scallItemCell = goItem.GetComponent<StoreItem>();
                    if (scallItemCell == null)
                    {
                        scallItemCell = goItem.AddComponent<StoreItem>();
                    }
                    // Binds the Goods entry to its cell.
                    scallItemCell.Init(DiamondList[i]);
                }
            }
        }

        /// <summary>
        /// 兑换商品.
        /// </summary>
        /// <param name="itemId">Item identifier.</param>
        public void ShowBuyPath(int itemId, int itemType)
        { //兑换金币
            // itemType 1 exchanges diamonds for gold; itemType 2 buys diamonds with money. Any
            // other value does nothing.
            if (itemType == 1) 
            {
                MSG_GP_MoneyExchage_List currentSelecteItem = GoldList.Find(o => o.id == itemId);
                // Checks the cost against the locally stored diamond balance before any request. A
                // shortfall opens a prompt whose confirm action goes to page 2.
                if (currentSelecteItem.costDiamond > GameController.Instance.UserContent.Detail.Diamond)
                {
                    //提示金币不足，前往购买
                    MessageBox.Show("您的钻石不足,是否立即充值", () =>
                        {
                            GoPage(2);
                        });
                    return;
                }
                // After the request is sent, the tip is shown and TimeOut starts.
                // OnExchangeComplate hides the tip, so a reply within five seconds leaves TimeOut
                // nothing to do.
                GameController.Instance.GetContent<ShopContent>().RequestExchangeGoldItem(itemId);
                TextTipView.Instance.ShowTip("正在购买商品", true);
                StartCoroutine(TimeOut());
            }//买钻石
            else if (itemType == 2)
            { 
                // Stores the chosen package in Good for the pay window, SelectPay and DoPay.
                Good = DiamondList.Find(o => o.ID == itemId);

                // A platform value of 2 selects AppStore and pays at once. Any other value opens
                // the pay-type window.
                if (GetPayPlatform() == 2) 
                {
                    SelectPayType = PayType.AppStore; 
                    Pay(Good);
                }
                else 
                {
                    ShowPaySelectPanel();
                }
            }
        }

        /// <summary>
        /// 钻石兑换金币成功.
        /// </summary>
        /// <param name="evt">Event.</param>
        public void OnExchangeComplate(IEvent evt)
        {
            // Hiding the tip here is what tells TimeOut that the reply arrived.
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
            }
            ExchangeMoneyCompleteEvent _evt = evt as ExchangeMoneyCompleteEvent;
            String success = string.Format("当前钻石:{0},当前金币:{1},兑换成功的金币:{2}", _evt.result.iUserDiamond, _evt.result.iUserMoney, _evt.result.iExchangedMoney);
            PopMessageView.Instance.ShowPopMessage(success,1);
            // Replaces the local balances with the server totals from the event, then refreshes
            // the header.
            GameController.Instance.UserContent.Detail.Money = _evt.result.iUserMoney;
            GameController.Instance.UserContent.Detail.Diamond = _evt.result.iUserDiamond;
            SetGoldAndToken();
        }

        /// <summary>
        /// After five seconds, a tip that is still showing is treated as a lost reply: the tip is
        /// hidden and a timeout message is shown.
        /// </summary>
        IEnumerator TimeOut()
        {
            yield return new WaitForSeconds(5);
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
                PopMessageView.Instance.ShowPopMessage("网络连接超时", 1);
            }
        }
        public void BtnExit()
        {
            // Deactivating the object makes Unity call OnDisable, which removes the event-center
            // listeners.
            this.transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Checks run in this order: spaces in the card number, number length 10 to 12, spaces in
        /// the password, then password length of at most 6. An 11-character number with a
        /// 6-character password passes; a 9-character number stops at the length check. An empty
        /// password passes. The result arrives through ChargeCardInput_Event.
        /// </summary>
        private void OnClick()
        {
            string id = IdInputField.text;
            string psd = passwordInputField.text;
            if (id.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("卡号不能包含空格.");
                return;
            }

            if (id.Length > 12 || id.Length < 10)
            {
                PopMessageView.Instance.ShowPopMessage("卡号长度异常");
                return;
            }
            if (psd.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("密码不能包含空格.");
                return;
            }

            if (psd.Length > 6)
            {
                PopMessageView.Instance.ShowPopMessage("密码长度错误");
                return;
            }

            HNSingleton<ChargeLogic>.Instance.GetCardRecharge(id, psd);
            TextTipView.Instance.ShowTip("正在连接服务器", true);
        }

        /// <summary>
        /// handle Card charge Server result
        /// </summary>
        /// <param name="evt">Event.</param>
        private void HandlerCardSuccessCallBack(IEvent evt)
        {
            HNHallCardChargeResultEvent _evt = evt as HNHallCardChargeResultEvent;

            // Code 0 adds the amount to BankMoney, not Money, so the header gold does not change.
            // Codes 1 to 3 have their own messages, and every other code shows the fourth message.
            if (_evt.errorCode == 0)
            {
                PopMessageView.Instance.ShowPopMessage(String.Format("获得{0}金币,已放入保险箱",_evt.money));
                GameController.Instance.UserContent.Detail.BankMoney += _evt.money;
            }
            else if (_evt.errorCode == 1)
            {
                PopMessageView.Instance.ShowPopMessage("充值卡号不存在", 1);
            }
            else if (_evt.errorCode == 2)
            {
                PopMessageView.Instance.ShowPopMessage("充值卡已经被使用", 1);
            }
            else if (_evt.errorCode == 3)
            {
                PopMessageView.Instance.ShowPopMessage("服务器异常", 1);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("您已经领取过新手卡啦！", 1);
            }

            // The fields are cleared and the tip hidden whatever the result.
            IdInputField.text = string.Empty;
            passwordInputField.text = string.Empty;

            TextTipView.Instance.Hide();
        }

        /**----------------------------------------------支付模块*------------------------------------------------------*/
        public void StartQueryOrderDetail(string orderID,string prductId = "", string receipt_data = "")
        {
            // Relies on SelectPayType still being the channel used for this payment.
            if (SelectPayType == PayType.AppStore)
            {
                AppStoreQueryOrderDetail(orderID, prductId, receipt_data);

            }
            else
            {
                QueryOrderDetail(orderID);
            }
        }
        /// <summary>
        /// 获取支付结果.
        /// </summary>
        private void QueryOrderDetail(string orderID)
        {
            // Posts type GetOrder, the order id, the value from GetPayPlatform and an empty
            // ParaExtend. The reply goes to the shared QueryOrderCallback.
            String urlPath = HNSingleton<WebConfig>.Instance.GetRechargeURL();

            HNHttpDwon httpDwon = HNHttpDwon.DoPost(urlPath, QueryOrderCallback);
            httpDwon.Tag = "GetOrder";
            httpDwon.AddPostParam("type", "GetOrder");

            httpDwon.AddPostParam("OrderID", orderID);
            int PayPlatform = GetPayPlatform();
            httpDwon.AddPostParam("PayPlatform", PayPlatform.ToString());
            httpDwon.AddPostParam("ParaExtend", string.Empty);

            httpDwon.StartDown();
        }

        /// <summary>
        /// 苹果支付结果
        /// </summary>
        private void AppStoreQueryOrderDetail(string orderID, string productId, string receipt_data)
        {
            // Posts the account, the receipt and the order id. payMoney is looked up by matching
            // productId against a goods Remark and is empty when nothing matches.
            String urlPath = HNSingleton<WebConfig>.Instance.GetRechargeURL();

            HNHttpDwon httpDwon = HNHttpDwon.DoPost(urlPath, QueryOrderCallback);
            httpDwon.Tag = "PaySucceedByIOS";
            httpDwon.AddPostParam("type", "PaySucceedByIOS");
            var userName = GameController.Instance.UserContent.Detail.Account;
            httpDwon.AddPostParam("userName", userName);

            httpDwon.AddPostParam("receipt_data", receipt_data);
            httpDwon.AddPostParam("OrderID", orderID);

            httpDwon.AddPostParam("payMoney", GetGoodPriceByRemark(productId));
            httpDwon.AddPostParam("typeInfoLog", "苹果内购");
            httpDwon.StartDown();
        }

        /// <summary>
        /// set Rmb of payment
        /// </summary>
        public string GetGoodPriceByRemark(string remark)
        {
            // The first Remark match wins. PayRMB becomes a string by concatenation, so 6.0 is
            // sent as "6".
            foreach (Goods item in DiamondList)
            {
                if (remark == item.Remark)
                {
                    return item.PayRMB + string.Empty;
                }
            }
            return string.Empty;
        }
 

        /// <summary>
        /// Returns the request payment results.
        /// </summary>
        /// <param name="down">Down.</param>
        private void QueryOrderCallback(HNHttpDwon down)
        {
            // A network error only shows a message. No balance is changed.
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("充值 异常，请联系客服");
                });

                return;
            }

            try
            {
                string jsonStr = down.GetResponseText();
                HNLogger.Log(jsonStr, "PayControl", "QueryOrderCallback");
                Dictionary<string, object> jsonObjects = HNJson.Deserialize(jsonStr) as Dictionary<string, object>;

                // Unboxes "rs" as a long, so the parser must return integers as long. A missing
                // key or other type falls to the catch below.
                long rs = (long)jsonObjects["rs"];
                if (rs == 1)
                {
                    //充值成功
                    Loom.DispatchToMainThread(() =>
                    {
                        // The server's "RMB" field is taken as the new diamond total and replaces
                        // the local value. Other listeners hear of it through
                        // TELLENORUserUpdateDiamondEvent.
                        GameController.Instance.UserContent.Detail.Diamond = long.Parse(jsonObjects["RMB"].ToString());
                        TELLENORUserUpdateDiamondEvent _loginSeverEvent = new TELLENORUserUpdateDiamondEvent();
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(_loginSeverEvent);
                        string orderSuccess = string.Format("充值成功，当前钻石剩余钻石:{0}", GameController.Instance.UserContent.Detail.Diamond);

                        SetGoldAndToken();
                        MessageBox.Show(orderSuccess);
                    });
                }
                else 
                {
                    // Keeps the raw reply of the failed query in QureyOrderResult.
                    QureyOrderResult = down.GetResponseText();
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("充值失败");
                    });
                }
            }
            catch (Exception ex)
            {
                // Any parse, key or cast failure in this block ends here with a parameter-error
                // message.
                HNLogger.Log(ex.Message + "/n/n" + ex.StackTrace);
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("参数异常");
                });
            }
        }

        /// <summary>
        /// 显示支付选择.
        /// </summary>
        public void ShowPaySelectPanel()
        {
            // Reads Good, so ShowBuyPath must have set it first. The window shows the package
            // price and diamond count.
            paySelectWindow.gameObject.SetActive(true);
            paySelectWindow.Find("Content/ContentMoney").GetComponent<Text>().text = Good.PayRMB + "元";
            paySelectWindow.Find("Content/ContentDiamond").GetComponent<Text>().text = Good.PayChip + "颗钻石";

            // The contact tip appears only when PayConfig lists no available pay types.
            if (HNSingleton<PayConfig>.Instance.PayTypeAvaible.Count < 1)
            {
                PayTipText.gameObject.SetActive(true);
                PayTipText.text = payTipStr;
            }
            else {
                PayTipText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 隐藏支付选择面板.
        /// </summary>
        public void HidePaySelectPanel()
        {
            paySelectWindow.gameObject.SetActive(false);
        }

        /// <summary>
        /// Records the chosen channel. Payment starts only when a package has already been chosen.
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
        /// 商品购买.
        /// </summary>
        public void Pay(Goods good)
        {
            // Good is overwritten with the argument so DoPay later pays for this same package.
            Good = good;

            // AppStore goes straight to the pay call with an empty order id. Every other type
            // first creates an order, and DoPay continues once it comes back.
            if (SelectPayType == PayType.AppStore)
            {
                Pay(SelectPayType, string.Empty, Good.PayRMB, Good.Remark);
            }
            else
            {
                //显示提示窗口
                TextTipView.Instance.ShowTip("正在创建订单号...", true);
                //生成订单号
                CreatOrderDetail(good);
            }

            // The select sound plays on both branches.
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();

        }

        private void CreatOrderDetail(Goods good)
        {
            String urlPath = HNSingleton<WebConfig>.Instance.GetRechargeURL();
            // Placeholders 0 to 4 are filled by string.Format below. For example, PayRMB 6 and ID
            // 3 give payMoney=6&serialNumber=3, and typeInfoLog is the channel's description with
            // a suffix.
            urlPath += "?type={0}&userName={1}&payMoney={2}&serialNumber={3}&typeInfoLog={4}";
            var userName = GameController.Instance.UserContent.Detail.Account;
            string money = good.PayRMB.ToString();
            string serialNumber = good.ID.ToString();
            urlPath = string.Format(urlPath, "AddOrder", userName, money, serialNumber, HNPropertiesUtils.GetDescByProperties(SelectPayType) + "支付");
            Debug.LogError(urlPath);
            HNHttpDwon httpDwon = HNHttpDwon.DoGet(urlPath, CreatOrderCallback);
            httpDwon.StartDown();
        }
        /// <summary>
        /// Every failure (network error, rs not equal to "1", or an exception) ends in DoPay(false,
        /// null). Success needs rs to print as "1", so a numeric 1 passes too.
        /// </summary>
        private void CreatOrderCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Debug.LogError("创建订单失败.");
                DoPay(false, null);
                return;
            }
            try
            {
                string jsonStr = down.GetResponseText();
                HNLogger.Log(jsonStr, "PayControl", "CreatOrderCallback");
                Dictionary<string, object> jsonObjects = HNJson.Deserialize(jsonStr) as Dictionary<string, object>;
                object rs = jsonObjects["rs"];
                object msg = jsonObjects["msg"];
                object OrderID = jsonObjects["OrderID"];
                if (rs.ToString() == "1")
                {
                    // The as cast gives null when OrderID is not a string.
                    string oid = OrderID as string;
                    //创建订单成功.
                    DoPay(true, oid);
                }
                else
                {
                    Debug.LogError("创建订单失败.");
                    DoPay(false, null);
                }
            }
            catch (Exception ex)
            {
                HNLogger.Log(ex.Message + "/n/n" + ex.StackTrace);
                DoPay(false, null);
            }
        }

        /// <summary>
        /// 支付.
        /// </summary>
        private void DoPay(bool OrderisSuccess, string orderId)
        {
            // Runs on the main thread and reads Good and SelectPayType there, at that moment.
            Loom.DispatchToMainThread(() =>
            {
                if (OrderisSuccess)
                {
                    Pay(SelectPayType, orderId, Good.PayRMB, Good.Remark);
                }
                else
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("创建订单号失败，请稍后再试!", 5);
                }
            });
        }

        /// <summary>
        /// 根据支付类型,调用第三方SDK
        /// </summary>
        private void Pay(PayType type, string OrderID, double PayMoney, string Remark)
        {
            PopMessageView.Instance.ShowPopMessage("正在跳转中...请稍后...",2);

            // Sets the static WebConfig.payCallBack for aliPay and weiXinPay. For dinPay and other
            // types it keeps whatever value it had before.
            switch (type)
            {
                case PayType.aliPay: ClientPlat.WebConfig.payCallBack = "Public/Alipay_Mobile.aspx";
                    break;
                case PayType.dinPay:
                    break;
                case PayType.weiXinPay: ClientPlat.WebConfig.payCallBack = "Public/WxPay_Mobile.aspx";
                    break;
            }
            PayAndroid(type, OrderID, PayMoney, Remark);
           
        }

        /// <summary>
        /// 启动安卓支付
        /// </summary>
        private void PayAndroid(PayType type, string OrderID, double PayMoney, string Remark)
        {
            // aliPay, weiXinPay and dinPay forward the type name, order id and price (cast to
            // float) to the Android util. cardPay and types not listed make no call here.
            switch (type)
            {
                case PayType.aliPay: GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.weiXinPay: GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
                case PayType.cardPay:
                    break;
                case PayType.dinPay: GarreTro.AndroidPlatformUtil.instance.Pay(type.ToString(), OrderID, (float)PayMoney, Remark);
                    break;
            }
        }

        /// <summary>
        /// Returns 1. ShowBuyPath treats 2 as AppStore, and QueryOrderDetail sends this value to
        /// the server as PayPlatform.
        /// </summary>
        public int GetPayPlatform()
        {
            return 1;
        }
    }
}
