/*
 * Holds the reward packet types. RewardItem is a packed 12-byte record holding item id, count and
 * icon id. RewardReceived reads a claim reply and turns its rewards into HallItem entries for
 * display.
 */
using Common;
using HallUI;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tools;
using UnityEngine;
using UserInterface;

namespace RewardsInterface
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RewardItem
    {
        public int item_id;
        public int item_count;
        public int icon_id;
    }
    public class RewardReceived : PackageReader
    {
        public int error;
        public MSG_GP_S_UserSyncData sync;
        public int count;
        public List<RewardItem> rewards;
        /// <summary>
        /// Reads an error int first. Only when it is zero do a MSG_GP_S_UserSyncData struct, a
        /// count and that many RewardItem records follow. On error, or when the count is 0, rewards
        /// is not assigned.
        /// </summary>
        public override void Read(CustomProtocolReader reader)
        {
            error = reader.ReadInt32();
            if (error == 0)
            {
                MSG_GP_S_UserSyncData data = new MSG_GP_S_UserSyncData();
                // sync is assigned even when ReadStruct reports failure.
                if (reader.ReadStruct(ref data))
                {
                    
                }
                sync = data;
                count = reader.ReadInt32();
                if (count > 0)
                {
                    var temp = new RewardItem();
                    rewards = reader.ReadStructArray<RewardItem>(count,temp.GetType());
                }
            }
        }
        public List<HallItem> ParseRewardToShowData(ref bool HasHeadIcon)
        {
            return ParseRewardToShowData(ref rewards, ref HasHeadIcon);
        }
        /// <summary>
        /// Returns null for a null or empty list; otherwise it returns one HallItem per reward, in
        /// order. HasHeadIcon is only ever set to true and never cleared, so the caller must
        /// initialise it first.
        /// </summary>
        static public List<HallItem> ParseRewardToShowData(ref List<RewardItem> rewards,ref bool HasHeadIcon)
        {
            if (rewards != null && rewards.Count > 0)
            {

                List<HallItem> newAdd = new List<HallItem>(rewards.Count);
                foreach (var reward in rewards)
                {
                    var hallitem = CurrencyItem.CreateItem(reward.item_id, reward.icon_id, reward.item_count);
                    newAdd.Add(hallitem);
                    if (CurrencyItem.IsRewardIcon(hallitem.ItemId))
                    {
                        HasHeadIcon = true;
                    }
                }
                return newAdd;
            }
            return null;
        }
    }
}
