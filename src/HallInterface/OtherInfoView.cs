/*
 * Shows another user's profile. A caller fills a UserInfoOtherData and passes it to
 * OtherInfoContent.RequestEnter, which stores it. The page is created from the UserInfoOtherUI
 * prefab on first use; later requests call Show on the existing page. OtherInfoView reads the
 * stored data on each Show and fills its image and texts. The return button hides the page, and
 * OnEnable and OnDisable add and remove that button's listener.
 */
using EventHandleModel;
using HallEvent;
using ClientPlat;
using CellInteraction;

/// <summary>
/// A value type, so every assignment, including into OtherInfoContent.userData, copies all five
/// fields.
/// </summary>
public struct UserInfoOtherData
{
    UnityEngine.Sprite userLogo;
    string userName;
    string userID;
    string userMoney;
    string userSign;
    public UnityEngine.Sprite _userLogo
    {
        set { userLogo = value; }
        get { return userLogo; }
    }

    public string _userName
    {
        set { userName = value; }
        get { return userName; }
    }
    public string _userID
    {
        set { userID = value; }
        get { return userID; }
    }
    public string _userMoney
    {
        set { userMoney = value; }
        get { return userMoney; }
    }
    public string _userSign
    {
        set { userSign = value; }
        get { return userSign; }
    }
}

namespace HallInterface
{
    public class OtherInfoContent : GameContent
    {
        /// <summary>
        /// Holds the last data passed to RequestEnter(UserInfoOtherData). It stays default (all
        /// null) if only the object overload was used.
        /// </summary>
        public UserInfoOtherData userData;

        public OtherInfoContent()
        {
            Init();
        }

        void Init()
        {
        }

        public override void Dispose()
        {
        }

        public UserInterface.UserInfo userInfo
        {
            // Reads the local user's details from UserContent on each access, not the other user's
            // data.
            get { return this.gameController.GetContent<UserInterface.UserContent>().Detail; }
        }
        /// <summary>
        /// Ignores its argument and shows whatever userData already holds.
        /// </summary>
        public override CellInteraction.UIPageBase RequestEnter(object o)
        {
            return CreateOtherUserView();
        }
        /// <summary>
        /// Stores the data before creating or showing the page, so the view's Show reads the new
        /// values.
        /// </summary>
        public CellInteraction.UIPageBase RequestEnter(UserInfoOtherData tmp)
        {
            this.userData = tmp;
            return CreateOtherUserView();
        }
        /// <summary>
        /// Reuses a page registered with gameController. Otherwise it creates one from the prefab
        /// and registers it, so later calls take the Show branch.
        /// </summary>
        CellInteraction.UIPageBase CreateOtherUserView()
        {
            var view = this.gameController.GetPage<OtherInfoView>();
            if (view == null)
            {
                view = CellInteraction.UIPageBase.Create<OtherInfoView>("UIPrefabs/UserInfoOtherUI");
                this.gameController.AddPage(view);

            }
            else
            {
                view.Show();
            }
            return view;
        }
    }

    public class OtherInfoView : CellInteraction.UIPageBase
    {
        private OtherInfoContent _Content;
        private UnityEngine.UI.Image ImageUserLogo;
        private UnityEngine.UI.Text TextUserName;
        private UnityEngine.UI.Text TextUserID;
        private UnityEngine.UI.Text TextUserMoney;
        private UnityEngine.UI.Text InputUserSign;
        private UnityEngine.UI.Button ButtonReturn;

        /// <summary>
        /// Copies each stored field straight into the UI. Money goes through
        /// UtilsTool.GetMoneyAddSymbolString, and a null signature becomes an empty string.
        /// </summary>
        protected void InitData()
        {
            ImageUserLogo.sprite = _Content.userData._userLogo;
            TextUserID.text = _Content.userData._userID;
            TextUserName.text = _Content.userData._userName;
            TextUserMoney.text = UtilsTool.GetMoneyAddSymbolString(_Content.userData._userMoney);
            if (_Content.userData._userSign == null)
            {
                InputUserSign.text = string.Empty;
            }
            else
            {
                InputUserSign.text = _Content.userData._userSign;
            }
        }

        /// <summary>
        /// Set up as a fixed page with fuzzy collider and NoNeedBack mode. The content is fetched
        /// here because InitData depends on it.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this.type = CellInteraction.UIType.Fixed;
            uiCollider = UICollider.Fuzzy;
            mode = CellInteraction.UIMode.NoNeedBack;
            _Content = GameController.Instance.GetContent<OtherInfoContent>();
        }

        /// <summary>
        /// The display is refreshed from the content on every Show, not just on creation.
        /// </summary>
        public override void Show()
        {
            base.Show();
            InitData();
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            this.ImageUserLogo = this.Bind<UnityEngine.UI.Image>(this.transform.Find("UserHeadLogo/ImageUserLogo"));
            this.TextUserName = this.Bind<UnityEngine.UI.Text>(this.transform.Find("UserName/TextName"));
            this.TextUserID = this.Bind<UnityEngine.UI.Text>(this.transform.Find("UserID/TextID"));
            this.TextUserMoney = this.Bind<UnityEngine.UI.Text>(this.transform.Find("UserMoney/TextMoney"));
            this.InputUserSign = this.Bind<UnityEngine.UI.Text>(this.transform.Find("UserSign/TextSign"));
            ButtonReturn = this.Bind<UnityEngine.UI.Button>(this.transform.Find(@"ButtonReturn"));
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonReturn.onClick.AddListener(this.ActiveBindEvent);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonReturn.onClick.RemoveListener(this.ActiveBindEvent);
        }

        /// <summary>
        /// Only deactivates the game object. OnDisable then removes the return listener.
        /// </summary>
        public override void ActiveBindEvent()
        {
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// The return listener exists only while the page is active. RemoveListener removes that
        /// same method, so repeated enable cycles do not stack listeners.
        /// </summary>
        protected override void OnEnable()
        {
            this.EventBind();
        }
        protected override void OnDisable()
        {
            this.EventRemove();
        }
    }
}
