using Tools;

namespace BelveNia
{ 
    /// <summary>
    /// Process-wide settings; the station packet overwrites the fish multiple tables.
    /// </summary>
    public class GameConfig : HNSingleton<GameConfig>
    {
        //是否是自动射击
        public bool IsAutoAttack = false;
        /// <summary>
        /// 商城中存储的钱
        /// </summary>
        public int iShopMoney = 0;
        /// <summary>
        /// 总炮数
        /// </summary>
        public long totalCount = 0;
        /// <summary>
        /// 射击速度
        /// </summary>
        public int iShotSpeed = 5;
        /// <summary>
        /// 发射基倍
        /// </summary>
        public int iBulletMulriple = 10;
        /// <summary>
        /// 玩家人数      
        /// </summary>
        public int iMaxPlayers = 0;
        /// <summary>
        /// 玩家视图起始偏移
        /// </summary>
        public int iViewSeatBase = -1;
        /// <summary>
        /// 摄像机镜头数
        /// </summary>
        public int pillarNumber = 0;

        /// <summary>
        /// 炮弹类型(0表示机枪，1表示炮弹)
        /// </summary>
        public int buttelType = 1;
        /// <summary>
        /// 防止连续发射子弹
        /// </summary>
        public bool isShootOver = true;
        /// <summary>
        /// 炮弹ID
        /// </summary>
        public int bulletID = 1;

        /// <summary>
        /// 记录不同鱼捕捉到的分数
        /// </summary>
        public long[] fish_score = new long[6];
        /// <summary>
        /// 杀死鱼后屏幕上弹出的提示语
        /// </summary>
        public int[] killFishMessage;
        /// <summary>
        /// 不同鱼的价格配置(最小值)
        /// </summary>
        public int[] fish_multiple_min = new int[]{ 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 35, 40, 120, 320, 40, 20, 10, 20, 22, 32, 32};
        /// <summary>
        /// 鱼的价格配置(最大值)
        /// </summary>
        public int[] fish_multiple_max = new int[]{ 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 35, 40, 120, 320, 40, 20, 10, 20, 22, 32, 32};

        public GameConfig()
        {
            // Both the constructor and Init reset the kill messages to six entries, to match
            // fish_score.
            killFishMessage = new int[6];
        }

        public void Init()
        {
            // Calling Init discards every kill message stored so far.
            killFishMessage = new int[6];
        }
    }
}
