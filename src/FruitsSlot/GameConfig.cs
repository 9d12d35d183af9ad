using UnityEngine;
using Common;
using Tools;
using GameAdapter;
using RoomInterface;

namespace FruitsSlot
{
    /// <summary>
    /// 配置数据
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        /// <summary>
        /// Numbering starts at 1 with WAIT, so each later state is one higher: BET is 2, up to MARY
        /// at 6.
        /// </summary>
        public enum FruitsSlotState
        {
            WAIT = 1,//等准备玩家
            BET,
            PLAYING,
            RESULT,
            FINISHED,
            MARY,
        };

        /// <summary>
        /// Phases the game view and the reels set, on the same numbers as FruitsSlotState.
        /// </summary>
        public enum GameStates
        {
            Normal = FruitsSlotState.BET,
            GameStrol = FruitsSlotState.PLAYING,
            GameWinAnimation = FruitsSlotState.RESULT,
            GameBeginWin = FruitsSlotState.MARY,
        };

        //游戏状态
        public int GameState = 0;
        //给予注数单个数据
        public int BetBaseNum = 0;
        //下一局免费游戏次数
        public int iNextTotalFreeGames = 0;
        //是否是第一次进入游戏
        public bool IsFirstTime = false;
        //直线下注的金额
        public int[] StraightbetMoney = { 100, 500, 1000, 2000, 5000, 10000 };
        //踢注筹码的Index
        public int BetMoneyIndex = 0;
        //下注数目
        public int BetNum = 0;
        //下注倍数
        public int BetMultiple = 0;
        //下注的游戏倍数
        public int BetMinMultiple;		//下注最小的游戏倍数
        /// <summary>
        /// Together with BetMinMultiple, these are the bounds for BetMultiple; nothing in this
        /// class enforces them.
        /// </summary>
        public int BetMaxMultiple;		//下注最大的游戏倍数
        //下注线数
        public int BetLineNum = 9;
        //最大下注线数
        public int FullLineNum = 9;
        //最小倍数
        public int SmallestNum = 1;
        //是否自动旋转中
        public bool IsAuto = false;
        /// <summary>
        /// Holds the auto-spin flag so it can be brought back after an interruption.
        /// </summary>
        public bool historyAuto = false;
        //用户余额
        public long iMoney = 0;
        //赢得的金额
        public long iWinMoney = 0;
        //免费次数
        public int iFreeGames = 0;
        //中奖分数
        public int iWinType = 0;
        //中奖线路
        public int[] iEndLines = new int[25];
        //产生黑大奖
        public int iPondType = 0;
        //奖池金额
        public long[] iPonds = new long[3];
        //黑大奖赢分数
        public long iWinPond = 0;
        //图片ID state
        public int[] iTypeImgid = new int[15];
        /// <summary>
        /// Ten-entry history buffer.
        /// </summary>
        public int[] iHistory = new int[10];
        //用来标记哪些ID需要显示边框
        public byte[] iTypeImgHit = new byte[15];
        /// <summary>
        /// Nine pay lines, each a row of five cell indices into the 15-cell grid (0 to 14), the
        /// same size as iTypeImgid. Row 3, for example, is 0, 6, 12, 8, 4, a V shape across the
        /// three rows. The row count must match FullLineNum, m_ResultArray and m_LineType.
        /// </summary>
        public int[,] m_TypeArray = new int[,]{
					{ 5, 6, 7, 8, 9},
					{ 0, 1, 2, 3, 4},
					{ 10, 11, 12, 13, 14},
					{ 0, 6, 12, 8, 4},
					{ 10, 6, 2, 8, 14},
					{ 0, 1, 7, 13, 14},
					{ 10, 11, 7, 3, 4},
					{ 5, 11, 7, 3, 9},
					{ 5, 1, 7, 13, 9},
				 };
        /// <summary>
        /// One entry for each line and reel, in the same shape as m_TypeArray.
        /// </summary>
        public int[,] m_ResultArray = new int[9,5];
        public int[] m_LineType = new int[9];
        //记载动画介绍
        public int[] m_ShowSecAnimate = new int[15];
        //是否打开音乐
        public bool IsMusic = true;

        public bool changeState = false;    //改变游戏状态
     
        /// <summary>
        /// Set from the administrator byte when the game station message arrives; it decides
        /// whether the admin monitoring views apply.
        /// </summary>
        public bool isSuper = false;
        public int isMary = 0;	//0:不是小玛丽 1:是小玛丽
        public int ExtraAward = 0;	//是否有扩展奖	0：没有扩展 1：有扩展
        public int isPond = 0;	//是否大奖池中奖
        public int freeCount = 0;	//累计次数(免费游戏)
        public int iTotalFreeGames = 0;	//共获得免费游戏的次数
        public int marySingleScore = 0;	//小玛丽游戏中单个分数
        public int maryTotalleScore = 0;	//小玛丽游戏中总得分数
        public int[] maryItemImgNum = new int[20];  //小玛丽游戏显示结果
        public byte[] byThreeTypeIdsWin = new byte[4];//小玛丽游戏中三个ITEm一样的数组
        public int[] maryRate = new int[7];  //小玛丽游戏中形状对应的倍数
        public int[] smallTurnResult = new int[4];  //中三图案对应的结果值
        public long iPond = 0; //大奖金额
        public int iScrollMode = 0;	//当前场景模式
        public int iNextScrollMode = 0;//下一个场景模式
        public long iTotalWinMoney = 0;
    }
}
