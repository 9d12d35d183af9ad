/*
 * Declares plain data records whose field order and sizes fix a byte layout for the interop
 * marshaler. Every type but NET_HALL_BANK_MODPSWD is marked Sequential with Pack = 1. Each type
 * pairs integer fields with fixed-length sbyte buffers whose MarshalAs SizeConst gives the byte
 * count, so an instance maps to one contiguous block. The types hold no shared state and call
 * nothing. Their order and lengths are the whole contract, and changing either shifts every later
 * offset.
 */
using UnityEngine;

using System;
using System.Runtime.InteropServices;
using EventHandleModel;

namespace ClientPlat
{
	/// <summary>
	/// Pack = 1 removes padding, so the two 64-element buffers sit back to back and the record is
	/// 128 bytes. CharSet affects only string fields, and the sbyte arrays here are not strings, so
	/// None versus Ansi changes nothing in this file.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.None)]
	public class MSG_GP_CS_Change_Login_Password
	{
		/// <summary>
		/// The initializer allocates exactly SizeConst elements, so a new instance already holds a
		/// zeroed buffer of the marshaled length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szOldMD5Pass = new sbyte[64];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szNewMD5Pass = new sbyte[64];
	}
	
	/// <summary>
	/// With Pack = 1 the long i64Bank starts at offset 4, right after the int, not at 8. The total
	/// size is 4 + 8 + 8 + 50 + 4 = 74 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class TMSG_GP_BankInfo
	{
		public int dwUserID;

		public long i64Bank;

		public long i64Wallet;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szTwoPassword = new sbyte[50];

		public int nVer;
	}
	
	/// <summary>
	/// Size with no padding is three ints (12) + a 50-byte buffer + a long (8) = 70 bytes, so
	/// _money begins at offset 62.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class bank_op_normal
	{
		public int _operate_type;

		public int _user_id;

		public int _game_id;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] _szMD5Pass = new sbyte[50];

