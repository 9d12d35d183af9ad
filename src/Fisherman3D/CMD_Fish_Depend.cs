/*
 * Declares two packed scene and fish-group message layouts with fixed-length inline arrays.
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
  /// Size is 3×4 + 245×4 + 245×4 = 1972 bytes.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  [Serializable]
  public struct CMD_S_SwitchScene
  {
    public int scene_kind;
    public int Scene_Style_;
    public int fish_count;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
    public int[] fish_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
    public int[] fish_kind;
  };

  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  [Serializable]
  public struct CMD_S_GroupFishTrace
  {
    /// <summary>
    /// DWORD is aliased to System.Byte, so this field is one byte and fish_count sits at offset 1;
    /// the struct totals 1 + 4 + 1000 + 20 + 1000 = 2025 bytes.
    /// </summary>
    public DWORD byIndex;
    public int fish_count;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
    public int[] fish_kind;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] fish_red_kind;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
    public int[] fish_id;
  };
}
