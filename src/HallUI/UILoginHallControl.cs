/*
 * Runs the login scene: it finds its panels, buttons and input fields by child path, then switches
 * between the main menu, normal login, register and loading panels. Login, registration, visitor
 * and WeChat/QQ requests all follow one pattern. If the platform socket is connected, the request
 * is sent at once; otherwise a new ClientControl object is created and the request is handed to it
 * as its Callback. Results come back as EventCenter events, subscribed in OnEnable and removed in
 * OnDisable. A successful login requests the game list and then loads the Hall scene. The shared
 * fields account, psd and md5PWD carry credentials between the input handlers, the requests and
 * the result handlers, while isLogining and clickRegister stop repeated clicks from sending
 * duplicate requests.
 */
using ClientPlat;
using DG.Tweening;

using EventHandleModel;

using AssetsManager;

using MMT;

using System;
using System.Collections;
using System.Collections.Generic;
using PackageManager = ClientPlat.PackageManager;

using Tools;

using UnityEngine;

using HallEvent;

using GameAdapter;

using UnityEngine.UI;


using GarreTro;

using MiniJSON;
using UnityEngine.SceneManagement;

namespace HallUI
{
    /// <summary>
    /// Expects the child hierarchy looked up in BindUIElements. Transform.Find returns null for a
    /// missing path, so a renamed or missing child throws NullReferenceException in Awake, before
    /// any panel is shown.
    /// </summary>
    public class UILoginHallControl : MonoBehaviour
    {
        #region UI组件元素

        //Loading界面相关
        private MobileMovieTexture moblieMovie;
        /// <summary>
        /// These belong to the older animated layout. They are assigned only in FindChild, and
        /// PlayTween, PlayEndTween and the particle helpers read them.
        /// </summary>
        private Transform Login_front;
        private RectTransform interaction;
        private RectTransform Top;
        private RectTransform Buttons;
        private Transform Bg_girl;

        //login
        private Transform LoginUI;
        private Transform RegisterUI;
        private Toggle SavePass;
        private Button ForgetPsdButton;
        private InputField LoginAccountInput;
        private InputField LoginPasswordInput;

        //登陆界面元素
        private Transform ButtonLogin;
        private Button SureLoginButton;
        private Button GotoRegisterButton;
        private Button VisitorButton;
        private ParticleSystem LoginUIParticle;
        private Button LoginBackgroundButton;

        private Button webChatLoginBtn;
        private Button QQLoginBtn;

        //注册界面元素
        private InputField RegisterAccountInput;
        private InputField RegisterPassInput;
        private InputField RegisterNickInput;
        private InputField RegisterAgencyInput;

        private Button ReturnLoginButton;
        private Button SureRegisterButton;
        private Transform ButtonRegister;
        private ParticleSystem RegisterUIParticle;

        //新UI元素
        private RectTransform LoginMainUI;

        //登录主界面元素
        private Button BtnWeixinLogin;
        private Button BtnNormalLogin;
        private Button BtnFastLogin;

        //普通登录界面元素
        private RectTransform NormalLoginUI;
        private Image NormalLoginUIBK;

        private InputField accountInputLogin;
        private InputField psdInputLogin;
        private Button BtnForgetPsdLogin;
        private Toggle ToggleSavedPsd;
        private Button BtnLoginLogin;
        private Button BtnRegisterLogin;

        //注册界面元素
        private RectTransform NormalRegisterUI;
        private Image NormalRegisterUIBK;

        private InputField accountInputRegister;
        private InputField psdInputRegister;
        private InputField againInputRegister;
        private InputField verifyInputRegister;
        private Transform AutoLoginPanel;

        private Toggle ToggleRead;
        private Button BtnCancelRegister;
        private Button BtnSureRegister;
        private Button BtnVerifyRegister;

        //登录Loading界面元素
        private RectTransform NormalLoadingUI;

        //游戏升级提示界面
        private Button BtnSureCheck;
        private Button BtnCloseCheck;
        private Button BtnGetCodeCheck;

        /// <summary>  
        /// 找回密码检查 
        /// </summary>

        public bool FindPasswordCheck = false;
        /// <summary>  
        /// 绑定界面   
        /// </summary>

        public UIFindPassword bindPhoneWindow;
        /// <summary>   
        /// 重置密码界面
        /// </summary>  

        public UIResetPassword resetPassword;

        #endregion

        private ParticleSystem clickEffect;
        private int VerifyCodeType = 1; // 1为注册短信 2为修改绑定短信  3为解绑短信  4为找回密码短信5 游戏登录短信验证 -1要为异常处理 需要跟服务器确认

        /// <summary>
        /// The account in use. It is set by SaveAccount on end edit, restored from saved data in
        /// MainShowLoginUI and AutoLogin, set by register validation and replaced by the server's
        /// user name on a successful register event. Logining sends it, and the check window and
        /// SMS re-send button read it.
        /// </summary>
        private string account;
        /// <summary>
        /// Holds the password as typed, except after a restore from saved data. In that case it
        /// holds the stored hash, the same string as md5PWD, and Logining relies on that equality
        /// to avoid hashing the hash again.
        /// </summary>
        private string psd;
        /// <summary>
        /// The hashed password that is sent to the server and persisted under "md5PWD", and under
        /// "psd" when saving is enabled.
        /// </summary>
        private string md5PWD;
        private string nick;
        private bool isBoy;
        private bool isGirl;
        private string verifyCode;

        /// <summary>
        /// In-memory state of the save-password toggle. It is written to storage only in
        /// HandlerLoginResultEvent after a successful login.
        /// </summary>
        private bool IsSavePsd;
        /// <summary>
        /// When this is non-empty, Registering sends only an agency check, and the actual register
        /// request waits for HandlerAgencyRightFulEvent.
        /// </summary>
        private string agency;
        /// <summary>
        /// Blocks repeated login clicks. It is set before a login request and cleared by TimeOut,
        /// by the login result, by the check window, and at the start of both register actions.
        /// </summary>
        private bool isLogining;

        //点击了注册按钮
        private bool clickRegister = false;
        //注册成功
        private bool ResgisterSucess = false;
        /// <summary>
        /// True while the older layout shows its login form. ReDo uses it to choose between
        /// retrying login and visitor registration, and ShowLoginUI uses it to play the click
        /// effect only when coming back from the register form.
        /// </summary>
        private bool isLoginUI = true;

        //获取到游戏列表
        private bool GameListComeOver = false;

        #region 发送验证码
        /// <summary>
        /// Seconds left on the shared SMS send countdown. Request methods set it to 60, failure
        /// callbacks set it to 0, and Update counts it down.
        /// </summary>
        private float requestedTime;

        #endregion
        /// <summary>
        /// Awake runs before OnEnable, so binding here guarantees that the fields OnEnable uses
        /// (verifyInputRegister, BtnVerifyRegister and the buttons in AddEvent) are already
        /// assigned.
        /// </summary>
        private void Awake()
        {
            // Only an unset run state is overwritten here; Start later sets InLogin
            // unconditionally.
            if (UIQuitGameControl.RunState == GameRunState.None)
            {
                UIQuitGameControl.RunState = GameRunState.InLogin;
            }
            BindUIElements();
            AssetAutoDown.Instance.StartAutoDown();
            PackageManager.Instance.DeletePackage();
        }

        void Update()
        {
            // Both send buttons share one countdown, so a request from either button locks both.
            // For example, at 59.6 seconds the label shows "发送(59)", because the cast truncates
            // toward zero.
            if (requestedTime > 0)
            {
                requestedTime -= Time.deltaTime;
                BtnVerifyRegister.GetComponentInChildren<Text>().text = "发送(" + (int)requestedTime + ")";
                BtnVerifyRegister.interactable = false;
                BtnGetCodeCheck.GetComponentInChildren<Text>().text = "发送(" + (int)requestedTime + ")";
                BtnGetCodeCheck.interactable = false;
            }
            else
            {
                // While idle, this branch runs every frame, so it re-enables both buttons and
                // resets their labels each frame, overwriting any other change to them.
                BtnVerifyRegister.interactable = true;
                BtnVerifyRegister.GetComponentInChildren<Text>().text = "发送";

                BtnGetCodeCheck.interactable = true;
                BtnGetCodeCheck.GetComponentInChildren<Text>().text = "发送";
            }
        }

