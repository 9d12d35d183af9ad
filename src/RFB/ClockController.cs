/*
 * Drives the bet-phase countdown hint. While the state is not Bet, AwakeGameObject loads the bet
 * duration from countTime[1]. Once the state is Bet, it subtracts one per second of frame time. At
 * 4 it sets tips to the ending message, and at 3 it opens the panel. ShowCount then counts the
 * panel down from 3, hides it at 0 and resets betTime so the next round loads it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class ClockController : MonoBehaviour
    {
        /// <summary>
        /// 最后3秒提示的时间
        /// </summary>
        public Text lastTime;
        /// <summary>
        /// 最后3秒提示的UI。
        /// </summary>
        public GameObject panel;
        /// <summary>
        /// 当前状态提示
        /// </summary>
        public Text tips;
        /// <summary>
        /// 最后3秒提示的计时
        /// </summary>
        private float timer = 0;

        /// <summary>
        /// 用于计算秒，保证一秒计算一次
        /// </summary>
        private float timer2 = 0;

        GameState nowState = GameState.Bet;

        int counter = 0;

        int betTime = -1;

        public void PlayCG()
        {
            if (panel == null || lastTime == null)
            {
                return;
            }
            // The panel starts at 3 and shows it at once; ShowCount takes one away each second.
            counter = 3;
            lastTime.text = counter.ToString();

            panel.SetActive(true);
        }

        void Update()
        {
            // AwakeGameObject runs before ShowCount each frame, so the panel can open and start
            // counting in the same frame.
            AwakeGameObject();
            ShowCount();
        }

        /// <summary>
        /// 计时三秒提示
        /// </summary>
        void ShowCount()
        {
            // panel must be assigned, since this runs every frame without a null check.
            if (!panel.activeSelf)
            {
                return;
            }
            timer += Time.deltaTime;

            if (timer >= 1)
            {
                counter--;
                // The timer is reset to 0 rather than reduced by one, so any fraction past a
                // second is dropped and each step lasts at least a second.
                timer = 0;
                lastTime.text = counter.ToString();
                if (counter == 0)
                {
                    panel.SetActive(false);
                    // A betTime of -1 lets AwakeGameObject load the duration again on the next
                    // frame that is not in the Bet state.
                    betTime = -1;
                }
            }
        }

        /// <summary>
        /// 在下注阶段，唤醒提示框
        /// </summary>
        void AwakeGameObject()
        {
            // Nothing counts while the panel is visible, so betTime stays at 3 until the panel
            // closes.
            if (RFB_GameData.IsAlive == false || panel.activeSelf)
            {
                return;
            }

            // The duration loads once per round: betTime must be negative and countTime must have
            // at least two entries.
            if (RFB_GameData.Instance.currentGameState != nowState && betTime < 0 && RFB_GameData.Instance.countTime.Count > 1)
            {
                betTime = RFB_GameData.Instance.countTime[1];
                timer2 = 0;
                return;
            }
            else
            {
                if (RFB_GameData.IsAlive == true && RFB_GameData.Instance.currentGameState == nowState)
                {
                    timer2 += Time.deltaTime;
                    if (timer2 >= 1)
                    {
                        timer2 = 0;
                        betTime=betTime - 1;
                    }
                }
                else
                {
                    return;
                }
            }

            // Exact matches only. Example: with countTime[1] of 15, the message appears after 11
            // seconds in Bet and the panel after 12.
            if (betTime == 4 && RFB_GameData.IsAlive == true && RFB_GameData.Instance.currentGameState == nowState)
            {
                tips.text = ConstData.betWillEnd;
            }
            
            if (betTime == 3 && panel.activeSelf == false && RFB_GameData.IsAlive == true && RFB_GameData.Instance.currentGameState == nowState)
            {
                PlayCG();
            }
        }
    }
}
