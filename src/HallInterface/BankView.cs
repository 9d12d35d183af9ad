/*
 * Runs the hall's bank page. It has five tab buttons: deposit, withdraw, transfer, transfer
 * records and change password. Each tab shows one panel under RightPanel, checks the user's input
 * locally and, after a confirmation MessageBox, passes a request to BankContent. Server replies
 * come back as EventCenter events, which are registered in OnEnable and removed in OnDisable.
 * Their handlers overwrite BankContent.userInfo and refresh the visible panel. The field
 * currentActivePanel decides which panel is on screen. The record tab keeps received records in
 * detailList and pages through them with currentPage and TotalCount.
 */
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallInterface
{
    /// <summary>
    /// A UIPageBase page. Init sets its type, collider and mode and fetches the BankContent that
    /// every handler below reads from and writes to.
    /// </summary>
    public class BankView : CellInteraction.UIPageBase
    {
        /// <summary>
        /// BankContent taken from GameController in Init. Its userInfo.Money and userInfo.BankMoney
        /// are the balances the local checks compare against and the result handlers overwrite.
        /// Every bank request goes out through it.
        /// </summary>
        private BankContent _Content;
        private Button Return;

        private BankButtonBar ButtonBar;
        /// <summary>
        /// Bar items are taken by index in GameObjectBind: 0 deposit, 1 withdraw, 2 transfer, 3
        /// records, 4 change password.
        /// </summary>
        private BankButtonBarItem ButtonDepositSelect;
        private BankButtonBarItem ButtonDrawSelect;
        private BankButtonBarItem ButtonPresentSelect;
        private BankButtonBarItem ButtonRecordSelect;
        private BankButtonBarItem ButtonChangePsdSelect;

        /// <summary>
        /// Deposit panel widgets. The money Text shows userInfo.BankMoney, and the ShowContent Text
        /// shows UtilsTool.CmycurD of the typed amount.
        /// </summary>
        private Transform PanelDeposit;
        private Text TextDepositBankMoney;
        private Text TextDepositChinese;
        private InputField InputDeposit;
        private Button ButtonDepositAll;
        private Button ButtonDepositSure;

        /// <summary>
        /// Withdraw panel widgets. The layout is the same as the deposit panel, plus a password
        /// field whose text goes through MD5Encrypt before it is sent.
        /// </summary>
        private Transform PanelDraw;
        private Text TextDrawBankMoney;
        private Text TextDrawChinese;
        private InputField InputDraw;
        private InputField InputDrawPsw;
        private Button ButtonDrawAll;
        private Button ButtonDrawClear;
        private Button ButtonDrawSure;

        /// <summary>
        /// Transfer panel widgets. TextPresentPlayerName is filled by the name-lookup reply and
        /// later read back as the receiver's name.
        /// </summary>
        private Transform PanelPresent;
        private Text TextPresentPlayerName;
        private Text TextPresentChinese;
        private InputField InputPresentPlayerID;
        private InputField InputPresent;
        private InputField InputPresentPsw;
        private Button ButtonPresentCancel;
        private Button ButtonPresentClear;
        private Button ButtonPresentSure;
        /// <summary>
        /// Record panel. Its rows live under parentRoot, and TextWarning is shown when the server
        /// reports no records and none are cached.
        /// </summary>
        private Transform PanelPresentRecord;
        /// <summary>
        /// Content node of the record list. Its children are the row slots, and a row at list
        /// position i is drawn in child i % 6.
        /// </summary>
        private Transform parentRoot;
        private Text TextCurrentPage;
        private Text TextTotalPage;
        private Text TextWarning;
        private Button ButtonFrontPage;
        private Button ButtonBackPage;
        /// <summary>
        /// Template row found under parentRoot. Because it is itself a child of parentRoot, it
        /// counts toward childCount and can be reused as a display slot.
        /// </summary>
        private GameObject RecordItemTmp;

        private Transform PanelChangePsw;
        private InputField InputChangePsw_OldPsw;
        private InputField InputChangePsw_NewPsw;
        private InputField InputChangePsw_NewPswAgain;
        private Button ButtonChangePswCancel;
        private Button ButtonChangePswSure;

        /// <summary>
        /// Transfer records received from the server, appended by PresentRecordInit(record) and
        /// read by index in ShowDetailPage. PresentRecordInit() empties it.
        /// </summary>
        private List<NEWMSG_GP_SC_BankTranRecord> detailList = new List<NEWMSG_GP_SC_BankTranRecord>();
        /// <summary>
        /// Page size used by the total-page formulas in PresentRecordInit(record) and
        /// BtnPrePageClick. ShowDetailPage and BtnNextPageClick write the same size as the literal
        /// 6.
        /// </summary>
        private int perPageMount = 6;
        /// <summary>
        /// The panel currently shown. ShowPanel and OpenBankResult hide it before showing another,
        /// so at most one panel they manage is active at a time.
        /// </summary>
        private Transform currentActivePanel = null;
        /// <summary>
        /// Zero-based page index. It is reset to 0 when the record tab opens, changed by the page
        /// buttons, and used by ShowDetailPage to choose which detailList entries to draw.
        /// </summary>
        private int currentPage = 0;
        /// <summary>
        /// Total record count from the last non-null record reply. It drives the page count and the
        /// last-page check in BtnNextPageClick.
        /// </summary>
        private int TotalCount = 0;

        /// <summary>
        /// Sets the page's type, collider and mode, then fetches the shared BankContent instance.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            this.type = CellInteraction.UIType.Fixed;
            this.uiCollider = CellInteraction.UICollider.Fuzzy;
            this.mode = CellInteraction.UIMode.HideOther;
            // Every later access to userInfo and every Request call goes through this reference,
            // so it must be set before any handler runs.
            this._Content = GameController.Instance.GetContent<BankContent>();
        }

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Finds every widget by path under this page. EventBind and all handlers dereference these
        /// fields, so they depend on this having run first.
        /// </summary>
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            this.Return = Bind<Button>("ButtonBack");

            this.ButtonBar = this.Bind<BankButtonBar>("LeftPanel");
            // The five bar items come from the left bar in a fixed order. Changing the index
            // mapping here changes which panel each button opens.
            this.ButtonDepositSelect = this.ButtonBar.GetBarItem(0);
            this.ButtonDrawSelect = this.ButtonBar.GetBarItem(1);
            this.ButtonPresentSelect = this.ButtonBar.GetBarItem(2);
            this.ButtonRecordSelect = this.ButtonBar.GetBarItem(3);
            this.ButtonChangePsdSelect = this.ButtonBar.GetBarItem(4);
            // Attaches the tab handlers with +=. Running this binding a second time would attach
            // each handler twice.
            this.BindSelectButtonClick();

            this.PanelDeposit = Bind<Transform>("RightPanel/DepositPanel");
            this.TextDepositBankMoney = Bind<Text>(this.PanelDeposit.Find("BankMoney/GlodCount"));
            this.TextDepositChinese = Bind<Text>(this.PanelDeposit.Find("ShowContent"));
            this.InputDeposit = Bind<InputField>(this.PanelDeposit.Find("GoldInput"));
            this.ButtonDepositAll = Bind<Button>(this.PanelDeposit.Find("ButtonAll"));
            this.ButtonDepositSure = Bind<Button>(this.PanelDeposit.Find("ButtonSure"));

            this.PanelDraw = Bind<Transform>("RightPanel/DrawPanel");
            this.TextDrawBankMoney = Bind<Text>(this.PanelDraw.Find("BankMoney/GlodCount"));
            this.TextDrawChinese = Bind<Text>(this.PanelDraw.Find("ShowContent"));
            this.InputDraw = Bind<InputField>(this.PanelDraw.Find("GoldInput"));
            this.InputDrawPsw = Bind<InputField>(this.PanelDraw.Find("PswInput"));
            this.ButtonDrawAll = Bind<Button>(this.PanelDraw.Find("ButtonAll"));
            this.ButtonDrawClear = Bind<Button>(this.PanelDraw.Find("ButtonClear"));
            this.ButtonDrawSure = Bind<Button>(this.PanelDraw.Find("ButtonSure"));

            this.PanelPresent = Bind<Transform>("RightPanel/PresentPanel");
            this.TextPresentPlayerName = Bind<Text>(this.PanelPresent.Find("ShowNameContent"));
            this.TextPresentChinese = Bind<Text>(this.PanelPresent.Find("ShowContent"));
            this.InputPresentPlayerID = Bind<InputField>(this.PanelPresent.Find("IDInput"));
            this.InputPresent = Bind<InputField>(this.PanelPresent.Find("GoldInput"));
            this.InputPresentPsw = Bind<InputField>(this.PanelPresent.Find("PswInput"));

            this.ButtonPresentCancel = Bind<Button>(this.PanelPresent.Find("ButtonCancel"));
            this.ButtonPresentClear = Bind<Button>(this.PanelPresent.Find("ButtonClear"));
            this.ButtonPresentSure = Bind<Button>(this.PanelPresent.Find("ButtonSure"));

            this.PanelPresentRecord = Bind<Transform>("RightPanel/PresentRecordPanel");
            // Row slots and the template are looked up relative to this Content node.
            // RecordItemTmp is resolved from it a few lines below.
            this.parentRoot = Bind<Transform>(this.PanelPresentRecord.Find("RecordList/RecordListMask/Content"));
            this.TextWarning = Bind<Text>(this.PanelPresentRecord.Find("TextWarning"));
            this.TextCurrentPage = Bind<Text>(this.PanelPresentRecord.Find("CurrentPageText"));
            this.TextTotalPage = Bind<Text>(this.PanelPresentRecord.Find("TotalPageText"));
            this.ButtonFrontPage = Bind<Button>(this.PanelPresentRecord.Find("ButtonFrontPage"));
            this.ButtonBackPage = Bind<Button>(this.PanelPresentRecord.Find("ButtonBackPage"));
            // Keeps the GameObject of the template row, which BankRecordItem.GetInstance copies
            // when a page needs more slots than exist.
            this.RecordItemTmp = Bind<Transform>(this.parentRoot.Find("RecordItem")).gameObject;

            this.PanelChangePsw = Bind<Transform>("RightPanel/ChangePswPanel");
            this.InputChangePsw_OldPsw = Bind<InputField>(this.PanelChangePsw.Find("OldPswInput"));
            this.InputChangePsw_NewPsw = Bind<InputField>(this.PanelChangePsw.Find("NewPswInput"));
            this.InputChangePsw_NewPswAgain = Bind<InputField>(this.PanelChangePsw.Find("NewPswAgainInput"));
            this.ButtonChangePswCancel = Bind<Button>(this.PanelChangePsw.Find("ButtonCancel"));
            this.ButtonChangePswSure = Bind<Button>(this.PanelChangePsw.Find("ButtonSure"));
        }

        /// <summary>
        /// Attaches the UI listeners for every panel. The page's back button gets the base
        /// ActiveBindEvent.
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
            this.Return.onClick.AddListener(this.ActiveBindEvent);

            // Typing an amount updates the ShowContent text on every change. The same happens for
            // withdraw and transfer below.
            this.InputDeposit.onValueChanged.AddListener(this.SetDepositMoneyChanged);
            this.ButtonDepositAll.onClick.AddListener(this.ButtonDepositAllMoney);
            this.ButtonDepositSure.onClick.AddListener(this.ButtonSureDeposit);

            this.InputDraw.onValueChanged.AddListener(this.SetDrawMoneyChanged);
            this.ButtonDrawAll.onClick.AddListener(this.ButtonDrawAllMoney);
            this.ButtonDrawClear.onClick.AddListener(this.ButtonDrawClearMoney);
            this.ButtonDrawSure.onClick.AddListener(this.ButtonSureDraw);

            this.InputPresent.onValueChanged.AddListener(this.SetPresentMoneyChanged);
            // The name lookup uses onEndEdit rather than onValueChanged, so one request is sent
            // when editing of the ID finishes instead of one per keystroke.
            this.InputPresentPlayerID.onEndEdit.AddListener(this.SetPresentIDChanged);
            this.ButtonPresentCancel.onClick.AddListener(this.ButtonCanclePresent);
            this.ButtonPresentClear.onClick.AddListener(this.ButtonClearPresent);
            this.ButtonPresentSure.onClick.AddListener(this.ButtonSurePresent);

            this.ButtonFrontPage.onClick.AddListener(this.BtnPrePageClick);
            this.ButtonBackPage.onClick.AddListener(this.BtnNextPageClick);

            this.ButtonChangePswCancel.onClick.AddListener(this.ButtonCancelChangePsw);
            this.ButtonChangePswSure.onClick.AddListener(this.ButtonSureChangePsw);

        }

        /// <summary>
        /// Mirrors EventBind listener by listener, so the page's own handlers are detached while
        /// listeners added elsewhere stay.
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();
            // The back button is cleared with RemoveAllListeners, which also drops any listener
            // added to it by other code.
            this.Return.onClick.RemoveAllListeners();

            this.InputDeposit.onValueChanged.RemoveListener(this.SetDepositMoneyChanged);
            this.ButtonDepositAll.onClick.RemoveListener(this.ButtonDepositAllMoney);
            this.ButtonDepositSure.onClick.RemoveListener(this.ButtonSureDeposit);

            this.InputDraw.onValueChanged.RemoveListener(this.SetDrawMoneyChanged);
            this.ButtonDrawAll.onClick.RemoveListener(this.ButtonDrawAllMoney);
            this.ButtonDrawClear.onClick.RemoveListener(this.ButtonDrawClearMoney);
            this.ButtonDrawSure.onClick.RemoveListener(this.ButtonSureDraw);

            this.InputPresent.onValueChanged.RemoveListener(this.SetPresentMoneyChanged);
            this.InputPresentPlayerID.onEndEdit.RemoveListener(this.SetPresentIDChanged);
            this.ButtonPresentCancel.onClick.RemoveListener(this.ButtonCanclePresent);
            this.ButtonPresentClear.onClick.RemoveListener(this.ButtonClearPresent);
            this.ButtonPresentSure.onClick.RemoveListener(this.ButtonSurePresent);

            this.ButtonFrontPage.onClick.RemoveListener(this.BtnPrePageClick);
            this.ButtonBackPage.onClick.RemoveListener(this.BtnNextPageClick);

            this.ButtonChangePswCancel.onClick.RemoveListener(this.ButtonCancelChangePsw);
            this.ButtonChangePswSure.onClick.RemoveListener(this.ButtonSureChangePsw);
        }

        #region 外部事件注册/移除

        /// <summary>
        /// Subscribes to the bank reply events. It is called from OnEnable, so replies are handled
        /// only while the page is enabled.
        /// </summary>
        private void AddEventListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_StoreMoneyResult_Event, new EventHandle(this.DepositeResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_DrawMoneyResult_Event, new EventHandle(this.DrawResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_MondifyPSD_Event, new EventHandle(this.ChangePswResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_TransferResult_Event, new EventHandle(this.PresentResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_DonateDetail_Event, new EventHandle(this.PresentRecordResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_Open_Event, new EventHandle(this.OpenBankResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_GetUserNameByID_Event, new EventHandle(this.PresentGetNameResult), false);

            // Generic bank errors come here. Wrong-old-password and transfer-minimum errors come
            // through their own events below.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_Error_Event, new EventHandle(BankErrorResult), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_TransferLess_Event, new EventHandle(PresentMoneyLess), false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Bank_Error_OldPswWrong_Event, new EventHandle(ErrorOldPswWrongResult), false);
        }

        /// <summary>
        /// Undoes AddEventListener for the same ten event IDs. It is called from OnDisable.
        /// </summary>
        private void RemoveEventListener()
        {
            // Skips removal when no EventCenter instance exists, so disabling the page never
            // touches a missing singleton.
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance == null)
                return;

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_StoreMoneyResult_Event, new EventHandle(this.DepositeResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_DrawMoneyResult_Event, new EventHandle(this.DrawResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_MondifyPSD_Event, new EventHandle(this.ChangePswResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_TransferResult_Event, new EventHandle(this.PresentResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_DonateDetail_Event, new EventHandle(this.PresentRecordResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_Open_Event, new EventHandle(this.OpenBankResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_GetUserNameByID_Event, new EventHandle(this.PresentGetNameResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_Error_Event, new EventHandle(BankErrorResult));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_TransferLess_Event, new EventHandle(PresentMoneyLess));

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Bank_Error_OldPswWrong_Event, new EventHandle(ErrorOldPswWrongResult));
        }
        #endregion

        #region Common
        /// <summary>
        /// Connects the five bar items' CallBack to the tab handlers. Each handler shows its panel
        /// and then resets that panel's fields.
        /// </summary>
        private void BindSelectButtonClick()
        {
            this.ButtonDepositSelect.CallBack += DepositSelectOnclick;
            this.ButtonDrawSelect.CallBack += DrawSelectOnclick;
            this.ButtonPresentSelect.CallBack += PresentSelectOnclick;
            this.ButtonRecordSelect.CallBack += RecordSelectOnclick;
            this.ButtonChangePsdSelect.CallBack += ChangePsdSelectOnclick;
        }

        /// <summary>
        /// Withdraw tab. It shows PanelDraw and refreshes the bank balance while clearing the
        /// amount and password fields.
        /// </summary>
        private void DrawSelectOnclick()
        {
            if (this.PanelDraw == null)
            {
                Debug.LogError("PanelDraw未找到！");
                return;
            }
            // ShowPanel returns early if this panel is already shown. DrawInit still runs, so
            // clicking the active tab again clears what was typed.
            ShowPanel(this.PanelDraw);
            DrawInit();
        }

        private void PresentSelectOnclick()
        {
            if (this.PanelPresent == null)
            {
                Debug.LogError("PanelPresent未找到！");
                return;
            }
            ShowPanel(this.PanelPresent);
            PresentInit();
        }

        /// <summary>
        /// Record tab. PresentRecordInit() drops the cached records and asks for page 0, and the
        /// rows appear when PresentRecordResult arrives.
        /// </summary>
        private void RecordSelectOnclick()
        {
            if (this.PanelPresentRecord == null)
            {
                Debug.Log("PanelPresentRecord未找到！");
                return;
            }
            ShowPanel(PanelPresentRecord);
            PresentRecordInit();
        }

        /// <summary>
        /// Change-password tab. It shows PanelChangePsw and empties its three fields. The null
        /// check just above is made on PanelDeposit.
        /// </summary>
        private void ChangePsdSelectOnclick()
        {
            if (this.PanelDeposit == null)
            {
                Debug.Log("PanelDeposit未找到！");
                return;
            }
            ShowPanel(this.PanelChangePsw);
            ChangeBankPswInit();

        }

        /// <summary>
        /// Deposit tab. It shows PanelDeposit and refreshes the bank balance text from userInfo.
        /// </summary>
        private void DepositSelectOnclick()
        {
            if (this.PanelDeposit == null)
            {
                Debug.Log("PanelDeposit未找到！");
                return;
            }
            ShowPanel(this.PanelDeposit);
            DepositeInit();
        }

        /// <summary>
        /// Reply to opening the bank. It marks the deposit bar item as selected and switches to the
        /// deposit panel directly rather than through ShowPanel.
        /// </summary>
        private void OpenBankResult(IEvent evt)
        {
            BankOpenResult result = evt as BankOpenResult;
            // Marks the deposit bar item as selected, so the bar matches the deposit panel shown
            // below.
            this.ButtonDepositSelect.SelectItem(this.ButtonDepositSelect);
            if (currentActivePanel != null)
            {
                currentActivePanel.gameObject.SetActive(false);
            }
            // Updates currentActivePanel by hand, so later ShowPanel calls know which panel to
            // hide.
            this.PanelDeposit.gameObject.SetActive(true);
            this.currentActivePanel = PanelDeposit;

            this.DepositeInit();
        }

        /// <summary>
        /// Deposit reply. A nonzero error is only logged and the panel stays as it was. On success,
        /// both balances are replaced with the server's absolute values.
        /// </summary>
        private void DepositeResult(IEvent evt)
        {
            BankSaveMoneyResult result = evt as BankSaveMoneyResult;
            // Any nonzero error leaves userInfo and the input unchanged and shows no dialog.
            if (result.data.error != 0)
            {
                Debug.Log(result.data.error);
                return;
            }
            long saveMoney = result.data.i64Bank - _Content.userInfo.BankMoney;
            // These are absolute totals from the server, not deltas. For example, Money 500 and
            // Bank 1200 after depositing 300 overwrite whatever was cached before.
            _Content.userInfo.Money = result.data.i64Money;
            _Content.userInfo.BankMoney = result.data.i64Bank;

            this.TextDepositBankMoney.text = _Content.userInfo.BankMoney.ToString();
            this.InputDeposit.text = string.Empty;
            string str = "存款成功!";
            // Success dialog. Both callbacks are empty, so either button only closes it.
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");
        }

        /// <summary>
        /// Withdraw reply. It works like DepositeResult but also clears the password field, and the
        /// bank text is taken straight from the reply.
        /// </summary>
        private void DrawResult(IEvent evt)
        {
            BankGetMoneyResult result = evt as BankGetMoneyResult;
            if (result.data.error != 0)
            {
                Debug.Log(result.data.error);
                return;
            }
            long saveMoney = _Content.userInfo.BankMoney - result.data.i64Bank;
            _Content.userInfo.Money = result.data.i64Money;
            _Content.userInfo.BankMoney = result.data.i64Bank;

            // Shows the server's bank total rather than the cached one. After the assignment
            // above, the two values are the same.
            this.TextDrawBankMoney.text = result.data.i64Bank.ToString();
            this.InputDraw.text = string.Empty;
            this.InputDrawPsw.text = string.Empty;
            string str = "取款成功!";
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");

        }

        /// <summary>
        /// Transfer reply. No error field is checked here. The local bank balance is lowered by the
        /// requested amount, and the dialog shows both the requested and the credited sums.
        /// </summary>
        private void PresentResult(IEvent evt)
        {
            BankPresentResult result = evt as BankPresentResult;
            // Subtracts a delta instead of taking a total from the server. For example, BankMoney
            // 10000 and i64TranMoney 2000 leave 8000 cached.
            _Content.userInfo.BankMoney -= result.data.i64TranMoney;

            string str = "您成功转账：" + result.data.i64TranMoney + ",实际到账：" + result.data.i64ActualTransfer + "!";
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");
        }

        /// <summary>
        /// Reply to the ID lookup. It decodes the sbyte nickname into the name Text, which
        /// ButtonSurePresent later reads back as the receiver's name.
        /// </summary>
        private void PresentGetNameResult(IEvent evt)
        {
            BankGetNameResult result = evt as BankGetNameResult;
            this.TextPresentPlayerName.text = HNNetToolKit.Instance.SbyteArrayToString(result.data.nickName);
        }

        /// <summary>
        /// The server rejected a transfer below its minimum. The dialog shows that minimum from
        /// i64Money.
        /// </summary>
        private void PresentMoneyLess(IEvent evt)
        {
            BankTransferLessResult result = evt as BankTransferLessResult;
            string str = "转账金额不得少于：" + result.data.i64Money.ToString() + "!";
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");
        }

        /// <summary>
        /// Record reply. When the server reports no value and nothing is cached, it shows the
        /// warning and stops. Otherwise it hides the warning and hands the record on.
        /// </summary>
        private void PresentRecordResult(IEvent evt)
        {
            NewBankPresentRecordResult result = evt as NewBankPresentRecordResult;

            // A no-value reply with records already cached falls through.
            // PresentRecordInit(record) then finds a null or known record, and the rows already on
            // screen stay.
            if (result.noValue)
            {
                if (this.detailList == null || this.detailList.Count == 0)
                {
                    this.TextWarning.gameObject.SetActive(true);
                    return;
                }
            }

            // Reaching this line means records are available or already cached, so the empty-list
            // warning is hidden before the record is applied.
            this.TextWarning.gameObject.SetActive(false);
            PresentRecordInit(result.record);
        }

        /// <summary>
        /// Password-change reply. No result code is read: it always clears the three fields and
        /// reports success. A wrong old password arrives through ErrorOldPswWrongResult instead.
        /// </summary>
        private void ChangePswResult(IEvent evt)
        {
            this.InputChangePsw_OldPsw.text = string.Empty;
            this.InputChangePsw_NewPsw.text = string.Empty;
            this.InputChangePsw_NewPswAgain.text = string.Empty;
            string str = "修改密码成功!";
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");
        }

        /// <summary>
        /// Shows the wrong-old-password dialog. The input fields keep their contents.
        /// </summary>
        private void ErrorOldPswWrongResult(IEvent evt)
        {
            string str = "旧密码错误!";
            MessageBox.Show(str, () =>
            {

            }, () =>
            {

            }, "取消", "确定");
        }

        /// <summary>
        /// Passes the reply's data straight to ShowPop.
        /// </summary>
        private void BankErrorResult(IEvent evt)
        {
            BankErrorResult result = evt as BankErrorResult;
            ShowPop(result.data);

        }

        /// <summary>
        /// Switches the visible panel by hiding currentActivePanel and showing transTmp, then
        /// records transTmp as the current panel.
        /// </summary>
        private void ShowPanel(Transform transTmp)
        {
            // Returns early when transTmp is already the current panel, so clicking the active tab
            // causes no hide and show flicker.
            if (this.currentActivePanel == transTmp)
                return;
            if (currentActivePanel != null)
            {
                currentActivePanel.gameObject.SetActive(false);
            }
            transTmp.gameObject.SetActive(true);
            this.currentActivePanel = transTmp;
        }
        #endregion

        #region Deposit

        /// <summary>
        /// Deposit panel reset. It shows the cached bank balance and clears the typed amount and
        /// its ShowContent text.
        /// </summary>
        private void DepositeInit()
        {
            this.TextDepositBankMoney.text = _Content.userInfo.BankMoney.ToString();
            // Clearing the input on the next line also fires onValueChanged, which sets this text
            // to empty as well.
            this.TextDepositChinese.text = null;
            this.InputDeposit.text = string.Empty;
        }

        /// <summary>
        /// Mirrors the typed deposit amount into TextDepositChinese through UtilsTool.CmycurD. The
        /// withdraw and transfer handlers below follow the same pattern.
        /// </summary>
        private void SetDepositMoneyChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                this.TextDepositChinese.text = string.Empty;
                return;
            }

            // long.Parse throws on text it cannot read as a long, such as more than 19 digits or
            // text beyond long.MaxValue. The catch then clears the field, and that clear re-enters
            // this handler with an empty value.
            try
            {
                this.TextDepositChinese.text = UtilsTool.CmycurD(long.Parse(value));
            }
            catch (System.Exception e)
            {
                this.InputDeposit.text = string.Empty;
                MessageBox.Show("输入数据已到最大值，请重新输入");
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Fills the deposit amount with the wallet balance rounded down to a multiple of 100, so
        /// it passes the % 100 check. For example, Money 12345 gives 12345 / 100 * 100 = 12300.
        /// </summary>
        private void ButtonDepositAllMoney()
        {
            long result = _Content.userInfo.Money / 100 * 100;
            this.InputDeposit.text = result.ToString();
        }

        /// <summary>
        /// Deposit confirm. It parses the amount, applies DepositMoneyCheckRight, and sends
        /// RequestStoreMoney only after the user picks the second dialog button.
        /// </summary>
        private void ButtonSureDeposit()
        {
            long gold;
            // Empty or unreadable text shows an error popup and returns, so no dialog opens.
            if (!long.TryParse(this.InputDeposit.text, out gold))
            {
                ShowPop("请输入正确的金额！");
                return;
            }
            if (!DepositMoneyCheckRight(gold))
            {
                return;
            }
            string str = "确定存入" + gold + "金币吗？";
            MessageBox.Show(str, () =>
            {
            }, () =>
            {
                // gold is captured by the lambda, so the amount sent is the one validated, even if
                // the field changes while the dialog is open.
                this._Content.RequestStoreMoney(gold);
            }, "取消", "确定");
        }

        /// <summary>
        /// Deposit rules, checked in order: the amount must be positive, must not exceed
        /// userInfo.Money, and must be a multiple of 100. The first failure shows its popup and
        /// returns false.
        /// </summary>
        private bool DepositMoneyCheckRight(long money)
        {
            if (money <= 0)
            {
                ShowPop("请输入正确的金额！");
                return false;
            }
            if (money > _Content.userInfo.Money)
            {
                ShowPop("请确认您有足够的金额存入银行哟！");
                return false;
            }
            // For example, 250 fails here (250 % 100 = 50), while 300 passes as long as Money is
            // at least 300.
            if (money % 100 != 0)
            {
                ShowPop("请确认输入的金额为100的倍数！");
                return false;
            }
            return true;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Withdraw panel reset. It shows the cached bank balance and clears the amount, the
        /// password and the ShowContent text.
        /// </summary>
        private void DrawInit()
        {
            this.TextDrawChinese.text = null;
            this.TextDrawBankMoney.text = _Content.userInfo.BankMoney.ToString();
            this.InputDraw.text = string.Empty;
            this.InputDrawPsw.text = string.Empty;
        }

        private void SetDrawMoneyChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                this.TextDrawChinese.text = string.Empty;
                return;
            }
            try
            {
                this.TextDrawChinese.text = UtilsTool.CmycurD(long.Parse(value));
            }
            catch (System.Exception e)
            {
                this.InputDraw.text = string.Empty;
                MessageBox.Show("输入数据已到最大值，请重新输入");
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Fills the withdraw amount with the bank balance rounded down to a multiple of 100. For
        /// example, BankMoney 9950 gives 9900.
        /// </summary>
        private void ButtonDrawAllMoney()
        {
            long result = _Content.userInfo.BankMoney / 100 * 100;
            this.InputDraw.text = result.ToString();
        }

        /// <summary>
        /// Clears only the withdraw password field. The amount stays.
        /// </summary>
        private void ButtonDrawClearMoney()
        {
            this.InputDrawPsw.text = string.Empty;
        }

        /// <summary>
        /// Withdraw confirm. Unlike deposit, an unreadable amount returns silently. The password is
        /// hashed and converted before the dialog, and both values are captured for the request.
        /// </summary>
        private void ButtonSureDraw()
        {
            long gold;
            // An unreadable amount returns with no popup.
            if (!long.TryParse(this.InputDraw.text, out gold))
                return;
            if (!DrawMoneyCheckRight(gold))
                return;
            // The typed password is passed through MD5Encrypt and then turned into the sbyte array
            // the request takes.
            string psw = Tools.HNEnctryptTools.MD5Encrypt(InputDrawPsw.text);
            sbyte[] spsd = Tools.HNNetToolKit.Instance.StringToSbyteArray(psw);
            string str = "确定取出" + gold + "金币吗？";
            MessageBox.Show(str, () =>
            {
            }, () =>
            {
                // Sends only when the user picks the second button. The amount and password array
                // were fixed when Sure was clicked.
                this._Content.RequestGetMoney(gold, spsd);
            }, "取消", "确定");
        }

        /// <summary>
        /// Withdraw rules: the amount must be positive, no more than userInfo.BankMoney, and a
        /// multiple of 100. The first failing rule shows its popup.
        /// </summary>
        private bool DrawMoneyCheckRight(long money)
        {
            if (money <= 0)
            {
                ShowPop("请输入正确的金额！");
                return false;
            }
            if (money > _Content.userInfo.BankMoney)
            {
                ShowPop("请确认您的银行金额有这么多哟！");
                return false;
            }
            if (money % 100 != 0)
            {
                ShowPop("请确认输入的金额为100的倍数！");
                return false;
            }
            return true;
        }
        #endregion

        #region Present
        /// <summary>
        /// Transfer amount handler. It works like SetDepositMoneyChanged but writes to the transfer
        /// panel's ShowContent text.
        /// </summary>
        private void SetPresentMoneyChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                this.TextPresentChinese.text = string.Empty;
                return;
            }

            try
            {
                this.TextPresentChinese.text = UtilsTool.CmycurD(long.Parse(value));
            }
            catch (System.Exception e)
            {
                this.InputPresent.text = string.Empty;
                MessageBox.Show("输入数据已到最大值，请重新输入");
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Runs when editing of the receiver ID ends. Empty text or text that is not an int sends
        /// no request. Otherwise it asks BankContent for the receiver's name, which arrives in
        /// PresentGetNameResult.
        /// </summary>
        private void SetPresentIDChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            int id;
            if (!int.TryParse(this.InputPresentPlayerID.text, out id))
                return;
            _Content.RequstPresentGetName(id);
        }

        /// <summary>
        /// Transfer panel reset. It clears the amount, receiver ID, password, ShowContent text and
        /// the looked-up name.
        /// </summary>
        private void PresentInit()
        {
            this.InputPresent.text = string.Empty;
            this.InputPresentPlayerID.text = string.Empty;
            this.InputPresentPsw.text = string.Empty;
            this.TextPresentChinese.text = null;
            this.TextPresentPlayerName.text = null;
        }

        /// <summary>
        /// Clears only the receiver ID. The name text from the last lookup stays.
        /// </summary>
        private void ButtonCanclePresent()
        {
            this.InputPresentPlayerID.text = string.Empty;
        }

        /// <summary>
        /// Clears only the transfer password field.
        /// </summary>
        private void ButtonClearPresent()
        {
            this.InputPresentPsw.text = string.Empty;
        }

        /// <summary>
        /// Transfer confirm. It parses the amount and receiver ID, checks the amount against the
        /// bank balance, and builds the password and name arrays before asking for confirmation.
        /// </summary>
        private void ButtonSurePresent()
        {
            long gold;
            int playerID;
            // Either parse failing returns silently, with no popup.
            if (!long.TryParse(this.InputPresent.text, out gold))
                return;
            if (!int.TryParse(this.InputPresentPlayerID.text, out playerID))
                return;
            if (!PresentMoneyCheckRight(gold))
                return;

            // The transfer password goes through the same MD5Encrypt and sbyte conversion as the
            // withdraw password.
            sbyte[] Psw = Tools.HNNetToolKit.Instance.StringToSbyteArray(Tools.HNEnctryptTools.MD5Encrypt(this.InputPresentPsw.text));
            // The receiver name is read from the on-screen lookup result, so it is whatever the
            // last PresentGetNameResult wrote, or empty if no lookup reply came.
            sbyte[] szName = Tools.HNNetToolKit.Instance.StringToSbyteArray(this.TextPresentPlayerName.text);
            string str = "确定赠送" + gold + "金币给用户(" + playerID + ":" + this.TextPresentPlayerName.text + ")吗？";
            MessageBox.Show(str, () =>
            {
            }, () =>
            {
                // After the request is sent, the amount, password and ID fields are cleared. The
                // displayed name stays until PresentInit runs.
                this._Content.RequestPresentMoney(gold, playerID, Psw, szName);
                InputPresent.text = string.Empty;
                ButtonClearPresent();
                ButtonCanclePresent();
            }, "取消", "确定");
        }

        /// <summary>
        /// Transfer rules match the withdraw rules: the amount must be positive, within
        /// userInfo.BankMoney, and a multiple of 100.
        /// </summary>
        private bool PresentMoneyCheckRight(long money)
        {
            if (money <= 0)
            {
                ShowPop("请输入正确的金额！");
                return false;
            }
            if (money > _Content.userInfo.BankMoney)
            {
                ShowPop("请确认您的银行金额有这么多哟！");
                return false;
            }
            if (money % 100 != 0)
            {
                ShowPop("请确认输入的金额为100的倍数！");
                return false;
            }
            return true;
        }
        #endregion

        #region PresentRecord

        /// <summary>
        /// Resets the record tab: it hides every row slot, empties detailList, asks the server for
        /// page 0 and sets currentPage back to 0. TotalCount keeps its last value until a reply
        /// arrives.
        /// </summary>
        private void PresentRecordInit()
        {
            // Recreates the list if it is null, so the Clear below and later Find and Add calls
            // have a list to work on.
            if (detailList == null)
                detailList = new List<NEWMSG_GP_SC_BankTranRecord>();
            for (int i = 0; i < parentRoot.childCount; i++)
            {
                parentRoot.GetChild(i).gameObject.SetActive(false);
            }

            // Cached records are dropped on each entry to the tab, so every visit rebuilds the
            // list from fresh replies.
            detailList.Clear();

            _Content.RequestPresentRecord(0);

            currentPage = 0;

        }

        /// <summary>
        /// Applies one record reply. It stores the total, caches the record unless an entry with
        /// the same Page and byCount exists, redraws the current page and updates the page labels.
        /// A null record with nothing cached shows a popup and 0 / 0 labels.
        /// </summary>
        private void PresentRecordInit(NEWMSG_GP_SC_BankTranRecord record)
        {
            if (record != null)
            {
                this.TotalCount = record.totalCount;
                // Duplicate check. A reply matching a cached record on both Page and byCount is
                // not added again, so revisiting a page does not grow the list.
                NEWMSG_GP_SC_BankTranRecord temp = detailList.Find(o => (o.Page == record.Page && o.byCount == record.byCount));
                if (temp == null)
                {
                    this.detailList.Add(record);
                }
                // Redraws from detailList using currentPage.
                ShowDetailPage(record.Page, record.byCount);

                //根据服务器返回的页数、数量等数据 除以 界面设定的每页显示数 结果向上取整 得出总页数
                int totalPage = TotalCount % perPageMount == 0 ? TotalCount / perPageMount : TotalCount / perPageMount + 1;
                // Shows the one-based page number, so Page 0 displays as 1. With TotalCount 13,
                // the total above is 13 / 6 + 1 = 3.
                TextCurrentPage.text = (record.Page + 1).ToString();
                TextTotalPage.text = totalPage.ToString();
            }
            else if (detailList == null || detailList.Count == 0)
            {
                // Reached only when the reply carries no record and nothing is cached. A null
                // record with a non-empty cache changes nothing.
                ShowPop("您暂无转账记录！");
                TextCurrentPage.text = 0.ToString();
                TextTotalPage.text = 0.ToString();
            }
        }
        /// <summary>
        /// Previous page. It does nothing with an empty cache, shows a popup on page 0, and
        /// otherwise hides the rows, steps back one page and requests it.
        /// </summary>
        public void BtnPrePageClick()
        {
            if (detailList.Count <= 0)
            {
                return;
            }

            int totalPage = TotalCount % perPageMount == 0 ? TotalCount / perPageMount : TotalCount / perPageMount + 1;

            // currentPage is zero-based, so 0 is the first page and stepping back from it is
            // refused.
            if (currentPage == 0)
            {
                ShowPop("已在第一页，无法向前翻页!");
                return;
            }

            // The rows are hidden before the request, so stale rows are not left on screen while
            // the reply is pending.
            HideBankRecordItem();
            currentPage--;
            _Content.RequestPresentRecord(currentPage);
        }

        /// <summary>
        /// Next page. It allows moving forward only while currentPage is below the last index, then
        /// hides the rows and requests the next page.
        /// </summary>
        public void BtnNextPageClick()
        {
            int totalPage = TotalCount % 6 == 0 ? TotalCount / 6 : TotalCount / 6 + 1;
            // For example, TotalCount 13 gives 3 pages, so only pages 0 and 1 can advance.
            // TotalCount 0 gives 0 pages, and 0 >= -1 shows the last-page popup at once.
            if (currentPage >= totalPage - 1)
            {
                ShowPop("已经是最后一页了！");
                return;
            }
            HideBankRecordItem();
            currentPage++;
            _Content.RequestPresentRecord(currentPage);
        }

        /// <summary>
        /// Deactivates every row slot under parentRoot, including the template row if it is a slot.
        /// </summary>
        private void HideBankRecordItem()
        {
            for (int i = 0; i < parentRoot.childCount; i++)
            {
                parentRoot.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills row slots from detailList entries currentPage * 6 up to the smaller of
        /// (currentPage + 1) * 6 and the list length. Each entry is drawn in slot i % 6, creating a
        /// slot from the template when none exists yet. It always returns true.
        /// </summary>
        private bool ShowDetailPage(int page, int pageCount)
        {
            DateTime date = DateTime.MinValue;
            // Local-time epoch. Each record's DateTime is added to it as a count of seconds.
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // For example, currentPage 1 with 9 cached entries gives length 9, because 9 < 12, so
            // entries 6–8 are drawn in slots 0–2.
            int length = detailList.Count >= ((currentPage + 1) * 6) ? ((currentPage + 1) * 6) : detailList.Count;
            for (int i = currentPage * 6; i < length; i++)
            {
                GameObject itemGo;
                // Slot i % 6 does not exist yet when it is past the last child, so a copy of the
                // template is made. Otherwise the existing child is reused.
                if ((i % 6) > parentRoot.childCount - 1)
                {
                    itemGo = BankRecordItem.GetInstance(RecordItemTmp, parentRoot);
                }
                else
                {
                    itemGo = parentRoot.GetChild(i % 6).gameObject;
                }
                BankRecordItemData itemData = new BankRecordItemData();

                NEWMSG_GP_SC_BankTranRecord bankRecord = detailList[i];
                // The displayed row number is one-based within the page. For example, entry 7 on
                // page 1 shows as 2.
                itemData._index = i % 6 + 1;
                itemData._presentPlayerID = bankRecord.dwUserID;
                itemData._recievePlayerID = bankRecord.destUserID;
                itemData._money = bankRecord.i64ActualTransfer;
                itemData._presentPlayerName = HNNetToolKit.Instance.SbyteArrayToString(bankRecord.szSrcName);
                itemData._recievePlayerName = HNNetToolKit.Instance.SbyteArrayToString(bankRecord.szDestName);

                DateData dateData = new DateData();
                // For example, a DateTime of 86400 gives one day after the local epoch. Only
                // month, day, hour, minute and second are kept for display.
                date = dt.AddSeconds(bankRecord.DateTime);
                dateData._month = date.Month;
                dateData._day = date.Day;
                dateData._hour = date.Hour;
                dateData._minute = date.Minute;
                dateData._second = date.Second;
                itemData._date = dateData;

                itemGo.GetComponent<BankRecordItem>().InitData(itemData);
                // The last row drawn gets no cut-off line, and every earlier row on the page gets
                // one.
                if (i == length - 1)
                {
                    itemGo.GetComponent<BankRecordItem>().SetCutOffLine(false);
                }
                else
                {
                    itemGo.GetComponent<BankRecordItem>().SetCutOffLine(true);
                }
                itemGo.SetActive(true);
            }

            return true;
        }
        #endregion

        #region ChangePsw

        /// <summary>
        /// Clears the old, new and repeated new password fields. It is also used after a failed
        /// check in ButtonSureChangePsw.
        /// </summary>
        private void ChangeBankPswInit()
        {
            this.InputChangePsw_OldPsw.text = string.Empty;
            this.InputChangePsw_NewPsw.text = string.Empty;
            this.InputChangePsw_NewPswAgain.text = string.Empty;
        }

        /// <summary>
        /// Change-password confirm. The new password must match its repeat and differ from the old
        /// one. Both passwords are then hashed and converted, and the request is sent only after
        /// the user picks the second dialog button.
        /// </summary>
        private void ButtonSureChangePsw()
        {
            // The two fields are compared as plain text. A mismatch shows a popup and clears all
            // three fields.
            if (this.InputChangePsw_NewPsw.text != this.InputChangePsw_NewPswAgain.text)
            {
                ShowPop("两次输入的新密码不相同，请重新输入！");
                ChangeBankPswInit();
                return;
            }
            // Equal old and new text is refused in the same way. For example, all three fields
            // empty stop here, while an empty new password with a non-empty old one passes both
            // checks.
            if (this.InputChangePsw_NewPsw.text == this.InputChangePsw_OldPsw.text)
            {
                ShowPop("新旧密码不能一样哟！");
                ChangeBankPswInit();
                return;
            }
            // Both passwords go through MD5Encrypt and sbyte conversion before the dialog, so the
            // request carries the values present when Sure was clicked.
            sbyte[] oldPsw = Tools.HNNetToolKit.Instance.StringToSbyteArray(Tools.HNEnctryptTools.MD5Encrypt(InputChangePsw_OldPsw.text));
            sbyte[] newPsw = Tools.HNNetToolKit.Instance.StringToSbyteArray(Tools.HNEnctryptTools.MD5Encrypt(InputChangePsw_NewPsw.text));
            string str = "确定要修改密码吗？";
            MessageBox.Show(str, () =>
            {
            }, () =>
            {
                // The outcome arrives as Bank_MondifyPSD_Event or Bank_Error_OldPswWrong_Event.
                _Content.RequestChangePsw(oldPsw, newPsw);
            }, "取消", "确定");
        }

        /// <summary>
        /// Clears only the old password field. The new password fields are left as they are.
        /// </summary>
        private void ButtonCancelChangePsw()
        {
            this.InputChangePsw_OldPsw.text = string.Empty;
        }
        #endregion

        #region InitData
        private void BarInit()
        {
        }
        #endregion

        /// <summary>
        /// Empties the deposit amount input, which through onValueChanged also clears the deposit
        /// ShowContent text.
        /// </summary>
        private void ClearInput()
        {
            this.InputDeposit.text = string.Empty;
        }

        /// <summary>
        /// The external reply listeners are attached on enable, after the base OnEnable has run.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            this.AddEventListener();
        }

        /// <summary>
        /// Detaches the external listeners on disable, so replies that arrive while the page is
        /// hidden reach none of these handlers.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            this.RemoveEventListener();
        }

        /// <summary>
        /// Casts the event to HNTipEvent, shows its Tip in a popup and clears the deposit input.
        /// </summary>
        private void HandlerStoreAndDrawResultEvent(IEvent evt)
        {
            HNTipEvent e = evt as HNTipEvent;
            ShowPop(e.Tip);
            this.ClearInput();

        }

    }
}
