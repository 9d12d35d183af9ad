/*
 * Takes the banker queue array from the game logic and rebuilds HBBankerListUI from it: the old
 * rows are destroyed first, then each seat that maps to a player adds one row with nickname and
 * money.
 */
using UnityEngine;
using Tools;
using RoomInterface;

namespace HundredBeef
{
    public class HBBankerListUIMgr : Singleton<HBBankerListUIMgr>
    {
        /// <summary>
        /// Kept from the last SetBankerListUIData call; only its even indices are read as seats.
        /// </summary>
        private short[] banker_list;

        public void SetBankerListUIData(short[] _list)
        {
            foreach (short item in _list)
            {
                if (item == -1)
                {
                    continue;
                }

            }
            banker_list = _list;
            foreach (short item in banker_list)
            {
                if (item == -1)
                {
                    continue;
                }

            }
            SetBankerListUIDataEx();
        }

        void SetBankerListUIDataEx()
        {
            //数据进来之前先把界面清空
            //销毁实例化的上庄列表
            SingletonMono<HBBankerListUI>.GetInstance.DeleteBankerListUI();
            bool isHasBanker = false;
            // Reads banker_list[i * 2] for i up to 179, so the array needs at least 359 entries;
            // -1 marks an empty slot, e.g. -1 at index 4 skips slot 2.
            for (int i = 0; i < 180; i++)
            {
                int user_seat = banker_list[i * 2];
                if (user_seat == -1)
                    continue;
                RoomPlayer user_info = GameLogicTable.Instance.GetUserByDeskStation(user_seat);
                // Seats without a player are skipped without a message.
                if (user_info != null)
                {
                    SingletonMono<HBBankerListUI>.GetInstance.SetBankerListUI(user_info.NickName, user_info.Money.ToString());
                    isHasBanker = true;
                }
            }
            if (isHasBanker)
            {
            }
        }
    }
}
