/*
 * Sends the nickname binding and login-type tag to native functions linked into the iOS build,
 * skipping null info and empty strings before calling across.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using Tools;

namespace NSDataCollection
{
	public class XGPushiOS : XGPushImpl
	{	
		/// <summary>
		/// Both externs use "__Internal", so they bind to statically linked native code and their
		/// names must match its exported symbols.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void XGPushSetTag(string tag);

		[DllImport ("__Internal")]
		private static extern void XGPushBindNickName(string tag);

		public XGPushiOS ()
		{
		}

		public void SetUserInfo(UserInterface.UserInfo info){
			if (info != null) {
				// 更新昵称
				OnUpdateNickName (info.NickName);

				// 用户Tag
				string loginTpye = HNDataSave.Instance.GetString ("LogType");
				if (loginTpye == "WeiXin") {
					SetUserTag ("微信登陆");
				} else if (loginTpye == "Normal") {
					SetUserTag ("手机登陆");
				} else if (loginTpye == "Fast") {
					SetUserTag ("游客登陆");
				} else {
					SetUserTag ("异常登录");
				}
			}
		}

		public void SetUserTag(string tag){
			if (!string.IsNullOrEmpty (tag)) {
				XGPushSetTag (tag);
			}
		}

		public void OnUpdateNickName(string nickname){
			if (!string.IsNullOrEmpty (nickname)) {
				XGPushBindNickName (nickname);
			}
		}
	}
}
