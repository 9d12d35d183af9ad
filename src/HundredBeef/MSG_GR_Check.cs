/*
 * Bank message layouts for the game room: a result holding the user id, bank gold and carried
 * gold; a deposit request holding the amount and then the user id; and an empty open-bank request.
 * Pack = 1 makes the result 20 bytes and the deposit 12.
 */
using System;
using System.Runtime.InteropServices;

namespace HundredBeef
{
    // 银行存取款结果
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GR_Check
    {
        public int dwUserID;                    //用户ID
        public Int64 moneyInBank;               //银行金币
        public Int64 moneyInRoom;               //身上金币
    }

    // 申请银行 存款
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_CheckIn
    {
        public Int64 i64Count;                  //存款数目
        public int UserID;                      //用户ID
    }

    // 打开银行
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_OpenBank
    {
    }
}
