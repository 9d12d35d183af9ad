/*
 * Holds table settings and flags in one HNSingleton instance. GameLogicTable writes
 * CurrentGameState on each phase message and on reconnect, and PlayerBet reads it to decide
 * whether a bet is sent.
 */
using Tools;

namespace Baccarat
{
    public class GameConfig : HNSingleton<GameConfig>
    {
        public int iCoinType;//0是金币，1是点数
        public bool IsXiaZhuTime;//false下注时间结束，不能下注
        public bool IsSuperUser;//超级权限
        public bool IsShieldRobotBet;
        public int iXiaZhuTime = 15;//下注时间
        public int iKaiPaiTime = 10;//开牌时间
        public int iFreeTime = 10;
        public int iShowWinTime = 5;//展示中奖区域时间
        public bool IsSetSuperSuc;//true超权成功
        public int x_fapaiSpeedflag;//发牌速度 0倍速，1正常，2慢速
        public bool isSelf_Z;
        public long iShangZhuangLimitMoney;//上庄条件
        public long[] lAreaMaxZhu = new long[8];
        public GameState CurrentGameState;
    }
}
