/*
 * Handles one incoming bet message for the amounts on screen: it picks the per-area totals,
 * updates HBBetMoneyUI, and for the local seat records its total and lowers the shown balance.
 * Unlike HBBetModeMgr it spawns no chip; it counts bets per area and chip type in area_coin_number
 * instead.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;

namespace HundredBeef
{
    public class HBBetMoneyUIMgr : Singleton<HBBetMoneyUIMgr>
    {
        //记录每个区域每个类型的金额数量
        Dictionary<int, Dictionary<int, int>> area_coin_number = new Dictionary<int, Dictionary<int, int>>();
        //金额类型
        private int coin_type;
        //下注区域
        private int area_id;
        /// <summary>
        /// The bet being handled; both helper methods read it.
        /// </summary>
        private TagXiaZhu tagXiaZhu;
        //为了同时赋值，另建一变量
        private long[] QuYuZhu = new long[4];

        public void SetBetModeData(TagXiaZhu xia_zhu_data)
        {
            tagXiaZhu = xia_zhu_data;
            // The flag chooses iQuYuZhuTrue or iQuYuZhu as the totals shown.
            if (Singleton<GameConfig>.GetInstance.isShieldAiXiaZhu)
            {
                QuYuZhu = tagXiaZhu.iQuYuZhuTrue;
            }
            else
            {
                QuYuZhu = tagXiaZhu.iQuYuZhu;
            }
            SetBetMoneyUIShowDataEx((tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo));
            // Only the local seat's bet sets SelfZongXiaZhu and lowers the shown balance, e.g.
            // 5000 minus 1000 shows 4000.
            if (tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo)
            {
                SetUserInfoMoney();
            }
            // Runs for every bet, local or not, so each one is counted.
            SetBetModeChouMaData(tagXiaZhu.iMoney, tagXiaZhu.iBetArea);

        }

        void SetUserInfoMoney()
        {
            Singleton<GameConfig>.GetInstance.SelfZongXiaZhu = tagXiaZhu.iUserXiaZhu[4];
            long newMoney = SingletonMono<HBUserInfoMgr>.GetInstance.user_info.money;
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData(newMoney - tagXiaZhu.iMoney);
        }

        void SetBetModeChouMaData(int chouMaMoney, int areaID)
        {
            coin_type = GetCoinTypeByChouMaMoney(chouMaMoney);
            // Counts are kept as area, then coin type, then number of chips; e.g. two 1000 bets on
            // area 1 make area_coin_number[1][1] equal 2, and amounts outside the six known ones
            // count under type -1.
            area_id = areaID;

            //记录每个区域每个类型的金额数量
            if (area_coin_number.ContainsKey(area_id))
            {
                if (area_coin_number[area_id].ContainsKey(coin_type))
                {
                    area_coin_number[area_id][coin_type] = area_coin_number[area_id][coin_type] + 1;
                }
                else
                {
                    area_coin_number[area_id].Add(coin_type, 1);
                }
            }
            else
            {
                // A new area starts with an empty inner map, so the type is always added with a
                // count of 1.
                area_coin_number.Add(area_id, new Dictionary<int, int>());
                if (!area_coin_number[area_id].ContainsKey(coin_type))
                {
                    area_coin_number[area_id].Add(coin_type, 1);
                }
            }
        }

        /// <summary>
        /// Same exact-amount mapping as HBBetModeMgr: 100 to 0 up to 10000000 to 5, anything else
        /// -1.
        /// </summary>
        int GetCoinTypeByChouMaMoney(int money)
        {
            int type = -1;
            switch (money)
            {
                case 100:
                    type = 0;
                    break;
                case 1000:
                    type = 1;
                    break;
                case 10000:
                    type = 2;
                    break;
                case 100000:
                    type = 3;
                    break;
                case 1000000:
                    type = 4;
                    break;
                case 10000000:
                    type = 5;
                    break;
                default:
                    break;
            }

            return type;
        }


        /// <summary>
        /// isSelf has a default, but the only call here passes it.
        /// </summary>
        void SetBetMoneyUIShowDataEx(bool isSelf = false)
        {
            SingletonMono<HBBetMoneyUI>.GetInstance.SetBetMoneyUI(tagXiaZhu.iUserXiaZhu, QuYuZhu, isSelf);

        }
    }
}
