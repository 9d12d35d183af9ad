/*
 * Plain data for one purchasable diamond package. The second constructor copies a
 * MSG_SC_DiamondInfo, stores DiamendNum as PayChip, and turns the sbyte-array GameType and Remark
 * fields into strings through HNNetToolKit.
 */
using UnityEngine;
using HallInterface;

namespace HallUI
{
    public class Goods
    {
        public int ID;
        /// <summary>
        /// Shown by GoodItem and sent as payMoney when an order is created.
        /// </summary>
        public double PayRMB;
        public int PayChip;
        public string Remark;
        public string GameType;
        public int ICON;
        public int ActivityType;
        public int ActivityCount;

        public Goods()
        {
        }

        public Goods(MSG_SC_DiamondInfo info)
        {
            ID = info.ID;
            PayChip = info.DiamendNum;
            PayRMB = info.PayRMB;
            ActivityCount = info.ActivityCount;
            ActivityType = info.ActivityType;
            ICON = info.ICON;
            GameType = Tools.HNNetToolKit.Instance.SbyteArrayToString(info.GameType);
            Remark = Tools.HNNetToolKit.Instance.SbyteArrayToString(info.Remark);
        }
    }
}
