/*
 * Defines the fixed binary layouts of a slot-style game's spin result and its opening scene data,
 * so raw message bytes can be marshalled straight into these structs. Both structs use sequential
 * layout with Pack = 1, so fields sit back to back with no padding and each ByValArray takes
 * exactly its SizeConst elements.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
///游戏配置表
/// </summary>
namespace ColorFul
{
    /// <summary>
    /// 滚动结果结构体
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_TypeScroll
    {
        public long iUserScore;                                     //用戶金币
        public int iWinType;                                        //赢得类型    1023
        public int iWinScore;                                       //赢得金币
        /// <summary>
        /// The three 9-element arrays line up by position, so index i of the image, hit and suspend
        /// arrays describes the same cell. With Pack = 1 the whole struct is 94 bytes
        /// (8+4+4+36+4+4+9+9+4+4+4+4).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] iTypeImgid;                                    //每一个位置的滚动结果
        public int iPond;                                           //奖池
        public int freeCount;                                       //免费旋转次数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] iTypeImgHit;                                  //是否中奖图标
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] iTypeSuspend;                                 //是否进行悬停
        public int iPondType;                                       // 奖池类型

        public int iScrollMode;                                     // 本次得到的模式

        public int iNextScrollMode;                                 // 下次要执行的模式  BONUS_GAME_WMGAME对应模式2

        public int ExtraAward;                                      //  额外奖励分数

    };

    /// <summary>
    /// 游戏场景结构体
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_GameStation
    {
        public byte iGameState;                                 // 游戏状态
        /// <summary>
        /// Because of Pack = 1, this long starts at byte offset 1, right after iGameState, instead
        /// of at 8, which gives the struct 89 bytes in total.
        /// </summary>
        public long i64UserMoney;                               //  玩家分数
        public int iCellScore; 						            // 单注底注                         
        public int iMaxScore; 						            // 最大下注                     
        public int iMinScore; 						            // 最小下注                   
        public int iAddScore; 						            // 每次加的分数                      
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] iFruitOdds_Base;                           // 水果图片赔率 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] iBasket;                                  // 当前大篮子比例       
    }
}
