/*
 * Shows the jackpot result. SetJackpot must run first: it fills one RewardPlayerShow per topThree
 * entry, stores the player's own winnings and the desk controller, and sets the message texts. A
 * ShowJackpot event then runs ShowAndHidePage. That coroutine shows the page and the shared
 * background for two seconds, hides both, then credits the stored winnings to
 * RFB_GameData.Instance.myCurrentMoney and the desk display.
 */
using EventHandleModel;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class RewardController : MonoBehaviour
    {
        public GameObject rewardPage;
        public RewardPlayerShow[] demos;
        public Text info;
        public Text describe;
        private WaitForSeconds showTime = new WaitForSeconds(2);
        private long myWinMoney;

        private DeskPlayerController deskcontroller;

        void Awake()
        {
            EventCenter.Instance.AddEventListener(GameEvent.ShowJackpot, DealShowJackPot);
        }

        private void DealShowJackPot(IEvent evt)
        {

            StartCoroutine(ShowAndHidePage());
        }

        void OnDestroy()
        {
            if (EventCenter.Instance!=null)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.ShowJackpot, DealShowJackPot);
            }
        }

        public void SetJackpot( S_C_Jackpot data,DeskPlayerController dskPlayer)
        {
            // demos is indexed in parallel with topThree, so it needs at least as many entries. A
            // userWinMoney of -1 marks an empty place, and its slot is hidden.
            int count = data.topThree.Length;
            myWinMoney = data.myWinMoney;
            if (deskcontroller!=dskPlayer)
            {
                deskcontroller = dskPlayer;
            }
            for (int i = count - 1; i > -1; i--)
            {
                if (data.topThree[i].userWinMoney == -1)
                {
                    demos[i].gameObject.SetActive(false);
                }
                else
                {
                    TopThreeUserInfo userInfo = data.topThree[i];
                    // The winning amount goes into userMoney so that SetPlayerData shows it, and
                    // ShowInfo receives the 1-based place.
                    DeskPlayerInfo playerInfo = new DeskPlayerInfo();
                    playerInfo.userIcon = userInfo.userIcon;
                    playerInfo.userID = 10000;
                    playerInfo.userSeatNo = 111;
                    playerInfo.userMoney = userInfo.userWinMoney;
                    playerInfo.userName = userInfo.userName;
                    playerInfo.isVip = userInfo.isVip;
                    demos[i].SetPlayerData(playerInfo,true);
                    demos[i].ShowInfo(i+1);
                    demos[i].gameObject.SetActive(true);
                }
            }
            // With positive winnings the amount shows next to the congratulation text. Otherwise
            // the amount is hidden and only the consolation text shows.
            if (data.myWinMoney>0 && info != null)
            {
                info.text = UtilsTool.GetMoneyStringByLongPic(data.myWinMoney, true);
                describe.text = "恭喜您获得彩金";
                info.gameObject.SetActive(true);
                describe.gameObject.SetActive(true);
            }
            else
            {
                info.gameObject.SetActive(false);
                describe.text = "真遗憾，下次加油！";
                describe.gameObject.SetActive(true);
            }
        }

        IEnumerator ShowAndHidePage()
        {
            rewardPage.SetActive(true);
            AudioPlayer.PlaySound("firework_0");
            EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(1));
            yield return showTime;
            rewardPage.SetActive(false);
            EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
            // The credit happens only after the page closes and uses the amount kept by the last
            // SetJackpot call.
            RFB_GameData.Instance.myCurrentMoney += myWinMoney;
            if (deskcontroller)
            {
                deskcontroller.SetMyMoney(RFB_GameData.Instance.myCurrentMoney);

            }


        }


    }
}
