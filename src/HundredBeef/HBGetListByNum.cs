/*
 * Splits a total area amount greedily into counts of six chip denominations, largest first.
 */
using UnityEngine;
namespace HundredBeef {
	public class HBGetListByNum : MonoBehaviour
	{

		/// <summary>
		/// 通过筹码个数 反推筹码组合
		/// </summary>
		/// <returns>每种筹码的个数</returns>
		/// <param name="ChipNum">筹码面值（6种）</param>
		/// <param name="areaNum">区域总数</param>
		public static int[] GetChipNum(long[] ChipNum,long areaNum){

			long temp = areaNum;		
			// The result is ordered from ChipNum[5] down to ChipNum[0]. For chips
			// 1,10,50,100,500,1000 and a total of 1660: 1000→1 rem 660, 500→1 rem 160, 100→1 rem
			// 60, 50→1 rem 10, 10→1 rem 0, then break, giving [1,1,1,1,1,0].
			long[] ChipNew = new long[]{ChipNum[5],ChipNum[4],ChipNum[3],ChipNum[2],ChipNum[1],ChipNum[0]};

			int[] value = new int[6];
			for (int i = 0; i < ChipNew.Length; i++) {

				value[i] = (int)(temp / ChipNew[i]);

				temp = temp % ChipNew[i];

                if (temp == 0)
                {
                break;
                }
			}

			return value;
		}


	}

}
