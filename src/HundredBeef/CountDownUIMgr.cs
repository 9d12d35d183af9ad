/*
 * Stores the countdown value given to SetCountDownUIData and forwards it straight to the
 * CountDownUI view; the stored value is read only by that forwarding step.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：倒计时数据控制
    /// 创建时间：8/18/2015 11:06:42 AM
    /// </summary>
    public class CountDownUIMgr : Singleton<CountDownUIMgr>
    {
        /// <summary>
        /// 描述：时间记录
        /// </summary>
        int timeCount = 0;

        /// <summary>
        /// 描述：设置倒计时的数据
        /// </summary>
        public void SetCountDownUIData(int time)
        {
            timeCount = time;

            SetCountDownUIDataEx();
        }

        private void SetCountDownUIDataEx()
        {
            SingletonMono<CountDownUI>.GetInstance.SetTimeCount(timeCount);
        }
    }
}
