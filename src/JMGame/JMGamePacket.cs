/*
 * Declares fixed-layout structs for a game result packet and for the jewel game's start and finish
 * packets. These structs are marshalled field by field against a packed binary layout. Pack = 1
 * removes padding, so fields sit in declaration order at fixed offsets, and each ByValArray
 * SizeConst fixes an inline array length. Reordering or resizing any field shifts every later
 * offset.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

//遊戲結果資料結構體
namespace JMGame
{
    /// <summary>
    /// Packed size is 4+8+4+4 = 20 bytes of scalars, 64+64 bytes of board arrays, 22*4 = 88 bytes
    /// for nWinMoney and 4 for winType, 240 bytes in all.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_Game_Result
    {
        public int iGameState;               //游戏状态；
        public Int64 i64GameMoney;            //本局赢得分数；
        public int iRemoveIndex;             //玩家移除水晶顺序
        public int iWinMoney;                //远程移除玩家赢分
        /// <summary>
        /// 8*8 gives 64 entries, one byte per board cell.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 * 8)]
        public byte[] nJewelsType;       //移除水晶类型 从左往右,从上往下 

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 * 8)]
        public byte[] nJewelsRemovePos;              //每个元素依次表示每个大宝石移除得分  array[0] 表示马上移除的大宝石得分

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] nWinMoney;

        public int winType; //中奖类型(0:游戏赢钱 1：免费游戏赢钱 2：jps赢钱)
    }
}

namespace JewelStormy
{
    //游戏初始化结果数据
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameBegin_Data
    {
        public byte byGameLevel;            //游戏场次
        /// <summary>
        /// 9*4 = 36 Int32 values (144 bytes), and the fill list below is 14*3 = 42 values (168
        /// bytes), so each of these structs packs to 1+144+168+4+8 = 325 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9 * 4)]
        public Int32[] iGemArraryData;      //游戏宝石池数据(1-15)--4

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14 * 3)]
        public Int32[] iFillGemArrayData;      //填充宝石列表(1-14)--3

        public int iGameMoney;              //游戏赢分
        public Int64 i64UserMoney;            //玩家分数
    }

    //游戏结束数据
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameFinish_Data
    {
        public byte byGameLevel;            //游戏场次
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9 * 4)]
        public Int32[] iGemArraryData;        //游戏宝石池数据(1-15)--4

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14 * 3)]
        public Int32[] iFillGemArrayData;      //填充宝石列表(1-14)--3

        public int iGameMoney;                //游戏赢钱
        public Int64 i64UserMoney;            //玩家金币
    }
}
