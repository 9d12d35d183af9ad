/*
 * Keeps the latest banker queue, given as seat numbers, and rebuilds the HBBankerListUI rows from
 * it. SetBankerListUIData stores the array and redraws at once: old rows are deleted, then one row
 * with nickname and coins is added for each seat that maps to a player.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：庄家列表数据操作
    /// 创建时间：8/18/2015 11:06:12 AM
    /// </summary>
    public class BankerListUIMgr : Singleton<BankerListUIMgr> {

        /// <summary>
        /// 描述：当前庄家排位列表
        /// </summary>
        short[] banker_list;

        /// <summary>
        /// 描述：设置庄家列表数据
        /// </summary>
        public void SetBankerListUIData(short[] _list)
        {
            this.banker_list = _list;

            SetBankerListUIDataEx();
        }

        /// <summary>
        /// 描述：显示庄家列表
        /// </summary>
        private void SetBankerListUIDataEx()
        {
            // Old rows are removed first so that each call shows only the current queue.
            SingletonMono<HBBankerListUI>.GetInstance.DeleteBankerListUI();

            bool isSetBankerList = false;

            // Reads exactly the first 180 entries, so the array passed in must hold at least 180
            // or indexing throws; -1 marks an empty slot, and seats without a player are skipped
            // too.
            for (int i = 0; i < 180; i++)
            {
                int index = banker_list[i];

                if (index == -1)
                    continue;

                RoomInterface.RoomPlayer roomPlayer = GameLogicTable.Instance.GetUserByDeskStation(index);

                if (roomPlayer == null)
                    continue;

                SingletonMono<HBBankerListUI>.GetInstance.SetBankerListUI(roomPlayer.NickName,roomPlayer.Money.ToString());

                isSetBankerList = true;
            }

            // The list background and the LiuXing effect are triggered only when at least one row
            // was added.
            if (isSetBankerList)
            {
                SingletonMono<BankerListBg>.GetInstance.ShowBankListUI();

                SingletonMono<LiuXing>.GetInstance.MoveLiuXing();
            }

        }

    }
}
