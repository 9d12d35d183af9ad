/*
 * Turns clicks on the four bet areas into bet requests. Awake wires East, South, West and North to
 * OnBet with areas 0 to 3, and OnBet checks the game state, the banker seat and the balance before
 * sending a TagXiaZhu through GameLogicTable.PlayerBet.
 */
using UnityEngine;
using Tools;

namespace HundredBeef
{
    public class HBBetDesk : SingletonMono<HBBetDesk>
    {

        private void Awake()
        {
            // Area numbers here must match HBBetMode's anchor order: 0 East, 1 South, 2 West, 3
            // North.
            EventTriggerListener.Get(transform.Find("East").gameObject).onClick = onclick_East;
            EventTriggerListener.Get(transform.Find("South").gameObject).onClick = onclick_South;
            EventTriggerListener.Get(transform.Find("West").gameObject).onClick = onclick_West;
            EventTriggerListener.Get(transform.Find("North").gameObject).onClick = onclick_North;
        }

        void onclick_East(GameObject go)
        {
            OnBet(0);
            Debug.LogError("onclick_East--------------");
        }

        void onclick_South(GameObject go)
        {
            OnBet(1);
            Debug.LogError("onclick_South--------------");
        }

        void onclick_West(GameObject go)
        {
            OnBet(2);
            Debug.LogError("onclick_West--------------");
        }

        void onclick_North(GameObject go)
        {
            OnBet(3);
            Debug.LogError("onclick_North--------------");
        }

        void OnBet(int Area)
        {
            // The bet sound plays on every click, before any check, so refused clicks are heard
            // too.
            AudioClip audio = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/Bet");
            HNAudioManager.Instance.Play(audio, false, 0.8f);
            // Clicks while iState is anything but 21 are dropped without a message.
            if (Singleton<GameConfig>.GetInstance.iState != 21)
                return;
            if (Singleton<GameConfig>.GetInstance.iNowZhuang == GameLogicTable.Instance.MySeatNo)
            {
                PopMessageView.Instance.ShowPopMessage("庄家是自己，不能下注！");
                return;
            }
            // The balance is compared with i64ChoumaValue at iChouMaType, e.g. money 900 against a
            // value of 1000 shows the popup and sends nothing.
            if (GameLogicTable.Instance.myInfo.Money < Singleton<GameConfig>.GetInstance.i64ChoumaValue[Singleton<GameConfig>.GetInstance.iChouMaType])
            {
                PopMessageView.Instance.ShowPopMessage("您的金币不足！");
                return;
            }
            TagXiaZhu tagXiaZhu;
            tagXiaZhu = new TagXiaZhu();
            // The seat number is narrowed to a byte for the message.
            tagXiaZhu.byStation = (byte)GameLogicTable.Instance.MySeatNo;
            // Set by HBBetUI's chip buttons; it stays -1 until one is pressed.
            tagXiaZhu.iChouMaType = HBBetUI.ChosenChouMaType;
            tagXiaZhu.iBetArea = Area;
            tagXiaZhu.bIsAi = 0;
            GameLogicTable.Instance.PlayerBet(tagXiaZhu);
        }
    }
}
