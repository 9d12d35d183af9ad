/*
 * Drives a panel where the player enters a phone number and a verification code. It asks the
 * server, through the grandparent UserView's _Content, to send a code or to bind the number, and
 * shows each server outcome in a message box. Button listeners and event-center listeners are both
 * attached in OnEnable and detached in OnDisable, so server results reach this panel only while it
 * is active. Awake binds the child widgets before the first OnEnable runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HallInterface
{
    public class BindPhoneNumberView : UserView
    {
        /// <summary>
        /// Grandparent's UserView, not this component; its _Content issues the requests and its
        /// HidePanel closes this panel, so the panel must sit exactly two levels under that view.
        /// </summary>
        private UserView userView;

        private InputField InputPhoneNumber;
        private InputField InputCode;
        private Button ButtonClear;
        public Button ButtonSend;
        private Button ButttonSure;
        private Button ButtonCancel;
        public Text TextBtnSend;

        void Awake()
        {
            GameObjectBind();
            InitData();
        }

        protected override void InitData()
        {
            // Called only from Awake, so later reopenings keep the typed phone number; OnEnable
            // clears just the code.
            InputPhoneNumber.text = string.Empty;
            InputCode.text = string.Empty;
        }

        protected override void GameObjectBind()
        {
            userView = transform.parent.parent.GetComponent<UserView>();
            InputPhoneNumber = Bind<InputField>(transform.Find("InputPhoneNumber/InputPhoneNumber"));
            InputCode = Bind<InputField>(transform.Find("InputPhoneNumber/InputCode/InputCode"));
            ButtonClear = Bind<Button>(transform.Find("InputPhoneNumber/ButtonClear"));
            ButtonSend = Bind<Button>(transform.Find("InputPhoneNumber/ButtonSend"));
            // The label is looked up under the send button, so ButtonSend has to be bound first.
            TextBtnSend = Bind<Text>(ButtonSend.transform.Find("Text"));
            ButtonCancel = Bind<Button>(transform.Find("ButtonCancel"));
            ButttonSure = Bind<Button>(transform.Find("ButtonSure"));
        }

        protected override void EventBind()
        {
            ButtonCancel.onClick.AddListener(ButtonCancleClick);
            ButtonClear.onClick.AddListener(ButtonClearClick);
            ButtonSend.onClick.AddListener(ButtonSendClick);
            ButttonSure.onClick.AddListener(ButtonSureClick);
        }

        protected override void EventRemove()
        {
            ButtonCancel.onClick.RemoveListener(ButtonCancleClick);
            ButtonClear.onClick.RemoveListener(ButtonClearClick);
            ButtonSend.onClick.RemoveListener(ButtonSendClick);
            ButttonSure.onClick.RemoveListener(ButtonSureClick);
        }

        /*==============================点击事件==============================*/
        private void ButtonClearClick()
        {
            // Clears only the phone number; the code field is left as typed.
            InputPhoneNumber.text = string.Empty;
        }

        private void ButtonCancleClick()
        {
            userView.HidePanel(gameObject);
        }

        private void ButtonSureClick()
        {
            // The phone number is checked before the code, so with both fields empty only the
            // phone-number prompt appears.
            if (InputPhoneNumber.text == string.Empty)
            {
                ShowPop("手机号不能为空哦！");
                return;
            }

            if (InputCode.text == string.Empty)
            {
                ShowPop("验证码不能为空哦！");
                return;
            }

            // The code is parsed as an unsigned integer before sending, and both fields are
            // emptied right away, without waiting for the reply that arrives later through
            // BindPhonerNumberResult or one of the error handlers.
            userView._Content.BindPhoneNumberRequest(1, uint.Parse(InputCode.text), InputPhoneNumber.text);
            InputCode.text = string.Empty;
            InputPhoneNumber.text = string.Empty;
        }

        private void ButtonSendClick()
        {
            if (InputPhoneNumber.text == string.Empty)
            {
                ShowPop("手机号不能为空哦！");
                return;
            }

            // Hands the send button and its label to TimeCounter, then asks the server for a code;
            // the number is only checked for being non-empty, not for its format.
            TimeCounter.GetInstance(ButtonSend, TextBtnSend);
            userView._Content.CheckCodeRequest(InputPhoneNumber.text);
        }

        /*==============================添加移除事件==============================*/
        private void AddListener()
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_BindPhoneNumber_Event, BindPhonerNumberResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_Error_PhoneNumberBinded_Event, ErrorPhoneNumberBinded);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_Error_TestCode_Event, ErrorTestCodeResult);
        }

        private void RemoveListener()
        {
            // Skips removal when the event-center singleton is already gone, so disabling during
            // teardown doesn't dereference null.
            if (Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                return;
            }

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_BindPhoneNumber_Event, BindPhonerNumberResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_Error_PhoneNumberBinded_Event, ErrorPhoneNumberBinded);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_Error_TestCode_Event, ErrorTestCodeResult);
        }

        private void BindPhonerNumberResult(EventHandleModel.IEvent evt)
        {
            UserInfoBindPhoneResult evt1 = evt as UserInfoBindPhoneResult;
            string msg = "手机绑定成功!";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
            // On success both fields are cleared again, so a second bind starts from empty fields.
            InputPhoneNumber.text = string.Empty;
            InputCode.text = string.Empty;
        }

        private void ErrorPhoneNumberBinded(EventHandleModel.IEvent evt)
        {
            string msg = "手机已被绑定！";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        private void ErrorTestCodeResult(EventHandleModel.IEvent evt)
        {
            string msg = "手机验证码错误！";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        /*==============================生命周期==============================*/
        void OnEnable()
        {
            // Unity runs Awake before the first OnEnable, so the widgets are bound by now; the
            // code is cleared on every reopening while the phone number stays.
            EventBind();
            AddListener();
            InputCode.text = string.Empty;
        }

        void OnDisable()
        {
            EventRemove();
            RemoveListener();
        }
    }
}
