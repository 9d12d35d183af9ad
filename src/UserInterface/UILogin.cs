/*
 * Runs a login screen. Awake looks up child widgets by name and binds buttons to handlers for
 * account login, phone-code login, FastLogin, LoginWX, registration, SMS requests and some room
 * and socket test actions. Handlers read the input fields when clicked and forward the values to
 * the UserContent or RoomContent held by GameController. If the platform socket is not connected,
 * the socket-based handlers create a ClientControl object and set themselves as its Callback.
 * Results come back two ways. HTTP callbacks pass every UI update through Loom to the main thread.
 * Hall events are subscribed in OnEnable and removed in OnDisable; they chain a successful login
 * to a game-list request and then to GameController.OnLoginComplate.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using System.Collections.Generic;
using HallEvent;
using EventHandleModel;
using GameAdapter;

namespace UserInterface
{
    public class UILogin : RichBehaver
    {
        /// <summary>
        /// Set in Awake from GameController.Instance.UserContent, and every login, register and SMS
        /// request goes through it, so handlers depend on Awake having run first.
        /// </summary>
        UserContent _Content = null;
        Text _Status = null;
        /// <summary>
        /// Panel shown by ShowOffsetWindow. Its "Text (2)" child holds the phone number that both
        /// the SMS request and the login on this panel read back.
        /// </summary>
        Transform _NodeException = null;
        /// <summary>
        /// Password-reset panel. It is hidden at the end of setup and opened or closed by
        /// OnForgetPasswordClick.
        /// </summary>
        UIUserSecurity _UserSecurity = null;

        /// <summary>
        /// Public field, so it is one of the values JsonUtility writes into the JSON logged at the
        /// end of Awake.
        /// </summary>
        public int m = 4;


        #region 事件处理
        /// <summary>
        /// Binding and lookups go by scene object names, so renaming a child in the scene breaks
        /// the matching handler. _UserSecurity has to be found before it can be hidden.
        /// </summary>
        private void Awake()
        {
            BindButtonClick(transform, "fast", OnFastLogin);
            BindButtonClick(transform, "login", OnLoginClick);
            BindButtonClick(transform, "register", OnRegisterClick);
            BindButtonClick(transform, "wxlogin", OnWxLoginClick);
            BindButtonClick(transform, "send", OnSendSmsClick);
            BindButtonClick(transform, "Button (2)", OnTestRoomInfoClick);

            _Status = SearchChild<Text>(transform, "Text");

            _NodeException = SearchChild<Transform>(transform, "ExceptionLogin");
            _UserSecurity = SearchChild<UIUserSecurity>(transform, "Security");
            // The reset panel starts closed, so OnForgetPasswordClick's first press opens it.
            _UserSecurity.gameObject.SetActive(false);
            BindButtonClick(_NodeException, "send1", OnSendExceptionLoginSmsClick);
            BindButtonClick(_NodeException, "login (1)", OnExceptionLoginClick);
            BindButtonClick(transform, "Button", OnDisconnect);
            BindButtonClick(transform, "Button (1)", OnForgetPasswordClick);
            BindButtonClick(transform, "Button (3)", OnCloseRoomSocketClick);
            BindButtonClick(transform, "Button (4)", OnLeaveRoomClick);
            InputField account = SearchChild<InputField>(transform, "InputField (4)");
            InputField psd = SearchChild<InputField>(transform, "InputField (5)");

            // Prefills the account and password fields, so OnLoginClick has values without any
            // typing.
            account.text = "13000000000";
            psd.text = "<password>";

            _Content = GameController.Instance.UserContent;
            string ss = string.Empty;
            // JsonUtility serializes only this component's public or serializable fields, such as
            // m, and the result goes to the Unity log.
            ss = JsonUtility.ToJson(this);
            Debug.Log(ss);
        }

        private void OnLeaveRoomClick()
        {
            GameController.Instance.RoomContent.LeaveRoom();
        }

        private void OnCloseRoomSocketClick()
        {
            GameController.Instance.RoomContent.CloseRoomSocket();
        }

        /// <summary>
        /// Enters a room by number. For example, "1024" leads to RequetEnterRoom(1024), while an
        /// empty or non-numeric entry such as "abc" fails TryParse and the click does nothing.
        /// </summary>
        private void OnTestRoomInfoClick()
        {
            InputField testRoomField = SearchChild<InputField>(transform, "InputField (6)");
            if (testRoomField != null)
            {
                int roomID;
                if (!int.TryParse(testRoomField.text, out roomID))
                {
                    return;
                }
                var Content = GameController.Instance.RoomContent;
                if (Content != null)
                {
                    Content.RequetEnterRoom(roomID);
                }
            }
        }

        /// <summary>
        /// 忘记密码
        /// </summary>
        private void OnForgetPasswordClick()
        {
            // Flips the panel each time, so the same button both opens and closes it.
            var actived = _UserSecurity.gameObject.activeSelf;
            _UserSecurity.gameObject.SetActive(!actived);
        }
      
        void OnDisconnect()
        {
            ClientPlat.PlatFormSocket.Instance.Close();
        }


        void ShowStatus(string msg)
        {
            _Status.text = msg;
        }

        void OnSendSmsClick()
        {
            InputField phone = SearchChild<InputField>(transform, "InputField (3)");
            // Only an 11-character entry starting with '1' is sent. A 10-character entry or one
            // starting with another digit is dropped without any message. The remaining characters
            // are not checked.
            if (phone != null && phone.text.Length == 11 && phone.text[0] == '1')
            {
                _Content.RequestRegisterSMSCode(phone.text, OnRequestResgisterSmsCallBack);
            }
        }

        /// <summary>
        /// 异地登录发送验证码
        /// </summary>
        void OnSendExceptionLoginSmsClick()
        {
            var text = SearchChild<Text>(_NodeException, "Text (2)");
            // Sends the phone number that ShowOffsetWindow wrote into the panel, not anything the
            // user typed.
            _Content.RequestExceptionLoginSMSCode(text.text, RequestCheckCallback);
        }
        
        /// <summary>
        /// Can run off the main thread, so every ShowStatus goes through Loom. The reply must be a
        /// JSON object with "rs" and "msg". rs is compared through ToString, so a numeric 0 and the
        /// string "0" both count as success, and any other value shows msg. A missing key or a
        /// reply that is not an object throws, and the catch shows the exception text.
        /// </summary>
        void RequestCheckCallback(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() => 
                {
                    ShowStatus("收到的包有异常");
                }, false);
            }
            else
            {
                try
                {
                    string ss = down.GetResponseText();
                    var GetList = MiniJSON.HNJson.Deserialize(ss) as Dictionary<string, object>;
                    var rs = GetList["rs"];
                    var ms = GetList["msg"];
                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(() => 
                        {
                            ShowStatus("短信发送成功");
                        }, false);
                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus(ms.ToString());
                        }, false);
                    }
                }
                catch(System.Exception e)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        ShowStatus(e.Message + "/n" + e.StackTrace);
                    }, false);
                }
            }
        }

        /// <summary>
        /// Public entry point that currently does nothing with its type argument.
        /// </summary>
        public void ShowType(int type)
        {

        }

        /// <summary>
        /// Logs in with the phone number shown on the panel and the SMS code from "InputField (7)".
        /// The code is sent as typed, with no hashing. The `text &amp;&amp; input` test uses
        /// UnityEngine.Object's bool conversion, which is false for a null or destroyed component.
        /// </summary>
        void OnExceptionLoginClick()
        {
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                var text = SearchChild<Text>(_NodeException, "Text (2)");
                var input = SearchChild<InputField>(_NodeException, "InputField (7)");

                if (text && input)
                {
                    ShowStatus("登陸中");
                    _Content.AccountLoginByPhone(text.text, input.text);
                }
            }
            else
            {
                // Creates a new ClientControl on every click while disconnected and gives it this
                // same method as Callback.
                GameObject go = new GameObject("clientControl");
                ClientControl cc = go.AddComponent<ClientControl>();
                cc.Callback = OnExceptionLoginClick;
            }
        }

        /// <summary>
        /// Follows the same rs/msg handling as RequestCheckCallback. Here an exception is only
        /// written to HNLogger and nothing changes on screen.
        /// </summary>
        void OnRequestResgisterSmsCallBack(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Loom.DispatchToMainThread(() =>
                {
                    ShowStatus("收到的包有异常");
                }, false);
            }
            else
            {
                try
                {
                    string ss = down.GetResponseText();
                    var GetList = MiniJSON.HNJson.Deserialize(ss) as Dictionary<string, object>;
                    var rs = GetList["rs"];
                    var ms = GetList["msg"];
                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus("短信发送成功");
                        }, false);
                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            ShowStatus(ms.ToString());
                        }, false);
                    }
                }
                catch(System.Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
                string msg = down.GetResponseText();
            }
        }

        /// <summary>
        /// The handler runs only if all four registration fields are found. The outcome arrives
        /// later as Hall_Register_Event in HandlerRegisterResultEvent.
        /// </summary>
        void OnRegisterClick()
        {
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                InputField phone = SearchChild<InputField>(transform, "InputField (3)");
                InputField psd = SearchChild<InputField>(transform, "InputField (2)");
                InputField nickname = SearchChild<InputField>(transform, "InputField (1)");
                InputField smsCode = SearchChild<InputField>(transform, "InputField");

                if (phone && nickname && psd && smsCode)
                {
                    _Content.Register(phone.text, nickname.text, smsCode.text, string.Empty);
                }
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl cc = go.AddComponent<ClientControl>();
                cc.Callback = OnRegisterClick;
            }
        }

        /// <summary>
        /// The password is MD5-hashed with HNEnctryptTools before NormalLogin. The result arrives
        /// as Hall_LoginHall_Event in HandlerLoginResultEvent, not as a return value.
        /// </summary>
        void OnLoginClick()
        {
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                InputField account = SearchChild<InputField>(transform, "InputField (4)");
                InputField psd = SearchChild<InputField>(transform, "InputField (5)");

                if (account && psd)
                {
                    ShowStatus("登陸中");
                    string md5Psd = Tools.HNEnctryptTools.MD5Encrypt(psd.text);
                    _Content.NormalLogin(account.text, md5Psd);
                }
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl cc = go.AddComponent<ClientControl>();
                cc.Callback = OnLoginClick;
            }
        }

        /// <summary>
        /// Unlike the other login handlers, this one does not check the socket state first.
        /// </summary>
        void OnWxLoginClick()
        {
            _Content.LoginWX(LoginCallBack);
        }

        void OnFastLogin()
        {
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                _Content.FastLogin();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl cc = go.AddComponent<ClientControl>();
                cc.Callback = OnFastLogin;
            }
        }

        /// <summary>
        /// Only a failure changes the status line. Success shows nothing here.
        /// </summary>
        void LoginCallBack(bool success, string tips)
        {
            if (!success)
            {
                ShowStatus(tips);
            }
        }

        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable means events reach this screen
        /// only while it is active. Each Add needs a matching Remove with the same handler.
        /// </summary>
        private void OnEnable()
        {
            AddEventListener();
        }

        private void OnDisable()
        {
            RemoveEventListener();
        }

        void AddEventListener()
        {
            AddListenEvent(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent);
            AddListenEvent(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent);
            AddListenEvent(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow);
            AddListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HandleGameListFinished);
        }

        void RemoveEventListener()
        {
            RemoveListenEvent(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent);
            RemoveListenEvent(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent);
            RemoveListenEvent(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow);
            RemoveListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HandleGameListFinished);
        }

        /// <summary>
        /// Reads the event as HNRegisterHallNoticeEvent. On success it logs straight in with the
        /// UserName and PassWord that the event carries.
        /// </summary>
        void HandlerRegisterResultEvent(IEvent evt)
        {
            var detail =  (evt as HNRegisterHallNoticeEvent);
            var success = detail.IsSuccess;
            var tips = detail.tip;
            if (success)
            {
                _Content.NormalLogin(detail.UserName, detail.PassWord);
                ShowStatus("开始登陆");
            }
            else
            {
                ShowStatus(tips);
            }
        }

        /// <summary>
        /// On success it requests the game list from RoomContent, which continues in
        /// HandleGameListFinished.
        /// </summary>
        void HandlerLoginResultEvent(IEvent evt)
        {
            var detail = (evt as HNLoginHallNoticeEvent);
            var tip = detail.CodeTip;
            bool bSuccess = detail.IsSuccess;
            if (bSuccess)
            {
                ShowStatus("登陆成功,正在请求游戏列表");
                var Content = GameController.Instance.RoomContent;
                Content.RequestGameInfoList();
            }
            else
            {
                ShowStatus(tip);
            }
        }

        /// <summary>
        /// Opens the panel and copies the event's phone number into "Text (2)", where
        /// OnSendExceptionLoginSmsClick and OnExceptionLoginClick later read it.
        /// </summary>
        void ShowOffsetWindow(IEvent evt)
        {
            _NodeException.gameObject.SetActive(true);
            var detail = (evt as OffsetLoginEvent);
            var text = SearchChild<Text>(_NodeException, "Text (2)");
            if(text != null)
            {
                text.text = detail.phone;
            }
        }

        /// <summary>
        /// Last step of the login chain. GameController.OnLoginComplate is called only when the
        /// event reports a list.
        /// </summary>
        void HandleGameListFinished(IEvent evt)
        {
            var detail = (evt as HNHallRequestGameListFinishedEvent);
            var bHasList = detail.bHasList;
            if (bHasList)
            {
                ShowStatus("游戏列表获取完成");
                GameController.Instance.OnLoginComplate();
            }
            else
            {
                ShowStatus("游戏列表获取失败");
            }
        }

        #endregion
    }
}
