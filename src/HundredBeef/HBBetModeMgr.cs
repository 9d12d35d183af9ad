/*
 * Turns bet messages into chips on the table and amounts on screen. The TagXiaZhu overload handles
 * one bet: it stores the message, picks the per-area totals, updates HBBetMoneyUI, lowers the
 * local player's shown balance for their own bet, and spawns one chip through HBBetMode. The
 * snapshot overload rebuilds the chips for all areas by splitting each area's total into chip
 * counts.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;

namespace HundredBeef
{
    public class HBBetModeMgr : Singleton<HBBetModeMgr>
    {
        //记录每个区域每个类型的金额数量
        Dictionary<int, Dictionary<int, int>> area_coin_number = new Dictionary<int, Dictionary<int, int>>();
        //金额类型
        private int coin_type;
        //下注区域
        private int area_id;
        /// <summary>
        /// Last single bet message; its byStation decides whether a chip is drawn as the player's
        /// own.
        /// </summary>
        private TagXiaZhu tagXiaZhu;
        //为了同时赋值，另建一变量
        private long[] QuYuZhu = new long[4];

        public void SetBetModeData(TagXiaZhu xia_zhu_data)
        {
            tagXiaZhu = xia_zhu_data;
            // The flag chooses which per-area total array HBBetMoneyUI shows.
            if (Singleton<GameConfig>.GetInstance.isShieldAiXiaZhu)
            {
                QuYuZhu = tagXiaZhu.iQuYuZhuTrue;
            }
            else
            {
                QuYuZhu = tagXiaZhu.iQuYuZhu;
            }
            // isSelf is true only for the local seat, which also refreshes that player's own
            // per-area amounts.
            SetBetMoneyUIShowDataEx((tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo));
            if (tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo)
            {
                SetBetModeChouMaData(tagXiaZhu.iMoney, tagXiaZhu.iBetArea);
                SetUserInfoMoney();
            }
            else
            {
                SetBetModeChouMaData(tagXiaZhu.iMoney, tagXiaZhu.iBetArea);
            }
        }

        public void SetBetModeData(TagGameStation_Bet_Event xia_zhu_data)
        {
            if (Singleton<GameConfig>.GetInstance.isShieldAiXiaZhu)
            {
                QuYuZhu = xia_zhu_data.data.iQuYuZhu;
            }
            else
            {
                QuYuZhu = xia_zhu_data.data.iQuYuZhuTrue;
            }
            // The snapshot's coins are no one seat's: 255 (no seat) draws them as other players' coins.
            tagXiaZhu.byStation = 255;
            for (int i = 0; i < QuYuZhu.Length; i++)
            {
                // GetChipNum splits an area's total into counts per chip; count k is drawn with
                // value i64ChoumaValue[5 - k], so counts {1, 0, 2, ...} draw one chip of
                // i64ChoumaValue[5] and two of i64ChoumaValue[3].
                int[] chouma_nums = HBGetListByNum.GetChipNum(xia_zhu_data.data.i64ChoumaValue, xia_zhu_data.data.iQuYuZhu[i]);
                for (int k = 0; k < chouma_nums.Length; k++)
                {
                    for (int j = 1; j <= chouma_nums[k]; j++)
                    {
                        // The value is cast to int and should be one of the six amounts
                        // GetCoinTypeByChouMaMoney knows; i is the area.
                        SetBetModeChouMaData((int)(xia_zhu_data.data.i64ChoumaValue[5 - k]), i);
                    }
                }
            }
        }

        void SetUserInfoMoney()
        {
            // iUserXiaZhu[4] becomes SelfZongXiaZhu, while indices 0 to 3 are the per-area amounts
            // HBBetMoneyUI shows.
            Singleton<GameConfig>.GetInstance.SelfZongXiaZhu = tagXiaZhu.iUserXiaZhu[4];
            long newMoney = SingletonMono<HBUserInfoMgr>.GetInstance.user_info.money;
            // Lowers the shown balance by this bet, e.g. 5000 minus a 1000 bet shows 4000.
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData(newMoney - tagXiaZhu.iMoney);
        }

        void SetBetModeChouMaData(int chouMaMoney, int areaID)
        {
            // coin_type and area_id are kept in fields for SetBetModeChouMaDataEx and are
            // overwritten for each chip.
            coin_type = GetCoinTypeByChouMaMoney(chouMaMoney);
            area_id = areaID;

            SetBetModeChouMaDataEx();
        }

        /// <summary>
        /// Maps an exact chip amount to a type by powers of ten, e.g. 100 to 0 and 10000 to 2; any
        /// other amount gives -1.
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

        void SetBetModeChouMaDataEx()
        {
            // byStation is either the last bet's seat or 255 set by the snapshot overload.
            SingletonMono<HBBetMode>.GetInstance.InstanceCoinDemo(coin_type, area_id, tagXiaZhu.byStation);
        }

        void SetBetMoneyUIShowDataEx(bool isSelf = false)
        {
            SingletonMono<HBBetMoneyUI>.GetInstance.SetBetMoneyUI(tagXiaZhu.iUserXiaZhu, QuYuZhu, isSelf);
        }
    }
}
