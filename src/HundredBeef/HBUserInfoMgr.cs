/*
 * Collects the local player's name, achievement amount and money into the user_info struct and
 * pushes it to the HBUserInfo display. Overloads without a name look up the player at MySeatNo and
 * return without any change when no user is found. Overloads that take a name skip that lookup.
 * Every path that writes ends in SetUserInfoDataEx, which sends all three fields at once.
 */
using UnityEngine;
using Tools;
using EventHandleModel;
using RoomInterface;

namespace HundredBeef
{
    public class HBUserInfoMgr : SingletonMono<HBUserInfoMgr>
    {
        public struct UserInfo 
        {
            public string user_name;
            public long achieve_money;
            public long money;
        }

        /// <summary>
        /// This is a public struct field, so callers can change its members in place. Those changes
        /// reach the screen only on the next SetUserInfoData call.
        /// </summary>
        public UserInfo user_info;

        public HBUserInfoMgr()
        {

        }
        
        /// <summary>
        /// 设置状态的UserInfoData
        /// </summary>
        public void SetUserInfoData()
        {
            var self = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (self == null)
            {
                return;
            }
            user_info.user_name = self.NickName;
            user_info.achieve_money = 0;
            user_info.money = self.Money;
            SetUserInfoDataEx();
        }

        public void SetUserInfoData(long achieve, long money) 
        {
            var self = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (self == null)
            {
                return;
            }
            user_info.user_name = self.NickName;
            user_info.achieve_money = achieve;
            user_info.money = money;
            SetUserInfoDataEx();
        }

        public void SetUserInfoData(long money)
        {
            var self = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (self == null)
            {
                return;
            }
            user_info.user_name = self.NickName;
            // achieve_money keeps its previous value, which is sent along with the new money.
            user_info.money = money;
            SetUserInfoDataEx();
        }

        public void SetUserInfoData(string name, long money)
        {
            user_info.user_name = name;
            user_info.achieve_money = 0;
            user_info.money = money;
            SetUserInfoDataEx();
        }

        public void SetUserInfoData(string name, long achieve, long money)
        {
            user_info.user_name = name;
            user_info.achieve_money = achieve;
            user_info.money = money;
            SetUserInfoDataEx();
        }

        void SetUserInfoDataEx() 
        {
            SingletonMono<HBUserInfo>.GetInstance.SetUserInfoUI(user_info.user_name, user_info.achieve_money, user_info.money);
        }

    }
}
