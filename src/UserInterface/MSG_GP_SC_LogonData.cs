/*
 * A packed login data record plus a plain VIP permission request result. The record has no
 * padding, so field order and fixed array lengths set every byte offset.
 */
namespace UserInterface
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	[Serializable]
public struct MSG_GP_SC_LogonData
	{
/// <summary>
/// Comes first, so later fields sit at fixed offsets: for example, dwUserID starts at byte 4.
/// </summary>
public int error;
public int dwUserID;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 0x40)]
public SByte[] szName;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 0x40)]
public SByte[] szMD5Pass;
public uint bLogoID;
public byte bBoy;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=32)]
public SByte[] nickName;
public Int64 i64Money;
public Int64 i64Bank;
public Int64 i64RMB;
public Int32 iIsNickName;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=128)]
public SByte[] szSignDescr;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=64)]
public SByte[] szSessionCode;
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=16)]
public SByte[] szPhone;
public int isBindPhone;
public int iMemberId;
public int iMemberValue;
public Int64 iMemberEndTime;
	}

	/// <summary>
	/// Has no layout attributes and holds a managed string.
	/// </summary>
	public struct VipPermissionRequestResult
	{
		public bool _result;
		public string _message;
		public int _vipLv;
	}
}
