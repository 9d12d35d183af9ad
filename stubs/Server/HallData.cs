// Stand-in for the game's servers: what the hall sells and gives (the shop's goods, the VIP cards,
// the sign-in wheel). The platform server answers from these tables.
namespace ServerStandIn
{
    public static class HallData
    {
        /// <summary>Diamond goods (161,1): id, price in RMB, diamonds. Pay is not served: they cannot be bought.</summary>
        public static readonly int[,] DiamondGoods = { { 1, 6, 60 }, { 2, 30, 300 }, { 3, 98, 1000 } };

        /// <summary>Gold for diamonds (161,2 and 161,3): id, diamonds paid, gold got.</summary>
        public static readonly int[,] GoldExchange = { { 1, 10, 10000 }, { 2, 50, 55000 }, { 3, 100, 120000 } };

        /// <summary>VIP cards (161,4 and 161,5): id, days, diamonds, VIP value granted.</summary>
        public static readonly int[,] MemberCards = { { 1, 7, 60, 1 }, { 2, 30, 200, 2 } };

        public static readonly string[] MemberCardTitles = { "周卡", "月卡" };

        /// <summary>The sign-in wheel's eight prizes (gold).</summary>
        public static readonly int[] SignPrizes = { 100, 200, 300, 500, 800, 1000, 2000, 5000 };

        /// <summary>Daily tasks (156,1): id, target, reward gold; what counts toward each is PlatformServer.TaskProgress.</summary>
        public static readonly int[,] Tasks = { { 1, 1, 500 }, { 2, 1, 500 }, { 3, 10000, 2000 } };

        public static readonly string[] TaskNames = { "每日签到", "存入银行", "赢取金币" };

        public static readonly string[] TaskDocs = { "转动签到转盘一次", "在银行存入任意金币", "在游戏中赢取10000金币" };

        /// <summary>Novice cards (163,2): code, gold put in the bank. One a user, each once.</summary>
        public static readonly string[] NoviceCards = { "NEW00001", "NEW00002", "NEW00003", "NEW00004", "NEW00005" };
        public const int NoviceCardGold = 5000;

        /// <summary>Point cards (163,4): code, password, gold put in the bank. Each once.</summary>
        public static readonly string[,] PointCards = { { "PC00001", "1111", "10000" }, { "PC00002", "2222", "50000" } };

        /// <summary>The 7-day login rewards (gold), day 1 to 7.</summary>
        public static readonly int[] SevenDays = { 1000, 2000, 3000, 5000, 8000, 10000, 20000 };
    }
}
