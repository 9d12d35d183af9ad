/*
 * Declares the notice reply structure and the notice protocol IDs, main 165 and sub 1. The
 * structure is packed with Pack 1 and holds a fixed 20-sbyte title and 2048-sbyte content, 2068
 * bytes in all, so BytesToStruct can map reply bytes directly.
 */
using System;
using System.Runtime.InteropServices;
namespace HallInterface
{
    //=================活动==========================
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_GP_S_Notice_Item
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public sbyte[] szTitle = new sbyte[20];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public sbyte[] szContent = new sbyte[2048];
    }

    /// <summary>活动相关</summary>
    public class ActiveProtocalID
    {
        public const uint MDM_GP_GAME_Notice = 165;// (公告活动相关)

        public const uint ASS_GP_Notice_List = 1;
    }
}
