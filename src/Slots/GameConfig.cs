using Tools;

namespace Slots
{
    /// <summary>
    /// Table state shared by the controllers. GameState: 0 before the table info, 1 waiting,
    /// 2 betting, 3 reels running, 4 showing the result, 5 result received but not shown yet,
    /// 7 finished; GameStateController applies it to the buttons while changeState is false.
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        public int GameState = 0;
        public bool changeState = false;
        //是否自动
        public bool IsAuto = false;
        //进入小游戏前的自动状态
        public bool historyAuto = false;
        //免费次数
        public int freeCount = 0;
        //本局赢分
        public long iWinMoney = 0;
    }
}
