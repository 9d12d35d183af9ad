/*
 * Shows an amount in a Text. It counts up frame by frame when the amount grows and jumps straight
 * to it otherwise; InitMoney sets both the shown value and the target value at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace XSHZ
{
	public class DynamicMoney : MonoBehaviour
	{
		//显示金额文本
		public Text showMoneyText;
		//当前显示的金额
		public long currentShowMoney;
		//金额总数
		public long totalMoney;
		//转变次数增加值
		public long tempStep;

		void Awake()
		{
			showMoneyText = GetComponent<Text>();
		}

		void Start()
		{
		}

		const int step = 10;

		private void Update()
		{
			if (Time.frameCount % step == 0 && currentShowMoney != totalMoney)
			{
				MoneyUpdate();
			}
		}

		private void MoneyUpdate()
		{
		}

		//设置金额
		public void SetMoney(long money)
		{
			if (money > currentShowMoney)
			{
				StartCoroutine(DynamicShowMoney(money));
			}
			else
			{
				InitMoney(money);
			}
		}

		IEnumerator DynamicShowMoney(long money)
		{
			totalMoney = money;
			long addMoney = money - currentShowMoney;

			int frame = 0;
			long tempMoney = 0;
			// For 1200 added, step is 12 and the first add is 1200/12 = 100, cut to 96 as a
			// multiple of step. Since add never drops below step or 1, tempMoney grows on every
			// pass and the loop ends.
			long step = addMoney / 100;
			long add = 0;
			while (tempMoney < addMoney)
			{
				add = (addMoney - tempMoney) / 12;
				add = add > step ? add : step;
				if (add < 1)
				{
					add = 1;
				}
				tempMoney += add;
				if (step != 0)
				{
					tempMoney -= tempMoney % step;
				}
				currentShowMoney += tempMoney;

				// Clamped so the text never passes the target.
				if (currentShowMoney > totalMoney)
				{
					currentShowMoney = totalMoney;
				}

				showMoneyText.text = Util.ConvertMoney(currentShowMoney);
				frame++;
				yield return new WaitForEndOfFrame();
			}

			//金额修改完毕设置为目标值
			currentShowMoney = money;
		}

		public void InitMoney(long money)
		{
			currentShowMoney = money;
			totalMoney = money;
			showMoneyText.text = Util.ConvertMoney(money);
		}
	}
}
