/*
 * Drives a login page with Wechat, account and fast login buttons, plus a login form and a
 * register form shown over them. GameObjectBind resolves each control by child path, then
 * EventBind hooks the buttons to handlers and mirrors the form inputs into the shared
 * loginContent. Handlers validate input, call TimeOut and start a request on loginContent, either
 * directly or through SetSocketCallBack, which depends on the socket connection. Replies arrive as
 * loginContent events: OnLoginResult reports success or failure, and OnGetGameListOverEvent swaps
 * the forms for the loading view.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using EventHandleModel;
using HallEvent;
using ClientPlat;
using Common;
using GameAdapter;

namespace CellInteraction
{
	public class LoginViewxxx : UIPageBase
	{

		#region member

		private float requstTime = 0;

		//登陆界面相关成员变量
		private LoginContent loginContent;
		private Button ButtonWeixinLogin;
		private Button ButtonNormalLogin;
		private Button ButtonFastLogin;

		//用户登录UI
		private Transform NormalLoginUI;
		private InputField LoginAccountInputField;
		private InputField LoginPasswordInputField;
		private Toggle LoginSavepsd;
		private Button Forgetpassword;
		private Button LoginButtonRegister;
		private Button LoginButtonLogin;
		private Button ReturnMain;

		//用户注册页面
		private Transform RegisterUI;
		private InputField RegistAccountInputField;
		private InputField RegistPasswordInputField;
		private InputField RegistPasswordAgainInputField;
		private InputField RegistVerifyCodeInput;
		private Button RegistButtonCancel;
		private Button RegistButtonSure;
		private Button RegistButtonSend;
		private Image RegisterBk;
        private Transform LoadingUI;
        private Transform AutoLogin;


		#endregion
		/// <summary>
		/// Form controls are looked up under their own panel roots, so NormalLoginUI and RegisterUI
		/// must be bound before their children.
		/// </summary>
		protected override void GameObjectBind()
		{
			base.GameObjectBind();
			ButtonWeixinLogin = Bind<Button>(transform.Find("LoginMainUI/Button_Weixin"));
			ButtonNormalLogin = Bind<Button>(transform.Find("LoginMainUI/Button_Normal"));
			ButtonFastLogin = Bind<Button>(transform.Find("LoginMainUI/Button_Fast"));

			NormalLoginUI = Bind<Transform>(transform.Find("NormalLoginUI"));
			LoginAccountInputField = Bind<InputField>(NormalLoginUI.Find("Inputs/AccountInputField"));
			LoginPasswordInputField = Bind<InputField>(NormalLoginUI.Find("Inputs/PasswordInputField"));
			LoginSavepsd = Bind<Toggle>(NormalLoginUI.Find("Others/Savepsd"));
			Forgetpassword = Bind<Button>(NormalLoginUI.Find("Others/Forgetpassword"));
			LoginButtonRegister = Bind<Button>(NormalLoginUI.Find("Others/ButtonRegister"));
			LoginButtonLogin = Bind<Button>(NormalLoginUI.Find("Others/ButtonLogin"));
			ReturnMain = Bind<Button>(NormalLoginUI.Find("Bks/SpriteBk"));

			RegisterUI = Bind<Transform>(transform.Find("RegisterUI"));
			RegistAccountInputField = Bind<InputField>(RegisterUI.Find("Inputs/AccountInputField"));
			RegistPasswordInputField = Bind<InputField>(RegisterUI.Find("Inputs/PasswordInputField"));
			RegistPasswordAgainInputField = Bind<InputField>(RegisterUI.Find("Inputs/PasswordAgainInputField"));
			RegistVerifyCodeInput = Bind<InputField>(RegisterUI.Find("Inputs/VerifyCodeInput"));
			RegistButtonCancel = Bind<Button>(RegisterUI.Find("Others/ButtonCancel"));
			RegistButtonSure = Bind<Button>(RegisterUI.Find("Others/ButtonSure"));
			RegistButtonSend = Bind<Button>(RegisterUI.Find("Others/ButtonSend"));
			RegisterBk = Bind<Image>(RegisterUI.Find("Bks/SpriteBk"));
            LoadingUI = Bind<Transform>(transform.Find("LoadingUI"));
            AutoLogin = Bind<Transform>("AutoLogin");
		}

		/// <summary>
		/// Hides both forms and leaves the main login buttons as they are.
		/// </summary>
		public override void Refresh()
		{
			NormalLoginUI.gameObject.SetActive(false);
			RegisterUI.gameObject.SetActive(false);
		}

		/// <summary>
		/// 添加界面元素回调事件监听
		/// </summary>
		protected override void EventBind()
		{
			ButtonWeixinLogin.onClick.AddListener(ButtonWeixinLoginClick);

			ButtonNormalLogin.onClick.AddListener(ButtonNormalLoginClick);
			ButtonFastLogin.onClick.AddListener(ButtonFastLoginClick);

			ReturnMain.onClick.AddListener(ButtonRetuanMainClick);
			Forgetpassword.onClick.AddListener(ForgetpasswordClick);

			LoginButtonLogin.onClick.AddListener(LoginButtonLoginClick);
			LoginButtonRegister.onClick.AddListener(LoginButtonRegisterClick);

			RegistButtonCancel.onClick.AddListener(RegistButtonCancelClick);
			RegistButtonSure.onClick.AddListener(RegistButtonSureClick);
			RegistButtonSend.onClick.AddListener(RegistButtonSendClick);

			// Both forms write into the same Account and Password properties, so whichever field
			// was edited last wins. The repeated password box is not mirrored and is only compared
			// on submit.
			LoginAccountInputField.onValueChanged.AddListener((value) =>
			{
				loginContent.Account = value;
			});

			LoginPasswordInputField.onValueChanged.AddListener((value) =>
			{
				loginContent.Password = value;
			});

			RegistAccountInputField.onValueChanged.AddListener((value) =>
			{
				loginContent.Account = value;
			});

			RegistPasswordInputField.onValueChanged.AddListener((value) =>
			{
				loginContent.Password = value;
			});

			RegistVerifyCodeInput.onValueChanged.AddListener((value) =>
			{
				loginContent.VerifyCode = value;
			});

			// These two events carry the server replies that drive the rest of this page.
			loginContent.HandlerLoginResultRecieveEvent += OnLoginResult;

            loginContent.HandlerRequestGameListEndEvent += OnGetGameListOverEvent;

            // The Image child of AutoLogin serves as the close button for that overlay.
            AutoLogin.FindChild("Image").GetComponent<Button>().onClick.AddListener(CloseAutoLogin);
		}

		private void ButtonWeixinLoginClick()
		{
			// Clicks are ignored while a request is in flight; OnLoginResult clears isConneting
			// again.
			if (base.isConneting)
				return;

			TimeOut(); 
			// Runs the Wechat login now if the platform socket is connected. Otherwise it is
			// handed to a new ClientControl component as its Callback.
			SetSocketCallBack(loginContent.WechatLogin);
		}

		private void ButtonNormalLoginClick()
		{
			// The backdrop sprite comes from FrostedGlassPanel. Clicking that backdrop closes the
			// forms through ButtonRetuanMainClick.
			ReturnMain.GetComponent<Image>().sprite = FrostedGlassPanel.Instance.BackgroundGaussian();
			
			ShowLoginOrRegisterPanel(true);
		}

		private void ButtonFastLoginClick()
		{
			if (base.isConneting)
				return;

			TimeOut();
			SetSocketCallBack(loginContent.FastRegistering);
		}


		/// <summary>
		/// Closes both forms and wipes their inputs. Setting InputField.text also fires the
		/// onValueChanged listeners, which blank the matching loginContent properties.
		/// </summary>
		private void ButtonRetuanMainClick()
		{
			NormalLoginUI.gameObject.SetActive(false);
			RegisterUI.gameObject.SetActive(false);
			ClearLoginInput();
			ClearRegisterInput();
		}

		private void ForgetpasswordClick()
		{
		}

		private void LoginButtonLoginClick()
		{
			if (base.isConneting)
				return;

            // The first failing check shows a popup and stops: both fields must be filled, then
            // the account must pass HNRegularTools.IsHandset.
            if (string.IsNullOrEmpty(LoginAccountInputField.text) || string.IsNullOrEmpty(LoginPasswordInputField.text))
            {
                base.ShowPop("手机号或密码不能为空", 1f);
                return;
			}
            if (!HNRegularTools.IsHandset(LoginAccountInputField.text))
			{
                base.ShowPop("请输入合法的手机号");
			    return;
			}

			// Values are re-copied right before sending, so the request uses what the login form
			// displays even if the register form wrote these properties last.
			loginContent.Account = LoginAccountInputField.text;
			loginContent.Password = LoginPasswordInputField.text;
			TimeOut();
			// Unlike the other requests, Logining is called directly, without going through
			// SetSocketCallBack.
			loginContent.Logining();
		}

		private void LoginButtonRegisterClick()
		{
			RegisterBk.GetComponent<Image>().sprite = FrostedGlassPanel.Instance.BackgroundGaussian();
			ShowLoginOrRegisterPanel(false);
		}

		private void RegistButtonCancelClick()
		{
			ClearRegisterInput();
			ShowLoginOrRegisterPanel(true);
		}

		private void RegistButtonSureClick()
		{
			if (base.isConneting)
				return;

			// Checks in order: account present, account is a handset number, both passwords
			// present, passwords equal.
			if (string.IsNullOrEmpty(RegistAccountInputField.text))
			{
                base.ShowPop("请先输入手机号码!");

				return;
			}
            else if (!HNRegularTools.IsHandset(RegistAccountInputField.text))
            {
                base.ShowPop("请输入合法的手机号");
                return;
            }
			if (string.IsNullOrEmpty(RegistPasswordInputField.text) || string.IsNullOrEmpty(RegistPasswordAgainInputField.text))
			{
                base.ShowPop("请输入密码");
				return;
			}
			if (RegistPasswordInputField.text != RegistPasswordAgainInputField.text)
			{

                base.ShowPop("两次输入的密码不一致");
				return;
			}

			TimeOut();
            // The verification code is not checked here; it reaches loginContent only through its
            // change listener.
            SetSocketCallBack(loginContent.Registering);
		}

		private void RegistButtonSendClick()
		{
			if (base.isConneting)
				return;

			if (string.IsNullOrEmpty(RegistAccountInputField.text))
			{
                base.ShowPop("请先输入手机号码!");
				return;
			}
			else if (!HNRegularTools.IsHandset(RegistAccountInputField.text))
            {
                base.ShowPop("请输入合法的手机号");
                return;
            }
			TextTipView.Instance.ShowTip("正在获取验证码，请稍后...", true);

			requstTime = 60;

            TimeOut();
			// The phone number is passed explicitly rather than read from loginContent.Account.
			loginContent.RequstSmsBindPhone(RegistAccountInputField.text);

		}

        /// <summary>
        /// Plays the UI select sound, then runs func immediately if PlatFormSocket reports a
        /// connection. Otherwise it creates a GameObject named clientControl whose ClientControl
        /// component holds func, and the later call is left to that component.
        /// </summary>
        private void SetSocketCallBack(CallBack func)
        {
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            if (PlatFormSocket.Instance.ConnectState)
            {
                func();
            }
            else
            {
                //为了异步调用  
                GameObject obj = new GameObject("clientControl");
                ClientControl clientController = obj.AddComponent<ClientControl>();
                clientController.Callback = func;
            }
        }

		private void ShowLoginOrRegisterPanel(bool isLoginShow)
		{
			NormalLoginUI.gameObject.SetActive(isLoginShow);
			RegisterUI.gameObject.SetActive(!isLoginShow);
		}

		private void ClearLoginInput()
		{
			LoginAccountInputField.text = string.Empty;
			LoginPasswordInputField.text = string.Empty;
		}

		private void ClearRegisterInput()
		{
			RegistAccountInputField.text = string.Empty;
			RegistPasswordInputField.text = string.Empty;
			RegistPasswordAgainInputField.text = string.Empty;
			RegistVerifyCodeInput.text = string.Empty;
		}

		/// <summary>
		/// Clears the in-flight flag first, so the buttons accept clicks again whatever the
		/// outcome. On failure, the event's CodeTip text is shown in a MessageBox.
		/// </summary>
		private void OnLoginResult(IEvent evt)
		{
			isConneting = false;
			HNLoginHallNoticeEvent e = evt as HNLoginHallNoticeEvent;
			string tips = e.CodeTip;
			bool isSuccess = e.IsSuccess;
			//如果登录成功
			if (isSuccess)
			{
                PopMessageView.Instance.ShowPopMessage("登录成功", 0f);
			}
			else
			{
				MessageBox.Show(tips);
			}
		}

        /// <summary>
        /// 请求游戏配置文件完毕
        /// </summary>
        private void OnGetGameListOverEvent(IEvent evt)
        {
            NormalLoginUI.gameObject.SetActive(false);
            RegisterUI.gameObject.SetActive(false);
            LoadingUI.gameObject.SetActive(true);
        }

        private void CloseAutoLogin()
        {
            AutoLogin.gameObject.SetActive(false);
        }
	}
}
