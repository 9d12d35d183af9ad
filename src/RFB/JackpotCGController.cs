/*
 * Plays the jackpot win presentation. A SHOW_JACKPOT_NUM event opens the win panel, animates the
 * amount on winNum, starts the gold particles and plays a sound. A ShowJackpot event hides the
 * panel and stops the particles, while a Bet event only hides the panel. Listeners are added in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;
using EventHandleModel;

namespace RFB {

    public class JackpotCGController : MonoBehaviour {

        /// <summary>
        /// 玩家中得的奖池金额
        /// </summary>
        public JackpotNumShow num;

        /// <summary>
        /// 1s中钱数增长动态演示
        /// </summary>
        public JackpotNumShow winNum;

        /// <summary>
        /// 播放的3s改变钱数的时间特效
        /// </summary>
        public ParticleSystem goldCG;

        public GameObject jackpotWinPanel;

        void Awake () {
            if(num != null && winNum != null) {
                // AutoShow is turned on for num and off for winNum; it is set only when both are
                // assigned.
                num.AutoShow = true;
                winNum.AutoShow = false;
            }

            // The particles start stopped and the panel hidden, whatever state the scene saved.
            if(goldCG != null) {
                goldCG.Stop();
            }
            if(jackpotWinPanel != null) {
                jackpotWinPanel.SetActive(false);
            }

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEvent.ShowJackpotNum, DealShowJackpotNum);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEvent.ShowJackpot, DealShowJackpot);
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEvent.Bet, HideSelf);
        }

        private void HideSelf (IEvent evt) {
            // A bet hides the panel but leaves the particles as they are.
            jackpotWinPanel.SetActive(false);
        }

        private void DealShowJackpot (IEvent evt) {

            jackpotWinPanel.SetActive(false);
            goldCG.Stop();

        }

        private void DealShowJackpotNum (IEvent evt) {

            SHOW_JACKPOT_NUM msg = (SHOW_JACKPOT_NUM)evt;

            if(jackpotWinPanel != null) {
                jackpotWinPanel.SetActive(true);
            }

            // The particles and sound run only when winNum is assigned.
            if (winNum != null) {
                winNum.ShowNumCG(msg.data);
                goldCG.Play();
                AudioPlayer.PlaySound("gold_particle");
            }
        }

        void OnDestroy () {

            if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null) {
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEvent.ShowJackpotNum, DealShowJackpotNum);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEvent.ShowJackpot, DealShowJackpot);
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEvent.Bet, HideSelf);
            }
        }
    }



}
