namespace HundredBeef
{
    /// <summary>
    /// 旧界面的下注筹码: 交给 HBBetMode 飞筹码
    /// </summary>
    public class BetMode : SingletonMono<BetMode>
    {
        /// <summary>
        /// count 为该区域该种筹码的个数, 每次调用飞出一个
        /// </summary>
        public void InstanceCoinDemo(int coinType, int iArea, int count, int byStation)
        {
            SingletonMono<HBBetMode>.GetInstance.InstanceCoinDemo(coinType, iArea, byStation);
        }

        public void DeletCoinList()
        {
            SingletonMono<HBBetMode>.GetInstance.DeletCoinList();
        }
    }
}