        /// <summary>
        /// Event subscriptions pair with RemoveEventListener in OnDisable. The register panel's
        /// code input and send button are re-shown on every enable.
        /// </summary>
        void OnEnable()
        {
            AddEvent();
            AddEventListener();

            verifyInputRegister.gameObject.SetActive(true);
            BtnVerifyRegister.gameObject.SetActive(true);
        }

        #region 新版本

        /// <summary>
        /// Every path is relative to this object's transform, and each lookup dereferences its
        /// result at once, so the hierarchy must match exactly.
        /// </summary>
        private void BindUIElements()
        {
            LoginMainUI = transform.Find("LoginMainUI") as RectTransform;
            BtnWeixinLogin = LoginMainUI.Find("Button_Weixin").GetComponent<Button>();
            BtnNormalLogin = LoginMainUI.Find("Button_Normal").GetComponent<Button>();
            BtnFastLogin = LoginMainUI.Find("Button_Fast").GetComponent<Button>();

            AutoLoginPanel = transform.Find("AutoLogin");
            // The auto-login panel's first child button hides the panel. AutoLogin checks
            // activeSelf after its wait, so clicking this button cancels the pending auto login.
            AutoLoginPanel.GetComponentInChildren<Button>().onClick.AddListener(AutoLoginHide);

            NormalLoginUI = transform.Find("NormalLoginUI") as RectTransform;
            // The two panel backgrounds are kept so that MainShowLoginUI can swap in a blurred
            // screenshot sprite.
            NormalLoginUIBK = NormalLoginUI.Find("Bks/SpriteBk").GetComponent<Image>();

            accountInputLogin = NormalLoginUI.Find("Inputs/AccountInputField").GetComponent<InputField>();
            psdInputLogin = NormalLoginUI.Find("Inputs/PasswordInputField").GetComponent<InputField>();
            BtnForgetPsdLogin = NormalLoginUI.Find("Others/Forgetpassword").GetComponent<Button>();
            ToggleSavedPsd = NormalLoginUI.Find("Others/Savepsd").GetComponent<Toggle>();
            BtnLoginLogin = NormalLoginUI.Find("Others/Button_Login").GetComponent<Button>();
            BtnRegisterLogin = NormalLoginUI.Find("Others/Button_Register").GetComponent<Button>();

            NormalRegisterUI = transform.Find("RegisterUI") as RectTransform;
            NormalRegisterUIBK = NormalRegisterUI.Find("Bks/SpriteBk").GetComponent<Image>();

            accountInputRegister = NormalRegisterUI.Find("Inputs/AccountInputField").GetComponent<InputField>();
            psdInputRegister = NormalRegisterUI.Find("Inputs/PasswordInputField").GetComponent<InputField>();
            againInputRegister = NormalRegisterUI.Find("Inputs/PasswordAgainInputField").GetComponent<InputField>();
            verifyInputRegister = NormalRegisterUI.Find("Inputs/VerifyCodeInput").GetComponent<InputField>();
            ToggleRead = NormalRegisterUI.Find("Others/HasRead").GetComponent<Toggle>();
            BtnCancelRegister = NormalRegisterUI.Find("Others/Button_Cancel").GetComponent<Button>();
            BtnSureRegister = NormalRegisterUI.Find("Others/Button_Sure").GetComponent<Button>();
            BtnVerifyRegister = NormalRegisterUI.Find("Others/Button_Send").GetComponent<Button>();

            // This is the dark background of the new login panel; clicking it returns to the main
            // menu.
            LoginBackgroundButton = NormalLoginUI.Find("Bks/Bk_Black").GetComponent<Button>();


            NormalLoadingUI = transform.Find("LoadingUI") as RectTransform;
            //保密单按钮
            BtnSureCheck = transform.Find("CheckWindow/bg/SureButton").GetComponent<Button>();
            BtnCloseCheck = transform.Find("CheckWindow/bg/CloseButton").GetComponent<Button>();

            BtnGetCodeCheck = transform.Find("CheckWindow/bg/InputPanel/GetCodeButton").GetComponent<Button>();

            // The WeChat button is hidden whenever the platform configuration reports
            // IsAppleApproval.
            BtnWeixinLogin.gameObject.SetActive(!PlatFormConfig.Instance.PlatformServerConfig.IsAppleApproval);
        }

        /// <summary>
        /// Wires the new layout's buttons and inputs. The login fields update account and psd only
        /// when editing ends, not on each keystroke.
        /// </summary>
        private void AddEvent()
        {
            //添加回调
            BtnWeixinLogin.onClick.AddListener(WebChatLogin);
            BtnFastLogin.onClick.AddListener(FastRegister);
            BtnNormalLogin.onClick.AddListener(MainShowLoginUI);
            // 找回密码
            BtnForgetPsdLogin.onClick.AddListener(FogotPass);

            //登录界面的输入框
            accountInputLogin.onEndEdit.AddListener(SaveAccount);
            psdInputLogin.onEndEdit.AddListener(SavePsd);
            BtnLoginLogin.onClick.AddListener(OnClickUILoginBtnLogin);
            BtnRegisterLogin.onClick.AddListener(OnClickUILoginBtnRegister);
            LoginBackgroundButton.onClick.AddListener(OnClickLoginBackgroundButton);

            BtnCancelRegister.onClick.AddListener(OnClickUIRegisterBtnCancel);
            BtnSureRegister.onClick.AddListener(OnClickUIRegisterBtnSure);
            BtnVerifyRegister.onClick.AddListener(RequestVerifyCode);

            BtnSureCheck.onClick.AddListener(SendLoginInfo);
            BtnCloseCheck.onClick.AddListener(CloseCheckWindow);

            //重新获取验证码
            BtnGetCodeCheck.onClick.AddListener(() => { RequstSmsCheck(account); });

            // Resetting this flag on every enable makes the forgot-password button open the
            // phone-check window first, not the reset window.
            FindPasswordCheck = false;
        }

