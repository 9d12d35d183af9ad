/*
 * Manages the row of player slots: Awake collects the PlayerInfoBarItem components under this
 * object, in hierarchy order, as the slot list. AddPlayer fills the first empty slot. RemovePlayer
 * clears the matching slot and tries to refill it from GDController.Instance.content. UpDateMoney
 * passes a balance change to a filled slot so it can show a floating +/- amount.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UserInterface;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 中间玩家信息的数据
    /// </summary>
    public class PlayerInfoData
    {
        public int userID;  //用户ID
        public int logoID;  //头像
        public string nickName; //昵称
        /// <summary>
        /// Treated as bit flags: PlayerInfoBarItem shows the crown when the bit with value 2 is
        /// set.
        /// </summary>
        public int menberValue; //会员类型
        public long money;  //身上金额
    }
    public class PlayerInfoBar : MonoBehaviour
    {
        /// <summary>
        /// 玩家信息栏
        /// </summary>
        private List<PlayerInfoBarItem> Item;
        /// <summary>
        /// 当前显示的玩家信息列表玩家数量
        /// </summary>
        private int CurrentPlayersNum;

        void Awake()
        {
            Registeritem();
        }

        protected void Registeritem()
        {
            Item = new List<PlayerInfoBarItem>();
            // Without includeInactive, GetComponentsInChildren skips inactive objects, so slots
            // that are inactive at Awake are never added.
            var tmp = transform.GetComponentsInChildren<PlayerInfoBarItem>();
            Item.AddRange(tmp);
        }

        /// <summary>
        /// Returns true when the item is in the slot list; an empty list returns false.
        /// </summary>
        bool IsContain(PlayerInfoBarItem item)
        {
            for (int i = 0; i < Item.Count; i++)
            {
                if (Item.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 有玩家进来游戏
        /// </summary>
        /// <param name="tempData"></param>
        public void AddPlayer(PlayerInfoData tempData)
        {
            for (int i = 0; i < Item.Count; i++)
            {
                // A slot is free when IsAdd is false; if every slot is taken, the new player is
                // not shown anywhere.
                if (!Item[i].IsAdd)
                {
                    Item[i].SetState(true, tempData);
                    break;
                }
            }
        }
        /// <summary>
        /// 玩家离开游戏
        /// </summary>
        /// <param name="userID"></param>
        public void RemovePlayer(int userID)
        {
            for (int i = 0; i < Item.Count; i++)
            {
                // The null check depends on the one-argument SetState(false) clearing data, which
                // marks the slot as empty.
                if (Item[i].data != null && Item[i].data.userID == userID)
                {
                    Item[i].SetState(false);
                    SupplementPlayer(i);
                    break;
                }
            }
        }
        public void UpDateMoney(int userID, PlayerInfoData tempData, long balanceMoney)
        {
            for (int i = 0; i < Item.Count; i++)
            {
                // Only an occupied slot with the same userID is updated; the sign of balanceMoney
                // decides whether the item shows a gain or a loss.
                if (Item[i].IsAdd && Item[i].data.userID == userID)
                {
                    Item[i].SetState(true, tempData, balanceMoney);
                    break;
                }
            }
        }
        void SupplementPlayer(int index)
        {
            // The refill happens only when PlayerList has at least as many entries as there are
            // slots.
            if (GDController.Instance.content.PlayerList.Count < Item.Count)
            {
                return;
            }
            // The entry used is playerID[Item.Count], the one just past the slot count; with 4
            // slots that is playerID[4].
            Item[index].SetState(true, GDController.Instance.content.PlayerList[GDController.Instance.content.playerID[Item.Count]]);
        }

    }
}
