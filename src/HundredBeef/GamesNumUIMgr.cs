using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：局数 跑马数 数量设置
    /// 创建时间：8/18/2015 11:06:48 AM
    /// </summary>
    public class GamesNumUIMgr : Singleton<GamesNumUIMgr>
    {
        /// <summary>
        /// 描述：跑马数
        /// </summary>
        int iBaNumber = 0;
        /// <summary>
        /// 描述：局数
        /// </summary>
        int iJuNumber = 0;

        /// <summary>
        /// 描述：设置数据
        /// </summary>
        public void SetGamesNumUIData(int baN,int juN)
        {
            this.iBaNumber = baN;
            this.iJuNumber = juN;
            SetGamesNumUIDataEx();
        }

        private void SetGamesNumUIDataEx()
        {
            // The order swaps here: iJuNumber goes first and iBaNumber second, the reverse of
            // SetGamesNumUIData's parameters.
            SingletonMono<GamesNumUI>.GetInstance.SetGamesNumUI(iJuNumber.ToString(),iBaNumber.ToString());
        }
    }
}
