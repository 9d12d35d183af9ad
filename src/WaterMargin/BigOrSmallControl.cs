/*
 * Runs the double-up panel. ShowSelf opens it and puts the shared GameConfig into
 * BeforeBigOrSmall, and each button sends a guess code to the server. The result event is heard
 * only while the component is enabled; it writes the card record and the win back into GameConfig.
 * A zero win closes the panel and hands over to ShowResult.Finished to end the round, while any
 * other win leaves the panel open for the next guess.
 */
using EventHandleModel;
using Tools;
using UnityEngine;

namespace WaterMargin
{
    /// <summary>
    /// 比倍: shown when the server allows a double-up (64); a guess goes out as 86, the result (66)
    /// either keeps the doubled win (another guess or take it) or loses it and ends the round.
    /// </summary>
    public class BigOrSmallControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; ShowResult.Finished reaches the panel through it and checks it for null
        /// first.
        /// </summary>
        public static BigOrSmallControl instance;
        public GameObject bigSmallPanel;

        void Awake()
        {
            instance = this;
        }

        public void OnEnable()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_BiBeiResult, GameBiBeiResultFun);
        }

        public void OnDisable()
        {
            // Skips removal when the EventCenter singleton is no longer there, so disabling the
            // component does not throw.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_BiBeiResult, GameBiBeiResultFun);
            }
        }

        public void ShowSelf()
        {
            bigSmallPanel.SetActive(true);
            GameConfig.Instance.GameState = GameConfig.State.BeforeBigOrSmall;
            // Cleared so the new state is applied to the buttons again.
            GameConfig.Instance.changeState = false;
        }

        public void HideSelf()
        {
            bigSmallPanel.SetActive(false);
        }

        public void smallBtnFun()
        {
            SendMessageToS(0);
        }

        public void middleBtnFun()
        {
            // Codes do not follow button order: middle sends 2 and big sends 1.
            SendMessageToS(2);
        }

        public void bigBtnFun()
        {
            SendMessageToS(1);
        }

        /// <summary>
        /// 0 small, 1 big, 2 middle.
        /// </summary>
        public void SendMessageToS(int betNum)
        {
            CMD_C_DaXiaoStart card = new CMD_C_DaXiaoStart();
            card.iMaxOrOther = betNum;
            GameLogicTable.Instance.SendData((uint)SUB_C_MESSAGE.SUB_C_DAXIAO, card);
        }

        public void GameBiBeiResultFun(IEvent ive)
        {
            GameBiBeiResultBack result = ive as GameBiBeiResultBack;
            // The record array is taken by reference from the packet, not copied.
            GameConfig.Instance.iHistory = result.data.iCardRecord;
            GameConfig.Instance.iWinMoney = result.data.iWinMoney;
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 3, GameConfig.Instance.iWinMoney);
            // Zero means the guess lost, e.g. a win of 200 that is doubled and lost comes back as
            // 0; any other value, e.g. 400, keeps the panel up for another guess.
            if (GameConfig.Instance.iWinMoney == 0)
            {
                MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Lose);
                HideSelf();
                ShowResult.instance.Finished();
            }
            else
            {
                MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Win);
            }
        }
    }
}
