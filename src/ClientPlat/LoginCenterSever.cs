/*
 * Connects to the center server, asks it for the platform's addresses and hands the result to
 * subscribers. Init registers a handler for main ID 102 and points the socket at the center
 * address from PlatFormConfig. Once the base class reports a successful login, request 102/0 is
 * sent. The reply fills WebConfig and FeatureConfig, and then the main server address and port go
 * to every FinishedMission callback. A failed connection or login reports false with no address.
 * The error-code classes name the numeric results of login and bank replies.
 */
using Common;
using HallEvent;
using Tools;
using UnityEngine;

namespace ClientPlat
{
	/// <summary>
	/// Result codes for login replies; the numbering jumps from 21 to 30.
	/// </summary>
	public class LoginErrorCode
	{
		public const uint ERR_GP_ERROR_UNKNOW = 0u;

		public const uint ERR_GP_LOGON_SUCCESS = 1u;

		public const uint ERR_GP_USER_NO_FIND = 2u;

		public const uint ERR_GP_USER_PASS_ERROR = 3u;

		public const uint ERR_GP_USER_VALIDATA = 4u;

		public const uint ERR_GP_USER_IP_LIMITED = 5u;

		public const uint ERR_GP_USER_EXIST = 6u;

		public const uint ERR_GP_PASS_LIMITED = 7u;

		public const uint ERR_GP_IP_NO_ORDER = 8u;

		public const uint ERR_GP_LIST_PART = 9u;

		public const uint ERR_GP_LIST_FINISH = 10u;

		public const uint ERR_GP_USER_LOGON = 11u;

		public const uint ERR_GP_USERNICK_EXIST = 12u;

		public const uint ERR_GP_USER_BAD = 13u;

		public const uint ERR_GP_IP_FULL = 14u;

		public const uint ERR_GP_LOCK_SUCCESS = 15u;

		public const uint ERR_GP_ACCOUNT_HAS_LOCK = 16u;

		public const uint ERR_GP_UNLOCK_SUCCESS = 17u;

		public const uint ERR_GP_NO_LOCK = 18u;

		public const uint ERR_GP_CODE_DISMATCH = 19u;

		public const uint ERR_GP_ACCOUNT_LOCKED = 20u;

		public const uint ERR_GP_MATHINE_LOCKED = 21u;

		public const uint ERR_GP_USER_NOT_EXIST = 30u;

		public const uint ERR_GP_USER_OVERDATE = 31u;

		public const uint ERR_GP_DATABASE_FUNC_ERROR = 32u;

		public const uint ERR_GP_DATABASE_RETURN_ERROR = 33u;
	}

	/// <summary>
	/// Transfer, password change, store and withdraw each have their own code group, with 0 for
	/// error and 1 for success. Equal numbers therefore mean different things, and a code must be
	/// read against the operation it answers.
	/// </summary>
	public class BankErrorCode
	{
		public const uint rs_hall_bank_trans_error = 0u;

		public const uint rs_hall_bank_trans_ok = 1u;

		public const uint rs_hall_bank_trans_pswd_error = 2u;

		public const uint rs_hall_bank_trans_money_not_enough = 3u;

		public const uint rs_hall_bank_trans_dest_notexist = 4u;

		public const uint rs_hall_bank_trans_money_limit = 5u;

		public const uint rs_hall_bank_modpswd_error = 0u;

		public const uint rs_hall_bank_modpswd_ok = 1u;

		public const uint rs_hall_bank_modpswd_pswderror = 2u;

		public const uint rs_hall_bank_store_error = 0u;

		public const uint rs_hall_bank_store_ok = 1u;

		public const uint rs_hall_bank_store_money_not_enough = 2u;

		public const uint rs_hall_bank_store_maxlimit = 3u;

		public const uint rs_hall_bank_get_error = 0u;

		public const uint rs_hall_bank_get_ok = 1u;

		public const uint rs_hall_bank_get_pswd_error = 2u;

		public const uint rs_hall_bank_get_money_not_enough = 3u;
	}

	public class BankTransferLogResponsesCode
	{
		public const uint rs_hall_bank_translog_error = 0u;

		public const uint rs_hall_bank_translog_ok = 1u;
	}

	public class LoginCenterSever : PlatSocketTemplate
	{
		/// <summary>
		/// Called with true plus the main server address and port on success, or with false, null
		/// and 0 on failure.
		/// </summary>
		public delegate void FinishedMission(bool Result, string Address, int port);

		private int ConnectingCount;

		private event FinishedMission finished;

		public LoginCenterSever()
			: base(HNSocketType.Center)
		{
			Priority = 0;
		}

		public void AddFinishedMission(FinishedMission mission)
		{
			// Handlers accumulate. Each one added is called by every later OverMission until
			// ClearFinishedMission or DestroySelf removes them all.
			finished += mission;
		}

		public void ClearFinishedMission()
		{
			finished = null;
		}

		private void OverMission(bool Result, string Address = null, int port = 0)
		{
			if (finished != null)
			{
				finished(Result, Address, port);
			}
		}

		protected override void Init()
		{
			base.Init();
			// Main ID 102 with sub ID 0 is both the request sent by QuestSeverAddress and the
			// reply read by LoginCenterSeverListen.
			AddProcess(102u, 0u, LoginCenterSeverListen);
			string centerServerAddress = HNSingleton<PlatFormConfig>.Instance.CenterServerAddress;
			int centerServerPort = HNSingleton<PlatFormConfig>.Instance.CenterServerPort;
			SetSeverAddress(centerServerAddress, centerServerPort);
			ConnectingCount = 0;
		}

		public override void DestroySelf()
		{
			base.DestroySelf();
			// Clearing the callbacks after base teardown stops any subscriber from being called
			// once this socket is gone.
			ClearFinishedMission();
		}

