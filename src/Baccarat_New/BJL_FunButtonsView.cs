/*
 * Wires the game screen's top-row buttons to the panels under the sibling OtherPages object: the
 * settings drop-down with its dimming background, the history and rules tabs of BJL_HistoryView,
 * the player list page, and the quit flow. Start finds every object by path before it attaches any
 * listener, so the handlers always work on bound fields. A HistoryChange event redraws a small
 * local history strip from content.LocalHistoryData, reusing the cloned items by position.
 * Quitting goes through QuickGame, which passes DestroyThisGame to the room's QuitPlayGame as its
 * callback. A quit starts either from a confirmed message box or from a NotifyCallGameQuit event
 * for this game.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EventHandleModel;
using RoomInterface;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    public class BJL_FunButtonsView : RichBehaver, IView
    {
        #region Properties
        Button setting;     //设置按钮
        Button history;     //历史数据
        Button playerList;  //玩家列表 
        Button history2;    //新历史数据
        /// <summary>
        /// Clones of historyDemo, kept by position in the strip, so after a refresh item i shows
        /// dataList[i].
        /// </summary>
        List<GameObject> historyItem = new List<GameObject>();

        GameObject settingPanel;

        Button blackBG;
        Button rules;
        Button changeDesk;
        Button settingMusic;
        Button exist;
        GameObject historyDemo;

        BJL_PlayerPageView playerPageView;
        BJL_HistoryView historyView;

        public BJL_FunButonsContent content;
        #endregion

        #region Unity lifecycle
        private void Start()
        {
            BindObjects();
            BindEvents();
        }
        #endregion

        #region Method
        public void BindObjects()
        {
            setting = SearchChild<Button>(transform, "Setting");
            history = SearchChild<Button>(transform, "History");
            history2 = SearchChild<Button>(transform, "History2");
            // historyDemo is looked up under history2, so History2 must be bound before this line,
            // and the clones are parented next to the template.
            historyDemo = SearchChild<Transform>(history2.transform, "Demo").gameObject;
            playerList = SearchChild<Button>(transform, "PlayerList");

            // Paths from transform.parent reach the sibling pages. The settings buttons below are
            // searched inside settingPanel, so settingPanel must be bound first.
            settingPanel = SearchChild<Transform>(transform.parent, "OtherPages/Settings").gameObject;

            blackBG = SearchChild<Button>(transform.parent, "OtherPages/blackBG");
            rules = SearchChild<Button>(settingPanel.transform, "Rules");
            changeDesk = SearchChild<Button>(settingPanel.transform, "ChangeDesk");
            settingMusic = SearchChild<Button>(settingPanel.transform, "Setting");
            exist = SearchChild<Button>(settingPanel.transform, "Exit");

            // The player page and the history view are both components on the same OtherPages
            // object.
            playerPageView = SearchChild<BJL_PlayerPageView>(transform.parent, "OtherPages");
            historyView = transform.parent.FindChild("OtherPages").GetComponent<BJL_HistoryView>();

            content = transform.GetComponent<BJL_FunButonsContent>();
        }

        public void BindEvents()
        {
            setting.onClick.AddListener(OpenSettingPanel);
            history.onClick.AddListener(OpenHistoryPanel);
            history2.onClick.AddListener(OpenHistoryPanel);
            playerList.onClick.AddListener(OpenPlayerListPanel);

            rules.onClick.AddListener(OpenRulesPanel);
            changeDesk.onClick.AddListener(ChangeDesk);
            settingMusic.onClick.AddListener(OpenSettingMusicPanel);
            exist.onClick.AddListener(OpenExistPanel);

            // A click on the dimming background closes the settings. OpenPlayerListPanel also
            // turns this background on, and a click there still hides only the settings panel and
            // the background.
            blackBG.onClick.AddListener(CloseSettingPanel);

            // Both listeners are removed again in RemoveEvents when this object is destroyed.
            EventCenter.Instance.AddEventListener(BJL_EventID.HistoryChange, RefreshLocalHistory);
            EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }

        /// <summary>
        /// Item i gets the sprite for dataList[i]. Items created for a longer earlier list, beyond
        /// the current Count, are left as they were.
        /// </summary>
        public void RefreshLocalHistory(IEvent evt)
        {
            List<int> dataList = content.LocalHistoryData;
            for (int i = 0; i < dataList.Count; i++)
            {
                CreateHistoryItem(i, dataList[i]);
            }
        }

        /// <summary>
        /// 生成历史记录信息
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        void CreateHistoryItem(int index, int data)
        {
            // Reuses the clone at index when the list already has one. Otherwise it clones
            // historyDemo under the same parent, resets its scale to one after reparenting, and
            // appends it, so list positions match index while calls come in increasing order from
            // 0.
            GameObject go = null;
            if (historyItem.Count > index)
            {
                go = historyItem[index];
            }
            else
            {
                go = GameObject.Instantiate(historyDemo);
                go.transform.SetParent(historyDemo.transform.parent);
                go.transform.localScale = Vector3.one;
                historyItem.Add(go);
            }
            Image spr = go.GetComponent<Image>();
            // 0 picks historyXian, 1 picks historyZhuang and any other value picks historyHe. For
            // example, [1, 0, 2] gives historyZhuang, historyXian, historyHe.
            if (data == 0)
            {
                spr.sprite = ResourceCacheManager.Instance.GetSprite("historyXian");
            }
            else if (data == 1)
            {
                spr.sprite = ResourceCacheManager.Instance.GetSprite("historyZhuang");
            }
            else
            {
                spr.sprite = ResourceCacheManager.Instance.GetSprite("historyHe");
            }
        }

        /// <summary>
        ///  关闭局部设置
        /// </summary>
        void CloseSettingPanel()
        {
            // Each step checks activeSelf first, so calling this when everything is already closed
            // changes nothing.
            if (settingPanel.activeSelf)
            {
                settingPanel.SetActive(false);
            }
            if (blackBG.gameObject.activeSelf)
            {
                blackBG.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 打开局部设置
        /// </summary>
        void OpenSettingPanel()
        {
            if (!settingPanel.activeSelf)
            {
                settingPanel.SetActive(true);
            }
            if (!blackBG.gameObject.activeSelf)
            {
                blackBG.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 打开历史记录面板
        /// </summary>
        void OpenHistoryPanel()
        {
            // The settings are hidden first, then ShowHistoryPanel turns on its own background and
            // panel on tab 0, the history tab.
            CloseSettingPanel();
            historyView.ShowHistoryPanel(0);
        }

        /// <summary>
        /// 打开玩家信息栏
        /// </summary>
        void OpenPlayerListPanel()
        {
            // Opens page 0 of the player list and turns on the shared background without hiding
            // the settings panel.
            playerPageView.ShowThisPage(0);
            blackBG.gameObject.SetActive(true);
        }

        /// <summary>
        /// 打开规则界面
        /// </summary>
        void OpenRulesPanel()
        {
            CloseSettingPanel();
            // Same as OpenHistoryPanel, but opens tab 1, the rules tab.
            historyView.ShowHistoryPanel(1);
        }

        /// <summary>
        /// 更换牌桌
        /// </summary>
        void ChangeDesk()
        {
            // No desk change happens here; only a fixed pop-up message is shown.
            PopMessageView.Instance.ShowPopMessage("功能暂未开放！");
        }

        /// <summary>
        /// 打开设置面板
        /// </summary>
        void OpenSettingMusicPanel()
        {
            CloseSettingPanel();
            // The options are shown with a null argument after the local settings panel has been
            // hidden.
            CellInteraction.PopGameSetting.ShowOptions(null);
        }

        /// <summary>
        /// 打开强退面板
        /// </summary>
        void OpenExistPanel()
        {
            CloseSettingPanel();
            // QuitGame is passed as the confirm callback, so nothing quits until the player
            // accepts the box.
            MessageBox.Show("强行退出游戏账号将被系统托管，是否继续退出？", null, QuitGame, false);
        }
        void OnQuitGameEvent(IEvent evt)
        {
            NotifyCallGameQuitEvent e = evt as NotifyCallGameQuitEvent;
            try
            {
                // Only an event whose GameNameID equals the current room connection's nameId ends
                // this game, so events for other games are ignored.
                if (e != null && e.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(e.NextState);
                }
            }
            catch (Exception)
            {
                // If reading the connection detail throws, the game is still quit with the event's
                // next state.
                QuickGame(e.NextState);
            }
        }
        void QuitGame()
        {
            // A quit confirmed by the player returns to the InRoom state.
            QuickGame(BLMGameRunState.InRoom);
        }
        public void QuickGame(BLMGameRunState nextState = BLMGameRunState.InRoom)
        {
            // DestroyThisGame is handed to the room content as the callback for this quit, and it
            // tears down the table singleton through DestroySelf.
            GameController.Instance.RoomContent.QuitPlayGame(new CallBack(DestroyThisGame), nextState);
        }

        void DestroyThisGame()
        {
            BJL_GameLogicTable.Instance.DestroySelf();
        }

        public void RemoveEvents()
        {
            // Listeners are only removed if the event centre singleton still exists at destroy
            // time.
            if (null != HNBehaviourSingleton<EventCenter>.Instance)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(BJL_EventID.HistoryChange, RefreshLocalHistory);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);

            }
        }
        #endregion

        #region Unity Lifecycle
        void OnDestroy()
        {
            // Unregistering here stops the event centre from calling handlers on a destroyed view.
            RemoveEvents();
        }
        #endregion
    }
}
