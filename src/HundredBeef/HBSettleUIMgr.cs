/*
 * Stores the settlement amounts and passes the four score figures as strings to HBSettleUI, which
 * also makes the panel visible. It then zeroes GameConfig.SelfZongXiaZhu and hands the player's
 * money to HBUserInfoMgr.
 */
using UnityEngine;

namespace HundredBeef
{
    public class HBSettleUIMgr : Singleton<HBSettleUIMgr>
    {
        private long self_win;
        private long self_back;
        private long banker_win;
        private long banker_back;

        private long myMoney;

        /// <summary>
        /// myMoney is third in the parameter list, between the player's and the banker's figures,
        /// and bankerBack defaults to 0.
        /// </summary>
        public void SetSettleMentUIData(long selfWin, long selfBack,long myMoney,long bankerWin, long bankerBack = 0)
        {
            this.self_win = selfWin;
            this.self_back = selfBack;
            this.banker_win = bankerWin;
            this.banker_back = bankerBack;
            this.myMoney = myMoney;

            SetSettleMenuUIDataEx();
            SetUserInfoMoney();
            SetUserInfoAchievement();
        }

        void SetSettleMenuUIDataEx()
        {
            SingletonMono<HBSettleUI>.GetInstance.SetSettleMentUI(self_win.ToString(),self_back.ToString(),banker_win.ToString(),banker_back.ToString());
        }

        void SetUserInfoAchievement()
        {
        }

        void SetUserInfoMoney()
        {
            Singleton<GameConfig>.GetInstance.SelfZongXiaZhu = 0;
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData(myMoney);
        }
    }
}
