using UnityEngine;
using EventHandleModel;
using Tools;

namespace JMGame
{
    /// <summary>
    /// 珠宝迷宫乱战游戏数据配置
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        /// <summary>
        /// 珠宝迷宫游戏状态
        /// </summary>
        public enum JewelsGameStateEnum
        {
            /// <summary>
            /// Starts at 1. GameState below defaults to WAIT.
            /// </summary>
            WAIT = 1,
            BET = 2,
            PLAYING = 3,
            RESULT = 4,
            FINISHED = 5,
        }

        public enum JewelsType
        { 
            /// <summary>
            /// Values 0..4 index the five-entry Notes array and the jewel sprite table.
            /// </summary>
            Yellow = 0,     //珠宝黄色 对应 1
            Blue = 1,       //珠宝蓝色 对应 2
            Green = 2,      //珠宝绿色 对应 4
            Red = 3,        //珠宝红色 对应 8
            Purple = 4,     //珠宝紫色 对应 16
            /// <summary>
            /// Not a colour; it stands for all types combined, outside the 0..4 per-colour range.
            /// </summary>
            TotalBet = 5    //全部珠宝类型
        }

        /// <summary>
        /// 游戏开局状态
        /// </summary>
        public bool IsFirstJionGame = true;

        public JewelsType jewelsType;

        /// <summary>
        /// 游戏状态
        /// </summary>
        public int GameState = (int)JewelsGameStateEnum.WAIT;
        
        /// <summary>
        /// 赔率
        /// </summary>
        public int[] Kind_Odds = new int[30];
        public bool ChangeState;
        public int iGameState;
        public bool IsAuto;
        public long UserMoney;
       
        /// <summary>
        /// 下注类型
        /// </summary>
        public int[] Notes = new int[5];
        /// <summary>
        /// 珠宝类型
        /// </summary>
        public byte[] nJewelsType = new byte[64];
        /// <summary>
        /// 消除位置
        /// </summary>
        public byte[] nJewelsRemovePos = new byte[64];
        /// <summary>
        /// 赢钱类型
        /// </summary>
        public int[] nWinMoney = new int[22];
        public int RemoveIndex;
        public int iWinMoney;
        /// <summary>
        /// 中奖类型
        /// </summary>
        public int iWinType = -1;
    }
}