		protected override void ConnectedSeverState(bool State)
		{
			base.ConnectedSeverState(State);
			// A failed connect already reports false to subscribers here, before the hall connect
			// event is raised.
			ConnectTip(State);
			HNHallConnectEvent hNHallConnectEvent = new HNHallConnectEvent();
			hNHallConnectEvent.ConnectState = State;
			hNHallConnectEvent.Type = HNSocketType.Center;
			HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(hNHallConnectEvent);
		}

		protected override void LoginSeverState(bool State)
		{
			base.LoginSeverState(State);
			// Only a successful login triggers the address request; a failed one reports false to
			// subscribers.
			Connected(State);
			HNHallLoginSeverEvent hNHallLoginSeverEvent = new HNHallLoginSeverEvent();
			hNHallLoginSeverEvent.LoginState = State;
			hNHallLoginSeverEvent.Type = HNSocketType.Center;
			HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(hNHallLoginSeverEvent);
		}

		/// <summary>
		/// Reads a ResKey struct from a 102 packet and stores its converted string as the
		/// EncryptBundleEditor secret; other main IDs are ignored.
		/// </summary>
		private void GetKeyResult(IProtocol package)
		{
			uint mainID = package.MainID;
			if (mainID == 102)
			{
				byte[] data = package.GetData();
				ResKey resKey = new ResKey();
				resKey = (ResKey)HNNetToolKit.Instance.BytesToStruct(data, resKey.GetType());
				AssetsManager.EncryptBundleEditor.secret = HNNetToolKit.Instance.SbyteArrayToString(resKey.m_ResKey);
			}
		}

		private void LoginCenterSeverListen(IProtocol package)
		{
			uint mainID = package.MainID;
			if (mainID != 102)
			{
				return;
			}
			HNLogger.Log("plat sever address come", null, null);
			byte[] data = package.GetData();
			CenterProtocol centerProtocol = new CenterProtocol();
			// BytesToStruct maps the payload onto CenterProtocol, so the packet layout must match
			// that struct. Each sbyte field is then converted to a string.
			centerProtocol = (CenterProtocol)HNNetToolKit.Instance.BytesToStruct(data, centerProtocol.GetType());
			sbyte[] m_strWebRootADDR = centerProtocol.m_strWebRootADDR;
			HNSingleton<WebConfig>.Instance.WebRootAddress = HNNetToolKit.Instance.SbyteArrayToString(m_strWebRootADDR);
			HNLogger.Log("网址根目录:" + HNSingleton<WebConfig>.Instance.WebRootAddress, null, null);
			sbyte[] m_strHomeADDR = centerProtocol.m_strHomeADDR;
			HNSingleton<WebConfig>.Instance.HomeWebAddress = HNNetToolKit.Instance.SbyteArrayToString(m_strHomeADDR);
			HNLogger.Log("官方网站:" + HNSingleton<WebConfig>.Instance.HomeWebAddress, null, null);
			sbyte[] m_strDownLoadUpdatepADDR = centerProtocol.m_strDownLoadUpdatepADDR;
			HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress = HNNetToolKit.Instance.SbyteArrayToString(m_strDownLoadUpdatepADDR);
			HNLogger.Log("更新下载地址:" + HNSingleton<WebConfig>.Instance.DownLoadUpdateAddress, null, null);
			// The hall advertising field is stored as the share URL, and the room roll field
			// becomes the welcome notice.
			HNSingleton<FeatureConfig>.Instance.ShareUrl = HNNetToolKit.Instance.SbyteArrayToString(centerProtocol.m_strRallAddvtisFlashADDR);
			HNSingleton<WebConfig>.Instance.WelcomeNotice = HNNetToolKit.Instance.SbyteArrayToString(centerProtocol.m_strRoomRollADDR);
			HNLogger.Log("客户端大厅滚动广告:" + HNSingleton<WebConfig>.Instance.WelcomeNotice, null, null);
			// Subscribers are told only after all the web settings above are stored, so they can
			// read WebConfig at once.
			SavePlatFormSeverAddress(centerProtocol);
		}

		private void ConnectTip(bool result)
		{
			if (result)
			{
				HNLogger.Log("connect center sever success!!!", "LoginCenterSever", "ConnectTip");
				return;
			}
			HNLogger.Log("connect center sever fail!!!ConnectingCount" + ConnectingCount, "LoginCenterSever", "ConnectTip");
			OverMission(false);
		}

		private void QuestSeverAddress()
		{
			HNLogger.Log("请求平台服务器地址", "LoginCenterSever", "ConnectTip");
			// The tip is dispatched to Unity's main thread, where UI must be touched whichever
			// thread runs this. The request is then sent without waiting for the tip.
			Loom.DispatchToMainThread(delegate
			{
				TextTipView.Instance.ShowTip("正在请求平台服务器地址", 10f);
			}, false, true);
			SendData(102u, 0u);
		}

		private void QuestResKey()
		{
			SendData(102u, 0u);
		}

		private void Connected(bool state)
		{
			if (state)
			{
				QuestSeverAddress();
			}
			else
			{
				OverMission(false);
			}
		}

		private void SavePlatFormSeverAddress(CenterProtocol CenterServerdata)
		{
			sbyte[] m_strMainserverIPAddr = CenterServerdata.m_strMainserverIPAddr;
			int m_iMainserverPort = CenterServerdata.m_iMainserverPort;
			string mainServerAddress = HNNetToolKit.Instance.SbyteArrayToString(m_strMainserverIPAddr);
			HNLogger.Log($"plat sever address:{mainServerAddress},port{m_iMainserverPort}", "LoginCenterSever", "SavePlatFormSeverAddress");
			OverMission(true, mainServerAddress, m_iMainserverPort);
		}
	}
}
