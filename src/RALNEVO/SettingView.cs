/*
 * Runs a settings popup of four buttons over a background button, with Open and CloseSettingPage
 * showing or hiding both together. Every handler except change-desk closes the popup before
 * acting. Exit opens a MessageBox and hands it QuitGame, which calls QuickGame. QuickGame asks
 * RoomContent.QuitPlayGame to leave toward a target state and gives it DestroyThisGame to tear
 * down the game logic table. Rules reuse the history panel by raising OpenHistoryPanel with the
 * rules page code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RALNEVO
{
    public class SettingView : ViewBehaviour
    {
        GameObject settingPanel;
        Button rulesBtn;
        Button changeDeskBtn;
        Button settingBtn;
        Button exitBtn;
        Button bgBtn;
        protected override void BindObjects()
        {
            base.BindObjects();
            settingPanel = RichBehaver.SearchChild<Transform>(transform, "Settings").gameObject;
            rulesBtn = RichBehaver.SearchChild<Button>(settingPanel.transform, "Rules");
            changeDeskBtn = RichBehaver.SearchChild<Button>(settingPanel.transform, "ChangeDesk");
            settingBtn = RichBehaver.SearchChild<Button>(settingPanel.transform, "Setting");
            exitBtn = RichBehaver.SearchChild<Button>(settingPanel.transform, "Exit");
            bgBtn = RichBehaver.SearchChild<Button>(transform, "BG");
        }

        protected override void BindEvents()
        {
            base.BindEvents();
            rulesBtn.onClick.AddListener(OnRulesBtnClick);
            changeDeskBtn.onClick.AddListener(OnChangeDeskBtnClick);
            settingBtn.onClick.AddListener(OnSettingBtnClick);
            exitBtn.onClick.AddListener(OnExitBtnClick);
            bgBtn.onClick.AddListener(OnBgBtnClick);
        }

        /// <summary>
        /// 关闭设置页面
        /// </summary>
        public void CloseSettingPage()
        {
            bgBtn.gameObject.SetActive(false);
            settingPanel.SetActive(false);
        }
        /// <summary>
        /// 开启设置页面
        /// </summary>
        public void OpenSettingPage()
        {
            bgBtn.gameObject.SetActive(true);
            settingPanel.SetActive(true);
        }

        void OnBgBtnClick()
        {
            CloseSettingPage();
        }

        void OnExitBtnClick()
        {
            // The popup is closed before the confirmation box opens, so the two are never shown
            // together.
            CloseSettingPage();
            //提示框
            MessageBox.Show("强行退出游戏账号将被系统托管，是否继续退出？", null , QuitGame, false);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void QuitGame()
        {
            // QuitGame always leaves toward BLMGameRunState.InRoom.
            QuickGame(BLMGameRunState.InRoom);
        }
        /// <summary>
        /// 退出游戏并跳转ToRoom场景
        /// </summary>
        public void QuickGame(BLMGameRunState nextState = BLMGameRunState.InRoom)
        {
            // DestroyThisGame is passed in as a callback, so when the game table is destroyed is
            // up to QuitPlayGame.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, nextState);
        }

        void DestroyThisGame()
        {
            RALNEVO_GameLogicTable.Instance.DestroySelf();
        }

        void OnSettingBtnClick()
        {
            CloseSettingPage();

            // The popup is closed first, then the shared game-settings options are shown.
            CellInteraction.PopGameSetting.ShowOptions();
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnChangeDeskBtnClick()
        {
            // This only shows a notice with the argument 2 and leaves the popup open.
            PopMessageView.Instance.ShowPopMessage("功能暂未开放！", 2);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");

        }

        void OnRulesBtnClick()
        {
            CloseSettingPage();
            // The payload is PageCode.RulesPage, the value that HistoryPageView.InitShow maps to
            // the rules tab.
            Dispatcher.Instance.TriggerEvent(ViewEvent.OpenHistoryPanel, PageCode.RulesPage);

            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }
    }
}
