using Tools;

namespace VelveVia
{
    /// <summary>
    /// 游戏配置参数
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        public int BetBaseNum;                      //筹码基数
        public bool IsSuper;                        //超端
        public int TimerTotal;                      //当前状态剩余秒数
        public int TimerInterval = 1;               //倒计时间隔(秒)
        public int turnTableState;                  //0 开始 1 下注 2 开奖 3 暂停 4 结算
        public bool ChangeState;                    //状态界面已切换
        public int[] iBetValue = new int[6];        //筹码面值
        public int[] iBetNumbers = new int[11];     //自己各区域下注
        /// <summary>
        /// Holds 12 entries against 11 bet areas in iBetNumbers. The DirctorPoint values 8 and 11
        /// index into it.
        /// </summary>
        public int[] imultiplying = new int[12];    //倍率
        public long iSingleBetLimit;                //单区域下注上限
        public int iEndAnimal;                      //开奖动物
        public long iMoney;                         //玩家金币
        public long iPond;                          //奖池
    }
}
