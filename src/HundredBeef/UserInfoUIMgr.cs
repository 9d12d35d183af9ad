/*
 * Keeps the player's name, score and coins in one struct and pushes the whole struct to UserInfoUI
 * after each update. The overloads differ in where the name comes from and which fields they
 * reset. Those without a name parameter look up the player in the player's own seat and return
 * without any update when that seat has no player.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：玩家信息数据控制
    /// 创建时间：8/18/2015 11:07:41 AM
    /// </summary>
    public class UserInfoUIMgr : Singleton<UserInfoUIMgr>
    {
        public struct UserInfo
        {
            public string user_name;
            public long achieve_money;
            public long money;
        }

        /// <summary>
        /// 描述：玩家信息
        /// </summary>
        public UserInfo user_info;

        /// <summary>
        /// Fills every field from the seated player and resets the score to 0.
        /// </summary>
        public void SetUserInfoData()
        {
            RoomInterface.RoomPlayer roomPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (roomPlayer == null)
                return;
            user_info.user_name = roomPlayer.NickName;
            user_info.achieve_money = 0;
            user_info.money = roomPlayer.Money;

            SetUserInfoDataEx();
        }

        public void SetUserInfoData(long achieve,long money)
        {
            RoomInterface.RoomPlayer roomPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (roomPlayer == null)
                return;
            user_info.user_name = roomPlayer.NickName;
            user_info.achieve_money = achieve;
            user_info.money = money;

            SetUserInfoDataEx();
        }

        /// <summary>
        /// Changes only name and coins; the score keeps whatever the last overload stored, while
        /// every other overload sets it.
        /// </summary>
        public void SetUserInfoData(long money)
        {
            RoomInterface.RoomPlayer roomPlayer = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
            if (roomPlayer == null)
                return;
            user_info.user_name = roomPlayer.NickName;
            user_info.money = money;

            SetUserInfoDataEx();
        }

        /// <summary>
        /// Uses the given name without a seat lookup and resets the score to 0.
        /// </summary>
        public void SetUserInfoData(string name, long money)
        {
            user_info.user_name = name;
            user_info.achieve_money = 0;
            user_info.money = money;

            SetUserInfoDataEx();
        }

        public void SetUserInfoData(string name, long achieve , long money)
        {
            user_info.user_name = name;
            user_info.achieve_money = achieve;
            user_info.money = money;

            SetUserInfoDataEx();
        }

        private void SetUserInfoDataEx()
        {
            SingletonMono<UserInfoUI>.GetInstance.SetUserInfoUI(user_info.user_name,user_info.achieve_money,user_info.money);
        }
    }
}
