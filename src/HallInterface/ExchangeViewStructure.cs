/*
 * Fixed-layout messages for card exchange, marshalled with Pack = 1, so fields sit back to back
 * with no padding. Each request is a 12-byte card field, and the point card request adds a 12-byte
 * password for 24 bytes in total. Each reply is the 12-byte card, a 4-byte error and an 8-byte
 * money value, which makes 24 bytes.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;


namespace HallInterface
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public class MSG_GP_NEW_CODE_DO
    {
        /// <summary>
        /// The array must stay exactly 12 long, because SizeConst fixes the marshalled field at 12
        /// bytes.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 12)]
        public sbyte[] card = new sbyte[12];
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public class MSG_GP_S_NEW_CODE_DO
    {
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 12)]
        public sbyte[] card = new sbyte[12];
        /// <summary>
        /// 返回信息,0为正确
        /// </summary>
        public Int32 error;

        public Int64 money;

        /// <summary>
        /// Init gives card a fresh 12-element array, which the listener calls before the size check
        /// and unpacking.
        /// </summary>
        public void Init()
        {
            card = new sbyte[12];
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public class MSG_GP_GET_MONEY_CODE_DO
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 12)]
        public sbyte[] code = new sbyte[12];
        /// <summary>
        /// 密码
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 12)]
        public sbyte[] password = new sbyte[12];
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public class MSG_GP_S_GET_MONEY_CODE_DO
    {
        /// <summary>
        ///  卡号
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 12)]
        public sbyte[] card = new sbyte[12];
        /// <summary>
        /// 返回信息,0为正确
        /// </summary>
        public Int32 error;

        /// <summary>
        /// Money granted, read by the listener into the result event.
        /// </summary>
        public Int64 money;

        public void Init()
        {
            card = new sbyte[12];
        }

    }


}
