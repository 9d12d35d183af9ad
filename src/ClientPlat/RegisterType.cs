namespace ClientPlat
{
	/// <summary>
	/// 注册类型
	/// </summary>
	public enum RegisterType : byte
	{
		///<summary>
		/// 快速注册
		///</summary>  
		FAST,  
		///<summary>
		/// 普通注册
		///</summary> 
		NORMAL,       
		///<summary>
		/// 微信注册
		///</summary> 
		WEIXIN, 
		///<summary>
		/// QQ注册
		///</summary> 
		QQ = 2,  
	}
}
