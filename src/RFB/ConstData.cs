using UnityEngine;

namespace RFB
{
    /// <summary>
    /// Shared constants for the table UI. The chip-count and area-count values are checked against
    /// runtime data elsewhere, so they must match what the game data provides.
    /// </summary>
    public class ConstData
    {
        /// <summary>
        /// 筹码大小数量
        /// </summary>
        public const int chipValuesCount = 9;
        /// <summary>
        /// 同时显示的筹码的数量上限
        /// </summary>
        public const int coordinateNum = 10;
        /// <summary>
        /// 注区区域数量
        /// </summary>
        public const int betAreaCount = 3;
        /// <summary>
        /// 奖池的数字的位数
        /// </summary>
        public const int JackpotNumDigit = 9;
        /// <summary>
        /// 筹码预制体名称
        /// </summary>
        public const string chipPrefabName = "chipPrefab";
        /// <summary>
        /// 牌预制体名称
        /// </summary>
        public const string pokerName = "newPoker";
        /// <summary>
        /// 恭喜获得彩金提示
        /// </summary>
        public const string jackpotdes = "恭喜您获得彩金";
        /// <summary>
        /// Shown instead of jackpotdes when nothing is won.
        /// </summary>
        public const string jackpotdes2 = "真遗憾，下次加油！";
        /// <summary>
        /// 筹码名称
        /// </summary>
        public const string chipName = "newchip";
        /// <summary>
        /// 倒计时提示语
        /// </summary>
        public const string waitGame = "等待开局";
        /// <summary>
        /// The remaining phase prompts are shown as the round moves through its stages; betWillEnd
        /// is set by the countdown clock.
        /// </summary>
        public const string startBet = "开始下注";
        public const string betWillEnd = "下注即将结束";
        public const string sendCard = "正在开牌";
        public const string settleMoney = "正在结算";
        public const string jackpotwin = "正在开奖";
        /// <summary>
        /// 玩家信息提示语
        /// </summary>
        public const string bet = "下注：";
        /// <summary>
        /// Prefix placed before a player's count of rounds won.
        /// </summary>
        public const string winCount = "获胜局数：";
        /// <summary>
        /// 确定坐标的奇数
        /// 也就是每个局域的最大值
        /// </summary>
        public const int PositionOdd = 1000;

        ////jackpot
        /// <summary>
        /// 奖池的最大数值
        /// </summary>
        public const long maxJackpotNum = 999999999;
        /// <summary>
        /// The day and week rank lists are each capped at this many entries.
        /// </summary>
        public const int maxDayRankCount = 20;
        public const int maxWekRankCount = 20;
        public const string dayRankTip = "今日盈利金额";
        public const string wekRankTip = "本周盈利金额";
        /// <summary>
        /// Champion labels: the day label covers today, while the week label covers the previous
        /// week, not the current one.
        /// </summary>
        public const string dayChampionTip = "今日盈利";
        public const string wekChampionTip = "上周盈利";

        ////audio name
        /// <summary>
        /// 235音效
        /// </summary>
        public const string Mc_235 = "235";
        /// <summary>
        /// 豹子音效
        /// </summary>
        public const string Mc_Leopard = "baozi";
        /// <summary>
        /// 单张音效
        /// </summary>
        public const string Mc_Single = "danzhang";
        /// <summary>
        /// 对子音效
        /// </summary>
        public const string Mc_Double = "duizi";
        /// <summary>
        /// 顺子音效
        /// </summary>
        public const string Mc_Shunzi = "shunzi";
        /// <summary>
        /// 金花音效
        /// </summary>
        public const string Mc_GoldFlower = "jinhua";
        /// <summary>
        /// 顺金音效
        /// </summary>
        public const string Mc_Shunjin = "shunjin";
        /// <summary>
        /// 开始下注音效
        /// </summary>
        public const string Mc_StartBet = "bet_start";
        /// <summary>
        /// 下注结束音效
        /// </summary>
        public const string Mc_EndBet = "bet_end";
        /// <summary>
        /// 彩金开奖音效
        /// </summary>
        public const string Mc_LotteryOpen = "lotterypool_draw";
        /// <summary>
        /// 没有胜利的惋惜音效
        /// </summary>
        public const string Mc_Pitty = "regret";

        /// <summary>
        /// 开始下注筹码音效
        /// </summary>
        public const string Eft_StartBet = "bet";
        /// <summary>
        /// 大赢家音效
        /// </summary>
        public const string Eft_BigWin = "big_winner";
        /// <summary>
        /// 彩池旋转音效
        /// </summary>
        public const string Eft_LotteryRotate = "revolve_caichi";
        /// <summary>
        /// 烟花音效
        /// </summary>
        public const string Eft_Firework = "firework_0";
        /// <summary>
        /// 翻牌子音效
        /// </summary>
        public const string Eft_FlipCard = "flip_card";
        /// <summary>
        /// 下注音效
        /// </summary>
        public const string Eft_OnBet = "on_bet";
        /// <summary>
        /// 自动下注音效
        /// </summary>
        public const string Eft_AutoBet = "on_bet1";
        /// <summary>
        /// 回收筹码音效
        /// </summary>
        public const string Eft_ChipBack = "pool_chip";
        /// <summary>
        /// 发牌音效
        /// </summary>
        public const string Eft_SendCard = "send_card";

        /// <summary>
        /// 背景音乐
        /// </summary>
        public const string Mc_Bg = "background_music";
        /// <summary>
        /// 彩池音效
        /// </summary>
        public const string Eft_GoldParticle = "gold_particle";
    }
}
