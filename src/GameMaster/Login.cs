/*
 * Drives the hall-server login screen. A coroutine calls ConnectSever once a second until the
 * platform socket reports a connection, and only then does the login button send anything. Login
 * replies and the off-site notice arrive through handlers registered on enable and removed on
 * disable. A reply with error 0 stores the user's id and session code and swaps this screen for
 * the GM manager. An off-site notice with code 50 requests an SMS code over HTTP, after which the
 * user must finish with CheckLogin instead of the login button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Common;
using ClientPlat;
using Tools;
namespace GameMaster{
public class Login : MonoBehaviour {
		[SerializeField]
		InputField Account;
		[SerializeField]
		InputField Password;
		[SerializeField]
		InputField VerifyCode;
		/// <summary>
		/// Filled from a successful login reply, together with sessionCode; left unset when the
		/// reply reports an error.
		/// </summary>
		public  int dwuserId;
		public string account;
		public string password;
		public sbyte[] sessionCode;
		public string verifyCode;
		/// <summary>
		/// Set true by Connecting once the socket is up; LoginButtonClick refuses to send until
		/// then.
		/// </summary>
		private  bool isConnecting=false;
		/// <summary>
		/// Set by the off-site handler; once true, LoginButtonClick does nothing and CheckLogin
		/// becomes the only way to log in.
		/// </summary>
		private  bool offsideLogin=false;
		#region 封装Sever 添加删除消息处理方法
		/// <summary>
		/// Each wrapper forwards to the platform socket singleton and does nothing when no instance
		/// exists, so enabling or disabling this component does not fail on a missing socket.
		/// </summary>
		protected static void AddProcess(uint MainID, Common.PrecessPackage selector)
		{
			if (PlatFormSocket.Instance != null)
			{
				PlatFormSocket.Instance.AddProcess(MainID, selector);
			}
		}

		protected static void AddProcess(uint MainID, uint AssistantID, Common.PrecessPackage selector)
		{
			if (PlatFormSocket.Instance != null)
			{
				PlatFormSocket.Instance.AddProcess(MainID, AssistantID, selector);
			}
		}

		protected static void RemoveProcess(uint MainID)
		{
			if (PlatFormSocket.Instance != null)
			{
				PlatFormSocket.Instance.RemoveProcess(MainID);
			}
		}

		protected static void RemoveProcess(uint MainID, uint AssistantID)
		{
			if (PlatFormSocket.Instance != null)
			{
				PlatFormSocket.Instance.RemoveProcess(MainID, AssistantID);
			}
		}
		#endregion

		// Use this for initialization
		void Start () {
			StartCoroutine(Connecting());
		}
		
		// Update is called once per frame
		void Update () {

		}

		private  IEnumerator Connecting()
		{
			// Retries once per second; the wait yields back to Unity, so frames keep running
			// between attempts.
			while (!PlatFormSocket.Instance.isConnected)
			{
                GMLog.Log("连接大厅服务器");
				PlatFormSocket.Instance.ConnectSever();
				yield return new WaitForSeconds(1f);
			}

			isConnecting = true;
		    GMLog.Log("连接成功");
		}
		#region 消息处理相关
		void OnEnable()
		{
			// Assistant ids 5 and 6 share one handler that reads a logon-data reply, and 7 is the
			// off-site notice; OnDisable removes exactly these three pairs.
			AddProcess(150u, 5u, new PrecessPackage(LoginMessageListen));
			AddProcess(150u, 6u, new PrecessPackage(LoginMessageListen));
			AddProcess(150u, 7u, new PrecessPackage(LoginOffsiteMessageListen));
		}
	
		void OnDisable()
		{
			RemoveProcess(150u, 5u);
			RemoveProcess(150u, 6u);
			RemoveProcess(150u, 7u);
		}
         #endregion
		 #region 按钮事件相关
		public void LoginButtonClick()
		{
            if (!isConnecting)
            {
                GMLog.Log("未能连接到服务器");
                return;
            }

		    if (offsideLogin)
		    {
		        return;
		    }

			// The password is hashed with MD5 before it is copied, and the same hash is stored in
			// password on success; all fields go out as sbyte arrays in request 150/1.
			UserInterface.MSG_GP_S_LogonByNameStruct loginJson = new UserInterface.MSG_GP_S_LogonByNameStruct();
            
			Content.Utils.CopyStringToSbyte(this.Account.text, ref loginJson.szName);
			Content.Utils.CopyStringToSbyte(Tools.HNEnctryptTools.MD5Encrypt(Password.text), ref loginJson.szMD5Pass);
		 
			loginJson.iHardType = 1;
             string deviceId = UnityEngine.SystemInfo .deviceUniqueIdentifier;
		 
			Content.Utils.CopyStringToSbyte(deviceId, ref loginJson.szMathineCode);
			PlatFormSocket.Instance.SendData(150u, 1u, loginJson);
		}

	    private IEnumerable SetFalse()
	    {
	        yield return new WaitForSeconds(5f);
            isConnecting = false;
	    }

	    private void LoginMessageListen(IProtocol package)
		{
		
			uint mainid = package.MainID;
			uint assid = package.AssID;
			uint code = package.HandleCode;
			var logonData = new UserInterface.MSG_GP_SC_LogonData();

		    // Bails out when the payload length does not match the logon-data struct, so
		    // BytesToStruct is only reached with a buffer of the right size.
		    if (!Tools.HNNetToolKit.Instance.AssertSize(package.GetData().Length, logonData.GetType()))
		    {
		        return;
		    }
			logonData = (UserInterface.MSG_GP_SC_LogonData)Tools.HNNetToolKit.Instance.BytesToStruct(package.GetData(), logonData.GetType()); //序列化byte[]数据

			if (logonData.error == 0)
			{
                GMLog.Log("登陆成功");
                account = this.Account.text;
                password = Tools.HNEnctryptTools.MD5Encrypt(this.Password.text);
                sessionCode = logonData.szSessionCode;
                dwuserId = logonData.dwUserID;
                // Queued through Loom to the main thread, where Unity requires GameObject
                // activation to happen.
                Loom.DispatchToMainThread(() =>
                {
                    this.gameObject.SetActive(false);
                    InstanceManager.GMManager.gameObject.SetActive(true);
                });
               
			}
		    else
		    {
                GMLog.Log("登录错误");
		    }
		}

	    private void LoginOffsiteMessageListen(IProtocol package)
	    {
	        GMLog.Log("异地登录,请等待发送短信消息");

		    uint mainid = package.MainID;
		    uint assid = package.AssID;
		    uint code = package.HandleCode;

            // Only handle code 50 starts the SMS flow; any other code on this message is just
            // logged.
            if (code == 50)
            {
                offsideLogin = true;
                // The bind URL is built from the stored account, and the GET finishes
                // asynchronously in RequestCheckCallback.
                string url = Tools.HNSingleton<WebConfig>.Instance.GetLoginPhoneBindUrl(account);
                var hg = Tools.HNHttpDwon.DoGet(url, RequestCheckCallback);
                hg.StartDown();
            }

	    }

        void RequestCheckCallback(Tools.HNHttpDwon down)
        {
            if (down.HaveError)
            {
                GMLog.Log("收到的包有异常");
                return;
            }

            Loom.DispatchToMainThread(TextTipView.Instance.Hide);

            try
            {
                string msg = down.GetResponseText();

                // Expects a JSON object with rs and msg keys, where rs equal to the text 0 means
                // the SMS was sent. A missing key or a non-object body throws and lands in the
                // catch, which only logs.
                var dict = MiniJSON.HNJson.Deserialize(msg) as Dictionary<string, object>;

                object rs = dict["rs"];
                object reply = dict["msg"];
                if (rs.ToString() == "0")
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        GMLog.Log("短信发送成功,请输入验证码后点击登录按钮");
                    });
                }
                else
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        GMLog.Log("短信发送失败");
                    });
                }

              
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
            }

            string bytes = down.GetResponseText();
        }

	    public void CheckLogin()
	    {
	        if (!offsideLogin)
	        {
	            return;
	        }

		    string verifyCodeText = VerifyCode.text;

		    MSG_GP_S_Phone_Login login = new MSG_GP_S_Phone_Login();

            // Phone, code and device id are encoded to sbyte arrays and copied into fixed fields;
            // Array.Copy throws if an encoded value is longer than its field. The stored account
            // is sent as the phone number.
            sbyte[] account = Tools.HNNetToolKit.Instance.StringToSbyteArray(this.account); ;
            Array.Copy(account,login.szPhone, account.Length);
            sbyte[] verifyCode = Tools.HNNetToolKit.Instance.StringToSbyteArray(verifyCodeText);
            Array.Copy(verifyCode, login.szCode, verifyCode.Length);

            string deviceId = SystemInfo.deviceUniqueIdentifier;
            sbyte[] deviceIdArr = Tools.HNNetToolKit.Instance.StringToSbyteArray(deviceId);
            Array.Copy(deviceIdArr, login.szHardID, deviceIdArr.Length);
            login.gsqPs = 5471;
            PlatFormSocket.Instance.SendData(150u, 3u, login);
	    }

        void OnApplicationQuit()
        {
            // Sets the shared GameController.IsQuitGame flag when the application quits.
            GameController.IsQuitGame = true;
        }
#endregion
	}
}
