using Tools;

namespace WaterMargin
{
    /// <summary>
    /// 水浒传配置: table state shared by the controls. GameStateControl applies GameState to the
    /// buttons while changeState is false.
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        /// <summary>
        /// 游戏状态
        /// </summary>
        public enum State
        {
            IntoGame,           //刚进入游戏
            BeginWAIT,          //等待开始
            WAIT,               //等待下注
            BeforeTurn,         //已请求滚动
            Turning,            //滚动中
            ShowResult,         //显示结果
            BeforeBigOrSmall,   //有赢分, 可得分或比倍
            Finish,             //本局结束
        }

        /// <summary>
        /// 音效类型
        /// </summary>
        public enum AudioType
        {
            BackGroud,
            Paodeng,
            BeginWin,
            Win,
            Lose,
            Get,
            GetScore,
            Coin,
            Click,
        }

        public State GameState = State.IntoGame;
        public bool changeState = false;
        //自动
        public bool IsAuto = false;
        //进入玛丽前的自动状态
        public bool historyAuto = false;
        //超端
        public bool isSuper = false;
        //玩家金币
        public long iMoney;
        //线数
        public int BetLineNum;
        //单线下注
        public int BetBaseNum;
        //总下注
        public int BetNum;
        //最小单线下注
        public int BetMinNum;
        //赢分
        public long iWinMoney;
        //玛丽, -1 无
        public int isMary = -1;
        //赢分类型 1 2 3
        public int iWinType;
        //滚动结果图标
        public int[] iTypeImgid = new int[15];
        //比倍记录
        public int[] iHistory = new int[10];
    }
}
