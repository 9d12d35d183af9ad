/*
 * Defines the wire layouts for the ranking and player-detail messages, and the ranking protocol
 * ids. Each class is laid out sequentially with one-byte packing and fixed-size arrays. Its
 * marshalled size and field order must match the server's bytes exactly for BytesToStruct to
 * decode them.
 */
using System;
using System.Runtime.InteropServices;
namespace HallInterface

{
		/// <summary>
		/// 发送请求排行榜信息
		/// </summary>
		[StructLayout(LayoutKind.Sequential,CharSet = CharSet.Ansi,Pack = 1)]
		[Serializable]
		public class MSG_GP_PaiHangBang_In
		{
		    public int count;
			public int type;
			public MSG_GP_PaiHangBang_In()
		    {

		    }
		}
		/// <summary>
		/// 排行榜单项数据
		/// </summary>
		[StructLayout(LayoutKind.Sequential,CharSet = CharSet.Ansi,Pack = 1)]
		[Serializable]
		public class MSG_GP_MoneyPaiHangBang_Item_Ex
		{
			/// <summary>
			/// The nickname is fixed at 32 bytes. With two ints, one long and the 50-byte
			/// signature, the marshalled item comes to 98 bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			/// <summary>
			/// 玩家昵称
			/// </summary>
			public sbyte[] nickName = new sbyte[32];
			/// <summary>
			/// 玩家Id
			/// </summary>
			public int iUserID;
			/// <summary>
			/// 玩家头像
			/// </summary>
			public int iLogoID;
			/// <summary>
			/// 玩家财富量
			/// </summary>
			public long i64Money;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
			/// <summary>
			/// 个性签名
			/// </summary>
			public sbyte[] signTxt = new sbyte[50];
			public MSG_GP_MoneyPaiHangBang_Item_Ex ()
		    {
		    }
		} 
		
		
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi , Pack = 1 )]
		[Serializable]
		public class MSG_GP_CS_GetUserInfo
		{
			public int userID;
			public MSG_GP_CS_GetUserInfo()
			{
			}
		}
		
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi , Pack = 1 )]
		[Serializable]
		public class MSG_GP_SC_UserInfo
		{
			/// <summary>
			/// Totals the same 98 bytes as the ranking item but in a different field order, so
			/// neither message can be decoded with the other's type.
			/// </summary>
			public int uerID;
			public int logoID;
			[MarshalAs( UnmanagedType.ByValArray , SizeConst = 32 )]
			public sbyte[] nickName = new sbyte[32];
			[MarshalAs( UnmanagedType.ByValArray , SizeConst = 50 )]
			public sbyte[] signText = new sbyte[50];
			public long money;
			public MSG_GP_SC_UserInfo()
			{
			}
		}
		
		public class RankProtocalID
		{
			/// <summary>
			/// Both sub ids share this main id: 1 routes to the wealth handler and 2 to the profit
			/// handler.
			/// </summary>
			public const uint MDM_GP_PAIHANGBANG = 157;
			public const uint ASS_GP_PAIHANGBANG_EX = 1;
			public const uint ASS_GP_USER_WIN_RANKING = 2;
		}
}
