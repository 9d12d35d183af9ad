/*
 * Shows one jackpot draw result: time, total paid, winner's icon, VIP marker, name and winner
 * count. SetLottery stores the data and raises a flag, and the next Update draws it through
 * ShowLottery. Update runs only while the object is active, so data set on a hidden panel waits
 * until something activates it. Every setter skips a field that isn't assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Content;
using Tools;

namespace RFB
{
    public class JackpotShow : MonoBehaviour
    {
        public Text    jackpotTime;
        public Text    jackpotMoney;
        public Image   playerIcon;
        public GameObject playerVip;
        public Text    playerName;
        public Text    winPlayerCount;
         
        bool refresh = false;
        /// <summary>
        /// Starts as an empty LotteryData so ShowLottery can read winPeopleCount before any data
        /// arrives.
        /// </summary>
        protected LotteryData data = new LotteryData();
        public void SetLottery(LotteryData resource)
        {
            data = resource;
            refresh = true;
        }

        /// <summary>
        /// A draw with zero winners draws nothing and doesn't change visibility, so a hidden panel
        /// stays hidden and a shown one keeps its old values.
        /// </summary>
        public void ShowLottery()
        {
            if (data.winPeopleCount != 0)
            {
                gameObject.SetActive(true);


                SetTime(data.time);
                SetJackpotMoney(data.totalMoney);
                SetIcon(data.userIcon);
                SetVip(data.userVip);
                SetName(data.userName);
                SetPlayerCount(data.winPeopleCount);
            }
        }

        void Update()
        {
            if (refresh)
            {
                ShowLottery();
                refresh = false;
            }
        }

        public void HideSelf()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Time and name arrive as sbyte arrays and are turned into text by HNNetToolKit.
        /// </summary>
        void SetTime(sbyte[] data)
        {
            if (null != jackpotTime)
            {
                jackpotTime.text = HNNetToolKit.Instance.SbyteArrayToString(data);
            }
        }

        void SetJackpotMoney(long data)
        {
            if (null != jackpotMoney)
            {
                // Passes true as the second argument, unlike the single-argument calls elsewhere.
                jackpotMoney.text = UtilsTool.GetMoneyStringByLongPic(data, true);
            }
        }

        void SetIcon(byte data)
        {
            if (null != playerIcon)
            {
                // The icon number is appended to the path, so icon 5 loads "Sprites/Logo/Logo5".
                playerIcon.sprite = Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo" + data);
            }
        }

        void SetVip(byte data)
        {
            if (null != playerVip)
            {
                playerVip.SetActive(data > 0);
            }
        }

        void SetName(sbyte[] data)
        {
            if (null != playerName)
            {
                playerName.text = HNNetToolKit.Instance.SbyteArrayToString(data);
            }
        }

        void SetPlayerCount(int data)
        {
            if (null != winPlayerCount)
            {
                winPlayerCount.text = data.ToString();
            }
        }

    }
}