        /// <summary>
        /// Shows only the main menu panel and hides the login, register and loading panels.
        /// </summary>
        private void MainUIShow()
        {
            LoginMainUI.gameObject.SetActive(true);

            NormalLoginUI.gameObject.SetActive(false);

            NormalRegisterUI.gameObject.SetActive(false);

            NormalLoadingUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the normal login panel. It blurs the background once for both login and register
        /// panels, restores the saved account, and restores the saved password state.
        /// </summary>
        private void MainShowLoginUI()
        {
            var mySprite = FrostedGlassPanel.Instance.BackgroundGaussian();
            NormalLoginUIBK.sprite = mySprite;
            NormalRegisterUIBK.sprite = mySprite;

            string localAccount = Tools.HNDataSave.Instance.GetString("account");
            if (!string.IsNullOrEmpty(localAccount))
            {
                account = localAccount;
                accountInputLogin.text = account;
            }

            IsSavePsd = Tools.HNDataSave.Instance.GetBool("IsSavePsd");
            // Listeners are removed before isOn is assigned, so the programmatic change does not
            // run SavePassword. Re-adding the listener afterwards also keeps one listener per
            // open.
            ToggleSavedPsd.onValueChanged.RemoveAllListeners();
            ToggleSavedPsd.isOn = IsSavePsd;
            ToggleSavedPsd.onValueChanged.AddListener(SavePassword);
            if (IsSavePsd)
            {
                // The "psd" key holds the hash written by HandlerLoginResultEvent, so psd and
                // md5PWD become the same hash string here, and Logining sends it unchanged.
                md5PWD = psd = Tools.HNDataSave.Instance.GetString("psd");
                psdInputLogin.text = psd;
            }

            LoginMainUI.gameObject.SetActive(false);
            NormalLoginUI.gameObject.SetActive(true);
            NormalRegisterUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// New-layout login. Unlike Login it does not check the account format or lock the button;
        /// isLogining alone blocks repeats until TimeOut or a result event clears it.
        /// </summary>
        private void OnClickUILoginBtnLogin()
        {
            if (isLogining)
            {
                return;
            }
            HNAudioResource.Instance.PlayUISelect();

            ///密码或者账号为空时弹出提示
            if (string.IsNullOrEmpty(psd) || string.IsNullOrEmpty(account))
            {
                MessageBox.Show("请填写帐号和密码后再登录");
                return;
            }

            //当前最新
            isLogining = true;

            ///调用平台服务器登录
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                // Already connected, so the login request is sent directly.
                Logining();
            }
            else
            {
                // Not connected, so Logining is handed to a new ClientControl object as its
                // Callback instead of being called here.
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = Logining;
            }
        }


        /// <summary>
        /// Returns from the normal login panel to the main menu.
        /// </summary>
        private void OnClickLoginBackgroundButton()
        {
            NormalLoginUI.gameObject.SetActive(false);
            LoginMainUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clears the register form's account and password fields but leaves the verification code
        /// field as it was.
        /// </summary>
        private void OnClickUILoginBtnRegister()
        {
            accountInputRegister.text = string.Empty;
            psdInputRegister.text = string.Empty;
            againInputRegister.text = string.Empty;

            LoginMainUI.gameObject.SetActive(false);
            NormalLoginUI.gameObject.SetActive(false);
            NormalRegisterUI.gameObject.SetActive(true);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its message and stops. For
        /// example, a valid phone with password "abc12" fails the length check (5 &lt; 6) before
        /// the confirmation is compared. A matching 21-character password fails the 20-character
        /// limit.
        /// </summary>
        private void OnClickUIRegisterBtnSure()
        {
            // Clears any pending login guard so that the login button works again if registration
            // is abandoned.
            isLogining = false;

            if (clickRegister)
            {
                return;
            }

            HNAudioResource.Instance.PlayUISelect();

            // These locals shadow the fields of the same name; the fields are written only after
            // every check has passed.
            string account = accountInputRegister.text;
            string password = psdInputRegister.text;
            string again = againInputRegister.text;
            string verifyCode = verifyInputRegister.text;

            if (string.IsNullOrEmpty(account))
            {
                PopMessageView.Instance.ShowPopMessage("请填写帐号!");
                return;
            }
            else if (string.IsNullOrEmpty(password))
            {
                PopMessageView.Instance.ShowPopMessage("请填写密码!");
                return;
            }
            else if (!HNRegularTools.IsHandset(account))
            {
                PopMessageView.Instance.ShowPopMessage("请填写正确的手机号");
                return;
            }
            else if (password.Length < 6)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最少为{0}个字符!", 6));
                return;
            }
            else if (password.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最多为{0}个字符!", 20));
                return;
            }
            else if (string.IsNullOrEmpty(again))
            {
                PopMessageView.Instance.ShowPopMessage("请再次填写密码!");
                return;
            }
            else if (again != password)
            {
                PopMessageView.Instance.ShowPopMessage("两次填写的密码不一致");
                return;
            }
            this.account = account;
            this.psd = password;
            // Only the hash is kept for the request; psd keeps the plain text.
            md5PWD = HNEnctryptTools.MD5Encrypt(password);
            // The verification code is not validated here; an empty code is passed to
            // AccountRegister as it is.
            this.verifyCode = verifyCode;

            // Set before sending, so further clicks are ignored until a failed register, failed
            // login, failed agency check or failed SMS check resets it.
            clickRegister = true;
            GoRegistering();
        }

        /// <summary>
        /// Same connect-or-defer pattern as login, with Registering as the deferred action.
        /// </summary>
        private void GoRegistering()
        {
            //发送注册请求
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                Registering();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = Registering;
            }
        }

        /// <summary>
        /// Handles the HTTP response of an SMS code check. On "rs" equal to "0" it continues to
        /// GoRegistering; otherwise it shows the server's "msg". UI work and the follow-up request
        /// are queued to the main thread through Loom.
        /// </summary>
        private void VerifyCodeCheckCallBack(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                // Resetting the flag lets the user press register again after the check service
                // fails.
                clickRegister = false;

                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("短信验证不可用", 1);
                }, false, true);
                return;
            }

