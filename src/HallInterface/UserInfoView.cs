/*
 * Shows the signed-in user's name, gold, diamond balance and head icon in the hall header, and
 * keeps them current. GameObjectBind looks up child widgets by path, EventBind subscribes to
 * money, diamond, run-state, head-icon and name events and wires the buttons, and EventRemove
 * undoes both. Most values are read from a user detail that is fetched once and cached. They are
 * re-read whenever the view is enabled and when a money, diamond or name event arrives. The run
 * state decides whether the switch-account or return button is visible, and the add buttons push a
 * shop event selecting the gold or diamond page.
 */
using EventHandleModel;
using ClientPlat;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using CellInteraction;
using HallEvent;
using UserInterface;

namespace HallInterface
{
    public class UserInfoView : UIPageBase
    {
        private Image ImageUserIcon;
        private Text TextUserName;
        private Text TextGold;
        private Text TextDiamond;
        private UserInfo userinfo;
        private Transform _VipInfo;
        private Button ButtonReturn;
        private Button ButtonSwitchAccount;
        private Button ButtonGlodAdd;
        private Button ButtonDiamondAdd;
        public Button ButtonPersonalInfo;
        /// <summary>
        /// Fetches the detail from UserContent on first access and keeps the reference; later reads
        /// reuse that same object, so a Detail instance replaced afterwards is not seen.
        /// </summary>
        private UserInfo _UserInfo { get { if (userinfo == null) { userinfo = GameController.Instance.GetContent<UserContent>().Detail; } return userinfo; } }
        /// <summary>
        /// Each string is a child path under this page, so it must match the prefab's hierarchy.
        /// </summary>
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            ImageUserIcon = Bind<Image>("UserIcon");
            TextUserName = Bind<Text>("UserName");
            TextGold = Bind<Text>("TokenInfoRoot/TokenInfo/Gold/Text");
            TextDiamond = Bind<Text>("TokenInfoRoot/TokenInfo/Diamond/Text");
            _VipInfo = Bind<Transform>("VipInfo");
            ButtonReturn = Bind<Button>("ButtonReturn");
            ButtonSwitchAccount = Bind<Button>("ButtonSwitchAccount");
            ButtonGlodAdd = Bind<Button>("TokenInfoRoot/TokenInfo/Gold/ButtonAdd");
            ButtonDiamondAdd = Bind<Button>("TokenInfoRoot/TokenInfo/Diamond/ButtonAdd");
            ButtonPersonalInfo = Bind<Button>("NameBk");
        }

