using UnityEngine;
using Tools;

namespace ColorFul
{
    /// <summary>
    /// Shared settings and round state for the whole game, held as a singleton. Views and content
    /// read and write these fields directly.
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        public enum ColorfulFruitState
        {
            WAIT = 1,
            BET = 2,
            PLAYING = 3,
            RESULT = 4,
            FINISHED = 5
        }

        #region 属性
        //初始的游戏状态为WAIT
        public int GameState = (int)ColorfulFruitState.WAIT;
        /// <summary>
        /// Despite the name, this becomes true after the first table-state message. Once set, later
        /// table-state messages keep the player's chosen multiple.
        /// </summary>
        public bool IsFirstTime;
        /// <summary>
        /// Step used by the bet plus and minus buttons. The table-state message overwrites it,
        /// together with the min and max below.
        /// </summary>
        public int BetBaseNum;                              //倍数的增量值
        public int BetMaxMultiple = 10;                     //倍数的最大值
        public int BetMinMultiple = 1;                      //倍数的最小值
        public int BetMultiple;                             //当前倍数
        public int BetNum;                                  //下注总额
		/// <summary>
		/// Total bet is BetMultiple times this value. For example, a multiple of 5 gives a total
		/// bet of 200.
		/// </summary>
		public int BetLineNum = 40;							//购注线

        /// <summary>
        /// The array lengths here are only initial. The table-state handler replaces FruitOdds and
        /// iPondRate with the arrays from the message.
        /// </summary>
        public int[] FruitOdds = new int[10];
        public int[] iPondRate = new int[6];                 //奖池不同奖励倍数的概率

        public int[] iEndLines = new int[25];
        public long iPond;                                  //奖池
        public int[] iTypeImgid = new int[9];
        public byte[] iHitImg = new byte[9];                // 转图不是0的地方表示中的元素
        public byte[] iTypeSuspend = new byte[9];           //中连线时图片上所要显示的滚动动画
        public int iFreeGames = -1;                         //游戏局数
        public int iPondType = -1;                          //抽中奖池类别
        public bool IsAuto;                                 //是否自动Roll
        public bool IsMusic = true;
        public int PondType = -1;                           //抽中奖池类别初始值
		public float AutoTriggerDelay = 2; 					//自动开始的定时器值
		public long iMoney;									//当前用户剩余积分
		public long iWinMoney;								//单局赢得积分
		public long iTotalWinMoney;							//总的赢得积分，包括奖池得分，Roll得分和Free得分
		public int iWinType;								//0:无分， 1 Roll 2 BaoShi 3 Free 4 奖池
		/// <summary>
		/// When false, BetView applies the button state for GameState on its next Update and sets
		/// this back to true. Set it to false again after changing GameState.
		/// </summary>
		public bool changeState;							//游戏状态是否改变
		/// <summary>
		/// 0 means Roll and 1 means Free. Together with iNextScrollMode, this decides whether the
		/// accumulated total win is cleared before a spin.
		/// </summary>
		public int iScrollMode;								//当前滚动模式 0 Roll 1 Free
		public int iNextScrollMode;							//下一次滚动模式 0 Roll 1 Free
		public long iScatterTotalMoney;						//Scatter 总分
		public bool isSuper;								//滚轴超出屏幕
		public bool isDown;									//按下Space键 游戏加速 false表示没有被按下 true表示已经被按下
		public float lastIsDownTime;						//上次按下Space键的时间
		public int ExtraAward;								// 额外倍数
		#endregion
    }
}
