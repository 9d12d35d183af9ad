/*
 * Records the game state in GameConfig.iState, where BankUI.ClickOk reads it, and maps it to a
 * state image id for StateUI. States 0 and 1 show image 0, states 20 and 24 show 1, and states 21,
 * 22 and 23 show 2, 3 and 4. Any other state is still stored in iState but leaves stateID at its
 * previous value, so the last mapped image is shown again.
 */
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 描述：场景状态控制
    /// 创建时间：8/18/2015 11:07:32 AM
    /// </summary>
    public class StateUIMgr : Singleton<StateUIMgr>
    {
        /// <summary>
        /// 描述：状态id
        /// </summary>
        int stateID = 0;

        /// <summary>
        /// 描述：设置状态数据
        /// </summary>
        public void SetStateUIData(int state_id)
        {
            Singleton<GameConfig>.GetInstance.iState = state_id;

            GetStateID(state_id);

            SetStateUIDateEx();
        }

        /// <summary>
        /// 描述：根据游戏状态获取状态显示图片的id
        /// </summary>
        private void GetStateID(int state_id)
        {
            switch (state_id)
            {
                case 0:
                    stateID = 0;
                    break;
                case 1:
                    stateID = 0;
                    break;
                case 20:
                    stateID = 1;
                    break;
                case 21:
                    stateID = 2;
                    break;
                case 22:
                    stateID = 3;
                    break;
                case 23:
                    stateID = 4;
                    break;
                case 24:
                    stateID = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 描述：设置状态显示图片
        /// </summary>
        private void SetStateUIDateEx()
        {
            SingletonMono<StateUI>.GetInstance.SetStateUI(stateID);
        }
    }
}
