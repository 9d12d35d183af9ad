/*
 * Declares packed platform message structs, result enums and a callback interface for contests,
 * payments, rankings, tasks and user details. Text fields are fixed-length sbyte buffers whose
 * SizeConst sets their byte width. Where Pack=1 is set, odd-sized buffers and single bytes leave
 * later fields unaligned. ISpreadMessage reports each outcome through a bool result and a message
 * string, along with any info or list payload.
 */
namespace ClientPlat
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The uint and seven ints take 32 bytes and the two 3-int arrays take 24, so the packed size
    /// is 56 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct DL_GetContestRoomID
    {
        public uint iGameID;
        public int iRoomID;
        public int iContestID;
        public int iConstestNum;
        public int iChampionCount;
        public int iBestRank;
        public int iJoinCount;
        public int iEntryFee;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public int[] iRankAward;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public int[] iAwardType;
    }

    /// <summary>
    /// Values start at 0, so rs_contest_apply_error is 0 and rs_contest_apply_ok is 1, which means
    /// a zero result is the error case. E_CONTEST_CANCEL_RESULT below follows the same pattern.
    /// </summary>
    public enum E_CONTEST_APPLY_RESULT
    {
        rs_contest_apply_error,
        rs_contest_apply_ok,
        rs_contest_apply_nomoney,
        rs_contest_apply_already_apply,
        rs_contest_apply_contest_begin
    }

    public enum E_CONTEST_CANCEL_RESULT
    {
        rs_contest_cancel_error,
        rs_contest_cancel_ok,
        rs_contest_cancel_noapply,
        rs_contest_cancel_contest_begin
    }

    /// <summary>
    /// Values run from None at 0 to activity at 12. The enum has no [Flags], so each value is a
    /// single choice and not a combinable bit.
    /// </summary>
    public enum FeatureType
    {
        None,
        promotion,
        exchange,
        notice,
        signin,
        service,
        share,
        task,
        mall,
        coffer,
        transfer,
        ranklist,
        activity
    }

    public interface ISpreadMessage
    {
        void onBeSpreader(bool result, string msg);
        void onGetBillLayerInfo(bool result, spread_layerInfo info, string msg);
        void onGetMoney(bool result, string msg);
        void onSingleSpreadedUserBillResult(bool result, string msg);
        void onSpreadedList(bool result, List<Spread_PayInfo> vecInfo, string msg);
        void onSpreadedPayList(bool result, List<Spread_PayInfo> vecInfo, string msg);
        void onSpreadInfo(bool result, bool bInfo, string msg);
    }

    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct MSG_CS_GET_QUESTREWARD
    {
        public int taskId;
    }

    /// <summary>
    /// The layout is 32 bytes of nickName, two ints, an 8-byte long and 50 bytes of signTxt, 98
    /// bytes in all.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct MSG_GP_MoneyPaiHangBang_Item_Ex
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public sbyte[] nickName;
        public int iUserID;
        public int iLogoID;
        public long i64Money;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] signTxt;
    }

    /// <summary>
    /// cOrderID follows the 4-byte userID, so MoneyAfter starts at byte 54 with no padding, and the
    /// struct totals 98 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct MSG_GP_Pay_Result
    {
        public uint userID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] cOrderID;
        public long MoneyAfter;
        public uint iGetMoney;
        public uint iGetPoint;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
        public sbyte[] szProp;
        public uint uVipValid;
        public uint uVipLVID;
    }

    /// <summary>
    /// uPayType is a single byte at offset 80, so with Pack=1 cTypeInfo starts at 81 and the struct
    /// totals 181 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct MSG_GP_Pay_Tell
    {
        public uint userID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40)]
        public sbyte[] szPswd;
        public long lGetMoney;
        public uint iPayMoney;
        public byte uPayType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] cTypeInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] cOrderID;
    }

    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct MSG_GP_S_GET_TASKREWARD
    {
        public int taskId;
    }

    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct MSG_GP_S_GET_ZHUANPAN_History
    {
        private int count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0)]
        private MSG_ZHUANPAN_History_Data[] data;
    }

    /// <summary>
    /// With no StructLayout attribute, this struct still gets the C# default of sequential layout,
    /// but with default packing, not Pack=1.
    /// </summary>
    public struct MSG_GP_S_GetUserInfo_GetBy_Name
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40)]
        public sbyte[] nickName;
    }

    /// <summary>
    /// taskState is one byte, so taskReward sits at offset 5 and the struct is 9 bytes, where
    /// default alignment would put taskReward at 8.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct MSG_GP_TASKREWARD
    {
        public int taskId;
        public byte taskState;
        public int taskReward;
    }

    /// <summary>
    /// dwUserID is an 8-byte long, unlike the 4-byte int and uint user ids in the other structs
    /// here.
    /// </summary>
    public struct MSG_GP_UserInfo_GetByID
    {
        public long dwUserID;
    }

    /// <summary>
    /// szUsrName is 61 bytes (0x3d) and szLogoFileMD5 is 33 (0x21). Pack=1 keeps these odd widths
    /// unpadded, so nLogoID sits at offset 101 and nOnLineFlag at 138.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct MSG_GP_UsrInfo_Detail
    {
        public int nUsrID;
        public int nUsrType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x3d)]
        public sbyte[] szUsrName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public sbyte[] szNickName;
        public uint nLogoID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x21)]
        public sbyte[] szLogoFileMD5;
        public int nOnLineFlag;
        public int nOnLineTimeMinutes;
        public int nDisabled;
        /// <summary>
        /// These two fields are 2-byte shorts, so changing either type shifts every later offset.
        /// </summary>
        public short sSexFlag;
        public short sIsRobot;
        public int nAgencyID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szAgencyName;
        public int nMemberGrade;
        public long nLimitTime;
        public long nWalletMoney;
        public long nBankMoney;
        public int nFascination;
        public int nVipTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x10)]
        public sbyte[] szLastLoginIP;
        public long nLoginTime;
        public int nLoginTimes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szPhoneNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szUsrCountry;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szUsrProvince;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szUsrCity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szUsrZone;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szUsrOccuPation;
        public int nAddFriendType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public sbyte[] wxLogoUrl;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=50)]
        public sbyte[] szMailAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
        public sbyte[] szQQNum;
        /// <summary>
        /// This buffer and szContractAddr take 500 bytes each, over half of the struct's 1942
        /// packed bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=500)]
        public sbyte[] szSignDescr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=500)]
        public sbyte[] szContractAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
        public sbyte[] szSchool;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
        public sbyte[] szTelNo;
    }
}
