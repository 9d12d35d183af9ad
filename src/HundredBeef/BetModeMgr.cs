/*
 * Turns each bet notice (TagXiaZhu) into display updates: per-area totals and the player's own
 * totals in BetMoneyUI, the player's coin display when the bet is their own, and a chip model in
 * BetMode. Chips are counted per area and per chip type in a nested dictionary that nothing in
 * this class clears. The count after each increment is passed to BetMode together with the area
 * and the type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HundredBeef
{
    /// <summary>
    /// 描述：筹码显示的数据类
    /// 创建时间：8/18/2015 11:06:22 AM
    /// </summary>
    public class BetModeMgr : Singleton<BetModeMgr>
    {
        /// <summary>
        /// 描述：每注额度
        /// </summary>
        int coin_type = 0;
        /// <summary>
        /// 描述：下注位置
        /// </summary>
        int area_id = 0;

        /// <summary>
        /// 描述：各下注区域的筹码数据记录 : k1 = 区域  k2 = 筹码类型  value = 筹码个数
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> area_coin_number = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// 描述：各区域的下注总额
        /// </summary>
        private long[] QuYuZhu = new long[4];

        /// <summary>
        /// 描述：筹码临时数据
        /// </summary>
        TagXiaZhu tagXiaZhu;

        /// <summary>
        /// 描述：设置下注显示数据
        /// </summary>
        public void SetBetModeData(TagXiaZhu xia_zhu_data)
        {
            // The notice is kept in tagXiaZhu because the helper methods below read it instead of
            // taking parameters, so it must be set before they run.
            tagXiaZhu = xia_zhu_data;

            // With isShieldAiXiaZhu set, area totals come from iQuYuZhuTrue instead of iQuYuZhu.
            if (Singleton<GameConfig>.GetInstance.isShieldAiXiaZhu)
            {
                QuYuZhu = tagXiaZhu.iQuYuZhuTrue;
            }
            else
            {
                QuYuZhu = tagXiaZhu.iQuYuZhu;
            }

			SetBetMoneyUIShowDataEx(tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo);

			//自己
			if (tagXiaZhu.byStation == GameLogicTable.Instance.MySeatNo) {
				SetUserInfoMoney();
			}

            SetBetModeChouMaData(tagXiaZhu.iMoney,tagXiaZhu.iBetArea);
        }

		private void SetUserInfoMoney()
		{
			// Element 4 of iUserXiaZhu is stored as SelfZongXiaZhu; SettleMentUIMgr resets it to 0
			// at settlement.
			Singleton<GameConfig>.GetInstance.SelfZongXiaZhu = tagXiaZhu.iUserXiaZhu[4];

			SingletonMono<UserInfoUI>.GetInstance.SetUserInfoUIOfMoney(tagXiaZhu.iMoney, false);
		}


        /// <summary>
        /// 描述：设置下注显示区域的筹码数据
        /// </summary>
        private void SetBetModeChouMaData(int chouMaMoney, int areaID)
        {
            //根据筹码值获取筹码类型  
            coin_type = GetCoinTypeByChouMaMoney(chouMaMoney);
            //记录下注区域的类型
            area_id = areaID;

            // Increments the count for this area and chip type, creating the inner dictionary or
            // entry on first use. For example, two 1000 bets on area 2 give area_coin_number[2][1]
            // = 1, then 2.
            if (area_coin_number.ContainsKey(area_id))
            {
                //判断：该区域是否已经有了该类型的筹码
                if (area_coin_number[area_id].ContainsKey(coin_type))
                {
                    //个数叠加
                    area_coin_number[area_id][coin_type] += 1;
                }
                else//如果没有该类型的筹码
                {
                    //初始一个筹码个数
                    area_coin_number[area_id].Add(coin_type, 1);
                }
            }
            else//如果没有该下注区域
            {
                //创建该区域
                area_coin_number.Add(area_id, new Dictionary<int, int>());

                //判断：该区域是否已经有了该类型的筹码
                if (!area_coin_number[area_id].ContainsKey(coin_type))
                {
                    //初始一个筹码个数
                    area_coin_number[area_id].Add(coin_type, 1);
                }
            }

            //根据筹码类型 个数来显示筹码
            SetBetModeChouMaDataEx();
        }

        /// <summary>
        /// 描述：根据筹码值返回筹码类型
        /// </summary>
        private int GetCoinTypeByChouMaMoney(int money)
        {
            // Maps chip values 100 through 10000000 to types 0 through 5, one type per power of
            // ten, so 10000 gives 2. Any other amount gives -1, which is then counted and passed
            // to BetMode as its own type.
            int result = -1;

            switch (money)
            {
                case 100:
                    result = 0;
                    break;
                case 1000:
                    result = 1;
                    break;
                case 10000:
                    result = 2;
                    break;
                case 100000:
                    result = 3;
                    break;
                case 1000000:
                    result = 4;
                    break;
                case 10000000:
                    result = 5;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 描述：设置下注区域的筹码个数
        /// </summary>
        private void SetBetModeChouMaDataEx()
        {
            // Passes the running count for the area and type just updated, along with the betting
            // seat.
            SingletonMono<BetMode>.GetInstance.InstanceCoinDemo(coin_type,area_id,area_coin_number[area_id][coin_type],tagXiaZhu.byStation);
        }

        /// <summary>
        /// 描述：设置下注显示框的个人和区域的已经下注的金币
        /// 参数：是否为自己下注
        /// </summary>
        private void SetBetMoneyUIShowDataEx(bool isSelf = false)
        {
			SingletonMono<BetMoneyUI>.GetInstance.SetBetMoneyUI(tagXiaZhu.iUserXiaZhu, QuYuZhu, isSelf);
        }
    }
}
