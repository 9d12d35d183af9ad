/*
 * Holds one member card record as a packed, field-ordered class that can be marshalled to or from
 * raw bytes, with its text held in inline sbyte buffers of fixed size.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace HallInterface
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_MemberCard_Item
    {
        public int id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szTitle;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public sbyte[] szContent;

        /// <summary>
        /// With Pack = 1 there is no padding, so this long starts at byte 276 (4 + 16 + 256).
        /// </summary>
        public long effectiveTime;

        public int srcValue;

        public int curValue;

        public int buyValue;

        public sbyte isHave;

        public long endTime;

        public int diffTime;

        public MSG_GP_S_MemberCard_Item()
        {
        }
    }
}