        /// <summary>
        /// Re-reads every displayed value from the cached user detail each time the page is
        /// enabled.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            InitShowValue();
        }
        protected override void EventBind()
        {
            base.EventBind();
            // The five hall listeners added here must match the five removed in EventRemove, or
            // handlers stay registered after the view goes away.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_MoneyChange_Event, MoneyChange, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_DiamondChange_Event, DiamondChange, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_RunStateChange_Event, RunStateChange, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_UpdateUserHead_Event, HeadIconChange, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_ReviseNmaeBroadcast_Event, NameChange, false);
            ButtonReturn.onClick.AddListener(ButtonReturnClick);
            ButtonSwitchAccount.onClick.AddListener(OnExitAccountClick);
            ButtonDiamondAdd.onClick.AddListener(ButtonAddDiamondClick);
            ButtonGlodAdd.onClick.AddListener(ButtonAddGoldClick);
            ButtonPersonalInfo.onClick.AddListener(ButtonPersonInfoClick);
        }
       protected override void EventRemove()
        {
            base.EventRemove();
            ButtonReturn.onClick.RemoveListener(ButtonReturnClick);
            ButtonSwitchAccount.onClick.RemoveListener(OnExitAccountClick);
            ButtonDiamondAdd.onClick.RemoveListener(ButtonAddDiamondClick);
            ButtonGlodAdd.onClick.RemoveListener(ButtonAddGoldClick);
            ButtonPersonalInfo.onClick.RemoveListener(ButtonPersonInfoClick);
            // Button listeners are removed first because they do not depend on the event center;
            // if the event center singleton is gone, only the hall listener removals are skipped.
            if(null==HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance)
            {
                return;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_RunStateChange_Event, RunStateChange);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_MoneyChange_Event, MoneyChange);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_DiamondChange_Event, DiamondChange);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HNHallEventID.UserInfo_UpdateUserHead_Event, HeadIconChange);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HNHallEventID.UserInfo_ReviseNmaeBroadcast_Event, NameChange);
        }
        public void ButtonAddGoldClick()
        {
            // The gold and diamond handlers differ only in the page type; opening the shop is left
            // to whatever handles NotifyEnterShopEvent.
            NotifyEnterShopEvent notifyEvent = new NotifyEnterShopEvent();
            notifyEvent._PageType = ShopPageType.kPageGold;
            RichBehaver.PushEvent(notifyEvent);
        }
        public void ButtonAddDiamondClick()
        {
            NotifyEnterShopEvent notifyEvent = new NotifyEnterShopEvent();
            notifyEvent._PageType = ShopPageType.kPageDiamond;
            RichBehaver.PushEvent(notifyEvent);
        }
        // 初始化 赋值
        public void InitShowValue()
        {
            // An exception while reading the detail or resolving the icon is logged and swallowed;
            // fields after the failing one keep their previous values and enabling still
            // completes.
            try
            {
                TextUserName.text = _UserInfo.NickName;
                TextGold.text = UtilsTool.GetMoneyStringByLong(_UserInfo.Money);
                TextDiamond.text = UtilsTool.GetMoneyStringByLong(_UserInfo.Diamond);
                ImageUserIcon.sprite = UserInfo.UserLogoIconByLogoId((int)(_UserInfo.LogoID));
            }
            catch(System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// The event payload is ignored; the new amount is read from the cached detail, which must
        /// already hold the updated value.
        /// </summary>
        public void MoneyChange(IEvent evt)
        {
            TextGold.text = UtilsTool.GetMoneyStringByLong(_UserInfo.Money);
        }
        /// <summary>
        /// Crown visibility is taken once from the VIP permission at Start; the bool overload lets
        /// callers set it directly later.
        /// </summary>
        private void Start()
        {
            ShowCrown();
        }

        public void ShowCrown()
        {
            _VipInfo.gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(VipPermission.kSpecialShowName));
        }
        public void ShowCrown(bool value)
        {
            _VipInfo.gameObject.SetActive(value);
        }

        public void DiamondChange(IEvent evt)
        {
            TextDiamond.text = UtilsTool.GetMoneyStringByLong(_UserInfo.Diamond);
        }
        public void HeadIconChange(IEvent evt)
        {
            // The event is expected to be an UpdateUserHeadIconResult carrying the new sprite.
            UpdateUserHeadIconResult result = evt as UpdateUserHeadIconResult;
            ImageUserIcon.sprite = result.HeadIcon;
        }
        public void NameChange(IEvent evt)
        {
            TextUserName.text = _UserInfo.NickName;
        }
        /// <summary>
        /// Only InHall and InRoom change the buttons; in any other state both keep their current
        /// visibility. Example: entering a room hides switch-account and shows return.
        /// </summary>
        public void RunStateChange(IEvent evt)
        {
            HallEvent.RunStateChangeEvent stateChange = evt as HallEvent.RunStateChangeEvent;
            if (stateChange.currentState == BLMGameRunState.InHall)
            {
                ButtonSwitchAccount.gameObject.SetActive(true);
                ButtonReturn.gameObject.SetActive(false);
            }
            else if (stateChange.currentState == BLMGameRunState.InRoom)
            {
                ButtonSwitchAccount.gameObject.SetActive(false);
                ButtonReturn.gameObject.SetActive(true);
            }
        }
        public void ButtonPersonInfoClick()
        {
        }
        public void ButtonReturnClick()
        {
            GameController.Instance.ChangeState(BLMGameRunState.InHall);
        }
        public void OnExitAccountClick()
        {
            // Asks for confirmation first. The lambda is the confirm-button callback, so the state
            // changes to login only on confirm. The final false keeps both buttons, and cancel
            // just closes the box.
            MessageBox.Show("确定要进行账号切换么？",null, ()=>{
                GameController.Instance.ChangeState(BLMGameRunState.InLogin);
            },false);
        }
    }
}
