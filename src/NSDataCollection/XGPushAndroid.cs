/*
 * Forwards push-service account binding and tagging to a static Java class on Android, with each
 * call queued through Loom onto the main thread and wrapped so exceptions are logged rather than
 * thrown. SetUserInfo binds the nickname first, then picks one tag from the stored login type.
 */
using System;
using Tools;
using UnityEngine;

namespace NSDataCollection
{
	public class XGPushAndroid : XGPushImpl
	{
	
		public XGPushAndroid ()
		{
		}

		private void CallJavaMethod(string name,params object[] args){
			Loom.DispatchToMainThread (delegate {
				try
				{
					using (AndroidJavaClass onlineClass = new AndroidJavaClass
						("com.collect.center.XGPush")){
						Debug.Log("method name:" + name + " " + args.ToString());
						onlineClass.CallStatic (name, args);
					}
				} catch (Exception ex) {
					Debug.LogException (ex);
				}
			}, false, true);
		}

		public void SetUserInfo(UserInterface.UserInfo info){
			// 更新昵称
			OnUpdateNickName (info.NickName);

			// 更新登陆方式
			string loginTpye = HNDataSave.Instance.GetString ("LogType");
			// Any stored value other than the three known login types falls through to the last
			// tag.
			if (loginTpye == "WeiXin") {
				SetUserTag ("微信登陆");
			} else if (loginTpye == "Normal") {
				SetUserTag ("手机登陆");
			}else if (loginTpye == "Fast") {
				SetUserTag ("游客登陆");
			} else {
				SetUserTag ("异常登录");
			}
		}

		// 设置标签
		public void SetUserTag(string tag){
			this.CallJavaMethod("XGSetTag", new object[]{tag});
		}
		// 更新昵称
		public void OnUpdateNickName(string nickname){
			this.CallJavaMethod("XGBindAccount", new object[]{nickname});
		}
	}
}
