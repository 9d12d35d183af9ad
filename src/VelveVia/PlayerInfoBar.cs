/*
 * Shows other players on fixed seats. Awake takes each child as a seat, AddPlayer fills the first
 * empty one, and RemovePlayer empties the seat holding a user id. UpdatBet uses that seat's world
 * position as the start of a chip-flight event. seats and seatData are parallel, index for index,
 * so seat i shows seatData[i].
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace VelveVia
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class PlayerInfoData
    {
        public int userID;  //用户ID
        public int logoID;  //头像
        public string nickName; //昵称
        public long money;  //身上金额
    }

    /// <summary>
    /// 房间里其他玩家的座位栏: 子物体按顺序为一个个座位
    /// </summary>
    public class PlayerInfoBar : MonoBehaviour
    {
        private List<Transform> seats = new List<Transform>();
        private PlayerInfoData[] seatData;

        void Awake()
        {
            // Seats are read only here, so children added later are never used as seats.
            for (int i = 0; i < transform.childCount; i++)
            {
                seats.Add(transform.GetChild(i));
            }
            seatData = new PlayerInfoData[seats.Count];
        }

        /// <summary>
        /// 有玩家进来, 坐到第一个空座位
        /// </summary>
        public void AddPlayer(PlayerInfoData tempData)
        {
            // When every seat is taken, the player is not shown and nothing reports it.
            for (int i = 0; i < seats.Count; i++)
            {
                // The user id is not checked, so adding the same user twice takes two seats, and
                // FindSeat then returns the lower one.
                if (seatData[i] == null)
                {
                    SetSeat(i, tempData);
                    break;
                }
            }
        }

        /// <summary>
        /// 玩家离开
        /// </summary>
        public void RemovePlayer(int userID)
        {
            int index = FindSeat(userID);
            if (index >= 0)
            {
                SetSeat(index, null);
            }
        }

        /// <summary>
        /// 其他玩家下注: 筹码从他的座位飞向下注区域
        /// </summary>
        public void UpdatBet(int userID, int area, int betType)
        {
            int index = FindSeat(userID);
            // A user with no seat, including one added while the bar was full, raises no chip
            // event.
            if (index < 0)
            {
                return;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new VTVChipResult(false, false, userID, betType, area, seats[index].position));
        }

        int FindSeat(int userID)
        {
            for (int i = 0; i < seatData.Length; i++)
            {
                if (seatData[i] != null && seatData[i].userID == userID)
                {
                    return i;
                }
            }
            return -1;
        }

        void SetSeat(int index, PlayerInfoData data)
        {
            seatData[index] = data;
            Transform seat = seats[index];
            // An empty seat is hidden, and a filled one is shown and refreshed.
            seat.gameObject.SetActive(data != null);
            if (data == null)
            {
                return;
            }
            // Each seat needs children named TextName, TextMoney and ImageHead, with a Text, a
            // Text and an Image component respectively.
            seat.Find("TextName").GetComponent<Text>().text = data.nickName;
            seat.Find("TextMoney").GetComponent<Text>().text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            seat.Find("ImageHead").GetComponent<Image>().sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);
        }
    }
}
