using UnityEngine;
namespace GoldenDragon
{
    /// <summary>
    /// 游戏配置
    /// </summary>
    public class GameConfig : Tools.HNSingleton<GameConfig>
    {
        /// <summary>
        /// Shared round state read and written by views; a round starts in Bet.
        /// </summary>
        public int GameState = (int)GoldenDragonState.Bet;
        public bool IsAuto = false;  //是否自动玩
        public long iWinMoney = 0;  //输赢分数
        public long iFreeGames = 0; //免费多少次
        public int BetBaseNum = 2;  //彩金 
        public int iPondType;  //彩金奖池不同的类型
        public long iWinPond = 0;  //彩金
        public int BetMultiple = 10;   //押注200 每次押注的最大值
        public int BetMaxMultiple = 10;  //押注200 的最大倍数
        public int BetMinMultiple = 1;   //押注200 的最小倍数
        /// <summary>
        /// Six base-bet slots.
        /// </summary>
        public int[] BetDiFen = new int[6];    //固定值
        public int BetLineNum = 25;   //单注押注金额
        public int BetNum = 500;  //赢取的彩金
        public bool changeState = false;
        public bool isSuper = false;
        /// <summary>
        /// 25 line slots, matching BetLineNum.
        /// </summary>
        public int[] iEndLines = new int[25];   //轨迹数组
        public long[] iPonds = new long[3];  //奖池数组
        /// <summary>
        /// 15 symbol ids, one per reel position; values index the symbol sprites.
        /// </summary>
        public int[] iTypeImgid = new int[15];   //图案数组
        public int[] iHistory = new int[10];  //历史记录
        /// <summary>
        /// Starting balance before the server sets it.
        /// </summary>
        public long iMoney = 100000;  //用户余额

        //游戏状态枚举
        public enum GoldenDragonState
        {
            Bet = 1,  //下注状态
            Marquee = 2, //跑马灯状态
            Result = 3,  //结果状态
            BigOrSmall = 4,  //大小决胜
            /// <summary>
            /// Set by WinPanel.HidePanel when a round's payout is done.
            /// </summary>
            Finish = 5,  //重置
        }

        //开关音乐
        public bool IsMusic = true;
    }
}
