/*
 * Looks up the banker by seat through GameLogicTable and passes name, score, coin count and round
 * count to the BankerInfoUI view. With no player at that seat the view is cleared with empty
 * strings and a round count of 0. A coin argument of 0 is replaced by the player's current Money,
 * so passing 0 shows the stored balance.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：主要用于控制庄家的信息现实、状态显示
    /// 创建时间：8/18/2015 11:06:01 AM
    /// </summary>
    public class BankerInfoUIMgr : Singleton<BankerInfoUIMgr>
    {

        /// <summary>
        /// 描述：设置庄家的信息
        /// 参数一：庄的座位号
        /// 参数二：庄的金币（为0时取庄当前的金币）
        /// 参数三：庄的成绩
        /// 参数四：局数
        /// </summary>
        public void SetBankerInfoUIData(int iBankerID,long i64Money, long i64Achieve,int iJuShu)
        {
            RoomInterface.RoomPlayer roomPlayer = GameLogicTable.Instance.GetUserByDeskStation(iBankerID);
            if (roomPlayer == null)
            {
                SingletonMono<BankerInfoUI>.GetInstance.SetBackerInfoUI(
                           string.Empty,
                           string.Empty,
                           string.Empty,
                           0);
                return;
            }

            if (i64Money == 0)
            {
                i64Money = roomPlayer.Money;
            }

            // The view takes the score before the coins, the reverse of this method's parameter
            // order.
            SingletonMono<BankerInfoUI>.GetInstance.SetBackerInfoUI(
                        roomPlayer.NickName,
                        i64Achieve.ToString(),
                        i64Money.ToString(),
                        iJuShu);
        }
    }
}
