/*
 * Request body for a bank withdrawal. Sequential layout with 1-byte packing makes its bytes follow
 * the field order exactly.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace HundredBeef
{
    //网络结构体

    // 申请银行 提款
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_CheckOut
    {
        public Int64 i64Count; //取款数目
        public int UserID; //用户ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sbyte[] iMyZhu = new sbyte[50];
    }
}
