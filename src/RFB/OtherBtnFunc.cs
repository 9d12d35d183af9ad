/*
 * Wires the table's side controls. Awake looks up the buttons and the repeat toggle by child path
 * under this object, then BindEvents binds each control that was found. Opening the player list,
 * history or jackpot info page activates that page and raises SHOW_BLACK_BG(1), and the repeat
 * toggle writes its state into RFB_GameData.AutoBet. The return button goes through a MessageBox
 * to QuitGame. QuitGame asks the room content to quit with InRoom as the next state and passes
 * DestroyThisGame, which destroys RFB_GameLogicTable, as the callback.
 */
using EventHandleModel;
using RoomInterface;
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;

namespace RFB
{
    public class OtherBtnFunc : RichBehaver
    {
        //玩家列表界面
        public GameObject playerListPage;

        //历史记录界面
        public GameObject historyPage;

        //排行榜界面
        public GameObject rankPage;

        //jackpot info
        public GameObject jackpotInfoPage;

        /// 退出按钮
        private Button returnbtn;

        /// 玩家列表按钮
        private Button playerListBtn;

        /// 历史记录按钮
        private Button historyBtn;

        /// 排行榜按钮
        private Button rankBtn;

        /// jackpot info button
        private Button jackpotInfoBtn;

        //repeat
        private Toggle repeatBtn;

        private void Awake()
        {
            // Each lookup depends on the child hierarchy under this object; BindEvents later binds
            // only the fields that end up non-null.
            returnbtn = SearchChild<Button>(this.transform, "Desk/btn_return");
            playerListBtn = SearchChild<Button>(this.transform, "UserInfo/others/PlayerList");
            historyBtn = SearchChild<Button>(this.transform, "UserInfo/bk/history");
            rankBtn = SearchChild<Button>(this.transform, "UserInfo/others/RankList");
            repeatBtn = SearchChild<Toggle>(this.transform, "UserInfo/clips/repeated");
            jackpotInfoBtn = SearchChild<Button>(this.transform, "Desk/Button");

            // The toggle is cleared before BindEvents adds its listener, so this reset never
            // reaches OnrepeatBtnClick or changes AutoBet.
            repeatBtn.isOn = false;

            BindEvents();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindEvents()
        {
            if (returnbtn != null)
            {
                returnbtn.onClick.AddListener(OnReturnClick);
            }
            if (playerListBtn != null)
            {
                playerListBtn.onClick.AddListener(OnPlayerListClick);
            }
            if (historyBtn != null)
            {
                historyBtn.onClick.AddListener(OnhistoryClick);
            }
            if (rankBtn != null)
            {
                rankBtn.onClick.AddListener(OnrankBtnClick);
            }
            if (repeatBtn != null)
            {
                repeatBtn.onValueChanged.AddListener(OnrepeatBtnClick);
            }
            if (jackpotInfoBtn != null)
            {
                jackpotInfoBtn.onClick.AddListener(OnJackpotInfoBtnClick);
            }
        }

        /// <summary>
        /// jackpot info btn click
        /// </summary>
        private void OnJackpotInfoBtnClick() {
            if (jackpotInfoPage != null)
            {
                jackpotInfoPage.SetActive(true);
                // The value 1 is sent whenever one of these pages opens; the pages' own close
                // handlers send 0.
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(1));
            }
        }

        private void OnrepeatBtnClick(bool isOn)
        {
            // When the game data instance is not alive the write is skipped, so toggling then has
            // no effect on AutoBet.
            if (!RFB_GameData.IsAlive)
            {
                return;
            }
            RFB_GameData.Instance.AutoBet = isOn;
        }

        /// <summary>
        /// 点击排行榜
        /// </summary>
        private void OnrankBtnClick()
        {
            if (rankPage != null)
            {
            }
        }

        /// <summary>
        /// 点击记录按钮
        /// </summary>
        private void OnhistoryClick()
        {
            if (historyPage != null)
            {
                historyPage.SetActive(true);
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(1));
            }
        }

        /// <summary>
        /// 点击玩家列表按钮
        /// </summary>
        private void OnPlayerListClick()
        {
            if (playerListPage != null)
            {
                playerListPage.SetActive(true);
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(1));
            }
        }

        /// <summary>
        /// 点击退出
        /// </summary>
        void OnReturnClick()
        {
			// QuitGame is handed to MessageBox.Show rather than called here, so leaving the game
			// goes through the message box first.
			MessageBox.Show("强行退出游戏账号将被系统托管，是否继续退出？",null, QuitGame);
        }

        /// <summary>
        /// 退出游戏（返回大厅）
        /// </summary>
        private void OnQuitGameEvent(IEvent evt)
        {
            NotifyCallGameQuitEvent quitEvt = evt as NotifyCallGameQuitEvent;
            try
            {
                if (quitEvt != null && quitEvt.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(quitEvt.NextState);
                }
            }
            catch (System.Exception)
            {
                QuickGame(quitEvt.NextState);
            }
        }

        private void QuitGame()
        {
            // The return-button path always requests the InRoom state.
            QuickGame(BLMGameRunState.InRoom);
        }

        /// <summary>
        /// quick game
        /// </summary>
        /// <param name="nextState">no game next state</param>
        public void QuickGame(BLMGameRunState nextState = BLMGameRunState.InRoom)
        {
			// DestroyThisGame is passed to QuitPlayGame together with the requested state; the
			// quit itself is carried out by the room content.
			GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame,nextState);
        }

        /// <summary>
        /// destroy this game
        /// </summary>
        private void DestroyThisGame() {
            // Tears down the game's logic table through its singleton instance.
            RFB_GameLogicTable.Instance.DestroySelf();
        }
    }
}
