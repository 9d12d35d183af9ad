/*
 * Drives a bank popup in which the player can deposit coins, withdraw them with a password,
 * transfer them to another user id, and page through a transfer log. Awake looks up every child
 * control by path and wires its listeners. OnEnable registers event-center handlers, asks
 * BankLogic to open the bank and scales the panel in. Input handlers parse the typed amounts into
 * fields that the Submit methods check before calling BankLogic. Server replies come back as
 * events that refresh balances and clear the inputs, or that append log records for paging. Close
 * scales the panel out and deactivates it, and OnDisable then removes the handlers.
 */
using ClientPlat;
using DG.Tweening;
using EventHandleModel;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class HNUIBankControl : MonoBehaviour
    {
        #region UI
        /// <summary>
        /// Rows per log page and the upper bound of the row-hiding loop in ShowDetailPage. For
        /// example, a totalCount of 13 gives 13/6+1 = 3 pages.
        /// </summary>
        const int pageShowCount = 6;    //最大显示行数
        private RectTransform Tabs; //功能面板父窗口
        private Button BtnDeposit;  //存款按钮
        private Button BtnDrawal;   //取款按钮
        private Button BtnDonate;   //转账按钮
        private Button CloseButton; //关闭按钮
        /// <summary>
        /// Taken from the BankLogic singleton in Awake; OnDestroy calls its DestroySelf and drops
        /// the reference.
        /// </summary>
        private BankLogic logic;
        /// <summary>
        /// Kept equal to the withdrawal password field by GetDrawPsd and checked for emptiness in
        /// SubmitDraw.
        /// </summary>
        string drawpsd = string.Empty;
        /// <summary>
        /// Kept equal to the transfer password field by GetDonatePsd; SubmitDonate rejects a zero
        /// length and sends the value with the transfer.
        /// </summary>
        string donatepsd = string.Empty;
        private Transform UserInfoTab;  //用户信息面板
        private Image HeadIcon;		//头像图片
        private Text Text_Gold;		//当前余额
        private Text Text_Bank;		//银行余额
        private Button BtnShowDetailList;   //展示明细
        private Button BtnHideDetailList;   //隐藏明细
        public Button Button_ChangePassword;    //修改密码按钮
        public Text TextBottomInfo;    //底部提示文字

        public Transform ButtonTab; //功能切换按钮父窗口
        public Transform DonateInfoTab;//转账记录面板
        public Transform infoTemplate;
        public Button ButtonPrePage;//上一页
        public Button ButtonNextPage;//下一页
        public Text TextCurrentPage;//当前页数

        public Transform FunctionTabs;  //功能页父窗口
        #region 存款页
        public Transform DepositTab;    //存款页父对象
        public InputField InputDepositValue;    //存入值的输入框
        public Text Text_ComplexDeposit;   //存入值的中文显示
        public Button Button_DepositReset;    //存款页的重置按钮
        public Button Button_Deposit;   //存款页的存款确认按钮
        public Button Button_DepositAll;    //存款页的全额存款
        #endregion
        #region 取款页
        public Transform DrawalTab; //取款页父对象
        public InputField InputDrawalValue; //取款值的输入框
        public InputField InputDrawalPsd;   //取款密码输入框
        public Text Text_ComplexDrawal;    //取款值的中文显示
        public Button Button_DrawalReset;  //取款页的重置按钮
        public Button Button_PsdReset;  //密码输入框的重置按钮
        public Text Text_PsdAlert;  //取款密码文本提示
        public Button Button_Drawal;    //取款页的取款确认按钮
        public Button Button_DrawalAll;    //取款页的全额取款
        #endregion
        #region 转账页
        public Transform DonateTab; //转账页父对象
        public InputField InputDonateUserId; //用户id输入框
        public InputField InputDonateValue; //转账值输入框
        public InputField InputDonatePsd;   //转账密码输入框
        public Text Text_ComplexDonate;    //转账值的中文显示
        public Text Text_NickName;  //转账目标用户昵称
        public Button Button_DonateReset;  //转账页的重置按钮
        public Button Button_Donate;    //转账页的转账确认按钮
        #endregion
        #endregion
        #region 逻辑
        /// <summary>
        /// Parsed deposit amount. GetStorenum and ClearInput set it to 0 on empty or bad input, and
        /// SubmitStore refuses to send a 0.
        /// </summary>
        long storeNm = 0;   //存款数额
        long drawNum = 0;   //取款数额
        bool isSelectID = false;    //是否选中了ID标签
        bool isSelectNick = false;  //是否选中了昵称标签

        long donateNum = 0; //转账数额
        /// <summary>
        /// Set by GetDonateTarget when the user id field finishes editing. A 0 blocks SubmitDonate.
        /// </summary>
        int DonateTargetUid = 0;    //转账目标uid
        /// <summary>
        /// Filled only from a nickname query reply in HandlerQueryNickOrUidResultEvent. It must be
        /// non-empty before a transfer can be confirmed.
        /// </summary>
        string DonateTargetNickname = string.Empty; //转账目标昵称

        /// <summary>
        /// Zero-based index of the log page shown. BtnNextPageClick may advance it before the
        /// server has returned that page, and the log callback then renders it.
        /// </summary>
        int currentPage = 0;    //已展示的内容的页数
        /// <summary>
        /// Every log record received so far, in arrival order. Each server reply is appended, so
        /// page p covers indices 6p to 6p+5. It is created empty in ShowDonateDetails and stays
        /// null until then.
        /// </summary>
        List<NET_HALL_BANK_TRANSLOG_RESULT> detailList = null;  //已展示的业务对象
        private Image imageBlur;
        Sprite blurBK = null;
        /// <summary>
        /// The setter writes straight to imageBlur, which FindChild assigns in Awake. Setting it
        /// before Awake has run would use a null image.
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
        #endregion
        /// <summary>
        /// Starts the panel at zero scale so that OnEnable can tween it up to full size.
        /// </summary>
        void Awake()
        {
            logic = HNSingleton<BankLogic>.Instance;
            FindChild();
            Tabs.localScale = Vector3.zero;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Every Find path here must match the prefab hierarchy, because a missing child makes the
        /// following GetComponent or AddListener call fail. Each tab button gets two listeners, one
        /// to switch the page and one to move the highlight.
        /// </summary>
        private void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            Tabs = transform.Find("Tabs").GetComponent<RectTransform>();
            FunctionTabs = Tabs.Find("FunctionTab");
            CloseButton = transform.Find("ReturnButton").GetComponent<Button>();
            CloseButton.onClick.AddListener(Close);
            // The blurred background doubles as a full-screen button, so a click outside the panel
            // closes it the same way the return button does.
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);//屏幕阻挡按钮添加关闭事件
            ButtonTab = transform.Find("Panel/Buttons");
            // The Button sits on a child named Text, so ButtonChangeBk highlights that child's
            // parent entry under ButtonTab.
            BtnDeposit = ButtonTab.Find("BtnCunkuan/Text").GetComponent<Button>();
            BtnDeposit.onClick.AddListener(ShowDepositPanel);
            BtnDeposit.onClick.AddListener(() => { this.ButtonChangeBk(BtnDeposit.gameObject); });
            BtnDrawal = ButtonTab.Find("BtnQukuan/Text").GetComponent<Button>();
            BtnDrawal.onClick.AddListener(ShowDrawalPanel);
            BtnDrawal.onClick.AddListener(() => { this.ButtonChangeBk(BtnDrawal.gameObject); });
            BtnDonate = ButtonTab.Find("BtnZengsong/Text").GetComponent<Button>();
            BtnDonate.onClick.AddListener(ShowBankPanel);
            BtnDonate.onClick.AddListener(() => { this.ButtonChangeBk(BtnDonate.gameObject); });
            #region 用户信息面板
            UserInfoTab = Tabs.Find("UserInfoTab");
            HeadIcon = UserInfoTab.Find("HeadIcon").GetComponent<Image>();
            Text_Gold = UserInfoTab.Find("Text_Gold").GetComponent<Text>();
            Text_Bank = UserInfoTab.Find("Text_Bank").GetComponent<Text>();
            BtnShowDetailList = UserInfoTab.Find("Button_Detail").GetComponent<Button>();
            BtnHideDetailList = UserInfoTab.Find("Button_Cancel").GetComponent<Button>();
            BtnShowDetailList.onClick.AddListener(ShowDonateDetails);
            BtnHideDetailList.onClick.AddListener(HideDonateDetails);
            Button_ChangePassword = UserInfoTab.Find("Button_ChangePassword").GetComponent<Button>();
            Button_ChangePassword.onClick.AddListener(ShowModifyPassword);
            TextBottomInfo = UserInfoTab.Find("BottomImage/Text").GetComponent<Text>();
            #endregion
            #region 转账明细面板
            DonateInfoTab = Tabs.Find("DonateInfoTab");
            infoTemplate = DonateInfoTab.Find("Grid/Item");
            ButtonPrePage = DonateInfoTab.Find("PagingControl/ButtonUp").GetComponent<Button>();
            ButtonNextPage = DonateInfoTab.Find("PagingControl/ButtonDown").GetComponent<Button>();
            TextCurrentPage = DonateInfoTab.Find("PagingControl/TextPage").GetComponent<Text>();

            ButtonPrePage.onClick.AddListener(BtnPrePageClick);
            ButtonNextPage.onClick.AddListener(BtnNextPageClick);
            #endregion
            #region 存款页
            DepositTab = FunctionTabs.Find("DepositTab");
            Text_ComplexDeposit = DepositTab.Find("Text_Complex").GetComponent<Text>();
            InputDepositValue = DepositTab.Find("GoldInputField").GetComponent<InputField>();
            // GetStorenum is added before the display lambda, so storeNm is already updated when
            // the amount is spelled out in Chinese.
            InputDepositValue.onValueChanged.AddListener(GetStorenum);
            // The amount is rendered again on end edit, after the last value change.
            InputDepositValue.onValueChanged.AddListener(s => { SetComplexValue(Text_ComplexDeposit, storeNm); });
            InputDepositValue.onEndEdit.AddListener(s => { SetComplexValue(Text_ComplexDeposit, storeNm); });

            Button_DepositReset = DepositTab.Find("Button_Reset").GetComponent<Button>();
            Button_DepositReset.onClick.AddListener(ClearInput);
            Button_Deposit = DepositTab.Find("Button_Deposit").GetComponent<Button>();
            Button_Deposit.onClick.AddListener(SubmitStore);
            Button_DepositAll = DepositTab.Find("Button_DepositAll").GetComponent<Button>();
            Button_DepositAll.onClick.AddListener(SetMaxDepositMoney);
            #endregion
            #region 取款页
            DrawalTab = FunctionTabs.Find("DrawalTab");
            Text_ComplexDrawal = DrawalTab.Find("Text_Complex").GetComponent<Text>();
            InputDrawalValue = DrawalTab.Find("GoldInputField").GetComponent<InputField>();
            InputDrawalValue.onValueChanged.AddListener(GetDrawnum);
            InputDrawalValue.onValueChanged.AddListener(s => { SetComplexValue(Text_ComplexDrawal, drawNum); });
            InputDrawalValue.onEndEdit.AddListener(s => { SetComplexValue(Text_ComplexDrawal, drawNum); });
            // When editing of the withdrawal amount ends, the password placeholder is recolored to
            // reflect whether an amount is present.
            InputDrawalValue.onEndEdit.AddListener(s => { SetPasswardAlert(); });

            InputDrawalPsd = DrawalTab.Find("PsdInputField").GetComponent<InputField>();
            InputDrawalPsd.onValueChanged.AddListener(GetDrawPsd);
            // The placeholder Text of the password field serves as the password hint that
            // SetPasswardAlert recolors.
            Text_PsdAlert = InputDrawalPsd.transform.Find("Placeholder").GetComponent<Text>();
            Button_PsdReset = DrawalTab.Find("Button_ClearPsd").GetComponent<Button>();
            Button_PsdReset.onClick.AddListener(() => { InputDrawalPsd.text = string.Empty; });
            Button_DrawalReset = DrawalTab.Find("Button_Reset").GetComponent<Button>();
            Button_DrawalReset.onClick.AddListener(ClearInput);
            Button_Drawal = DrawalTab.Find("Button_Drawal").GetComponent<Button>();
            Button_Drawal.onClick.AddListener(SubmitDraw);
            Button_DrawalAll = DrawalTab.Find("Button_DrawalAll").GetComponent<Button>();
            Button_DrawalAll.onClick.AddListener(SetMaxDrawalMoney);
            #endregion
            #region 转账页
            DonateTab = FunctionTabs.Find("DonateTab");
            Text_ComplexDonate = DonateTab.Find("Text_Complex").GetComponent<Text>();
            Text_NickName = DonateTab.Find("Text_NickName").GetComponent<Text>();
            InputDonateUserId = DonateTab.Find("PlayerInputField").GetComponent<InputField>();
            // The target is looked up only when editing ends, not on every keystroke, so each
            // finished id sends a single nickname query.
            InputDonateUserId.onEndEdit.AddListener(GetDonateTarget);
            InputDonateValue = DonateTab.Find("GoldInputField").GetComponent<InputField>();
            InputDonateValue.onValueChanged.AddListener(GetDonateNum);
            InputDonatePsd = DonateTab.Find("PsdInputField").GetComponent<InputField>();
            InputDonatePsd.onValueChanged.AddListener(GetDonatePsd);
            InputDonateValue.onValueChanged.AddListener(s => { SetComplexValue(Text_ComplexDonate, donateNum); });
            InputDonateValue.onEndEdit.AddListener(s => { SetComplexValue(Text_ComplexDonate, donateNum); });
            Button_DonateReset = DonateTab.Find("Button_Reset").GetComponent<Button>();
            Button_DonateReset.onClick.AddListener(ClearInput);
            Button_Donate = DonateTab.Find("Button_Donate").GetComponent<Button>();
            Button_Donate.onClick.AddListener(SubmitDonate);
            #endregion
        }

        /// <summary>
        /// Enables the background Image only on the entry under ButtonTab whose child is the
        /// clicked button, and disables it on the other entries. Entries without an Image are
        /// skipped.
        /// </summary>
        private void ButtonChangeBk(GameObject obj)
        {
            foreach (Transform item in ButtonTab)
            {
                if (item != obj.transform.parent)
                {
                    if (item.GetComponent<Image>())
                    {
                        item.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    if (item.GetComponent<Image>())
                    {
                        item.GetComponent<Image>().enabled = true;
                    }
                }
            }
        }

        #region 事件
        /// <summary>
        /// The listeners are registered before the open request is sent, so the handlers are in
        /// place when its reply arrives. Each opening resets the view to the deposit page with its
        /// tab highlighted and scales the panel from zero to full over one second.
        /// </summary>
        void OnEnable()
        {
            AddEventListener();
            logic.RequestOpenBank();//请求打开银行
            HallUIControl.Instance.OnPropWindow = true;
            ShowInfoPanel();
            ShowDepositPanel();//显示存款面板；
            ButtonChangeBk(BtnDeposit.gameObject);
            Tabs.DOScale(Vector3.one, 1.0f);
        }

        void Start()
        {
            
            // If the transfer feature is off, the transfer tab button is hidden. That makes
            // ShowBankPanel and SubmitDonate unreachable from the tabs.
            if (!Tools.HNSingleton<FeatureConfig>.Instance.FeatureIsOpen(FeatureType.transfer))
            {
                BtnDonate.gameObject.SetActive(false);
            }  
        }

        /// <summary>
        /// Runs when Hide deactivates the object after the close tween. It clears the window flag
        /// on HallUIControl and removes the five event handlers registered in OnEnable.
        /// </summary>
        void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
            RemoveEventListener();
        }

        void OnDestroy()
        {
            // The guard keeps DestroySelf from being called twice if OnDestroy runs again after
            // logic has been set to null.
            if (logic != null)
            {
                logic.DestroySelf();
                logic = null;
            }
        }
        #endregion
        #region 面板切换相关
        /// <summary>
        /// 显示用户信息面板
        /// </summary>
        private void ShowInfoPanel()
        {
            // Reads balances from the locally cached user detail, not from a fresh server query.
            // It also serves as the MessageBox callback after a deposit or withdrawal result.
            HeadIcon.sprite = PersonInfoWindow.Instance.GetIconSprite();
            Text_Gold.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Money);
            Text_Bank.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.BankMoney);
        }

        /// <summary>
        /// 显示存款面板
        /// </summary>
        private void ShowDepositPanel()
        {
            // The three function pages are switched exclusively. Each switch also restores the
            // function area, hides the log view, refreshes balances and clears every input.
            FunctionTabs.gameObject.SetActive(true);
            ButtonTab.parent.gameObject.SetActive(true);
            DepositTab.gameObject.SetActive(true);
            DrawalTab.gameObject.SetActive(false);
            DonateTab.gameObject.SetActive(false);
            DetailItemShow(false);
            UpdateMoney();
            ClearInput();
        }

        /// <summary>
        /// 显示取款面板
        /// </summary>
        private void ShowDrawalPanel()
        {
            FunctionTabs.gameObject.SetActive(true);
            ButtonTab.parent.gameObject.SetActive(true);
            DepositTab.gameObject.SetActive(false);
            DrawalTab.gameObject.SetActive(true);
            DonateTab.gameObject.SetActive(false);
            DetailItemShow(false);
            UpdateMoney();
            ClearInput();
        }

        /// <summary>
        /// 显示赠送面板
        /// </summary>
        private void ShowBankPanel()
        {
            FunctionTabs.gameObject.SetActive(true);
            ButtonTab.parent.gameObject.SetActive(true);
            DepositTab.gameObject.SetActive(false);
            DrawalTab.gameObject.SetActive(false);
            DonateTab.gameObject.SetActive(true);
            DetailItemShow(false);
            UpdateMoney();
            ClearInput();
        }

        /// <summary>
        /// 展示转账明细
        /// </summary>
        private void ShowDonateDetails()
        {
            // Hides the tabs and function pages and shows the log view. A new empty list means
            // each opening of the log starts from page 0 with no cached records.
            FunctionTabs.gameObject.SetActive(false);
            ButtonTab.parent.gameObject.SetActive(false);
            DetailItemShow(true);
            UpdateMoney();
            ClearInput();
            detailList = new List<NET_HALL_BANK_TRANSLOG_RESULT>();
            ShowDetailInfo();
        }
        /// <summary>
        /// 隐藏转账明细
        /// </summary>
        private void HideDonateDetails()
        {
            // Brings back the function area with whichever function page was last active, since
            // the three pages are not toggled here.
            FunctionTabs.gameObject.SetActive(true);
            ButtonTab.parent.gameObject.SetActive(true);
            DetailItemShow(false);
            UpdateMoney();
            ClearInput();
        }

        

        /// <summary>
        /// 切换功能按钮的显示和切换明细面板的显示
        /// </summary>
        /// <param name="value">true则展示明细面板</param>
        private void DetailItemShow(bool value)
        {
            // The detail button, password button and bottom tip are shown exactly when the log
            // view is hidden, and the hide button and log table exactly when it is shown.
            BtnShowDetailList.gameObject.SetActive(!value);
            Button_ChangePassword.gameObject.SetActive(!value);
            TextBottomInfo.transform.parent.gameObject.SetActive(!value);
            BtnHideDetailList.gameObject.SetActive(value);
            DonateInfoTab.gameObject.SetActive(value);
        }
        #endregion
        #region 请求转账明细信息
        /// <summary>
        /// 显示转账明细信息
        /// </summary>
        private void ShowDetailInfo()
        {
            // The tip lasts 5 seconds unless the reply handler hides it first.
            TextTipView.Instance.ShowTip("正在请求服务器....", 5f);
            //隐藏模板
            for (int i = 0; i < infoTemplate.parent.childCount; i++)
            {
                // Hides every row, the template included, so that no rows from an earlier opening
                // stay visible while the first page loads.
                infoTemplate.parent.GetChild(i).gameObject.SetActive(false);
            }
            //请求内容
            Tools.HNSingleton<BankLogic>.Instance.RequestTransferLog(0);
            // The page index is reset so the first reply is drawn as page 0.
            currentPage = 0;
        }
        /// <summary>
        /// 请求转账记录回调,注意只有在当前界面打开时才会调用该方法
        /// </summary>
        /// <param name="evt"></param>
        private void RequestTransferLogCallBack(IEvent evt)
        {
            // It only runs while the panel is enabled, because the handler is added in OnEnable
            // and removed in OnDisable.
            HallEvent.HNRequestDetailResultEvent result = evt as HallEvent.HNRequestDetailResultEvent;
            TextTipView.Instance.Hide();
            if (result.isSuccess)
            {
                // On success the received records are appended and currentPage is drawn. The page
                // total comes from totalCount on the first cached record, rounded up to whole
                // pages.
                detailList.AddRange(result.list);
                ShowDetailPage(currentPage);
                //刷新当前页和总页数信息
                int maxPage = (detailList[0].totalCount % pageShowCount == 0 ? detailList[0].totalCount / pageShowCount : detailList[0].totalCount / pageShowCount + 1);
                TextCurrentPage.text = (currentPage + 1).ToString() + "/" + maxPage;
            }
            else
            {
                if (detailList.Count%pageShowCount == 0)
                {
                    currentPage = (detailList.Count / pageShowCount == 0 ? detailList.Count / pageShowCount - 1 : detailList.Count / pageShowCount);
                    if (currentPage < 0)
                    {
                        currentPage = 0;
                    }
                }
                // On failure the pager shows the current page as both current and total, and an
                // empty cache produces a no-data message.
                ShowDetailPage(currentPage);
                TextCurrentPage.text = (currentPage + 1).ToString() + "/" + (currentPage + 1).ToString();
                if (detailList != null && detailList.Count > 0)
                {
                }
                else
                {
                    PopMessageView.Instance.ShowPopMessage("您暂无转账数据",1f);
                }
            }
        }
        /// <summary>
        /// 点击显示上一页的按钮事件
        /// </summary>
        public void BtnPrePageClick()
        {
            // With nothing cached there is nothing to page back to. The cached records always
            // contain every earlier page, so going back never needs a server request.
            if (detailList.Count <= 0)
            {
                return;
            }
            // For example, totalCount 13 gives 3; totalCount 12 gives 2.
            int maxPage = (detailList[0].totalCount % pageShowCount == 0 ? detailList[0].totalCount / pageShowCount : detailList[0].totalCount / pageShowCount + 1);
            if (currentPage == 0)   //已在第一页
            {
                PopMessageView.Instance.ShowPopMessage("已在第一页，无法向前翻页", 1f);
                return;
            }
            // currentPage is decremented only when ShowDetailPage reports that it drew the page.
            if (ShowDetailPage(currentPage - 1))
            {
                currentPage--;
                TextCurrentPage.text = (currentPage + 1).ToString() + "/" + maxPage;
            }

        }

        /// <summary>
        /// 点击显示下一页的按钮事件
        /// </summary>
        public void BtnNextPageClick()
        {
            // Counts the pages covered by the cached records. For example, 6 records give 1 page
            // and 7 give 2.
            int currentMaxPage = (detailList.Count % pageShowCount == 0 ? detailList.Count / pageShowCount : detailList.Count / pageShowCount + 1);
            // On the last cached page, the next page is requested from the server only while
            // totalCount is above the cached count. currentPage is advanced first, so the reply
            // callback draws that new page.
            if (currentPage == currentMaxPage - 1)  //已在当前数据能显示的最后一页
            {
                bool needReqNextPage = true;
                if (detailList[0].totalCount <= detailList.Count)   //最大条数小于等于当前已收到的数据
                {
                    needReqNextPage = false;
                }
                if (needReqNextPage)
                {
                    TextTipView.Instance.ShowTip("正在请求服务器....", 5f);
                    currentPage++;
                    Tools.HNSingleton<BankLogic>.Instance.RequestTransferLog(currentPage);
                }
                else
                {
                    PopMessageView.Instance.ShowPopMessage("已在最后一页，无法向后翻页", 1f);
                }
            }
            else
            {
                // When the next page is already cached, it is drawn locally and the label's total
                // comes from the cached count.
                if (ShowDetailPage(currentPage + 1))
                {
                    currentPage++;
                    TextCurrentPage.text = (currentPage + 1).ToString() + "/" + currentMaxPage;
                }

            }
        }
        /// <summary>
        /// 显示某一页信息
        /// </summary>
        /// <param name="page"></param>
        private bool ShowDetailPage(int page)
        {
            // Fails only when the page start lies past the cached records. A start equal to the
            // count gives a range of 0, so every row is hidden and true is returned.
            if (detailList.Count < pageShowCount * page)
            {
                Debug.Log("数据出错,无法取到数据");
                return false;
            }
            int range = 0;
            // Clips the last page. With 13 records, page 2 starts at 12 and gets a range of 1.
            if (pageShowCount * page + pageShowCount > detailList.Count)
            {
                range = detailList.Count - pageShowCount * page;
            }
            else
            {
                range = pageShowCount;
            }
            List<NET_HALL_BANK_TRANSLOG_RESULT> list = detailList.GetRange(pageShowCount * page, range);
            DateTime dt = DateTime.MinValue;
            // The epoch is converted to local time, so adding the record's t_time seconds gives a
            // local timestamp.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            for (int i = 0; i < range; i++)  //显示数据
            {
                GameObject obj = null;
                // Existing children of the grid are reused in order, and a new copy of the
                // template is added only when this page needs more rows than exist so far.
                if (i > infoTemplate.parent.childCount - 1)
                {
                    obj = GameObject.Instantiate(infoTemplate.gameObject);
                    obj.transform.SetParent(infoTemplate.parent);
                    obj.transform.SetAsLastSibling();
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                }
                else
                {
                    obj = infoTemplate.parent.GetChild(i).gameObject;
                }
                Transform trans = obj.transform;
                trans.Find("ScrId").GetComponent<Text>().text = list[i].SrcId.ToString();
                // Names arrive as sbyte arrays and go through HNNetToolKit for display.
                trans.Find("ScrName").GetComponent<Text>().text = HNNetToolKit.Instance.SbyteArrayToString(list[i].SrcName);
                trans.Find("DestId").GetComponent<Text>().text = list[i].DestId.ToString();
                trans.Find("DestName").GetComponent<Text>().text = HNNetToolKit.Instance.SbyteArrayToString(list[i].DestName);
                trans.Find("Money").GetComponent<Text>().text = list[i].money.ToString();
                dt = startTime.AddSeconds(list[i].t_time);
                // Two-digit year, then month, day and 24-hour time, with Chinese date unit
                // characters.
                string time = dt.ToString("yy年MM月dd日 HH:mm:ss");
                obj.gameObject.SetActive(true);

                trans.Find("Time").GetComponent<Text>().text = time;
                // The separator line is hidden under the last drawn row only.
                if (i == range - 1)
                {
                    trans.Find("Line").gameObject.SetActive(false);
                }
                else
                {
                    trans.Find("Line").gameObject.SetActive(true);
                }
            }
            // Hides leftover rows up to pageShowCount, stopping at the last existing child.
            for (int i = range; i < pageShowCount; i++)
            {
                if (i > infoTemplate.parent.childCount - 1)
                {
                    break;
                }
                infoTemplate.parent.GetChild(i).gameObject.SetActive(false);
            }
            return true;
        }
        #endregion

        #region 界面逻辑
        /// <summary>
        /// 获取存入银行的金额
        /// </summary>
        /// <param name="value"></param>
        public void GetStorenum(string value)
        {
            // Empty text counts as 0, so clearing the field also disables SubmitStore.
            if (string.IsNullOrEmpty(value))
            {
                storeNm = 0;
            }
            else
            {
                try
                {
                    // long.Parse throws on signs, letters or values beyond the long range, and
                    // every such case lands in the catch.
                    storeNm = long.Parse(value);
                }
                catch (Exception)
                {
                    storeNm = 0;
                    // Clearing the field raises onValueChanged again with an empty string, which
                    // leaves storeNm at 0 and blanks the spelled-out amount.
                    InputDepositValue.text = string.Empty;
                    PopMessageView.Instance.ShowPopMessage("请输入合法的数字");
                }
            }
        }
        /// <summary>
        /// 设置对应的中文字符串
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public void SetComplexValue(Text text, long value)
        {
            // UtilsTool.CmycurD turns the amount into the display string shown beside the input.
            text.text = UtilsTool.CmycurD(value);
        }
        /// <summary>
        /// 取款密码提示的颜色处理
        /// </summary>
        public void SetPasswardAlert()
        {
            // An empty amount gives the placeholder its muted color; any entered amount turns it
            // red-pink to prompt for the password.
            if (drawNum == 0)
            {
                Text_PsdAlert.color = new Color(113f / 255f, 107f / 255f, 171f / 255f);
            }
            else
            {
                Text_PsdAlert.color = new Color(1f, 0.2f, 0.4f);
            }
        }
        /// <summary>
        /// 设置存入金额为最大化
        /// </summary>
        public void SetMaxDepositMoney()
        {
            long maxMoney = GameController.Instance.UserContent.Detail.Money;
            // Integer division rounds down to a multiple of 100, for example 12345 becomes 12300.
            // Writing the text triggers GetStorenum, which updates storeNm.
            maxMoney = maxMoney / 100 * 100;
            InputDepositValue.text = maxMoney.ToString();
        }
        /// <summary>
        /// 设置取出金额为最大化
        /// </summary>
        public void SetMaxDrawalMoney()
        {
            long maxMoney = GameController.Instance.UserContent.Detail.BankMoney;
            // Same rounding for the bank balance, for example 9999 becomes 9900, parsed back into
            // drawNum through onValueChanged.
            maxMoney = maxMoney / 100 * 100;
            InputDrawalValue.text = maxMoney.ToString();
        }
        /// <summary>
        /// 获取想取出银行的金额
        /// </summary>
        /// <param name="value"></param>
        public void GetDrawnum(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                drawNum = 0;
            }
            else
            {
                try
                {
                    drawNum = long.Parse(value);
                }
                catch (Exception ex)
                {
                    // Unlike the deposit handler, a parse failure here logs the exception and
                    // leaves the typed text in the field, with drawNum reset to 0.
                    HNLogger.LogException(ex);
                    drawNum = 0;
                    PopMessageView.Instance.ShowPopMessage("请输入合法的数字");
                }
            }
        }
        /// <summary>
        /// 获取取款密码
        /// </summary>
        /// <param name="psd"></param>
        public void GetDrawPsd(string psd)
        {
            drawpsd = psd;
        }

        /// <summary>
        /// 提交存款数据
        /// </summary>
        public void SubmitStore()
        {
            // Only a zero amount and an amount above the cached wallet balance are refused here.
            if (storeNm == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入存入金额!");
                return;
            }
            if (storeNm > GameController.Instance.UserContent.Detail.Money)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足!");
                return;
            }
            logic.RequestStoreMoney(storeNm);
        }
        /// <summary>
        /// 提交取款数据
        /// </summary>
        public void SubmitDraw()
        {
            if (drawNum == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入取出金额!");
                return;
            }
            // An empty password is refused locally. The message tells the user that the default
            // bank password is the login password.
            if (string.IsNullOrEmpty(drawpsd))
            {
                PopMessageView.Instance.ShowPopMessage("请输入银行密码!默认为登录密码");
                return;
            }
            logic.RequestGetMoney(drawNum, drawpsd);
        }
        /// <summary>
        /// 提交转账数据
        /// </summary>
        public void SubmitDonate()
        {
            // The checks run in order: amount, password, a resolved target, not the player's own
            // id, then the give permission. Only then is a confirmation box shown, and SureDonate
            // sends the request.
            if (donateNum == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入转账金额");
                return;
            }
            if (donatepsd.Length == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入转账密码");
                return;
            }
            if (string.IsNullOrEmpty(DonateTargetNickname) || DonateTargetUid == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入转账目标用户id或者昵称");
                return;
            }
            if (DonateTargetUid == GameController.Instance.UserContent.Detail.UserID)
            {
                PopMessageView.Instance.ShowPopMessage("不能转账给自己", 2);
                return;
            }
            // If CheckPremission fails, the method returns without a message of its own.
            if (!GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableGiven))
            {
                return;
            }
            string strTip = string.Format("转账前请确认以下转账信息,是否确认转账?目标用户:昵称:{0}(ID:{1})转账数额:{2}金币", DonateTargetNickname, DonateTargetUid, donateNum);
            MessageBox.Show(strTip, SureDonate);

        }
        /// <summary>
        /// 确认转账
        /// </summary>
        private void SureDonate()
        {
            // The nickname and uid come from the last id lookup.
            logic.RequestTransfer(DonateTargetNickname, DonateTargetUid, isSelectID, donatepsd, donateNum);
        }
        /// <summary>
        /// 获取转账金额
        /// </summary>
        /// <param name="value"></param>
        private void GetDonateNum(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                donateNum = 0;
            }
            else
            {
                try
                {
                    donateNum = long.Parse(value);
                }
                catch (Exception ex)
                {
                    HNLogger.LogException(ex);
                    donateNum = 0;
                    PopMessageView.Instance.ShowPopMessage("请输入合法的数字");
                }
            }
        }
        /// <summary>
        /// 获取转账目标，这里统一只会是ID，转账对象通过logic.RequestTransfer方法中的isID属性来确认
        /// </summary>
        /// <param name="value"></param>
        private void GetDonateTarget(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            // Only the uid is set here. The nickname arrives later through the query reply event,
            // so a transfer cannot pass SubmitDonate until that reply names the user.
            DonateTargetUid = int.Parse(value);
            Tools.HNSingleton<PersonalCenter>.Instance.QueryNicknameByUid(DonateTargetUid);
        }
        /// <summary>
        /// 获取转账密码
        /// </summary>
        /// <param name="value"></param>
        private void GetDonatePsd(string value)
        {
            donatepsd = value;
        }
        #endregion

        #region 基础方法
        public void Close()
        {
            ClearInput();
            // The inputs are cleared right away. The object is deactivated only after the 0.5
            // second shrink finishes, and that deactivation runs OnDisable.
            Tabs.DOScale(Vector3.zero, 0.5F).OnComplete(Hide);
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
        #region 事件管理
        /// <summary>
        /// 添加监听事件
        /// </summary>
        void AddEventListener()
        {
            // Each handler registered here has a matching removal in RemoveEventListener, and the
            // pairs must be kept in step.
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent, false);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_StoreAndDrawResult_Event, HandlerStoreAndDrawResultEvent, false);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_QueryNickOrUid, HandlerQueryNickOrUidResultEvent, false);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_TransferResult_Event, HandlerBankTransferResultEvent, false);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_DonateDetail_Event, RequestTransferLogCallBack, false);
        }
        /// <summary>
        /// 关闭监听事件
        /// </summary>
        void RemoveEventListener()
        {
            // The event center may already be gone during shutdown, so removal is skipped when its
            // instance is null.
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_StoreAndDrawResult_Event, HandlerStoreAndDrawResultEvent);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_QueryNickOrUid, HandlerQueryNickOrUidResultEvent);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_TransferResult_Event, HandlerBankTransferResultEvent);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_DonateDetail_Event, RequestTransferLogCallBack);
            }
        }
        /// <summary>
        /// 更新银行界面的金额
        /// </summary>
        void UpdateMoney()
        {
            Text_Gold.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Money);
            Text_Bank.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.BankMoney);
        }
        /// <summary>
        /// 处理银行打开时推送的状态值返回事件
        /// </summary>
        /// <param name="evt"></param>
        void HandlerBankOpenEvent(IEvent evt)
        {
            UpdateMoney();
        }


        /// <summary>
        /// 处理存入返回
        /// </summary>
        /// <param name="evt"></param>
        void HandlerStoreAndDrawResultEvent(IEvent evt)
        {
            // The reply tip is shown with ShowInfoPanel as the box callback, the person window's
            // money display is refreshed, and the inputs and withdrawal password are cleared.
            HallEvent.HNTipEvent evtData = evt as HallEvent.HNTipEvent;
            MessageBox.Show(evtData.Tip, ShowInfoPanel);
            PersonInfoWindow.Instance.UpdateMoneyShow();
            ClearInput();
            InputDrawalPsd.text = string.Empty;
        }
        void ClearInput()
        {
            // Each text assignment raises onValueChanged, so the handlers also reset the parsed
            // amounts and cached passwords. The three amounts are then reset directly as well.
            InputDepositValue.text = string.Empty;
            Text_ComplexDeposit.text = string.Empty;
            InputDrawalValue.text = string.Empty;
            Text_ComplexDrawal.text = string.Empty;
            InputDonateValue.text = string.Empty;
            Text_ComplexDonate.text = string.Empty;
            InputDrawalPsd.text = string.Empty;
            InputDonatePsd.text = string.Empty;
            InputDonateUserId.text = string.Empty;
            storeNm = 0;
            drawNum = 0;
            donateNum = 0;
        }

        /// <summary>
        /// 处理转账返回
        /// </summary>
        /// <param name="obj"></param>
        void HandlerBankTransferResultEvent(IEvent evt)
        {
            // Shows the server tip, refreshes the person window's money display and clears every
            // input, the id field included.
            HallEvent.HNBankTransferResultEvent evtData = evt as HallEvent.HNBankTransferResultEvent;
            MessageBox.Show(evtData.Tip);
            PersonInfoWindow.Instance.UpdateMoneyShow();
            ClearInput();
        }

        /// <summary>
        /// 处理用户昵称或者uid查询返回
        /// </summary>
        /// <param name="evt"></param>
        void HandlerQueryNickOrUidResultEvent(IEvent evt)
        {
            HallEvent.HNQueryNickOrUidResultEvent evtData = evt as HallEvent.HNQueryNickOrUidResultEvent;

            // Only nickname replies are handled. An empty nickname means the uid was not found:
            // the label is blanked and DonateTargetNickname stays empty, which blocks
            // SubmitDonate.
            if (evtData.isNickName)
            {
                DonateTargetNickname = evtData.NickName;
                if (string.IsNullOrEmpty(DonateTargetNickname))
                {
                    PopMessageView.Instance.ShowPopMessage(string.Format("玩家 uid:{0} 不存在!", DonateTargetUid));
                    Text_NickName.text = string.Empty;
                    return;
                }
                Text_NickName.text = DonateTargetNickname;
            }
        }
        #endregion
        private void ShowModifyPassword()
        {
            // The panel hides the same way Close does but keeps its inputs, and passes its own
            // GameObject to the password window.
            Tabs.DOScale(Vector3.zero, 0.5F).OnComplete(Hide);
            HallUIControl.Instance.PropWindow.ShowModifyBankPassWindow(this.gameObject);
        }
    }
}