		public long _money;
	}
	
	/// <summary>
	/// Size is 4 + 4 + 4 + 8 + 60 + 60 = 140 bytes, and the two name buffers follow the long at
	/// offsets 20 and 80.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.None)]
	public class bank_op_transfer
	{
		public int _user_id1;

		public int _user_id2;

		public int _recode_id;

		public long _money;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
		public sbyte[] _user_name1 = new sbyte[60];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
		public sbyte[] _user_name2 = new sbyte[60];
	}
	
	
	/// <summary>
	/// The array fields of this struct are null in a default instance, so call Init before filling
	/// or marshaling it.
	/// </summary>
	public struct NET_HALL_BANK_MODPSWD
	{
		public int _user_id;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] szOldPswd ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] szNewPswd ;

		public void Init()
		{
			szOldPswd = new sbyte[64] ;
			szNewPswd = new sbyte[64] ;
		}
	}
	
	/// <summary>
	/// Both arrays are null until Init runs. The packed size is 22 + 64 + 8 = 94 bytes, which puts
	/// llMoney at offset 86.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct NET_HALL_BANK_TRANS
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=22)]
		
		public sbyte[] szDestName ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] szPswd ;

		public long llMoney ;



		public void Init()
		{
			szDestName = new sbyte[22] ;
			szPswd = new sbyte[64] ;
		}
	}
	
	/// <summary>
	/// Packed size is 183 bytes: 4+4+8+8+4, then three 50-byte buffers, then the one-byte
	/// bUseDestID at offset 178 and uHandleCode at offset 179.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.None)]
	public class MSG_GR_S_TransferMoney
	{
		public int UserID;

		public int destUserID;

		public long i64Money;

		public long i64ActualTransfer;

		public int bTranTax;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szMD5Pass = new sbyte[50];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szNickName = new sbyte[50];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szDestNickName = new sbyte[50];

		public sbyte bUseDestID;

		public uint uHandleCode;
	}
	
	/// <summary>
	/// SrcName and DestName have no initializer, so they stay null until Init. The record is 16 +
	/// 64 + 64 + 8 + 8 = 160 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class NET_HALL_BANK_TRANSLOG_RESULT
	{
		public int totalCount;

		public int DetailId;

		public int SrcId;

		public int DestId;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] SrcName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] DestName;

		public long money;

		public long t_time;

		public void Init()
		{
			SrcName = new sbyte[64];
			DestName = new sbyte[64];
		}
	}
	
	/// <summary>
	/// Packed total is 1064 bytes. m_strGameSerialNO, m_strHomeADDR, m_strHelpADDR and
	/// m_strDownLoadSetupADDR are allocated by their initializers, while the other buffers start
	/// null until arrays of their SizeConst length are assigned.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class CenterProtocol
	{
		public int m_is_haveZhuanZhang;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] m_strGameSerialNO = new sbyte[20];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] m_strMainserverIPAddr;

		public int m_iMainserverPort;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strWebRootADDR;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strHomeADDR = new sbyte[128];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strHelpADDR = new sbyte[128];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strDownLoadSetupADDR = new sbyte[128];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strDownLoadUpdatepADDR;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] m_strRallAddvtisFlashADDR;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
		public sbyte[] m_strRoomRollADDR;

		public int m_nHallInfoShowClass;

		public int m_nEncryptType;

		public uint m_nFunction;

		public int m_lNomalIDFrom;

		public int m_lNomalIDEnd;

		public int m_nIsUsingIMList;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] m_strIOSMainserverIPAddr;

		public uint m_iIOSMainserverPort;
	}
	
	/// <summary>
	/// Init replaces card with a fresh zeroed 11-byte array, discarding whatever the initializer's
	/// array held. Size is 11 + 4 + 8 = 23 bytes, with error at offset 11 and money at 15.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class MSG_GP_S_NEW_CODE_DO
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public sbyte[] card = new sbyte[11];

		public int error;

		public long money;

		public void Init()
		{
			card = new sbyte[11];
		}
	}
	
	/// <summary>
	/// Two 11-byte buffers, 22 bytes in all, with no numeric fields.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class MSG_GP_GET_MONEY_CODE_DO
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public sbyte[] code = new sbyte[11];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public sbyte[] password = new sbyte[11];
	}
	
	/// <summary>
	/// This record has the same field layout and Init as MSG_GP_S_NEW_CODE_DO: card (11 bytes),
	/// error at offset 11, money at offset 15.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class MSG_GP_S_GET_MONEY_CODE_DO
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public sbyte[] card = new sbyte[11];

		public int error;

		public long money;

		public void Init()
		{
			card = new sbyte[11];
		}
	}

	/// <summary>
	/// No CharSet is given, which changes nothing since there are no string fields. Packed size is
	/// 12 + 10 + 64 + 24 + 64 + 4 = 178 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class MSG_GP_S_Phone_Login
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public sbyte[] szPhone = new sbyte[12];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public sbyte[] szCode = new sbyte[10];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szMathineCode = new sbyte[64];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
		public sbyte[] szCPUID = new sbyte[24];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szHardID = new sbyte[64];

		public int gsqPs;
	}

	/// <summary>
	/// Total is 440 bytes. szHardID holds 24 elements here but 64 in MSG_GP_S_Phone_Login, so the
	/// similar fields of the two records do not line up.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class MSG_GP_S_LogonByNameStruct
	{
		public uint uRoomVer;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szName = new sbyte[64];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] TML_SN = new sbyte[128];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
		public sbyte[] szMD5Pass = new sbyte[52];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szMathineCode = new sbyte[64];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
		public sbyte[] szCPUID = new sbyte[24];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
		public sbyte[] szHardID = new sbyte[24];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] szIDcardNo = new sbyte[64];

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public sbyte[] szMobileVCode = new sbyte[8];

		public int gsqPs;

		public int iUserID;
	}

	/// <summary>
	/// Arrays are null in a default instance until Init runs. Packed size is 4 + 24 + 80 + 80 = 188
	/// bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct MSG_GP_S_ChPassword
	{
		public int dwUserID;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=24)]
		public sbyte[] szHardID ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=80)]
		public sbyte[] szMD5OldPass;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=80)]
		public sbyte[] szMD5NewPass ;

		public void Init ()
		{
			szHardID = new sbyte[24];
			szMD5OldPass = new sbyte[80];
			szMD5NewPass = new sbyte[80];
		}
	}


	/// <summary>
	/// The size is 151 bytes. The lengths 61, 50 and 36 are used as declared, and nothing aligns
	/// nType, which starts at offset 147.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct MSG_GP_SmsVCode
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=61)]
		public sbyte[] szName ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
		public sbyte[] szMobileNo ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=36)]
		public sbyte[] szVCode ;

		public uint nType ;

		public void Init()
		{
			szName = new sbyte[61];
			szMobileNo = new sbyte[50];
			szVCode = new sbyte[36];
		}
	}

	/// <summary>
	/// szMobileNo follows the two uints at offset 8, giving 58 bytes in all.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct MSG_GP_S_BindMobile
	{
		public uint dwUserID;

		public uint dwCommanType ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
		public sbyte[] szMobileNo ;

		public void Init()
		{
			szMobileNo = new sbyte[50];
		}
	}

	/// <summary>
	/// Packed size is 4 + 15 + 4 = 23 bytes, and szTestCode starts at offset 19 with no alignment.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct MSG_GP_S_BindPhone
	{
		public uint dwCommanType;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
		public sbyte[] szMobileNo;

		/// <summary>
		/// This uint field marshals as a plain four-byte unsigned integer, not an array.
		/// </summary>
		[MarshalAs(UnmanagedType.U4)]
		public uint szTestCode;

		public void Init()
		{
			szMobileNo = new sbyte[15];
		}
	}
	
	/// <summary>
	/// Init here is spelled in lowercase, unlike the other structs' Init. It allocates both
	/// buffers, giving 64 + 4 + 100 = 168 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct MSG_GP_SC_Agent
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] UserName ;

		public int iOperaType ;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
		public sbyte[] szAgentName ;

		public void init()
		{
			szAgentName = new sbyte[100];
			UserName = new sbyte[64];
		}
	}
    
	/// <summary>
	/// The two byte fields put the int id at offset 2. content, title and extra have no initializer
	/// and stay null until assigned. Total is 238 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public class MailProtocol
	{
		public byte mail_type;

		public byte operat_type;

		public int id;

		public int timeStamp;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] content;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
		public sbyte[] title;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] extra;
	}
	
	/// <summary>
	/// The single byte byPropID leaves iHoldCount at offset 21 under Pack = 1. GetMoney is a long
	/// at offset 29, and the record is 45 bytes.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct NET_HALL_PROP_GET_RESULT
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public sbyte[] szPropName ;

		public byte byPropID ;

		public int iHoldCount;

		public int iValue ;

		public long GetMoney ;
	
		public int iPrice ;

		public int iVipPrice ;

		public void Init()
		{
			szPropName = new sbyte[20] ;
		}
	}
}