            try
            {
                string responseText = down.GetResponseText();
                Dictionary<string, object> message = HNJson.Deserialize(responseText) as Dictionary<string, object>;

                // A missing key throws KeyNotFoundException, and a non-object JSON reply makes
                // message null. Both are caught below, where clickRegister is reset and the error
                // is logged.
                object vercode = message["rs"];
                object msg = message["msg"];
                if (vercode.ToString() == "0")
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        GoRegistering();
                    }, false, true);
                }
                else
                {
                    clickRegister = false;
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(msg.ToString(), 1);
                    }, false, true);
                }
            }
            catch (Exception e)
            {
                clickRegister = false;
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Goes back through MainShowLoginUI, which also reloads the saved account and password
        /// state.
        /// </summary>
        private void OnClickUIRegisterBtnCancel()
        {
            //返回登录界面
            MainShowLoginUI();
        }

        /// <summary>
        /// Hides every other panel and shows the loading panel; it is used once the game list has
        /// arrived.
        /// </summary>
        private void MainUIShowLoadingUI()
        {
            LoginMainUI.gameObject.SetActive(false);

            NormalLoginUI.gameObject.SetActive(false);

            NormalRegisterUI.gameObject.SetActive(false);

            NormalLoadingUI.gameObject.SetActive(true);
        }

        #region 发送验证码

        /// <summary>
        /// The phone format is checked before anything is sent. The 60-second countdown starts
        /// before the HTTP request, and the failure callbacks reset it to 0.
        /// </summary>
        private void RequestVerifyCode()
        {
            if (string.IsNullOrEmpty(accountInputRegister.text))
            {
                PopMessageView.Instance.ShowPopMessage("请先输入手机号码!");
                return;
            }
            if (!HNRegularTools.IsHandset(accountInputRegister.text))
            {
                PopMessageView.Instance.ShowPopMessage("请输入合法的手机号");
                return;
            }

            requestedTime = 60;
            TextTipView.Instance.ShowTip("正在获取验证码，请稍后...", true);
            RequstSmsBindPhone(accountInputRegister.text);
        }

        /// <summary>
        /// Builds the registration-code URL from WebConfig and starts a GET request, with
        /// RequestPhoneCallback as the completion handler.
        /// </summary>
        public void RequstSmsBindPhone(string phoneStr)
        {
            string Url = WebConfig.Instance.GetRegistCodeUrl(phoneStr);
            var down = HNHttpDwon.DoGet(Url, RequestPhoneCallback);
            down.StartDown();
        }

        private void RequestPhoneCallback(HNHttpDwon down)
        {
            // On a transport error, the waiting tip is hidden, a message is shown and the
            // countdown is cleared so that the user can send again at once.
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");
                Loom.DispatchToMainThread(() =>
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("短信验证不可用", 1);
                    requestedTime = 0;
                }, false, true);
                return;
            }

            // The tip is hidden for any response that arrived, before parsing. If parsing then
            // throws, the error is only logged and the countdown keeps running.
            Loom.DispatchToMainThread(TextTipView.Instance.Hide, false, true);

            try
            {
                string responseText = down.GetResponseText();
                Dictionary<string, object> message = HNJson.Deserialize(responseText) as Dictionary<string, object>;

                // "rs" equal to "0" means the SMS was sent; any other value shows the server's
                // "msg" and clears the countdown.
                object codeStr = message["rs"];
                object msg = message["msg"];
                if (codeStr.ToString() == "0")
                {
                    //验证短信发送成功
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("短信发送成功", 1);
                    }, false, true);
                }
                else
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(msg.ToString(), 1);
                        requestedTime = 0;
                    }, false, true);
                    //验证短信发送失败  清零
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
            }
        }
        #endregion


        #endregion
        /// <summary>
        /// 查找游戏场景里的对象，为了方便下面代码快速开发
        /// </summary>
        private void FindChild()
        {
            // Binds the older layout under login_front and registers its listeners directly,
            // unlike BindUIElements, which leaves wiring to AddEvent.
            Login_front = this.transform.Find("login_front");
            Top = Login_front.Find("Top").GetComponent<RectTransform>();
            Buttons = Login_front.Find("Buttons").GetComponent<RectTransform>();
            interaction = Login_front.Find("interaction").GetComponent<RectTransform>();

            Bg_girl = Login_front.Find("girl");

            LoginUI = interaction.Find("login");
            LoginUIParticle = LoginUI.Find("background/border/e").GetComponent<ParticleSystem>();
            LoginAccountInput = LoginUI.Find("AccountInputField").GetComponent<InputField>();
            // Both layouts feed the same SaveAccount and SavePsd handlers, so the account and psd
            // fields hold the last value edited in either layout.
            LoginAccountInput.onEndEdit.AddListener(SaveAccount);
            LoginPasswordInput = LoginUI.Find("PassInputField").GetComponent<InputField>();
            LoginPasswordInput.onEndEdit.AddListener(SavePsd);
            SavePass = LoginUI.Find("other/Savepsd").GetComponent<Toggle>();
            SavePass.onValueChanged.AddListener(SavePassword);
            ForgetPsdButton = LoginUI.Find("other/Forgetpassword").GetComponent<Button>();
            ForgetPsdButton.onClick.AddListener(FogotPass);

            RegisterUI = interaction.Find("register");
            RegisterUIParticle = RegisterUI.Find("background/border/e").GetComponent<ParticleSystem>();
            RegisterAccountInput = RegisterUI.Find("AccountInputField").GetComponent<InputField>();
            RegisterAccountInput.onEndEdit.AddListener(SaveAccount);
            RegisterPassInput = RegisterUI.Find("PassInputField").GetComponent<InputField>();
            RegisterPassInput.onEndEdit.AddListener(SavePsd);
            RegisterNickInput = RegisterUI.Find("NickInputField").GetComponent<InputField>();
            RegisterNickInput.onEndEdit.AddListener(SaveNick);
            RegisterAgencyInput = RegisterUI.Find("AgencyInputField").GetComponent<InputField>();
            RegisterAgencyInput.onEndEdit.AddListener(SaverAgency);
            ButtonLogin = Buttons.Find("login");
            SureLoginButton = ButtonLogin.Find("loginButton").GetComponent<Button>();
            SureLoginButton.onClick.AddListener(Login);
            GotoRegisterButton = ButtonLogin.Find("RegisterButton").GetComponent<Button>();
            GotoRegisterButton.onClick.AddListener(ShowRegisterUI);
            VisitorButton = ButtonLogin.Find("OtherButton").GetComponent<Button>();
            VisitorButton.onClick.AddListener(FastRegister);
            ButtonRegister = Buttons.Find("Register");
            ReturnLoginButton = ButtonRegister.Find("returnButton").GetComponent<Button>();
            ReturnLoginButton.onClick.AddListener(ReturnLogin);
            SureRegisterButton = ButtonRegister.Find("SureButton").GetComponent<Button>();
            SureRegisterButton.onClick.AddListener(Register);

            clickEffect = transform.Find("guangbo").GetComponent<ParticleSystem>();

            webChatLoginBtn = ButtonLogin.Find("WeiXinBtn").GetComponent<Button>();
            webChatLoginBtn.onClick.AddListener(OnClickWebBtn);

            QQLoginBtn = ButtonLogin.Find("QQLoginBtn").GetComponent<Button>();
            QQLoginBtn.onClick.AddListener(OnClickQQBtn);

            // The WeChat and QQ buttons are hidden in the Windows player.
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                ButtonLogin.Find("WeiXinBtn").gameObject.SetActive(false);
                ButtonLogin.Find("QQLoginBtn").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called after a WeChat authorization is deleted. It ignores its arguments and starts a
        /// fresh authorization that reports back to AuthLoginCallback.
        /// </summary>
        public void DeleteAuthCallback(Platform platform, int stCode, Dictionary<string, string> message)
        {
            GarreTro.Social.Authorize(platform, AuthLoginCallback);
        }

        /// <summary>
        /// Handles the social SDK result. Status 200 with no WeChat error continues to platform
        /// registration, and any other status shows a failure message.
        /// </summary>
        public void AuthLoginCallback(Platform platform, int stCode, Dictionary<string, string> message)
        {
            if (stCode == 200)
            {
                // When WeChat returns errcode "40001", the stored authorization is deleted, and
                // DeleteAuthCallback then authorizes again.
                if (platform == Platform.WEIXIN && message.ContainsKey("errcode") && message["errcode"] == "40001")
                {
                    HNLogger.LogError("微信返回了40001");
                    GarreTro.Social.DeleteAuthorization(Platform.WEIXIN, DeleteAuthCallback);
                    return;
                }

                if (platform == Platform.WEIXIN && message.ContainsKey("errcode"))
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("登录失败，请重试");
                    return;
                }

                // The Dictionary indexer throws KeyNotFoundException if any of these four keys is
                // missing.
                string openid = message["openid"];
                string screen_name = message["screen_name"];
                string gender = message["gender"];
                string icon = message["profile_image_url"];

                // The profile is saved locally before the request is sent.
                Tools.HNDataSave.Instance.SetString("openid", openid);
                Tools.HNDataSave.Instance.SetString("screen_name", screen_name);
                Tools.HNDataSave.Instance.SetString("gender", gender);
                Tools.HNDataSave.Instance.SetString("profile_image_url", icon);

                RegisterType regType = RegisterType.FAST;
                if (platform == Platform.WEIXIN)
                    regType = RegisterType.WEIXIN;
                else if (platform == Platform.QQ)
                    regType = RegisterType.WEIXIN;
                TextTipView.Instance.Hide();
                // Account and password are null for a social register. The byte.Parse of gender
                // throws FormatException unless the value is an integer from 0 to 255. The result
                // arrives through the register and login events.
                ClientPlat.PlatFormSocket.Instance.AccountRegister(null, null, (byte)regType, screen_name, byte.Parse(gender), icon, openid, null);
                return;
            }

            TextTipView.Instance.Hide();
            PopMessageView.Instance.ShowPopMessage("登录失败，请重试");
        }

        /// <summary>
        /// LogType is stored before connecting, so the next AutoLogin replays WeChat even if this
        /// attempt fails.
        /// </summary>
        public void WebChatLogin()
        {
            Tools.HNDataSave.Instance.SetString("LogType", "WeiXin");
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                WeChatLogin();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = WeChatLogin;
            }
        }

        /// <summary>
        /// Shows the waiting tip and starts WeChat authorization; AuthLoginCallback continues the
        /// flow.
        /// </summary>
        public void WeChatLogin()
        {
            TextTipView.Instance.ShowTip("正在登陆", 5);
            GarreTro.Social.Authorize(Platform.WEIXIN, AuthLoginCallback);
        }

        public void QQLogin()
        {
            TextTipView.Instance.ShowTip("正在登陆", 5);
            GarreTro.Social.Authorize(Platform.QQ, AuthLoginCallback);
        }

        /// <summary>
        /// Checks the connection and then calls WebChatLogin, which checks again. When
        /// disconnected, WebChatLogin is deferred and runs its own check when invoked.
        /// </summary>
        public void OnClickWebBtn()
        {

            HNAudioResource.Instance.PlayUISelect();
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                WebChatLogin();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = WebChatLogin;
            }
        }
        /// <summary>
        /// Unlike the WeChat path, this does not store LogType, so AutoLogin has no branch that
        /// replays a QQ login.
        /// </summary>
        public void OnClickQQBtn()
        {
            HNAudioResource.Instance.PlayUISelect();
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                QQLogin();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = QQLogin;
            }
        }

        private void Start()
        {
            // Set unconditionally here, unlike Awake, which only replaces GameRunState.None.
            UIQuitGameControl.RunState = GameRunState.InLogin;

            MainUIShow();
            // When the login notice is enabled, only the notice is requested and auto login is
            // skipped. Otherwise auto login runs only while isFirstLogin is true.
            if (PlatFormConfig.Instance.PlatformServerConfig.couldLogin && PlatFormConfig.Instance.PlatformServerConfig.ShowLoginNotice)
            {
                LoginNotice.RequestNotice();
            }
            else
            {
                //自动登录
                if (UIQuitGameControl.Instance.isFirstLogin)
                    StartCoroutine(AutoLogin());
            }
        }

        /// <summary>
        /// Replays the login stored under "LogType". With no stored type it ends at once. Otherwise
        /// it shows the auto-login panel for 5 seconds, and if the user hid the panel in that time,
        /// nothing is sent.
        /// </summary>
        public IEnumerator AutoLogin()
        {
            string loginType = Tools.HNDataSave.Instance.GetString("LogType");
            if (string.IsNullOrEmpty(loginType))
                yield break;

            AutoLoginPanel.gameObject.SetActive(true);
            yield return new WaitForSeconds(5f);
            if (!AutoLoginPanel.gameObject.activeSelf)
                yield break;
            // Cleared before sending, so later returns to this scene do not auto login again,
            // whatever the outcome.
            UIQuitGameControl.Instance.isFirstLogin = false;
            TextTipView.Instance.ShowTip("正在连接服务器", 3);

            if (loginType == "WeiXin")
            {
                //微信登录
                if (ClientPlat.PlatFormSocket.Instance.ConnectState)
                {
                    WeChatLogin();
                }
                else
                {
                    GameObject go = new GameObject("clientControl");
                    ClientControl client = go.AddComponent<ClientControl>();

                    client.Callback = WeChatLogin;
                }
            }
            else if (loginType == "Normal")
            {
                string saveAccount = Tools.HNDataSave.Instance.GetString("account");
                // This local shadows the psd field; it holds the stored hash, not a plain
                // password.
                string psd = Tools.HNDataSave.Instance.GetString("md5PWD");
                if (string.IsNullOrEmpty(saveAccount) || string.IsNullOrEmpty(psd))
                    yield break;
                account = saveAccount;
                // Both fields receive the same hash, so a later manual login through Logining
                // sends it without hashing again.
                md5PWD = this.psd = psd;
                if (ClientPlat.PlatFormSocket.Instance.ConnectState)
                {
                    // Calls Login directly with the stored hash, skipping Logining, so the timeout
                    // is started below instead.
                    ClientPlat.PlatFormSocket.Instance.Login(account, psd);
                }
                else
                {
                    GameObject go = new GameObject("clientControl");
                    ClientControl client = go.AddComponent<ClientControl>();

                    // The deferred callback reads the saved values again when it runs, instead of
                    // using the locals read above.
                    client.Callback = () =>
                    {
                        var accouont = Tools.HNDataSave.Instance.GetString("account");
                        var md5psd = Tools.HNDataSave.Instance.GetString("md5PWD");
                        ClientPlat.PlatFormSocket.Instance.Login(accouont, md5psd);
                    };
                }
            }
            else if (loginType == "Fast")
            {
                //游客登录
                FastRegister();
            }

            // Starts for every branch, including a stored type that matches none of the branches
            // and sends no request. The connecting tip is still shown and is cleared by TimeOut
            // after 5 seconds.
            StartCoroutine(TimeOut());
        }

        /// <summary>
        /// Hiding the panel is what cancels a pending AutoLogin.
        /// </summary>
        private void AutoLoginHide()
        {
            AutoLoginPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The older layout's counterpart of the restore in MainShowLoginUI. The toggle listener is
        /// removed before setting isOn so that the assignment does not run SavePassword twice.
        /// </summary>
        private void ShowSavedAccount()
        {
            string localAccount = Tools.HNDataSave.Instance.GetString("account");
            if (!string.IsNullOrEmpty(localAccount))
            {
                this.account = localAccount;
                LoginAccountInput.text = this.account;
            }

            IsSavePsd = Tools.HNDataSave.Instance.GetBool("IsSavePsd");
            SavePass.onValueChanged.RemoveAllListeners();
            SavePass.isOn = IsSavePsd;
            SavePass.onValueChanged.AddListener(SavePassword);
            if (IsSavePsd)
            {
                md5PWD = psd = Tools.HNDataSave.Instance.GetString("psd");
                LoginPasswordInput.text = psd;
            }
        }


        /// <summary>
        /// Returns to the login form only when the register form is showing.
        /// </summary>
        private void ClickOther(GameObject go)
        {
            if (!isLoginUI)
            {
                ShowLoginUI();
            }
        }

        /// <summary>
        /// Starts the movie at half speed.
        /// </summary>
        private void PlayStartMovie()
        {
            moblieMovie.PlaySpeed = 0.5f;
            moblieMovie.Play();
        }


        void OnDisable()
        {
            RemoveEventListener();
        }

        /// <summary>
        /// Requests share info, drops references held by the scene, and destroys the object pool if
        /// it still exists.
        /// </summary>
        void OnDestroy()
        {
            ClientPlat.FeatureConfig.Instance.RequestShareInfo();
            moblieMovie = null;
            account = null;
            LoginAccountInput = null;
            agency = null;
            LoginUI = null;
            Login_front = null;
            md5PWD = null;
            nick = null;
            LoginPasswordInput = null;
            psd = null;
            RegisterUI = null;
            SavePass = null;

            if (HNGamePoolManager.Instance != null)
            {
                HNGamePoolManager.Instance.DestroyPool();
            }
        }

        /// <summary>
        /// 保存登录的账号
        /// </summary>
        /// <param name="account"></param>
        public void SaveAccount(string account)
        {
            // An end-edit handler, so account changes only when editing ends.
            this.account = account;
        }

        /// <summary>
        /// 保存登录的密码
        /// </summary>
        /// <param name="psd"></param>
        public void SavePsd(string psd)
        {
            // Typing a password replaces a restored hash with plain text. Because psd then differs
            // from md5PWD, Logining hashes it.
            this.psd = psd;
        }

        public void SaveNick(string name)
        {
            nick = name;
        }

        public void SaveBoySelect(bool isboy)
        {
            HNAudioResource.Instance.PlayUISelect();
            isBoy = isboy;
        }

        public void SaveGirlSelect(bool isgirl)
        {
            HNAudioResource.Instance.PlayUISelect();
            isGirl = isgirl;
        }

        /// <summary>
        /// 保存是否保存密码  Toggle
        /// </summary>
        /// <param name="isSave"></param>
        public void SavePassword(bool isSave)
        {
            // Stored only in memory; HandlerLoginResultEvent persists it after a successful login.
            IsSavePsd = isSave;
        }

        public void SaverAgency(string Agency)
        {
            agency = Agency;
        }

        /// <summary>
        /// Stores the agency and, if it is non-empty, asks the server to verify it. The answer
        /// arrives as an AgencyRightful event.
        /// </summary>
        public void SubmitAgency(string Agency)
        {
            SaverAgency(Agency);
            if (!string.IsNullOrEmpty(agency))
            {
                ClientPlat.PlatFormSocket.Instance.RequestMakeSureAgency(agency);
            }
        }

        /// <summary>
        /// 返回登录按钮
        /// </summary>
        private void ReturnLogin()
        {
            // The form is cleared after the tween starts. Setting text does not raise onEndEdit,
            // so the stored nick and agency fields are not changed here.
            ShowLoginUI();

            RegisterNickInput.text = string.Empty;
            RegisterPassInput.text = string.Empty;
            RegisterAccountInput.text = string.Empty;
            RegisterAgencyInput.text = string.Empty;
        }
        /// <summary>
        /// 快速注册
        /// </summary>
        private void FastRegister()
        {
            // Visitor login through the same connect-or-defer pattern, running FastRegistering.
            HNAudioResource.Instance.PlayUISelect();
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                FastRegistering();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = FastRegistering;
            }
        }

        /// <summary>
        /// Invoked by name 3 seconds after a visitor request. VisitorButton is assigned only in
        /// FindChild, hence the null check.
        /// </summary>
        public void SetVisitorBtnEnable()
        {
            if (VisitorButton != null)
                VisitorButton.enabled = true;
        }

        private void FastRegistering()
        {
            // Invoke looks the method up by its string name, so renaming SetVisitorBtnEnable
            // breaks this call without a compile error.
            Invoke("SetVisitorBtnEnable", 3);
            Tools.HNDataSave.Instance.SetString("LogType", "Fast");
            // Every credential is null or zero and the register type is 0, which is the visitor
            // registration.
            ClientPlat.PlatFormSocket.Instance.AccountRegister(null, null, 0, null, 0, null, null, null);
        }

        /// <summary>
        /// Invoked by name 3 seconds after Login disables the button; SureLoginButton belongs to
        /// the older layout, hence the null check.
        /// </summary>
        public void SetLoginBtnEnable()
        {
            if (SureLoginButton != null)
                SureLoginButton.enabled = true;
        }

        /// <summary>
        /// 登录
        /// </summary>
        public void Login()
        {
            // Older-layout login. Unlike the new layout, it requires the account to pass the phone
            // format check and disables the button for 3 seconds.
            if (isLogining)
            {
                return;
            }

            string str1 = string.Format("account:{0}", account);
            //登录平台
            HNLogger.Log(str1);
            HNAudioResource.Instance.PlayUISelect();

            // Needs HNGamePoolManager and clickEffect, which is bound only in FindChild.
            PlayClickEffect(SureLoginButton.transform);

            //密码或者账号为空时弹出提示
            if (string.IsNullOrEmpty(psd) || string.IsNullOrEmpty(account))
            {
                MessageBox.Show("请填写帐号和密码后再登录");
                return;
            }

            //验证手机合法性
            if (!HNRegularTools.IsHandset(account))
            {
                PopMessageView.Instance.ShowPopMessage("请输入合法的手机号", 1);
                return;
            }

            //当前最新
            isLogining = true;

            //避免连续点击
            SureLoginButton.enabled = false;
            Invoke("SetLoginBtnEnable", 3);

            ///调用平台服务器登录
            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
                Logining();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = Logining;
            }
        }

        /// <summary>
        /// Hashes the password unless it is already the hash. For example, typed "abc123" differs
        /// from md5PWD, so it is hashed, while a restored hash equals md5PWD and is sent as it is.
        /// </summary>
        private void Logining()
        {
            TextTipView.Instance.ShowTip("正在登录中...请稍后!", 10);
            // psd filled from the saved password is already the hash
            if (psd != md5PWD)
                md5PWD = HNEnctryptTools.MD5Encrypt(psd);

            // LogType, account and hash are saved before sending, whether or not the save toggle
            // is on, so that AutoLogin can replay this login. Only the "psd" key follows the
            // toggle.
            Tools.HNDataSave.Instance.SetString("LogType", "Normal");
            Tools.HNDataSave.Instance.SetString("account", account);
            Tools.HNDataSave.Instance.SetString("md5PWD", md5PWD);
            ClientPlat.PlatFormSocket.Instance.Login(account, md5PWD);
            //超时处理
            StartCoroutine(TimeOut());
        }

        /// <summary>
        /// Polls every frame for up to 5 seconds while any tip is showing. If a result hides the
        /// tip at 1.2 seconds, the loop ends quietly. If a tip is still showing at 5 seconds, the
        /// timeout message is shown and the tip is hidden. It checks only whether a tip is showing,
        /// not which tip.
        /// </summary>
        IEnumerator TimeOut()
        {
            float outTime = 5;
            float deltaTime = 0;
            while (deltaTime < outTime && TextTipView.Instance.isShowing)
            {
                deltaTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // Cleared whether or not a result arrived.
            isLogining = false;

            if (deltaTime >= outTime && TextTipView.Instance.isShowing)
            {
                PopMessageView.Instance.ShowPopMessage("服务器连接超时", 1);
            }
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        public void Register()
        {
            // Older-layout register. It checks only that the fields are filled and the password
            // length, with no phone format or confirmation check.
            isLogining = false;

            if (clickRegister)
            {
                return;
            }

            HNAudioResource.Instance.PlayUISelect();

            if (string.IsNullOrEmpty(account))
            {
                PopMessageView.Instance.ShowPopMessage("请填写帐号!");
                return;
            }
            else if (string.IsNullOrEmpty(psd))
            {
                PopMessageView.Instance.ShowPopMessage("请填写密码!");
                return;
            }
            else if (psd.Length < 6)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最少为{0}个字符!", 6));
                return;
            }
            else if (psd.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage(string.Format("密码长度最多为{0}个字符!", 20));
                return;
            }

            // The hash is computed once here, and Registering and the agency handler both send it.
            md5PWD = HNEnctryptTools.MD5Encrypt(psd);
            clickRegister = true;

            if (ClientPlat.PlatFormSocket.Instance.ConnectState)
            {
				Registering();
            }
            else
            {
                GameObject go = new GameObject("clientControl");
                ClientControl client = go.AddComponent<ClientControl>();

                client.Callback = Registering;
            }
        }

        /// <summary>
        /// With an agency, only the agency check is sent, with no tip or timeout;
        /// HandlerAgencyRightFulEvent sends the register request once the result arrives. Without
        /// one, the register request goes out under a 5-second timeout.
        /// </summary>
        private void Registering()
        {
            if (!string.IsNullOrEmpty(agency))
            {
                ClientPlat.PlatFormSocket.Instance.RequestMakeSureAgency(agency);
            }
            else
            {
                TextTipView.Instance.ShowTip("正在注册中...请稍候!", 10);
                StartCoroutine(OutTimeLog());

                ClientPlat.PlatFormSocket.Instance.AccountRegister(account, md5PWD, 1, null, 0, null, null, verifyCode);
            }

        }

        /// <summary>
        /// A single check after 5 seconds. Unlike TimeOut it does not touch isLogining or
        /// clickRegister.
        /// </summary>
        IEnumerator OutTimeLog()
        {
            yield return new WaitForSeconds(5);
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
                PopMessageView.Instance.ShowPopMessage("注册失败，服务器未响应", 2);
            }
        }

        /// <summary>
        /// 登录验证提示
        /// </summary>
        /// <param name="evt"></param>
        private void ShowOffsetWindow(IEvent evt)
        {
            //自动登陆
            AutoLoginPanel.gameObject.SetActive(false);
            // Handles the event asking for an extra phone check at login. It cancels the
            // auto-login panel, clears the login guard and opens the check window showing the
            // account; SendLoginInfo submits the code.
            isLogining = false;
            transform.Find("CheckWindow").gameObject.SetActive(true);

            var LoginText = transform.Find("CheckWindow/bg/InputPanel/Title").GetComponent<Text>();
            LoginText.text = "手机号码: " + account;
            TextTipView.Instance.Hide();
        }

        private void CloseCheckWindow()
        {
            transform.Find("CheckWindow").gameObject.SetActive(false);
        }

        /// <summary>
        /// The input field is looked up by path on each click, and an empty code is rejected before
        /// CheckLogin is sent with the current account.
        /// </summary>
        private void SendLoginInfo()
        {
            var VerificationCodeInput = transform.Find("CheckWindow/bg/InputPanel/VerifyCodeInputField").GetComponent<InputField>();
            var VerificationCode = VerificationCodeInput.text;

            if (string.IsNullOrEmpty(VerificationCode))
            {
                PopMessageView.Instance.ShowPopMessage("请输入验证码", 1);
                return;
            }
            TextTipView.Instance.ShowTip("正在连接服务器", 2);
            ClientPlat.PlatFormSocket.Instance.CheckLogin(account, VerificationCode);
        }

        /// <summary>
        /// Used by the check window's re-send button with the current account. It starts the shared
        /// 60-second countdown before the request.
        /// </summary>
        public void RequstSmsCheck(string phoneStr)
        {
            if (!HNRegularTools.IsHandset(phoneStr))
            {
                PopMessageView.Instance.ShowPopMessage("请输入合法的手机号", 1);
                return;
            }

            requestedTime = 60;

            string Url = WebConfig.Instance.GetLoginPhoneBindUrl(phoneStr);
            var down = HNHttpDwon.DoGet(Url, RequestCheckCallback);
            down.StartDown();
        }

        /// <summary>
        /// Same parsing as RequestPhoneCallback, but on a transport error no tip is hidden; only
        /// the message is shown and the countdown is reset.
        /// </summary>
        private void RequestCheckCallback(HNHttpDwon down)
        {
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("短信验证不可用", 1);
                    requestedTime = 0;
                }, false, true);
                return;
            }

            Loom.DispatchToMainThread(TextTipView.Instance.Hide, false, true);

            try
            {
                string responseText = down.GetResponseText();
                Dictionary<string, object> message = HNJson.Deserialize(responseText) as Dictionary<string, object>;

                object vercode = message["rs"];
                object msg = message["msg"];
                if (vercode.ToString() == "0")
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("短信发送成功", 1);
                    }, false, true);
                }
                else
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(msg.ToString(), 1);
                        requestedTime = 0;
                    }, false, true);
                }
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Subscribes the scene's handlers for connection, connection timeout, register, login,
        /// agency-check and extra-check events.
        /// </summary>
        void AddEventListener()
        {
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent, false);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_ConnectTimeout_Event, HandlerPlatConnectTimeoutEvent, false);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent, false);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent, false);
            EventCenter.Instance.AddEventListener(HNHallEventID.AgencyRightful_Event, HandlerAgencyRightFulEvent, false);
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow, false);
        }

        /// <summary>
        /// Skipped when EventCenter.Instance is null, so teardown order cannot throw here.
        /// </summary>
        void RemoveEventListener()
        {
            if (EventCenter.Instance != null)
            {
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_ConnectTimeout_Event, HandlerPlatConnectTimeoutEvent);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.AgencyRightful_Event, HandlerAgencyRightFulEvent);
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow);
            }
        }

        /// <summary>
        /// The as cast yields null for an event of another type, and the next property read then
        /// throws. Any result closes the auto-login panel and clears the login guard.
        /// </summary>
        private void HandlerLoginResultEvent(IEvent evt)
        {
            TextTipView.Instance.Hide();

            AutoLoginPanel.gameObject.SetActive(false);
            HNLoginHallNoticeEvent loginNoticeEvent = evt as HNLoginHallNoticeEvent;
            isLogining = false;
            string codeTip = loginNoticeEvent.CodeTip;
            bool isSuccess = loginNoticeEvent.IsSuccess;
            if (isSuccess)
            {
                // The toggle state is persisted only when the login came from the new normal login
                // panel.
                if (NormalLoginUI.gameObject.activeSelf)
                    Tools.HNDataSave.Instance.SetBool("IsSavePsd", IsSavePsd);
                // The hash is stored under "psd", which is why the restore code assigns it to both
                // psd and md5PWD.
                if (IsSavePsd)
                {
                    Tools.HNDataSave.Instance.SetString("account", account);
                    Tools.HNDataSave.Instance.SetString("psd", md5PWD);
                }

                //请求游戏列表
                UIQuitGameControl.Instance.SetPlatReConectTimeOut();
                RequestGameListInfo();
            }
            else
            {
                ResgisterSucess = false;
                clickRegister = false;
                // A failed login also clears both register flags, so a register-then-login
                // sequence can be retried.
                MessageBox.Show(codeTip);
            }
        }

        /// <summary>
        /// Timeline: wait 0.1 seconds; move Top up to 700 and Buttons down to -600 together over
        /// 0.5 seconds; scale interaction to zero over 0.5 seconds, clearing particles as it
        /// starts; wait 0.1 seconds; load the Hall scene. That is 1.2 seconds in all.
        /// </summary>
        private void PlayEndTween()
        {
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.1f);
            Tweener upMove = Top.DOLocalMoveY(700, 0.5f);
            Tweener downMove = Buttons.DOLocalMoveY(-600, 0.5f);
            Tweener scale = interaction.DOScale(Vector3.zero, 0.5f);
            scale.OnStart(ClearPanelParticle);
            seq.Append(upMove);
            seq.Join(downMove);
            seq.Append(scale);
            seq.AppendInterval(0.1f);
            seq.OnComplete(LoadHallSence);
        }

        /// <summary>
        /// 请求游戏列表
        /// </summary>
        private void RequestGameListInfo()
        {
            // The finish listener is added here and removed in RequestGameListOver. The watcher
            // coroutine ends the wait after 5 seconds.
            TextTipView.Instance.ShowTip("正在请求游戏列表，请稍后。。。", 10);
            GameListComeOver = false;

            EventCenter.Instance.AddEventListener(
                HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent, false);
            StartCoroutine(CheckRequestGameListTimeOut());
        }

        /// <summary>
        /// Switches to the loading panel, marks the list as received (which unsubscribes this
        /// handler) and loads the Hall scene.
        /// </summary>
        private void HandlerHallRequestGameListFinishedEvent(IEvent evt)
        {
            MainUIShowLoadingUI();
            RequestGameListOver();
            LoadHallSence();
        }

        /// <summary>
        /// Time is added after each frame wait. Once it passes 5 seconds without the list, the tip
        /// is hidden and a message box offers only QuitGame.
        /// </summary>
        private IEnumerator CheckRequestGameListTimeOut()
        {
            float delay = 0;
            while (!GameListComeOver)
            {
                yield return new WaitForEndOfFrame();

                delay += Time.deltaTime;
                if (delay > 5 && !GameListComeOver)
                {
                    TextTipView.Instance.Hide();
                    MessageBox.Show("请求游戏列表超时！", UIQuitGameControl.Instance.QuitGame);
                    yield break;
                }
            }
            yield break;
        }

        /// <summary>
        /// Guarded by the flag, so later calls neither log nor unsubscribe again.
        /// </summary>
        private void RequestGameListOver()
        {
            if (GameListComeOver)
                return;

            HNLogger.Log("游戏列表获取完成!", "UILoginHallControl", "RequestGameListOver");
            TextTipView.Instance.Hide();
            GameListComeOver = true;
            EventCenter.Instance.RemoveEventListener(
               HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent);
        }

        /// <summary>
        /// Has the signature of a MobileMovieTexture callback and loads the Hall scene.
        /// </summary>
        private void jump(MobileMovieTexture sender)
        {
            LoadHallSence();
        }

        private void ClearPanelParticle()
        {
            HideLoginUIParticle();
            HideRegisterParticle();
        }

        /// <summary>
        /// Bg_girl is shared, so hiding either form's particle also hides the background figure.
        /// </summary>
        private void HideLoginUIParticle()
        {
            LoginUIParticle.gameObject.SetActive(false);
            Bg_girl.gameObject.SetActive(false);
        }
        private void HideRegisterParticle()
        {
            RegisterUIParticle.gameObject.SetActive(false);
            Bg_girl.gameObject.SetActive(false);
        }

        private void ShowLoginUIParticle()
        {
            LoginUIParticle.gameObject.SetActive(true);
            Bg_girl.gameObject.SetActive(true);
        }
        private void ShowRegisterParticle()
        {
            RegisterUIParticle.gameObject.SetActive(true);
            Bg_girl.gameObject.SetActive(true);
        }

        /// <summary>
        /// The run state changes before the load, and a thrown load error is only logged. The log
        /// line after it runs in both cases.
        /// </summary>
        private void LoadHallSence()
        {
            UIQuitGameControl.RunState = GameRunState.InGameTypeList;
            try
            {
                SceneManager.LoadScene("Hall");
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
            HNLogger.Log("开始加载大厅场景", "UILoginHallControl", "LoadHallSence");
        }

        /// <summary>
        /// On success, the server's user name and password replace account and md5PWD, and
        /// clickRegister stays true, which blocks further register clicks. Only failure resets both
        /// flags.
        /// </summary>
        private void HandlerRegisterResultEvent(IEvent evt)
        {
            HNRegisterHallNoticeEvent registerNoticeEvent = evt as HNRegisterHallNoticeEvent;
            isLogining = false;
            bool isSuccess = registerNoticeEvent.IsSuccess;
            string codeTip = registerNoticeEvent.tip;
            if (isSuccess)
            {
                account = registerNoticeEvent.UserName;
                md5PWD = registerNoticeEvent.PassWord;
                ResgisterSucess = true;
            }
            else
            {
                ResgisterSucess = false;
                clickRegister = false;
            }
        }

        /// <summary>
        /// Only reacts to a hall socket disconnect while the socket is neither connected nor
        /// connecting. It is ignored during an account switch and otherwise offers only QuitGame.
        /// </summary>
        private void HandlerPlatConnectEvent(IEvent evt)
        {
            HallEvent.HNHallConnectEvent hccE = evt as HallEvent.HNHallConnectEvent;
            if (hccE.Type == Common.HNSocketType.HNHallType && !hccE.ConnectState)
            {
                if (ClientPlat.PlatFormSocket.Instance.isConnected == false && ClientPlat.PlatFormSocket.Instance.isConnecting == false)
                {
                    if (UIQuitGameControl.Instance.SwitchState)
                    {
                        HNLogger.Log("正在切换帐号,平台断线不做处理", "UILoginHallControl", "HandlerPlatConnectEvent");
                        return;
                    }

                    MessageBox.Show("无法连接服务器", QuitGame);
                }
            }
        }

        /// <summary>
        /// For the hall socket, shows a box whose cancel button quits the game and whose reconnect
        /// button runs ReDo.
        /// </summary>
        private void HandlerPlatConnectTimeoutEvent(IEvent evt)
        {
            HallEvent.HNHallConnectTimeoutEvent hctE = evt as HallEvent.HNHallConnectTimeoutEvent;
            if (hctE.Type == Common.HNSocketType.HNHallType)
            {
                //重连平台
                MessageBox.Show("连接服务器超时,是否重新连接", QuitGame, ReDo, "取消", "重连", false);
            }
        }

        /// <summary>
        /// isLoginUI changes only in the older layout's PlayTween callbacks. While that layout is
        /// not used, it stays true, and ReDo retries OnClickUILoginBtnLogin.
        /// </summary>
        private void ReDo()
        {
            if (isLoginUI)
            {
                OnClickUILoginBtnLogin();
            }
            else
            {
                FastRegister();
            }
        }

        /// <summary>
        /// 处理代理人帐号判断结果事件
        /// </summary>
        /// <param name="evt">事件对象</param>
        private void HandlerAgencyRightFulEvent(IEvent evt)
        {
            // A rejected agency clears clickRegister, so the check below does not send. For
            // example, with clickRegister true and ResgisterSucess false, a true result sends the
            // stored account, hash and verification code.
            HNAgencyRightfulEvent hrE = evt as HNAgencyRightfulEvent;
            if (!hrE.Result)
            {
                clickRegister = false;
                PopMessageView.Instance.ShowPopMessage("代理人帐号输入错误，请重新输入");
            }

            if (clickRegister && !ResgisterSucess)
            {
                ClientPlat.PlatFormSocket.Instance.AccountRegister(account, md5PWD, 1, null, 0, null, null, verifyCode);
            }
        }

        /// <summary>
        /// 游戏界面 -> 点击忘记密码
        /// </summary>
        public void FogotPass()
        {
            // Before a successful phone check, this opens the find-password window and links it
            // back to this object. After CheckSucess has set FindPasswordCheck, it opens the reset
            // window directly. Both get the blurred background.
            var mySprite = FrostedGlassPanel.Instance.BackgroundGaussian();
            if (!FindPasswordCheck)
            {
                bindPhoneWindow = transform.Find("FindPasswordWindow").GetComponent<UIFindPassword>();
                bindPhoneWindow.LoginUI = this;
                bindPhoneWindow.gameObject.SetActive(true);
                bindPhoneWindow.BlurBK = mySprite;
            }
            else
            {
                resetPassword = transform.Find("ResetPassWindow").GetComponent<UIResetPassword>();
                resetPassword.gameObject.SetActive(true);
                resetPassword.BlurBK = mySprite;
            }
        }

        //验证码成功
        public void CheckSucess(List<string> value)
        {
            // Requires bindPhoneWindow to have been set by FogotPass. It closes that window, marks
            // the check as passed and passes the values to the reset window.
            bindPhoneWindow.gameObject.SetActive(false);
            var mySprite = FrostedGlassPanel.Instance.BackgroundGaussian();

            FindPasswordCheck = true;
            resetPassword = transform.Find("ResetPassWindow").GetComponent<UIResetPassword>();
            resetPassword.gameObject.SetActive(true);
            resetPassword.SetValues(value);
            resetPassword.BlurBK = mySprite;
        }

        private void QuitGame()
        {
            Application.Quit();
        }



        /// <summary>
        /// The click effect plays only when returning from the register form.
        /// </summary>
        private void ShowLoginUI()
        {
            if (!isLoginUI)
            {
                PlayClickEffect(ReturnLoginButton.transform);
            }
            PlayTween(true);
        }

        private void ShowRegisterUI()
        {
            PlayClickEffect(GotoRegisterButton.transform);
            PlayTween(false);
        }

        /// <summary>
        /// The parameter shadows the field of the same name, and the field changes only in the swap
        /// callbacks. Timeline: move out for 0.5 seconds, scale down for 0.5 seconds, wait 0.1
        /// seconds, swap forms, move back for 0.5 seconds, scale up for 0.5 seconds, for 2.1
        /// seconds in all.
        /// </summary>
        private void PlayTween(bool isLoginUI)
        {
            Sequence seq = DOTween.Sequence();
            Tweener upMove = Top.DOLocalMoveY(700, 0.5f);
            Tweener downMove = Buttons.DOLocalMoveY(-600, 0.5f);
            Tweener scale = interaction.DOScale(Vector3.zero, 0.5f);
            if (isLoginUI)
            {
                scale.OnStart(HideRegisterParticle);
            }
            else
            {
                scale.OnStart(HideLoginUIParticle);
            }
            seq.Append(upMove);
            seq.Join(downMove);
            seq.Append(scale);
            seq.AppendInterval(0.1f);
            // The login form brings Top back to 278, and the register form to 380. Buttons return
            // to -300 in both cases.
            float targetHight = 278f;
            if (isLoginUI)
            {
                seq.AppendCallback(ShowLoginUICallBack);
            }
            else
            {
                targetHight = 380f;
                seq.AppendCallback(ShowRegisterUICallback);
            }
            Tweener upResetMove = Top.DOLocalMoveY(targetHight, 0.5f);
            Tweener downResetMove = Buttons.DOLocalMoveY(-300, 0.5f);
            Tweener scaleReset = interaction.DOScale(Vector3.one, 0.5f);
            if (isLoginUI)
            {
                scaleReset.OnStart(ShowLoginUIParticle);
            }
            else
            {
                scaleReset.OnStart(ShowRegisterParticle);
            }
            seq.Append(upResetMove);
            seq.Join(downResetMove);
            seq.Append(scaleReset);
            // The rect transform is reset after the final scale so that interaction ends in its
            // normal layout.
            seq.OnComplete(() =>
            {
                UGUITools.ResetRectTransform(interaction);
            });
        }

        /// <summary>
        /// Swaps to the login form and reloads the saved account and password.
        /// </summary>
        private void ShowLoginUICallBack()
        {
            RegisterUI.gameObject.SetActive(false);
            LoginUI.gameObject.SetActive(true);
            isLoginUI = true;
            ButtonLogin.gameObject.SetActive(true);
            ButtonRegister.gameObject.SetActive(false);
            ShowSavedAccount();
        }

        /// <summary>
        /// Clears account and psd so that the register form does not reuse login values; the form's
        /// end-edit handlers fill them again.
        /// </summary>
        private void ShowRegisterUICallback()
        {
            LoginUI.gameObject.SetActive(false);
            RegisterUI.gameObject.SetActive(true);
            isLoginUI = false;
            ButtonLogin.gameObject.SetActive(false);
            ButtonRegister.gameObject.SetActive(true);
            account = string.Empty;
            psd = string.Empty;
        }

        /// <summary>
        /// Spawns the pooled effect under the clicked button. The local position, rotation and
        /// scale are then set again so that placement is relative to the button, whatever Spawn
        /// applied.
        /// </summary>
        private void PlayClickEffect(Transform parent)
        {
            Vector3 pos = new Vector3(0, 0, -200);
            Quaternion rot = Quaternion.Euler(270, 0, 0);
            ParticleSystem effect = HNGamePoolManager.Instance.GetPool().Spawn(clickEffect, pos, rot, parent);
            effect.transform.SetParent(parent);
            effect.transform.localPosition = pos;
            effect.transform.localRotation = rot;
            effect.transform.localScale = Vector3.zero;
            effect.gameObject.SetActive(true);
            effect.Play();
        }
    }

}
