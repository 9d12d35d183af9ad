/*
 * Holds one diamond purchase entry in a packed, field-ordered layout for byte-level marshalling.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace HallInterface
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class MSG_SC_DiamondInfo
	{
		public int ID;

		/// <summary>
		/// Pack = 1 puts this double at byte 4, right after ID, with no alignment padding.
		/// </summary>
		public double PayRMB;

		public int DiamendNum;

		/// <summary>
		/// Marshalling copies 64 elements inline, so the array length must match SizeConst.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] Remark;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public sbyte[] GameType;

		public int ICON;

		public int ActivityType;

		public int ActivityCount;

		public MSG_SC_DiamondInfo()
		{
		}
	}
}
