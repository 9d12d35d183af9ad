/*
 * Defines the fish trace message layout and the numbering for trace types and fish kinds. The
 * using aliases apply only inside this namespace block, and DWORD here maps to System.Byte.
 */
namespace Fisherman3D {
  using ChairID = System.Int16;
  using DWORD = System.Byte;
  using BYTE = System.Byte;
  using FishID = System.Int32;
  using CELL_TYPE = System.Double;

  using System;
  using System.Runtime.InteropServices;
  using UnityEngine;

  /// <summary>
  /// Packed with no padding: five inline FPoint entries, two ints, five inline ints, two more ints
  /// and two single bytes at the end.
  /// </summary>
  [System.Serializable, StructLayout(LayoutKind.Sequential, Pack =1)]
  public struct FishTrace {
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public FPoint[] init_pos;
    public int      init_count;
    public int      fish_kind;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]  
    public int[] fish_kind_ex;
    public int fish_id;
    public int trace_type;
    public byte TraceID;
    public byte fishArray;
  };

	public enum TraceType
  {
    TRACE_LINEAR = 0,

    TRACE_BEZIER = 1,
  };

  /// <summary>
  /// Kinds run 0–31 in order, so FISH_KIND_COUNT = 32 equals the number of kinds.
  /// </summary>
  public enum FishKind {
    FISH_KIND_1 = 0,
    FISH_KIND_2 = 1,
    FISH_KIND_3 = 2,
    FISH_KIND_4 = 3,
    FISH_KIND_5 = 4,
    FISH_KIND_6 = 5,
    FISH_KIND_7 = 6,
    FISH_KIND_8 = 7,
    FISH_KIND_9 = 8,
    FISH_KIND_10 = 9,
    FISH_KIND_11 = 10,
    FISH_KIND_12 = 11,
    FISH_KIND_13 = 12,
    FISH_KIND_14 = 13,
    FISH_KIND_15 = 14,
    FISH_KIND_16 = 15,
    FISH_KIND_17 = 16,
    FISH_KIND_18 = 17,
    FISH_KIND_19 = 18,
    FISH_KIND_20 = 19,
    FISH_KIND_21 = 20,
    FISH_KIND_22 = 21,
    FISH_KIND_23 = 22,
    FISH_KIND_24 = 23,
    FISH_KIND_25 = 24,
    FISH_KIND_26 = 25,
    FISH_KIND_27 = 26,
    FISH_KIND_28 = 27,
    FISH_KIND_29 = 28,
    FISH_KIND_30 = 29,
    FISH_KIND_31 = 30,
    FISH_KIND_32 = 31,
    FISH_KIND_COUNT = 32,
  };

}
