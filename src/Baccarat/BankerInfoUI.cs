/*
 * Shows the current banker's name, money, winnings and banker round count on a panel and refreshes
 * it from EventCenter events. Awake caches five child widgets by name, publishes the instance
 * through the static Intance field and subscribes eight events; OnDestroy removes the same eight.
 * Seven of the handlers resolve the event's banker station to a player through GameLogicTable and,
 * if one is found, pass the event's figures to ShowUserInfoUI. When NoNtStation reports station
 * -1, the panel is cleared instead.
 */
#region

using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Baccarat
{
    public class BankerInfoUI : MonoBehaviour
    {
        /// <summary>
        /// Holds the most recently awakened instance, so other code can reach the panel without a
        /// reference.
        /// </summary>
        public static BankerInfoUI Intance;
        /// <summary>
        /// Tracks whether the panel counts as shown. It starts true, and ShowUIFun and HideUIFun
        /// flip it.
        /// </summary>
        private bool isShowing = true;

        #region PrivateField

        private Image RankerHeadPortraitImg; //庄家头像

        private Text RankerNameText; //庄家姓名Text

        private Text RankerGameCurrencyText; //庄家游戏币Text

        private Text RankerAchievementText; //庄家成绩Text

        private Text GameNumber; //坐庄局数

        #endregion

        #region PublicField

        private Animator Ani;

        public Transform hideTag;

        public Transform showTag;

        #endregion

        #region UnityFun

        private void Awake()
        {
            // Each widget is looked up as a direct child by exact name and then its component is
            // fetched. A missing object or component is reported through Debug.LogError.
            Transform findTag = transform.Find("RankerHeadPortrait_Img");
            if (findTag == null)
            {
                Debug.LogError("No Such Object");
            }
            RankerHeadPortraitImg = findTag.GetComponent<Image>();
            if (RankerHeadPortraitImg == null)
            {
                Debug.LogError("No Such  Component");
            }
            findTag = transform.Find("RankerName_Text");
            if (findTag == null)
            {
                Debug.LogError("No Such Object");
            }
            RankerNameText = findTag.GetComponent<Text>();
            if (RankerNameText == null)
            {
                Debug.LogError("No Such  Component");
            }
            findTag = transform.Find("RankerGameCurrency_Text");
            if (findTag == null)
            {
                Debug.LogError("No Such Object");
            }
            RankerGameCurrencyText = findTag.GetComponent<Text>();
            if (RankerGameCurrencyText == null)
            {
                Debug.LogError("No Such  Component");
            }
            findTag = transform.Find("RankerAchievement_Text");
            if (findTag == null)
            {
                Debug.LogError("No Such Object");
            }
            RankerAchievementText = findTag.GetComponent<Text>();
            if (RankerAchievementText == null)
            {
                Debug.LogError("No Such  Component");
            }
            findTag = transform.Find("RankerGameNumber_Text");
            if (findTag == null)
            {
                Debug.LogError("No Such Object");
            }
            GameNumber = findTag.GetComponent<Text>();
            if (GameNumber == null)
            {
                Debug.LogError("No Such  Component");
            }
            // Intance is published and events are subscribed only after the lookups, so no handler
            // can run before the widgets are cached.
            Intance = this;
            AddListener();
        }

        private void AddListener()
        {
            EventCenter.Instance.AddEventListener(
                DataEventID.GameStationBase, GameStationWaitNextFun);
            EventCenter.Instance.AddEventListener(
                DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.AddEventListener(
                DataEventID.GameStationSendCard,
                GameStationSendCardFun);
            EventCenter.Instance.AddEventListener(
                DataEventID.GameStationShowWin,
                GameStationShowWinFun);
            EventCenter.Instance.AddEventListener(
                DataEventID.ApplyZhuangResult,
                ApplyZhuangResultFun);
            EventCenter.Instance.AddEventListener(DataEventID.NoNtStation,
                NoNtStationFun);
            EventCenter.Instance.AddEventListener(DataEventID.NoticeXiaZhu,
                NoticeXiaZhuFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameResult,
                GameResultFun);
        }

        private void RemoveListener()
        {
            // With no EventCenter.Instance there is nothing to unsubscribe from, so the removals
            // are skipped.
            if (EventCenter.Instance == null)
            {
                return;
            }
            // Removes each of the eight subscriptions AddListener made, using the matching
            // handlers, so later events no longer write to a destroyed panel.
            EventCenter.Instance.RemoveEventListener(
                DataEventID.GameStationBase, GameStationWaitNextFun);
            EventCenter.Instance.RemoveEventListener(
                DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.RemoveEventListener(
                DataEventID.GameStationSendCard,
                GameStationSendCardFun);
            EventCenter.Instance.RemoveEventListener(
                DataEventID.GameStationShowWin,
                GameStationShowWinFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ApplyZhuangResult, ApplyZhuangResultFun);
            EventCenter.Instance.RemoveEventListener(
                DataEventID.NoNtStation,
                NoNtStationFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.NoticeXiaZhu,
                NoticeXiaZhuFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameResult,
                GameResultFun);
        }

        private void OnDestroy()
        {
            RemoveListener();
        }
        #endregion

        #region EventCenterFun

        private void GameStationWaitNextFun(IEvent e)
        {
            GameStationBase_Event evt = e as GameStationBase_Event;

            // Resolves iNtStation to a player. If no player sits there, the panel keeps its
            // previous contents rather than being cleared.
            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNtStation);
            if (nt == null)
            {
                return;
            }
            // Example: i64NtMoney 50000, i64NtWinMoney -1200 and iNtPlayCount 3 show as "50000",
            // "-1200" and "3".
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(), evt.data.i64NtWinMoney.ToString(),
                evt.data.iNtPlayCount);
        }

        private void GameStationBetFun(IEvent e)
        {
            // Same steps as GameStationWaitNextFun, applied to the bet-phase payload; the
            // send-card and show-win handlers below repeat them.
            GameStationBet_Event evt = e as GameStationBet_Event;

            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(),
                evt.data.i64NtWinMoney.ToString(),
                evt.data.iNtPlayCount);
        }

        private void GameStationSendCardFun(IEvent e)
        {
            GameStationSendCard_Event evt = e as GameStationSendCard_Event;

            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(),
                evt.data.i64NtWinMoney.ToString(),
                evt.data.iNtPlayCount);
        }
        private void GameStationShowWinFun(IEvent e)
        {
            GameStationShowWin_Event evt = e as GameStationShowWin_Event;

            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(),
                evt.data.i64NtWinMoney.ToString(),
                evt.data.iNtPlayCount);
        }

        private void ApplyZhuangResultFun(IEvent e)
        {
            ApplyZhuangResult_Event evt = e as ApplyZhuangResult_Event;
            // This payload names its fields differently: the station is iNowNtStation, winnings
            // come from i64NtWin and the round count from iZhuangBaShu.
            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNowNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(),
                evt.data.i64NtWin.ToString(),
                evt.data.iZhuangBaShu);
        }

        private void NoNtStationFun(IEvent e)
        {
            NoNtStation_Event evt = e as NoNtStation_Event;

            // A station of -1 means there is no banker. The no-argument ShowUserInfoUI call blanks
            // every text, 0 is passed to StateUI.Intance.StateShow, and no player lookup happens.
            if (evt.data.iNowNtStation == -1)
            {
                ShowUserInfoUI();
                StateUI.Intance.StateShow(0);
                return;
            }

            // Any other station is handled like the other events, and the panel is left as it was
            // when the seat has no player.
            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNowNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
                evt.data.i64NtMoney.ToString(),
                evt.data.i64NtWinMoney.ToString(),
                evt.data.iNtPlayCount);
        }

        private void NoticeXiaZhuFun(IEvent e)
        {
            NoticeXiaZhu_Event evt = e as NoticeXiaZhu_Event;

            // Also reads iNowNtStation rather than iNtStation.
            RoomInterface.RoomPlayer nt = GameLogicTable.Instance
                .GetUserByDeskStation(evt.data.iNowNtStation);
            if (nt == null)
            {
                return;
            }
            ShowUserInfoUI(-1, nt.NickName,
            evt.data.i64NtMoney.ToString(),
            evt.data.i64NtWinMoney.ToString(),
            evt.data.iNtPlayCount);
        }


        private void GameResultFun(IEvent e)
        {
            GameResult_Event evt = e as GameResult_Event;
        }
        #endregion

        #region ExpandFun
        /// <summary>
        /// 抖动UI
        /// </summary>
        public void ShakeUIMode()
        {
            // Does nothing while Ani is null; otherwise starts the baidong animator state.
            if (Ani != null)
                Ani.Play("baidong");
        }

        private void ShowUserInfoUI(int imageID = -1, string name = ""
            , string gameCurrency = "", string achievement = "", int gameNum = 0)
        {
            // The defaults are empty strings and 0, so a call with no arguments blanks the name,
            // money and achievement texts and, through the 0 case below, the round count.
            RankerNameText.text = name;
            RankerGameCurrencyText.text = gameCurrency;
            RankerAchievementText.text = achievement;
            // A round count of 0 shows as blank rather than "0"; e.g. 4 shows "4".
            if (gameNum == 0)
            {
                GameNumber.text = string.Empty;
            }
            else
            {
                GameNumber.text = gameNum.ToString();

            }
        }

        public void ShowUIFun()
        {
            // Returns early when already shown, so repeated calls have no further effect;
            // HideUIFun mirrors this for the hidden state.
            if (isShowing)
            {
                return;
            }

            isShowing = true;
        }

        public void HideUIFun()
        {
            if (!isShowing)
            {
                return;
            }
            isShowing = false;
        }
        #endregion
    }

}
