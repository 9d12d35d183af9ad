/*
 * Holds game-wide settings and round state in one shared instance, reached through
 * HNSingleton<GameConfig>.Instance and read and written directly; for example, GameLogicTable sets
 * isSuper from the station reply.
 */
using Common;
using EventHandleModel;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 金龙配置参数
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        /// <summary>
        /// **金龙王牌场桌游戏状态**
        /// </summary>
        public enum GoldenDragonState
        {
            /// <summary>
            /// The GameState field is a plain int that uses these values, so it is compared through
            /// a cast; its default of 1 equals Bet.
            /// </summary>
            Bet = 1,
            Marquee = 2,
            Result = 3,
            BigOrSmall = 4,
            Finish = 5
        }
        /// <summary>
        /// 默认状态 1下注2跑灯3结果4比倍5结束
        /// </summary>
        public int GameState = 1;  //游戏状态
        public long iPond = 0;     //奖池金额
        #region 下注配置表

        public int BetBaseNum;   // 每个注区的下注金额
        public int BetMaxMultiple = 10;  // 最大下注倍数
        public int BetMinMultiple = 1;   // 最小下注倍数
        public int[] BetDiFen = new int[6]; //  底分

        public int BetLineNum = 25;      // 下注的列数
        /// <summary>
        /// A literal, not computed from BetLineNum, so changing one leaves the other as it was.
        /// </summary>
        public int BetNum = 500;         // 总共的下注注区 25 * 20

        #endregion

        #region 下注原始配置
        public bool IsAuto = false;      // 是否是自动进行游戏玩的
        /// <summary>
        /// Fixed at a literal 25, which matches BetLineNum but is not derived from it.
        /// </summary>
        public int[] iEndLines = new int[25];    // 玩家下注的注区
        public int BetMultiple;     // 下注倍数

        public long iWinMoney = 0;           // 本局赢的钱
        public int iWinType = 0;             // 玩家赢的类型
        public int iFreeGames = 0;         // 免费玩得次数

        public int iPondType = 0;            // 奖池等级

        #endregion

        #region 摆线开奖配置表
        public int[] iTypeImgid = new int[15];   // 最中间的一条线的十五个图片
        public byte[] iHitImg = new byte[15];   // 打中的位置
        #endregion

        #region **游戏历史记录**
        public int[] iHistory = new int[10];     // 历史信息的数据
        #endregion

        #region 玩家信息
        public long iMoney = 100000;         // 玩家余额
        #endregion

        #region 其他
        public long iWinPond = 0;        //赢得彩池的金额
        public bool IsMusic = true;          // 音乐静音
        public bool changeState = false;   // 游戏的状态是否改变
        /// <summary>
        /// GameLogicTable sets this to true when a station reply's isAdmini is non-zero.
        /// </summary>
        public bool isSuper = false;       // 玩家是否是库存管理员
        public int ExtraAward = 0;         // 总的额外奖励
        #endregion
    }
}
