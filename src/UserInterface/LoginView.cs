/*
 * Runs the login screen. It binds a prefab's buttons, inputs and sub-panels, wires their
 * listeners, and turns user actions into calls on the shared UserContent. Phone, fast, WeChat and
 * register logins all pass through SetSocketCallBack, which runs the request at once when the
 * platform socket is connected and otherwise hands it to a new ClientControl object. Results
 * arrive either as hall events subscribed in EventBind or as HTTP callbacks that read a JSON body
 * with "rs" and "msg" fields. The public input strings and requstTime are shared by several
 * panels. Awake binds objects before Init, and a finished game list ends the screen by calling
 * OnLoginComplate.
 */
using ClientPlat;
using CellInteraction;
using GameAdapter;
using HallEvent;
using EventHandleModel;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UserInterface
{
    public class LoginView : UIPageBase
    {
        /// <summary>
        /// Fetched in Init from GameController; every request in this page goes through it, so it
        /// must be set before any listener fires.
        /// </summary>
        private UserContent _Content;

        //总面板
        private Button ButtonWeixinLogin;
        private Button ButtonNormalLogin;
        private Button ButtonFastLogin;

        //nomalLogin
        private Transform NormalLoginUI;
        //Inputs
        private InputField LoginAccountInputField;
        private InputField LoginPasswordInputField;
        //Others
        private Toggle LoginSavepsd;
        private Button Forgetpassword;
        private Button LoginButtonRegister;
        private Button LoginButtonLogin;
        private Button ReturnMain;
        //Register
        private Transform RegisterUI;
        //Inputs
        private InputField RegistAccountInputField;
        private InputField RegistPasswordInputField;
        private InputField RegistPasswordAgainInputField;
        private InputField RegistInviteCodeInputField;
        private InputField RegistVerifyCodeInput;
        //Others
        private Button RegistButtonCancel;
        private Button RegistButtonSure;
        private Button RegistButtonSend;
        private Image RegisterBk;
        private Transform LoadingUI;

        //异地登陆界面
        private Transform OffsiteLoginUI;
        private Text OffsiteTextPhoneNum;
        private InputField OffsiteVerifyInput;
        private Button OffsiteButtonGetCode;
        private Button OffsiteButtonSure;
        private Button OffsiteButtonCancel;

        //Forget password
        private Transform FindPasswordUI;
        private Button LoginButtonForgetPassword;
        private InputField FindPsdPhoneInput;
        private InputField FindPsdAccountInput;
        private InputField FindPsdVerifyInput;
        private Button FindPsdButtonGetCode;
        private Button FindPsdButtonSure;
        private Button FindPsdButtonCancel;

        //Reset password
        private Transform ResetPassUI;
        private Text ResetPassText;
        private InputField ResetPassNewPassInput;
        private InputField ResetPassSurePassInput;
        private Button ResetPassButtonSure;
        private Button ResetPassButtonCancel;

        /// <summary>
        /// Seconds left on the send-code countdown; each send-code handler sets it to 60, and
        /// Update counts it down and shows it on all three send buttons at once, so a code sent
        /// from one window also locks the other two.
        /// </summary>
        private float requstTime;

        #region 输入信息
        /// <summary>
        /// Account and Password are written by the onValueChanged listeners of both the login and
        /// the register inputs, so each holds whichever of those fields changed last; the
        /// find-password and off-site flows also overwrite Account.
        /// </summary>
        public string Account;
        public string Password;
        public string PhoneStr;
        /// <summary>
        /// MD5 hash of the login password sent by LoginButtonLoginClick; the same value is what
        /// gets stored under the password key when remembering is on.
        /// </summary>
        public string Md5Psd;
        public string VerifyCode;
        public string InviteCode;
        #endregion

        /// <summary>
        /// GameObjectBind must come first because it also attaches every listener to the fields it
        /// finds; Init then fetches _Content, which those listeners only use once they fire.
        /// </summary>
        protected override void Awake()
        {
            GameObjectBind();
            Init();
            GameController.Instance.ChangeState(BLMGameRunState.InLogin);
        }

        /// <summary>
        /// Each sub-panel is found under this page's transform first and its children are looked up
        /// under it, so renaming a node in the prefab means changing the matching path string here.
        /// </summary>
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            //总面板
            ButtonWeixinLogin = Bind<Button>(transform.Find("LoginMainUI/Root/Button_Weixin"));
            ButtonNormalLogin = Bind<Button>(transform.Find("LoginMainUI/Root/Button_Normal"));
            ButtonFastLogin = Bind<Button>(transform.Find("LoginMainUI/Root/Button_Fast"));
            //普通登陆界面
            NormalLoginUI = Bind<Transform>(this.transform.Find("NormalLoginUI"));
            //Inputs
            LoginAccountInputField = Bind<InputField>(NormalLoginUI.Find("Inputs/AccountInputField"));
            LoginPasswordInputField = Bind<InputField>(NormalLoginUI.Find("Inputs/PasswordInputField"));
            //Others
            LoginSavepsd = Bind<Toggle>(NormalLoginUI.Find("Others/Savepsd"));
            Forgetpassword = Bind<Button>(NormalLoginUI.Find("Others/Forgetpassword"));
            LoginButtonRegister = Bind<Button>(NormalLoginUI.Find("Others/ButtonRegister"));
            LoginButtonLogin = Bind<Button>(NormalLoginUI.Find("Others/ButtonLogin"));
            LoginButtonForgetPassword = Bind<Button>(NormalLoginUI.Find("Others/Forgetpassword"));

            ReturnMain = Bind<Button>(NormalLoginUI.Find("Bks/SpriteBk"));

            //动态注册界面
            RegisterUI = Bind<Transform>(this.transform.Find("RegisterUI"));
            //Inputs
            RegistAccountInputField = Bind<InputField>(RegisterUI.Find("Inputs/AccountInputField"));
            RegistPasswordInputField = Bind<InputField>(RegisterUI.Find("Inputs/PasswordInputField"));
            RegistPasswordAgainInputField = Bind<InputField>(RegisterUI.Find("Inputs/PasswordAgainInputField"));
            RegistInviteCodeInputField = Bind<InputField>(RegisterUI.Find("Inputs/InviteInputField"));
            RegistVerifyCodeInput = Bind<InputField>(RegisterUI.Find("Inputs/VerifyCodeInput"));
            //Others
            RegistButtonCancel = Bind<Button>(RegisterUI.Find("Others/ButtonCancel"));
            RegistButtonSure = Bind<Button>(RegisterUI.Find("Others/ButtonSure"));
            RegistButtonSend = Bind<Button>(RegisterUI.Find("Others/ButtonSend"));
            RegisterBk = Bind<Image>(RegisterUI.Find("Bks/SpriteBk"));

            LoadingUI = Bind<Transform>(this.transform.Find("LoadingUI"));

            //异地登陆界面
            OffsiteLoginUI = Bind<Transform>(this.transform.Find("CheckWindow"));
            OffsiteTextPhoneNum = Bind<Text>(OffsiteLoginUI.Find("bg/InputPanel/Title"));
            OffsiteVerifyInput = Bind<InputField>(OffsiteLoginUI.Find("bg/InputPanel/VerifyCodeInputField"));
            OffsiteButtonGetCode = Bind<Button>(OffsiteLoginUI.Find("bg/InputPanel/GetCodeButton"));
            OffsiteButtonSure = Bind<Button>(OffsiteLoginUI.Find("bg/ButtonSure"));
            OffsiteButtonCancel = Bind<Button>(OffsiteLoginUI.Find("bg/ButtonCancel"));

            //忘记密码界面
            FindPasswordUI = Bind<Transform>(this.transform.Find("FindPasswordWindow"));
            FindPsdPhoneInput = Bind<InputField>(FindPasswordUI.Find("bg/InputPanel/PhoneInputField"));
            FindPsdAccountInput = Bind<InputField>(FindPasswordUI.Find("bg/InputPanel/AccountInputField"));
            FindPsdVerifyInput = Bind<InputField>(FindPasswordUI.Find("bg/InputPanel/VerifyCodeInputField"));
            FindPsdButtonGetCode = Bind<Button>(FindPasswordUI.Find("bg/InputPanel/GetCodeButton"));
            FindPsdButtonSure = Bind<Button>(FindPasswordUI.Find("bg/ButtonSure"));
            FindPsdButtonCancel = Bind<Button>(FindPasswordUI.Find("bg/ButtonCancel"));

            //修改密码窗口
            ResetPassUI = Bind<Transform>(this.transform.Find("ResetPassWindow"));
            ResetPassText   = Bind<Text>(ResetPassUI.Find("bg/InputPanel/Text"));
            ResetPassNewPassInput = Bind<InputField>(ResetPassUI.Find("bg/InputPanel/NewPassInputField"));
            ResetPassSurePassInput = Bind<InputField>(ResetPassUI.Find("bg/InputPanel/SurePassInputField"));
            ResetPassButtonSure = Bind<Button>(ResetPassUI.Find("bg/ButtonSure"));
            ResetPassButtonCancel = Bind<Button>(ResetPassUI.Find("bg/ButtonCancel"));

            // Called last because it dereferences every field bound above.
            ClickEventBind();
        }

        private void ClickEventBind()
        {
            ButtonWeixinLogin.onClick.AddListener(ButtonWeixinLoginClick);
            ButtonNormalLogin.onClick.AddListener(ButtonNormalLoginClick);
            ButtonFastLogin.onClick.AddListener(ButtonFastLoginClick);
            ReturnMain.onClick.AddListener(ButtonRetuanMainClick);
            Forgetpassword.onClick.AddListener(FindPasswordButtonClick);
            LoginSavepsd.onValueChanged.AddListener(SavedPassword);
            LoginButtonLogin.onClick.AddListener(LoginButtonLoginClick);
            LoginButtonRegister.onClick.AddListener(LoginButtonRegisterClick);

            RegistButtonCancel.onClick.AddListener(RegistButtonCancelClick);
            RegistButtonSure.onClick.AddListener(RegistButtonSureClick);
            RegistButtonSend.onClick.AddListener(RegistButtonSendClick);

            // Keep the public strings in step with typing; the register account and password
            // listeners write the same Account and Password as the login ones, while the second
            // register password field has no listener and is only compared on submit.
            LoginAccountInputField.onValueChanged.AddListener((value) => { Account = value; });
            LoginPasswordInputField.onValueChanged.AddListener((value) => { Password = value; });
            RegistAccountInputField.onValueChanged.AddListener((value) => { Account = value; });
            RegistPasswordInputField.onValueChanged.AddListener((value) => { Password = value; });
            RegistInviteCodeInputField.onValueChanged.AddListener((value) => { InviteCode = value; });
            RegistVerifyCodeInput.onValueChanged.AddListener((value) => { VerifyCode = value; });

            OffsiteButtonGetCode.onClick.AddListener(OffsiteButtonRequestSMSClick);
            OffsiteButtonSure.onClick.AddListener(OffsiteButtonSureClick);
            OffsiteButtonCancel.onClick.AddListener(OffsiteButtonCancelClick);

            FindPsdButtonGetCode.onClick.AddListener(FindPasswordButtonGetSMSClick); //验证码
            FindPsdButtonSure.onClick.AddListener(FindPasswordButtonSureClick);
            FindPsdButtonCancel.onClick.AddListener(FindPasswordButtonCancelClick);

            ResetPassButtonSure.onClick.AddListener(ResetPasswordButtonSureClick);
            ResetPassButtonCancel.onClick.AddListener(ResetPasswordButtonCloseClick);

            // The WeChat button is hidden while the server config reports Apple review mode, and
            // fast login is shown only when the config enables it.
            ButtonWeixinLogin.gameObject.SetActive(!PlatFormConfig.Instance.PlatformServerConfig.IsAppleApproval);
            ButtonFastLogin.gameObject.SetActive(PlatFormConfig.Instance.PlatformServerConfig.ShowFastLogin);
        }

        /// <summary>
        /// Fetches the UserContent shared through GameController and sets this page's type, mode
        /// and collider flags.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            _Content = GameController.Instance.GetContent<UserContent>();
            this.type = UIType.Normal;
            this.mode = UIMode.DoNothing;
            this.uiCollider = UICollider.None;
        }

        /// <summary>
        /// Hides only the phone login and register panels, leaving the main button row visible; the
        /// find, reset, off-site and loading windows are left as they are.
        /// </summary>
        public override void Refresh()
        {
            NormalLoginUI.gameObject.SetActive(false);
            RegisterUI.gameObject.SetActive(false);

        }

        /// <summary>
        /// Subscribes four hall events; EventRemove drops the same four, and RequestGameListOver
        /// also drops the game-list one once a list arrives without bHasList set.
        /// </summary>
        protected override void EventBind()
        {
            AddListenEvent(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent, false);
            AddListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent, false);
            AddListenEvent(HNHallEventID.Hall_LoginHall_Event, OnLoginResult, false);
            AddListenEvent(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow, false);
        }

        protected override void EventRemove()
        {
            RemoveListenEvent(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent, false);
            RemoveListenEvent(HNHallEventID.Hall_LoginHall_Event, OnLoginResult, false);
            RemoveListenEvent(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow, false);
            RemoveListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent, false);
        }

        #region 点击事件

        /// <summary>
        /// Like the other socket logins, returns while isConneting is set, starts the timeout, then
        /// defers the WeChat request to SetSocketCallBack.
        /// </summary>
        private void ButtonWeixinLoginClick()
        {
            if (isConneting) return;
            TimeOut();
            SetSocketCallBack(()=>
            {
                _Content.LoginWX(WXCallBack);
            });
        }

        /// <summary>
        /// Only the failure popup is passed to Loom.DispatchToMainThread; on success just a tip is
        /// shown here.
        /// </summary>
        private void WXCallBack(bool isSucess,string content)
        {
            if (!isSucess)
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage(content,1);
                });
            }
            else
            {
                TextTipView.Instance.ShowTip("正在登陆..",3);
            }
        }

        /// <summary>
        /// Persists the remember-password toggle; turning it off also erases the stored hash, so
        /// the next visit prefills no password.
        /// </summary>
        private void SavedPassword(bool value)
        {
            HNDataSave.Instance.SetBool("SavedPassword", value);
            if (!value)
            {
                HNDataSave.Instance.SetString("password", string.Empty);
            }
        }

        /// <summary>
        /// Opens the phone login panel and prefills the last account. Setting the input texts fires
        /// their onValueChanged listeners, so Account and Password follow the prefilled values.
        /// </summary>
        private void ButtonNormalLoginClick()
        {
            ReturnMain.GetComponent<Image>().sprite = null;
            ShowLoginOrRegisterPanel(true);

            string accountCache = HNDataSave.Instance.GetString("account");
            LoginAccountInputField.text = accountCache;

            // With remembering on, the value put into the password field is the stored MD5 hash,
            // not the typed password; LoginButtonLoginClick detects this by equality. Setting isOn
            // raises SavedPassword(true) only if the toggle was off.
            if (HNDataSave.Instance.GetBool("SavedPassword"))
            {
                LoginPasswordInputField.text = HNDataSave.Instance.GetString("password");
                LoginSavepsd.isOn = true;
            }
        }

        /// <summary>
        /// Fast login reads no input; it only passes the same connecting guard and timeout before
        /// going through SetSocketCallBack.
        /// </summary>
        private void ButtonFastLoginClick()
        {
            if (isConneting) return;
            TimeOut();
            SetSocketCallBack(() =>
            {
                _Content.FastLogin();
            });
        }

        /// <summary>
        /// The background behind the login panel acts as a back button. It hides both panels and
        /// wipes their inputs, and emptying a non-empty field also clears the matching public
        /// string through its listener.
        /// </summary>
        private void ButtonRetuanMainClick()
        {
            NormalLoginUI.gameObject.SetActive(false);
            RegisterUI.gameObject.SetActive(false);

            ClearLoginInput();
            ClearRegisterInput();
        }

        /// <summary>
        /// Checks run in order: both fields filled, then a valid phone number per
        /// HNRegularTools.IsHandset. Only after both pass is the password hashed, saved and sent.
        /// </summary>
        private void LoginButtonLoginClick()
        {
            if (isConneting) return;
            if (string.IsNullOrEmpty(LoginAccountInputField.text) || string.IsNullOrEmpty(LoginPasswordInputField.text))
            {
                ShowPop("手机号或密码不能为空", 1f);
                return;
            }
            if (!HNRegularTools.IsHandset(LoginAccountInputField.text))
            {
                ShowPop("请输入合法的手机号");
                return;
            }

            // Example: with a hash saved and prefilled, Password equals the stored string and is
            // sent unchanged; if the user types 123456 instead, the two differ, so MD5 of 123456
            // is sent.
            Account = LoginAccountInputField.text;
            Password = LoginPasswordInputField.text;
            // A password filled in from the saved one is already the hash
            Md5Psd = Password == HNDataSave.Instance.GetString("password") ? Password : HNEnctryptTools.MD5Encrypt(Password);
            TimeOut();
            // Storage is updated before the request goes out: the hash is kept when the toggle is
            // on, otherwise the key is emptied.
            if (HNDataSave.Instance.GetBool("SavedPassword"))
            {
                HNDataSave.Instance.SetString("password", Md5Psd);
            }
            else
            {
                HNDataSave.Instance.SetString("password", string.Empty);
            }

            SetSocketCallBack(() =>
            {
                _Content.NormalLogin(Account, Md5Psd);
            });
        }

        /// <summary>
        /// Switches to the register panel; the login inputs keep their text, and so Account and
        /// Password still hold whatever was last typed in either panel.
        /// </summary>
        private void LoginButtonRegisterClick()
        {
            RegisterBk.GetComponent<Image>().sprite = null;
            ShowLoginOrRegisterPanel(false);
        }

        private void RegistButtonCancelClick()
        {
            ClearRegisterInput();
            ShowLoginOrRegisterPanel(true);
        }

        /// <summary>
        /// Validation order: phone present, phone format, both passwords present, then the two
        /// equal. The request sends the Account, Password, VerifyCode and InviteCode strings kept
        /// by the listeners, not the field texts read here, and the password goes as typed, not
        /// hashed.
        /// </summary>
        private void RegistButtonSureClick()
        {
            if (isConneting) return;
            if (string.IsNullOrEmpty(RegistAccountInputField.text))
            {
                ShowPop("请先输入手机号码!");
                return;
            }
            if (!HNRegularTools.IsHandset(RegistAccountInputField.text))
            {
                ShowPop("请输入合法的手机号");
                return;
            }
            if (string.IsNullOrEmpty(RegistPasswordInputField.text) || string.IsNullOrEmpty(RegistPasswordAgainInputField.text))
            {
                ShowPop("请输入密码");
                return;
            }
            if (RegistPasswordInputField.text != RegistPasswordAgainInputField.text)
            {
                ShowPop("两次输入的密码不一致");
                return;
            }

            TimeOut();
            SetSocketCallBack(() =>
            {
                _Content.Register(Account, Password, VerifyCode,InviteCode);
            }); 
        }

        /// <summary>
        /// Checks the register phone field only, then starts the shared 60-second countdown before
        /// sending. The buttons stay locked for the full minute even if the reply reports an error,
        /// because OnRequestSMSCallBack does not touch requstTime.
        /// </summary>
        private void RegistButtonSendClick()
        {
            if (isConneting) return;
            if(string.IsNullOrEmpty( RegistAccountInputField.text))
            {
                ShowPop("请先输入手机号码!");
                return;
            }
            if (!HNRegularTools.IsHandset(RegistAccountInputField.text))
            {
                ShowPop("请输入合法的手机号");
                return;
            }
            requstTime = 60;
            TextTipView.Instance.ShowTip("正在获取验证码，请稍后...", true);
            TimeOut();
            if (HNDataSave.Instance.GetBool("SavedPassword"))
            {
                HNDataSave.Instance.SetString("password", HNEnctryptTools.MD5Encrypt(Password));
            }
            // The phone number is read straight from the register field, and the reply goes to
            // OnRequestSMSCallBack like every other code request.
            _Content.RequestRegisterSMSCode(RegistAccountInputField.text, OnRequestSMSCallBack);
        }

        /// <summary>
        /// Opens the find-password window with all three inputs emptied each time.
        /// </summary>
        private void FindPasswordButtonClick()
        {
            FindPasswordUI.gameObject.SetActive(true);
            FindPsdPhoneInput.text = string.Empty;
            FindPsdAccountInput.text = string.Empty;
            FindPsdVerifyInput.text = string.Empty;
        }

        private void FindPasswordButtonCancelClick()
        {
            FindPasswordUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// Needs phone and account, with the phone format checked last. It then starts the
        /// countdown and asks for a code tied to that phone and account, handled by the shared SMS
        /// callback.
        /// </summary>
        private void FindPasswordButtonGetSMSClick()
        {
            if (string.IsNullOrEmpty(FindPsdPhoneInput.text))
            {
                ShowPop("请先输入手机号码!");
                return;
            }
            if (string.IsNullOrEmpty(FindPsdAccountInput.text))
            {
                ShowPop("请先输入游戏账号!");
                return;
            }
            if (!HNRegularTools.IsHandset(FindPsdPhoneInput.text))
            {
                ShowPop("请输入合法的手机号");
                return;
            }
            requstTime = 60;

            Debug.LogError("未实现功能");
            _Content.RequstSmsBindPhone(FindPsdPhoneInput.text, FindPsdAccountInput.text,OnRequestSMSCallBack);
        }

        /// <summary>
        /// Runs every frame. While the countdown is positive it subtracts the frame time, shows the
        /// whole seconds left (truncated) on all three send buttons and disables them. For example,
        /// 59.7 shows 59, and 0.4 shows 0 until the value reaches zero or below.
        /// </summary>
        private void Update()
        {
            if (requstTime > 0f)
            {
                requstTime -= Time.deltaTime;
                FindPsdButtonGetCode.transform.Find("Text").GetComponent<Text>().text = ((int)requstTime).ToString() ;
                OffsiteButtonGetCode.transform.Find("Text").GetComponent<Text>().text = ((int)requstTime).ToString();
                RegistButtonSend.transform.Find("Text").GetComponent<Text>().text = ((int)requstTime).ToString();

                FindPsdButtonGetCode.interactable = false;
                OffsiteButtonGetCode.interactable = false;
                RegistButtonSend.interactable = false;

            }
            else
            {
                FindPsdButtonGetCode.transform.Find("Text").GetComponent<Text>().text = "发送";
                OffsiteButtonGetCode.transform.Find("Text").GetComponent<Text>().text = "发送";
                RegistButtonSend.transform.Find("Text").GetComponent<Text>().text = "发送";

                FindPsdButtonGetCode.interactable = true;
                OffsiteButtonGetCode.interactable = true;
                RegistButtonSend.interactable = true;
            }
        }

        /// <summary>
        /// Checks phone presence, phone format, account and code, then sends them for verification.
        /// </summary>
        private void FindPasswordButtonSureClick()
        {
            if (string.IsNullOrEmpty(FindPsdPhoneInput.text))
            {
                ShowPop("请先输入手机号码!");
                return;
            }
            if (!HNRegularTools.IsHandset(FindPsdPhoneInput.text))
            {
                ShowPop("请输入合法的手机号");
                return;
            }
            if (string.IsNullOrEmpty(FindPsdAccountInput.text))
            {
                ShowPop("请先输入游戏账号!");
                return;
            }
            if (string.IsNullOrEmpty(FindPsdVerifyInput.text))
            {
                ShowPop("请输入验证码!");
                return;
            }

            // The three values are kept after the request so ResetPasswordButtonSureClick can send
            // them again with the new password once RequestCheckCallBack opens the reset window.
            _Content.RequestChangePassword(FindPsdPhoneInput.text, FindPsdAccountInput.text, FindPsdVerifyInput.text,RequestCheckCallBack);
            PhoneStr = FindPsdPhoneInput.text;
            Account = FindPsdAccountInput.text;
            VerifyCode = FindPsdVerifyInput.text;
        }

        /// <summary>
        /// Moves from the find-password window to the reset window and shows the account being
        /// reset. It empties the inputs of both windows, while PhoneStr, Account and VerifyCode
        /// keep their values for the change request.
        /// </summary>
        private void ShowResetPasswordWindow()
        {
            ResetPassText.text = Account;
            ResetPassUI.gameObject.SetActive(true);
            FindPasswordUI.gameObject.SetActive(false);

            FindPsdPhoneInput.text = string.Empty;
            FindPsdAccountInput.text = string.Empty;
            FindPsdVerifyInput.text = string.Empty;

            ResetPassNewPassInput.text = string.Empty;
            ResetPassSurePassInput.text = string.Empty;
        }

        /// <summary>
        /// Both new-password fields must be filled and equal. The new password is sent as an MD5
        /// hash, together with the phone, account and code stored by FindPasswordButtonSureClick.
        /// </summary>
        private void ResetPasswordButtonSureClick()
        {
            if (string.IsNullOrEmpty(ResetPassNewPassInput.text) ||
                string.IsNullOrEmpty(ResetPassSurePassInput.text))
            {
                ShowPop("请输入密码!");
                return;
            }
            if (ResetPassNewPassInput.text != ResetPassSurePassInput.text)
            {
                ShowPop("两次输入的密码不一致！");
                return;
            }

            _Content.RequestModifyPass(PhoneStr, Account, VerifyCode, HNEnctryptTools.MD5Encrypt(ResetPassNewPassInput.text), RequestChangeCallBack);
        }

        /// <summary>
        /// Also run after a successful change from RequestChangeCallBack, so the reset inputs are
        /// cleared whether the user cancels or succeeds.
        /// </summary>
        private void ResetPasswordButtonCloseClick()
        {
            ResetPassText.text = string.Empty;
            ResetPassNewPassInput.text = string.Empty;
            ResetPassSurePassInput.text = string.Empty;

            ResetPassUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// Requests a code for the phone that ShowOffsetWindow stored in Account, and starts the
        /// shared countdown.
        /// </summary>
        private void OffsiteButtonRequestSMSClick()
        {
            requstTime = 60;
            _Content.RequestExceptionLoginSMSCode(Account, OnRequestSMSCallBack);
        }

        /// <summary>
        /// Only checks that a code was typed, then logs in with that code and the phone kept in
        /// Account.
        /// </summary>
        private void OffsiteButtonSureClick()
        {
            if (string.IsNullOrEmpty(OffsiteVerifyInput.text))
            {
                ShowPop("请输入验证码!");
                return;
            }
            _Content.AccountLoginByPhone(Account, OffsiteVerifyInput.text);
        }

        private void OffsiteButtonCancelClick()
        {
            OffsiteLoginUI.gameObject.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Plays the UI select sound and shows the logging-in tip before any socket-based login.
        /// </summary>
        private void SetSocketCallBack(CallBack func)
        {
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            TextTipView.Instance.ShowTip("正在登陆..",4);
            // With a live connection the action runs immediately.
            if (PlatFormSocket.Instance.ConnectState)
            {
                func();
            }
            else
            {
                // Without a connection, a new GameObject named clientControl receives a
                // ClientControl whose Callback holds the action; running it is left to that
                // component.
                var goIo = new GameObject("clientControl");
                var con = goIo.AddComponent<ClientControl>();
                con.Callback = func;
            }
        }

        /// <summary>
        /// 展示登录或者注册界面
        /// </summary>
        /// <param name="isLoginShow">是否是展示登录界面</param>
        private void ShowLoginOrRegisterPanel(bool isLoginShow)
        {
            NormalLoginUI.gameObject.SetActive(isLoginShow);
            RegisterUI.gameObject.SetActive(!isLoginShow);
        }

        /// <summary>
        /// 清除登录输入框文字
        /// </summary>
        private void ClearLoginInput()
        {
            LoginAccountInputField.text = string.Empty;
            LoginPasswordInputField.text = string.Empty;
        }

        /// <summary>
        /// 清除注册输入框文字
        /// </summary>
        private void ClearRegisterInput()
        {
            RegistAccountInputField.text = string.Empty;
            RegistPasswordInputField.text = string.Empty;
            RegistPasswordAgainInputField.text = string.Empty;
            RegistVerifyCodeInput.text = string.Empty;
            RegistInviteCodeInputField.text = string.Empty;
        }

        #region nettypedown

        /// <summary>
        /// Clears the connecting flag. On success it logs straight in with the user name and
        /// password carried by the register event; otherwise it shows the event's tip.
        /// </summary>
        private void HandlerRegisterResultEvent(IEvent evt)
        {
            HNRegisterHallNoticeEvent _event = evt as HNRegisterHallNoticeEvent;
            bool result = _event.IsSuccess;
            string str = _event.tip;
            isConneting = false;
            if (result)
            {
                //登录
                _Content.FastLoginByRegisterInfo(_event.UserName,_event.PassWord);
            }
            else
            {
                ShowPop(str);
            }
        }

        /// <summary>
        /// Clears the connecting flag so the login buttons respond again. A failure shows the
        /// event's code tip in a message box; success only shows a short popup, and moving on is
        /// left to the game-list event.
        /// </summary>
        private void OnLoginResult(IEvent evt)
        {
            isConneting = false;
            HNLoginHallNoticeEvent _event = evt as HNLoginHallNoticeEvent;
            string str = _event.CodeTip;
            bool isSuccess = _event.IsSuccess;
            if (isSuccess)
            {
                ShowPop("登录成功", 0f);
            }
            else
            {
                MessageBox.Show(str);
                return;
            }
        }
        //处理获取房间列表完毕事件
        private void HandlerHallRequestGameListFinishedEvent(IEvent evt)
        {
            // The loading panel is shown before RequestGameListOver decides anything, so it
            // appears on every game-list event this page receives.
            OnGetGameListOverEvent(evt);
            RequestGameListOver(evt);
        }

        void OnDestroy()
        {
            Debug.Log(string.Empty);
        }

        //登陆成功，获取房间列表成功
        private void RequestGameListOver(IEvent evt)
        {
            // An event with bHasList set returns early and keeps the subscription.
            HNHallRequestGameListFinishedEvent _event = evt as HNHallRequestGameListFinishedEvent;
            if (_event.bHasList)
            {
                return;
            }
            // For a list event without bHasList, this hides the tip, removes the handler so later
            // list events are ignored, and tells the game controller that login is complete.
            HideTextTip();
            //处理大厅请求游戏列表结束事件
            RemoveListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent,false);
            _Content.gameController.OnLoginComplate();
        }

        private void OnGetGameListOverEvent(IEvent evt)
        {
            NormalLoginUI.gameObject.SetActive(false);
            RegisterUI.gameObject.SetActive(false);
            LoadingUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shared by all send-code requests. It clears the connecting flag and the tip, then reads
        /// the JSON body: rs equal to the string 0 means the code was sent, and any other value
        /// shows msg.
        /// </summary>
        private void OnRequestSMSCallBack(HNHttpDwon down)
        {
            isConneting = false;
            HideTextTip();
            if (down.HaveError)
            {
                ShowPop("收到的包有异常");

            }
            else
            {
                try
                {
                    string reader = down.GetResponseText();
                    // A body that is not a JSON object, or that lacks rs or msg, throws inside the
                    // try and is only logged, so the user sees no popup.
                    Dictionary<string, object> templist = MiniJSON.HNJson.Deserialize(reader) as Dictionary<string, object>;
                    object rs = templist["rs"];
                    object msg = templist["msg"];

                    if (rs.ToString() == "0")
                    {
                        ShowPop("短信发送成功");
                    }
                    else
                    {
                        ShowPop(msg.ToString());
                    }
                }
                catch (Exception exception)
                {
                    HNLogger.Log((exception.Message + "/n/n" + exception.StackTrace), null, null);
                }
            }
        }

        /// <summary>
        /// Reply to the code check. On a transport error only a log line is written and the tip
        /// stays visible. Otherwise rs 0 opens the reset window through Loom.DispatchToMainThread,
        /// and any other rs shows msg.
        /// </summary>
        private void RequestCheckCallBack(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");

            }
            else
            {
                HideTextTip();
                try
                {
                    string reader = down.GetResponseText();
                    Dictionary<string, object> templist = MiniJSON.HNJson.Deserialize(reader) as Dictionary<string, object>;
                    object rs = templist["rs"];
                    object msg = templist["msg"];

                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(ShowResetPasswordWindow);
                    }
                    else
                    {
                        ShowPop(msg.ToString(), 1f);
                    }
                }
                catch (Exception exception)
                {
                    HNLogger.Log((exception.Message + "/n/n" + exception.StackTrace), null, null);
                }
                string reader2 = down.GetResponseText();
            }
        }

        /// <summary>
        /// Reply to the password change. rs 0 shows a success popup and closes the reset window
        /// through Loom.DispatchToMainThread, clearing its inputs; other values show msg, and parse
        /// failures are only logged.
        /// </summary>
        private void RequestChangeCallBack(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");

            }
            else
            {
                HideTextTip();
                try
                {
                    string reader = down.GetResponseText();
                    Dictionary<string, object> templist = MiniJSON.HNJson.Deserialize(reader) as Dictionary<string, object>;
                    object rs = templist["rs"];
                    object msg = templist["msg"];

                    if (rs.ToString() == "0")
                    {
                        ShowPop("修改密码成功!", 1f);
                        Loom.DispatchToMainThread(ResetPasswordButtonCloseClick);
                    }
                    else
                    {
                        ShowPop(msg.ToString(), 1f);
                    }
                }
                catch (Exception exception)
                {
                    HNLogger.Log((exception.Message + "/n/n" + exception.StackTrace), null, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs on the off-site login event. It shows the event's phone in the window title, keeps
        /// it in Account for the code and login requests, and empties the code field before opening
        /// the window.
        /// </summary>
        private void ShowOffsetWindow(IEvent evt)
        {
            OffsetLoginEvent _event = evt as OffsetLoginEvent;
            OffsiteTextPhoneNum.text = _event.phone;
            Account =  _event.phone;
            OffsiteVerifyInput.text = String.Empty;
            OffsiteLoginUI.gameObject.SetActive(true);
        }

    }
}
