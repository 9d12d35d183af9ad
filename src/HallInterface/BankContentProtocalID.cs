/*
 * Declares wire layouts and numeric ids for the bank protocol. The message classes are laid out
 * sequentially with Pack = 1, so fields sit back to back with no padding and each fixed array is
 * marshaled inline at its SizeConst length. BankContent fills the request classes, parses the
 * reply classes through HNNetToolKit, and branches on the main ids, sub ids and HandleCode values
 * held in BankContentProtocalID.
 */
using System;

namespace HallInterface
{
    /// <summary>
    /// Two 64-entry arrays, so the packed message is 128 bytes.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BANK_MD5PASS
    {
        //旧 MD5 密码
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szOldMD5Pass = new sbyte[64];

        //新 MD5 密码
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szNewMD5Pass = new sbyte[64];
    }

    /// <summary>
    /// Packed size is 4 + 4 + 8 + 64 + 64 = 144 bytes, in declaration order.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BankTransfer
    {
        public int								UserId;//用户ID
        public int								DestId;				//操作的目标id
        public long								i64Money;          // 操作金额
        /// <summary>
        /// The marshaled length comes from SizeConst, so keep the array at 64 entries and copy into
        /// it, as BankContent does, instead of assigning a new array.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName = new sbyte[64];			//目标账户
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMD5Pass = new sbyte[64];       // 用户密码 MD5加密后的结果
        
    }

    /// <summary>
    /// Three header fields followed by the same fields as MSG_GP_SC_BankTranRecord: 1 + 4 + 4 + 152
    /// = 161 bytes; the one-byte byCount leaves later fields at odd offsets, which Pack = 1
    /// permits.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class NEWMSG_GP_SC_BankTranRecord
    {
        /// <summary>
        /// The record's index on its page: the bank keys records by Page and byCount.
        /// </summary>
        public byte byCount;

        public int totalCount;

       public int Page;

        public uint dwUserID;				// 用户ID
        public uint destUserID;                        //转账目标
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szSrcName = new sbyte[64];
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szDestName = new sbyte[64];
        public long i64ActualTransfer;				    //  实际转账金额扣除手续费
        public long DateTime;

    }
    /// <summary>
    /// Packed size is 4 + 4 + 64 + 64 + 8 + 8 = 152 bytes.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankTranRecord
    {
        public uint dwUserID;				// 用户ID
        public uint destUserID;                        //转账目标
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szSrcName = new sbyte[64];
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szDestName = new sbyte[64];
        public long i64ActualTransfer;				    //  实际转账金额扣除手续费
        public long DateTime;

       
        /// <summary>
        /// 信息打印
        /// </summary>
        public string Detail()
        {

            // Prints ids, amount and the raw DateTime value; the two name arrays are left out.
            return string.Format("dwUserID:{0}, destuserID:{1}, i64Actual:{2}, DateTime:{3}\n", this.dwUserID,
                this.destUserID, this.i64ActualTransfer, this.DateTime);
        }
    }


    

    /// <summary>
    /// A sub id means something only together with its main id: under MDM_GP_GET_USER the sub ids
    /// restart at 1.
    /// </summary>
    public class BankContentProtocalID
    {

        //开始定义

        // 银行消息
        public const uint MDM_GP_BANK = 151; // 银行操作消息处理
        public const uint ASS_GP_BANK_OPEN = 1; // 打开银行
        public const uint ASS_GP_BANK_SAVE = 2; // 存钱
        public const uint ASS_GP_BANK_GET = 3; // 取钱
        public const uint ASS_GP_BANK_TRANSFER = 4; // 转账
        public const uint ASS_GP_BANK_TRANS_RECORD = 5; // 转账记录
        public const uint ASS_GP_BANK_SET_PASSWORD = 6; //设置密码

        /// <summary>
        /// Used by RequestPresentRecord; its replies signal through HandleCode 9 and 10 rather than
        /// zero.
        /// </summary>
        public const uint ASS_GP_BANKNEW_TRANS_RECORD = 7; // 转账记录

        //错误代码

        public const uint ERR_RANK_SAVE_MONEY_INVALIDE_VALUE = 120; // 存储无效
        /// <summary>
        /// The error codes below are matched by the switch that runs after the sub id branch in
        /// BankActionListen.
        /// </summary>
        public const uint ERR_RANK_GET_MONEY_NO_ENOUGH_MONEY = 121; // 取钱超出
        public const uint ERR_RANK_GET_MONEY_PAD_ERROR = 122; // 密码错误

        public const uint ERROR_USER_Trans_Ban = 111;      // 禁止转账
        public const uint ERROR_USER_Trans_NOTBind_Phone = 112;      // 没有绑定手机
        public const uint ERROR_USER_BANK_PASSWORD = 113;      // 银行密码错误
        public const uint ERROR_USER_BANK_LESS = 114;      // 银行存款太低
        public const uint ERROR_USER_Trans_Less = 115;      // 余额低于转账要求要求
        public const uint ERROR_USER_Bank_Number_lack = 116;      // 转账银行余额不足
        public const uint ERROR_Trans_Dest_Not = 117;      //目标用户不存在
        public const uint ERROR_USER_TYPE_TRANS = 118;      //用户类型不能转账给它

        // 查询玩家名字
        public const uint MDM_GP_GET_USER = 154;
        public const uint ASS_GP_GET_USER_NAMEBYID = 1; // 通过玩家ID获取玩家名
        public const uint ASS_GP_GET_USER_BYID = 2; // 通过玩家ID获取玩家简略信息

        //玩家旧密码错误
        public const uint ERR_GP_BANK_Old_PWD_ERROR = 138;
    }
}
