using UnityEngine;
using Tools;

namespace NSDataCollection
{
	public class DataCollector
	{
		private XGPushImpl _PushImpl;

		private static DataCollector _Instance;
		private DataCollector ()
		{
			#if UNITY_IPHONE
			_PushImpl = new XGPushiOS ();
			#else
			_PushImpl = new XGPushAndroid();
			#endif
		}
		private static object _mutex = new object ();
		private static DataCollector GetInstance()
		{
			if(_Instance == null)
			{
				lock(_mutex)
				{
					if(_Instance == null)
					{
						_Instance = new DataCollector ();
					}
				}
			}
			return _Instance;
		}
			
		public static DataCollector Instance
		{
			get{ 
				return GetInstance ();
			}
		}
			
		// 用户数据初始化时
		public void OnUserDataUpdate(UserInterface.UserInfo info){
			if (info != null && _PushImpl != null) {
				_PushImpl.SetUserInfo (info);
			}
		}
			
		// 昵称更新
		public void OnUpdateNickName(string nickname){
			if (!string.IsNullOrEmpty(nickname) && _PushImpl != null) {
				_PushImpl.OnUpdateNickName (nickname);
			}
		}
			
		public void SetUserTag(string tag){
			if (!string.IsNullOrEmpty (tag) && _PushImpl != null) {
				_PushImpl.SetUserTag (tag);
			}
		}
	}
}
