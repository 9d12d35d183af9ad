/*
 * Stores a countdown time and passes it on to the HBCountDownUI singleton through SetCountTime.
 */
using UnityEngine;
using HundredBeef;

namespace HundredBeef
{
	public class HBCountDownUIMgr : SingletonMono<HBCountDownUIMgr>
	{	
		private int timeCount;

		public void SetCountDownUIData( int time)
		{
			timeCount = time;
			SetCountDownUIDataEx();
		}
		
		private void SetCountDownUIDataEx()
		{
			SingletonMono<HBCountDownUI>.GetInstance.SetCountTime(timeCount);
		}
	}
}
