/*
 * Shows the personal-center page and keeps it in step with the shared user detail held by
 * UserInfoContent. GameObjectBind finds the child widgets by path, and EventBind wires the buttons
 * that open the rename, avatar and phone sub-panels. InitData copies the current detail into the
 * widgets whenever the page is shown, refreshed or a sub-panel is hidden. Ending an edit of the
 * signature field sends a request through the content when the text differs, and a listener held
 * from Awake to OnDestroy updates the cached signature from the reply.
 */
using UnityEngine;
using UnityEngine.UI;

using HallInterface;

using CellInteraction;
using UserInterface;

using Tools;
using EventHandleModel;

namespace HallInterface
{
    public class UserView : UIPageBase
    {
        /// <summary>
        /// Fetched from the game controller in Init; InitData reads every displayed value through
        /// its userInfo.
        /// </summary>
        public UserInfoContent _Content;

        #region 界面
        // 用户信息面板
        private GameObject SelfInfoPanel;
        private GameObject OtherInfoPanel;

        // 头像
        private Image ImageUserLogo;
        // 昵称
        private Text TextUserName;

        // 用户ID
        private Text TextUserID;

        // 金币
        private Text TextUserMoney;

        // 手机绑定
        private Text TextUserPhoneNumber;

        /// <summary>
        /// Shown instead of an active rename button once the nickname has been changed.
        /// </summary>
        private Text TextReviseNameWarning;

        // 个性签名
        private InputField InputUserSign;

        /// <summary>
        /// Made visible only when the user holds the special-name VIP permission.
        /// </summary>
        private Image VipInfo;

        #endregion

        #region 界面按钮
        // 修改头像
        private Button ButtonReviseLogo;

        // 修改昵称
        private Button ButtonReviseName;

        // 绑定手机
        private Button ButtonBindPhone;

        //返回按钮
        private Button ButtonReturn;
        #endregion


        #region 界面布局
        // 绑定手机界面
        public GameObject BindPhonePanel;

        // 修改昵称界面
        public GameObject ReviseNamePanel;

        // 修改头像界面
        public GameObject ReviseLogoPanel;

        private BindPhoneNumberView bindPhoneNumberView;
        
        #endregion

        public override void Show()
        {
            // Data is loaded before the base Show, so the page never appears with stale values.
            this.InitData();
            base.Show();
        }

     
        // 显示某个界面
        public virtual void ShowPanel(GameObject panel)
        {
            panel.SetActive(true);
        }

        // 隐藏某个界面
        public virtual void HidePanel(GameObject panel)
        {
            // Refresh runs before hiding, so a change made in a sub-panel, such as a new name,
            // already shows on the main page when it returns.
            Refresh();
            panel.SetActive(false);
        }

        // 初始化
        protected override void Init()
        {
            base.Init();
            // Fixed type, fuzzy collider and HideOther mode are set after base.Init has run.
            this.type = UIType.Fixed;
            this.uiCollider = UICollider.Fuzzy;
            this.mode = UIMode.HideOther;
            _Content = GameController.Instance.GetContent<UserInfoContent>();
           
        }

        // 初始化界面数据
        protected virtual void InitData()
        { 
            // The avatar sprite is looked up from the numeric logo ID, with the uint cast back to
            // int.
            ImageUserLogo.sprite = global::UserInterface.UserInfo.UserLogoIconByLogoId((int)_Content.userInfo.LogoID);
            TextUserID.text = _Content.userInfo.UserID.ToString();
            TextUserName.text = _Content.userInfo.NickName;
            TextUserMoney.text = UtilsTool.GetMoneyAddSymbolString(_Content.userInfo.Money);

            this.VipInfo.gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(VipPermission.kSpecialShowName));

            // A true CanEditNickName, set after a successful rename, locks the button and shows
            // the warning; false allows renaming.
            if (_Content.userInfo.CanEditNickName)
            {
                ButtonReviseName.interactable = false;
                TextReviseNameWarning.enabled = true;
            }
            else
            {
                ButtonReviseName.interactable = true;
                TextReviseNameWarning.enabled = false;
            }

            // A number shorter than 11 characters counts as unbound: an empty string shows the
            // placeholder and the bind button, while an 11-digit number is shown and the button is
            // hidden.
            if (_Content.userInfo.PhoneNum.Length < 11)
            { 
                TextUserPhoneNumber.text = "暂未关联手机";
                ButtonBindPhone.gameObject.SetActive(true);
            }
            else
            {
                TextUserPhoneNumber.text = _Content.userInfo.PhoneNum;
                ButtonBindPhone.gameObject.SetActive(false);
            }

            // A null signature is shown as empty text.
            if (_Content.userInfo.Sign == null)
            {
                InputUserSign.text = string.Empty;
            }
            else
            {
                InputUserSign.text = _Content.userInfo.Sign;
            }
        }

       

