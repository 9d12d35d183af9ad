/*
 * Routes the lower bar's button clicks to shared state and to other view singletons. The left and
 * right handlers pass -1 or 1 to LuziInfoUIMgr. The on/off pair flips GameConfig.isKai and swaps
 * DownUILeftBg and the DownUILeftUIOn_Off buttons to match it. Each CoinTypeBtn stores its index
 * in GameConfig.iChouMaType and has DownUIRightBg show the matching effect. The state lives in
 * GameConfig, so this component keeps no fields of its own.
 */
using UnityEngine;

namespace HundredBeef
{
    public class DownUIController : SingletonMono<DownUIController>
    {
        /// <summary>
        /// 点击左侧按钮，路子
        /// </summary>
        public void LuziLeftBtn()
        {
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(-1);
        }

        /// <summary>
        /// 点击右侧按钮，路子
        /// </summary>
        public void LuziRightBtn()
        {
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(1);
        }

        /// <summary>
        /// 开牌，关牌
        /// </summary>
        /// <param name="isKai"></param>
        public void DownUILeftUIOn_OffClicked(bool isKai)
        {
            
            // The value stored here is flipped at once by the toggle below, so the end state is
            // the inverse of the argument: passing true hides DownUILeftBg, shows the Kai button
            // and leaves isKai false.
            Singleton<GameConfig>.GetInstance.isKai = isKai;

            DownUILeftUIOn_OffClicked();

        }

        /// <summary>
        /// 开牌，关牌
        /// </summary>
        public void DownUILeftUIOn_OffClicked()
        {
            // The branch reads the current flag, moves the UI to the other state and writes the
            // flipped flag last, so successive calls alternate, starting from the GameConfig
            // default of true.
            if (Singleton<GameConfig>.GetInstance.isKai)
            {
               
                //隐藏DownUILeftBg
                SingletonMono<DownUILeftBg>.GetInstance.HideDownUILeftBG();

                //开牌按钮
                SingletonMono<DownUILeftUIOn_Off>.GetInstance.ShowKaiBtn();

                Singleton<GameConfig>.GetInstance.isKai = false;
            }
            else
            {
                //显示DownUILeftBg
                SingletonMono<DownUILeftBg>.GetInstance.ShowDownUILeftBG();

                //关牌按钮
                SingletonMono<DownUILeftUIOn_Off>.GetInstance.ShowGuanBtn();

                Singleton<GameConfig>.GetInstance.isKai = true;
            }
        }


       

        /// <summary>
        /// 切换筹码类型
        /// </summary>
        public void CoinTypeBtn0()
        {
            // The six handlers set indexes 0 to 5; the value is written first, so
            // ShowCoinTypeEffect reads it back from GameConfig rather than taking a literal.
            Singleton<GameConfig>.GetInstance.iChouMaType = 0;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }

        public void CoinTypeBtn1()
        {
            Singleton<GameConfig>.GetInstance.iChouMaType = 1;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }

        public void CoinTypeBtn2()
        {
            Singleton<GameConfig>.GetInstance.iChouMaType = 2;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }

        public void CoinTypeBtn3()
        {
            Singleton<GameConfig>.GetInstance.iChouMaType = 3;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }

        public void CoinTypeBtn4()
        {
            Singleton<GameConfig>.GetInstance.iChouMaType = 4;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }

        public void CoinTypeBtn5()
        {
            Singleton<GameConfig>.GetInstance.iChouMaType = 5;
            SingletonMono<DownUIRightBg>.GetInstance.ShowCoinTypeEffect(Singleton<GameConfig>.GetInstance.iChouMaType);
        }
    }
}
