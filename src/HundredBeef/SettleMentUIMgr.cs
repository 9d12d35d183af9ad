/*
 * Stores one round's settlement amounts and pushes them to three views in order. The settlement
 * panel gets all four amounts as text, the user panel's money gets the player's win plus the
 * returned amount, and the user panel's score gets the win alone. The player's running bet total
 * in GameConfig is reset to 0 at the same time.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：结算的显示数据设置
    /// 创建时间：8/18/2015 11:07:25 AM
    /// </summary>
    public class SettleMentUIMgr : Singleton<SettleMentUIMgr>
    {
        /// <summary>
        /// 描述：自己赢钱
        /// </summary>
        long self_win;
        /// <summary>
        /// 描述：自己退回
        /// </summary>
        long self_back;
        /// <summary>
        /// 描述：庄赢钱
        /// </summary>
        long banker_win;
        /// <summary>
        /// 描述：庄退回
        /// </summary>
        long banker_back;

        /// <summary>
        /// 描述：设置结算元数据
        /// </summary>
        public void SetSettleMentUIData(long selfWin,long selfBack,long bankerWin,long bankerBack = 0)
        {
            self_win = selfWin;
            self_back = selfBack;
            banker_win = bankerWin;
            banker_back = bankerBack;

            SetSettleMenuUIDataEx();
			SetUserInfoMoney();
            SetUserInfoAchievement();
        }

        /// <summary>
        /// 描述：设置显示
        /// </summary>
        private void SetSettleMenuUIDataEx()
        {
            SingletonMono<HBSettleUI>.GetInstance.SetSettleMentUI(
					self_win.ToString(),
                    self_back.ToString(),
                    banker_win.ToString(),
                    banker_back.ToString());
        }

        private void SetUserInfoAchievement()
        {
            SingletonMono<UserInfoUI>.GetInstance.SetUserInfoUIOfAchievement(self_win);
        }

		private void SetUserInfoMoney()
		{
            // For example, a win of 500 and a return of 1000 pass 1500 with the flag true, while
            // BetModeMgr passes bet amounts to the same method with false.
            long getmoney = self_win + self_back;
            Singleton<GameConfig>.GetInstance.SelfZongXiaZhu = 0;

            SingletonMono<UserInfoUI>.GetInstance.SetUserInfoUIOfMoney(getmoney, true);
		}
    }
}