        /// <summary>
        /// 刷新UI
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            this.InitData();
        }

        protected override void Awake()
        {
            base.Awake();
            // The listener is added in Awake and removed in OnDestroy, so it lasts as long as the
            // page object, not just while the page is visible.
            this.AddListener();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            ImageUserLogo = this.Bind<Image>(transform.Find("UserHeadLogo/ImageUserLogo"));
            TextUserName = this.Bind<Text>(transform.Find("UserName/TextName"));
            TextUserID = this.Bind<Text>(transform.Find("UserID/TextID"));
            TextUserMoney = this.Bind<Text>(transform.Find("UserMoney/TextMoney"));
            TextUserPhoneNumber = this.Bind<Text>(transform.Find("UserPhoneBind/TextPhone"));
            TextReviseNameWarning = this.Bind<Text>(transform.Find("UserName/TextReviseNameWarning"));
            InputUserSign = this.Bind<InputField>(transform.Find("UserSign/InputField"));
            // VipInfo is bound by a path string, unlike the Transform lookups around it.
            VipInfo = this.Bind<Image>("UserHeadLogo/VipInfo");

            ButtonReviseLogo = this.Bind<Button>(transform.Find("UserHeadLogo/TextReviseTag"));
            ButtonReviseName = this.Bind<Button>(transform.Find("UserName/ButtonReviseName"));
            ButtonBindPhone = this.Bind<Button>(transform.Find("UserPhoneBind/ButtonBindPhone"));

            ButtonReturn = this.Bind<Button>(transform.Find("ButtonReturn"));

            // The three sub-panels sit under SecondaryctPanel and are hidden each time
            // ActiveBindEvent runs.
            BindPhonePanel = this.Bind<Transform>("SecondaryctPanel/BindPhoneNumber").gameObject;
            ReviseLogoPanel = this.Bind<Transform>("SecondaryctPanel/ReviseUserLogo").gameObject;
            ReviseNamePanel = this.Bind<Transform>("SecondaryctPanel/ReviseName").gameObject;

            bindPhoneNumberView = BindPhonePanel.GetComponent<BindPhoneNumberView>();

            Debug.Log("here-----》");
        }

        /// <summary>
        /// Also the return button's handler: after the base behaviour it hides all three
        /// sub-panels.
        /// </summary>
        public override void ActiveBindEvent()
        {
            base.ActiveBindEvent();
            ReviseLogoPanel.SetActive(false);
            ReviseNamePanel.SetActive(false);
            BindPhonePanel.SetActive(false);
        }
        

        protected override void EventBind()
        {
            base.EventBind();

            ButtonReviseLogo.onClick.AddListener(this.ButtonReviseLogoClick);
            ButtonBindPhone.onClick.AddListener(this.ButtonBindPhoneNumberClick);
            ButtonReviseName.onClick.AddListener(this.ButtonReviseNameClick);
            ButtonReturn.onClick.AddListener(this.ActiveBindEvent);
            InputUserSign.onEndEdit.AddListener(this.SignEndEditCallBack);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            // Removes exactly the handlers added in EventBind.
            ButtonReviseLogo.onClick.RemoveListener(this.ButtonReviseLogoClick);
            ButtonBindPhone.onClick.RemoveListener(this.ButtonBindPhoneNumberClick);
            ButtonReviseName.onClick.RemoveListener(this.ButtonReviseNameClick);
            ButtonReturn.onClick.RemoveListener(this.ActiveBindEvent);
            InputUserSign.onEndEdit.RemoveListener(this.SignEndEditCallBack);
        }

        // 点击修改昵称按钮
        private void ButtonReviseNameClick()
        {
            ShowPanel(ReviseNamePanel);
        }

        // 点击修改头像按钮
        private void ButtonReviseLogoClick() {
            ShowPanel(ReviseLogoPanel);
        }

        // 点击绑定手机按钮
        private void ButtonBindPhoneNumberClick()
        {
 
            ShowPanel(BindPhonePanel);
        }

        private void SignEndEditCallBack(string signText)
        {
            // Ending an edit with unchanged text sends nothing; the comparison is against the
            // cached Sign, which the reply handlers update.
            if (InputUserSign.text == _Content.userInfo.Sign)
            {
                return;
            }
           
            _Content.ReviseUserSignRequest(InputUserSign.text);
        }

        /// 添加侦听
        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_ReviseSign_Event, this.ReviseSignResult);
        }

        /// 删除侦听
        private void RemoveListener()
        {
            // At teardown the event center singleton may already be gone, so removal is skipped
            // when it is null.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
           
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_ReviseSign_Event, this.ReviseSignResult);
        }

        private void ReviseSignResult(IEvent evt)
        {
            UserInfoReviseSignResult es = evt as UserInfoReviseSignResult;
            // The cached signature is set from the reply bytes, so the next end-edit compares
            // against the value the server returned.
            _Content.userInfo.Sign = Tools.HNNetToolKit.Instance.SbyteArrayToString(es.data.signTxt);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        private void OnDestroy()
        {
            this.RemoveListener();
        }

    }
}
