/*
 * A row in the RFB player list, built on PlayerShow's icon, name, money and VIP helpers.
 * SetPlayerInfo stores the data and the row's position and raises a flag, and the next Update
 * redraws through the overridden Reset, which also fills the position, bet total and win count.
 */
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class PlayerList : PlayerShow
    {
        int myIndex;
        public Text index;
        public Text betNum;
        public Text winNum;
        bool refresh = false;

        PlayerInfo _playerInfo;
        public void SetPlayerInfo(PlayerInfo data, int index)
        {
            // Seat number 255 hides the row, though the data is still stored.
            gameObject.SetActive(data.userSeatNo != 255);
            _playerInfo = data;
            myIndex = index;
            refresh = true;
            _moneyIsArtFont = false;
        }

        /// <summary>
        /// A userID of 0 leaves the row as it was. Money is always passed to ResetMoney with the
        /// art-font flag set to true.
        /// </summary>
        protected override void Reset()
        {
            if (_playerInfo.userID != 0)
            {
                ResetIcon(_playerInfo.userIcon);
                ResetName(_playerInfo.userName);
                ResetMoney(_playerInfo.userMoney,true,true);
                ShowVipIcon(_playerInfo.isVip);
                SetIndex(myIndex);
                SetBetNum(_playerInfo.betMoney);
                SetWinNum(_playerInfo.winNum);
            }
        }

        private void SetIndex(int order)
        {
            if (null != index)
            {
                index.text = order.ToString();
            }
        }

        private void SetBetNum(long betMoney)
        {
            if (null != betNum)
            {
                // The fixed prefix labels the amount as a bet; the amount itself uses the plain
                // money format.
                betNum.text = "下注："+UtilsTool.GetMoneyStringByLong(betMoney);
            }
        }

        private void SetWinNum(byte win)
        {
            if (null != winNum)
            {
                // The win count is a byte, so it shows values up to 255.
                winNum.text = "获胜局数：" + win;
            }
        }

        void Update()
        {
            if (refresh)
            {
                Reset();
                refresh = false;
            }
        }

        public void HidePlayerList()
        {
            gameObject.SetActive(false);
        }
    }
}
