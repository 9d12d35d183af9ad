/*
 * Drives the login screen: on construction it loads cached login settings from HNDataSave, and its
 * public methods start phone, fast or WeChat registration and login through PlatFormSocket.
 * Results come back as hall events from EventCenter. A successful registration immediately logs in
 * with the returned credentials. A successful login persists the save-password choice, then
 * subscribes to the game-list-finished event; the first such event hides the tip, drops that
 * subscription and switches the game state to the hall. The listeners are added and removed
 * through the sealed ContentBase hooks, which must stay paired.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using Tools;
using HallEvent;
using ClientPlat;
using Common;
using System.Collections.Generic;
using System.Security.Cryptography;
using GarreTro;
using GarmeNia;

namespace CellInteraction
{

	public class LoginContent : ContentBase
	{
	    public LoginContent() : base(UIType.Normal, UIMode.DoNothing, UICollider.WithBg)
		{
			// uiPath is set before Init, so the prefab path is in place by the time the cached
			// values are loaded.
			uiPath = "UIPrefabs/LoginUI";
			Init();
		}
		#region member
		private string loginType;
		private string account;
		private string password;
		private string md5Psd;
		private bool savedPassword;
		//请求游戏列表是否完毕
		private bool GameListComeOver = false;
		private string verifyCode;

		//登陆方式(手机wifi登录，微信登录)
		public string LoginType
		{
			get { return loginType; }
			set { loginType = value; }
		}
		//账号
		public string Account
		{
			get { return account; }
			set { account = value; }
		}
		public string Md5Psd
		{
			get { return md5Psd; }
			set { md5Psd = value; }
		}
		//是否保存保存密码
		public bool SavedPassword
		{
			get { return savedPassword; }
			set { savedPassword = value; }
		}
		//密码
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		//验证码
		public string VerifyCode
		{
			get { return verifyCode; }
			set { verifyCode = value; }
		}
		#endregion

		#region data opt

		//在构造函数中获取本地数据缓存
		private void Init()
		{

            // These key strings must match the ones written by the Save methods, Logining and
            // HandlerLoginResultEvent, e.g. "LogintType" here and in SaveLoginType.
            LoginType = HNDataSave.Instance.GetString("LogintType");
            Account = HNDataSave.Instance.GetString("account");
            Password = HNDataSave.Instance.GetString("password");
            Md5Psd = HNDataSave.Instance.GetString("md5PWD");
            SavedPassword = HNDataSave.Instance.GetBool("IsSavePsd");
		}


        public void SaveLoginType(string value)
        {
            // Unlike the LoginType setter, this updates both the field and the on-device cache.
            loginType = value;
            HNDataSave.Instance.SetString("LogintType", value);
			
        }

        public void SaveAccount()
        {
            HNDataSave.Instance.SetString("account", account);
        }

        public void SavePsd()
        {
            // Stores the MD5 of the current password field under "md5PWD", which Init later reads
            // back into Md5Psd.
            HNDataSave.Instance.SetString("md5PWD", HNEnctryptTools.MD5Encrypt(password));
        }

        public void SaveSavedPassword(bool value)
        {
            savedPassword = value;
            HNDataSave.Instance.SetBool("IsSavePsd", value);
        }
		#endregion

		#region event opt

		#region socket相关事件（输出）

		/// <summary>
		/// Of these events, only the login-result and game-list-end events are raised in this
		/// class; their subscribers receive the original IEvent.
		/// </summary>
		public event EventHandle HandlerPlatformConnectEvent;

		public event EventHandle HandlerPlatformConnectTimeoutEvent;

		public event EventHandle HandlerRegisterResultRecieveEvent;
		public event EventHandle HandlerRequestGameListEndEvent;
		public event EventHandle HandlerLoginResultRecieveEvent;
        public event EventHandle HandlerShowOffsetWindow;
		#endregion
		//添加消息响应监听
		protected sealed override void AddEventListener()
		{
			// Each registration here uses the same method group as its removal in
			// RemoveEventListener, so the two lists must change together.
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ConnectTimeout_Event, HandlerPlatConnectTimeoutEvent);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent);
			HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow);

		}

		//移除消息响应监听
		protected sealed override void RemoveEventListener()
		{
			// Skips removal when the EventCenter singleton no longer exists, as can happen during
			// teardown.
			if (HNBehaviourSingleton<EventCenter>.Instance != null)
			{
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_Connect_Event, HandlerPlatConnectEvent);
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ConnectTimeout_Event, HandlerPlatConnectTimeoutEvent);
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_Register_Event, HandlerRegisterResultEvent);
				HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_LoginHall_Event, HandlerLoginResultEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_OffsetLogin_Event, ShowOffsetWindow);
			}

		}

		#endregion

		//微信登录
		public void WechatLogin()
		{
            TextTipView.Instance.ShowTip("正在登陆", 5f);
            // The tip lasts 5 seconds; AuthLoginCallback hides it on every path except the errcode
            // "40001" retry.
            GarreTro.Social.Authorize(Platform.WEIXIN, AuthLoginCallback);
		}

		public void AuthLoginCallback(Platform platform,  int stCode, Dictionary<string, string> message)
		{
			// With status 200, an errcode of "40001" deletes the authorization and retries, and
			// any other errcode shows a failure popup. With no errcode, the four profile keys are
			// read, cached and sent to registration; a missing key throws.
			if (stCode == 200)
			{
				if (platform == Platform.WEIXIN && message.ContainsKey("errcode")  && message["errcode"].Equals("40001"))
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
				//uid即openid
				string uid = message["openid"];
				//昵称
				string nickname = message["screen_name"];
				string sex = message["gender"];
				//头像图片url
				string imageurl = message["profile_image_url"];

                HNDataSave.Instance.SetString("openid", uid);
                HNDataSave.Instance.SetString("screen_name", nickname);
                HNDataSave.Instance.SetString("gender", sex);
                HNDataSave.Instance.SetString("profile_image_url", imageurl);

				// Defaults to FAST; both WEIXIN and QQ map to RegisterType.WEIXIN.
				RegisterType type = RegisterType.FAST;
				if (platform == Platform.WEIXIN)
				{
					type = ClientPlat.RegisterType.WEIXIN;
				}
				else if (platform == Platform.QQ)
				{
					type = ClientPlat.RegisterType.WEIXIN;
				}
				TextTipView.Instance.Hide();
				// byte.Parse requires gender to be a numeric string within 0–255 (e.g. "1" gives
				// 1), otherwise it throws. The account and password are null, and the openid is
				// passed as the identifying argument.
				PlatFormSocket.Instance.AccountRegister(null,null, (byte)type, nickname, byte.Parse(sex), imageurl, uid, null);
			}
			else
			{
                TextTipView.Instance.Hide();
                PopMessageView.Instance.ShowPopMessage("登录失败，请重试");
			}
		}

		public void DeleteAuthCallback(Platform platform,  int stCode, Dictionary<string, string> message)
		{
			// Ignores the status and message and always re-authorizes the same platform, which
			// leads back into AuthLoginCallback.
			GarreTro.Social.Authorize(platform, AuthLoginCallback);
		}
		//手机账号注册
		public void Registering()
		{
            TextTipView.Instance.ShowTip("正在注册中...请稍候!", 10f);

            // Sends the MD5 of the password together with the code fetched by RequstSmsBindPhone;
            // the result arrives in HandlerRegisterResultEvent.
            PlatFormSocket.Instance.AccountRegister(account, HNEnctryptTools.MD5Encrypt(password), (byte)ClientPlat.RegisterType.NORMAL, null, 0, null, null, VerifyCode);
		}

        /// <summary>
        /// 请求验证码
        /// </summary>
        /// <param name="phoneStr"></param>
        public void RequstSmsBindPhone(string phoneStr)
        {
            string url = HNSingleton<WebConfig>.Instance.GetRegistCodeUrl(phoneStr);
            // The GET runs asynchronously, and RequestPhoneCallback handles the reply.
            HNHttpDwon mRequest = HNHttpDwon.DoGet(url, RequestPhoneCallback);
            mRequest.StartDown();
        }

        private void RequestPhoneCallback(HNHttpDwon down)
        {
            // A transport error is only logged; the player sees no popup.
            if (down.HaveError)
            {
                Debug.LogError("收到的包有异常");
            }
            else
            {
                try
                {
                    string responseText = down.GetResponseText();
                    // The reply must be a JSON object containing "rs" and "msg"; anything else
                    // throws and is logged by the catch below.
                    Dictionary<string, object> dict = MiniJSON.HNJson.Deserialize(responseText) as Dictionary<string, object>;
                    object rs=dict["rs"];
                    object msg=dict["msg"];
                    // Comparing through ToString means a numeric 0 and a string "0" both count as
                    // success; any other value shows the server's msg. UI calls go through
                    // Loom.DispatchToMainThread.
                    if (rs.ToString() == "0")
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            PopMessageView.Instance.ShowPopMessage("短信发送成功", 1f);
                        });
                    }
                    else
                    {
                        Loom.DispatchToMainThread(() =>
                        {
                            PopMessageView.Instance.ShowPopMessage(msg.ToString(), 1f);
                        });
                    }
                }
                catch (Exception e)
                {
                    HNLogger.Log(e.Message + "\n\n"+e.StackTrace);
                }
            }
        }

		//快速登录
		public void FastRegistering()
		{
            // No tip is shown here; the result is handled by HandlerRegisterResultEvent, which
            // then logs in.
            HNDataSave.Instance.SetString("LogType", "Fast");

			PlatFormSocket.Instance.AccountRegister(null,null, (byte)ClientPlat.RegisterType.FAST, null, 0, null, null, null);
		}
		//登录
		public void Logining()
		{
            TextTipView.Instance.ShowTip("正在登录中...请稍后!", 10f);

			// The hash is computed once and used both for the cache and for the request.
			string md5psd = HNEnctryptTools.MD5Encrypt(Password);

            // These are written before the result is known, so the cache holds the attempted
            // account even if login fails.
            HNDataSave.Instance.SetString("LogType", "Normal");
            HNDataSave.Instance.SetString("account", Account);
            HNDataSave.Instance.SetString("md5PWD", md5psd);

			PlatFormSocket.Instance.Login(Account, md5psd);
		}

		/// <summary>
		/// 登录结果
		/// </summary>
		/// <param name="evt"></param>
		private void HandlerLoginResultEvent(IEvent evt)
		{
			// Expects an HNLoginHallNoticeEvent; a different event type leaves e null.
			HNLoginHallNoticeEvent e = evt as HNLoginHallNoticeEvent;

			bool isSuccess = e.IsSuccess;

			//如果登录成功
			if (isSuccess)
			{
                // The flag is always saved on success, but the account and hash are written only
                // when it is true.
                HNDataSave.Instance.SetBool("IsSavePsd", savedPassword);
				if (savedPassword)
				{
                    HNDataSave.Instance.SetString("account", account);
                    HNDataSave.Instance.SetString("md5PWD", HNEnctryptTools.MD5Encrypt(Password));
				}
                // Only then is the game-list listener attached, so the list is awaited only after
                // a successful login.
                UIQuitGameControl.Instance.SetPlatReConectTimeOut();

                //请求游戏列表数据
                RequestGameListInfo();
			}

			// Raised for both success and failure, after the game-list subscription on success.
			HandlerLoginResultRecieveEvent(e);
		}
	    
        //请求游戏列表
        public void RequestGameListInfo()
        {
            TextTipView.Instance.ShowTip("正在请求游戏列表，请稍后。。。", 10f);

            // Resetting the flag lets the next finished event complete this request; the listener
            // is removed in RequestGameListOver.
            GameListComeOver = false;
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent);
        }
        //游戏列表请求完毕
        private void HandlerHallRequestGameListFinishedEvent(IEvent evt)
        {
            // Completion runs before the outward event, so subscribers are notified after the
            // state change to InHall has been requested.
            RequestGameListOver();
            HandlerRequestGameListEndEvent(evt);
        }
        private void RequestGameListOver()
        {
            // Later calls return here until RequestGameListInfo resets the flag.
            if (GameListComeOver) return;
            GameListComeOver = true;

            // Hiding the tip is dispatched to the main thread; the listener removal and state
            // change that follow are not.
            Loom.DispatchToMainThread(() =>
            {
                TextTipView.Instance.Hide();
            });

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_RequestGameListFinished_Event, HandlerHallRequestGameListFinishedEvent);
            BLMGameStart.Instance.StateChange(GameState.InHall);
        }

        /// <summary>
		/// 注册结果
		/// </summary>
		/// <param name="evt"></param>
        private void HandlerRegisterResultEvent(IEvent evt)
        {
            // On success, stores the returned user name and an MD5 of the returned password, then
            // logs in with both as carried by the event; the outcome arrives in
            // HandlerLoginResultEvent. Failure does nothing here.
            HNRegisterHallNoticeEvent e = evt as HNRegisterHallNoticeEvent;

            bool isSuccess = e.IsSuccess;

            //如果注册成功,则为其登陆
            if (isSuccess)
            {
                account = e.UserName;
                Md5Psd = HNEnctryptTools.MD5Encrypt(e.PassWord);
                PlatFormSocket.Instance.Login(e.UserName, e.PassWord);
            }
        }


        /// <summary>
		/// 平台连接事件
		/// </summary>
		/// <param name="evt"></param>
		private void HandlerPlatConnectEvent(IEvent evt)
		{
		}

        /// <summary>
        /// 显示互踢框
        /// </summary>
        private void ShowOffsetWindow(IEvent evt)
        {
        }

		//平台连接超时事件
		private void HandlerPlatConnectTimeoutEvent(IEvent evt)
		{
		}
	}
}
