/*
 * Builds the player list page from a stream of ADDPLAYERLIST events. The first player of a round
 * fills the lucky-star slot, the second fills the first rich slot, and each later player goes into
 * a row cloned from the RichDemo template. playerNum counts the players added since the last
 * Settle event. Settle only resets that counter, so the next round overwrites the same slots and
 * reuses cloned rows by index instead of destroying them. GS_Free, GS_Bet and Bet events carry a
 * total player count that is written into the header text. The close button hides the page and
 * raises SHOW_BLACK_BG(0), and every subscription made in Awake is removed in OnDestroy.
 */
using EventHandleModel;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using System;
using RoomInterface;

/// 玩家列表页面管理脚本
namespace RFB
{
    public class PlayerListController : MonoBehaviour
    {
        public GameObject page;

        /// 返回按钮
        public Button returnBtn;

        /// 玩家计数
        public Text playerCount;

        /// 暂无数据
        public Text noMsgShow;

        /// 幸运之星
        public PlayerList luckyStar;

        ///富豪榜1
        public PlayerList Rich01;

        /// 其他玩家
        public PlayerList RichDemo;

        /// 玩家个数
        private int playerNum;

        /// 记录保存
        List<PlayerList> playerList = new List<PlayerList>();

        private void Awake()
        {
            // Runs before any event arrives, so luckyStar, Rich01 and RichDemo must already be
            // assigned, because HideAllInfo uses them without null checks.
            HideAllInfo();

            if (returnBtn != null)
            {
                returnBtn.onClick.AddListener(CloseThisPage);
            }

            //bind player info event
            EventCenter.Instance.AddEventListener(GameEvent.AddPlayerList, AddPlayerList);

            //init player num (gs_free)
            EventCenter.Instance.AddEventListener(GameEvent.GS_Free, InitPlayerNumGS_FREE);
            //init player num (gs_bet)
            EventCenter.Instance.AddEventListener(GameEvent.GS_Bet, InitPlayerNumGS_BET);
            //init player num (gs_card)
            EventCenter.Instance.AddEventListener(GameEvent.GS_Card, InitPlayerNumGS_CARD);
            //init player num (gs_settle)
            EventCenter.Instance.AddEventListener(GameEvent.GS_Settle, InitPlayerNumGS_SETTLE);
            //init player num (gs_jackpot)
            EventCenter.Instance.AddEventListener(GameEvent.GS_Jackpot, InitPlayerNumGS_JACKPOT);
            //init player num gs_bet
            EventCenter.Instance.AddEventListener(GameEvent.Bet, InitPlayerNumBET);
            //reset player list
            EventCenter.Instance.AddEventListener(GameEvent.Settle,ResetPlayerList);
            // Counting starts from zero, so the first AddPlayerList call hides every row before
            // filling any.
            this.playerNum = 0;
        }

        private void OnDestroy()
        {
            // Unsubscribing is skipped when the event center is already gone, while the list below
            // is still cleared.
            if (EventCenter.Instance != null)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.AddPlayerList, AddPlayerList);

                //init player num (gs_free)
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Free, InitPlayerNumGS_FREE);

                //init player num (gs_bet)
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Bet, InitPlayerNumGS_BET);

                //init player num (gs_card)
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Card, InitPlayerNumGS_CARD);

                //init player num (gs_settle)
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Settle, InitPlayerNumGS_SETTLE);

                //init player num (gs_jackpot)
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Jackpot, InitPlayerNumGS_JACKPOT);
                //init player num gs_bet
                EventCenter.Instance.RemoveEventListener(GameEvent.Bet, InitPlayerNumBET);
                //reset player list
                EventCenter.Instance.RemoveEventListener(GameEvent.Settle, ResetPlayerList);
            }

            playerList.Clear();
            playerList = null;
        }

        private void ResetPlayerList(IEvent evt)
        {
            // Only the counter is reset; rows and cloned objects stay, and the next AddPlayerList,
            // seeing playerNum 0, hides them before refilling.
            this.playerNum = 0;
        }

        private void InitPlayerNumBET(IEvent evt) {
            BET betEvent = evt as BET;
            RefreshPlayerCount(betEvent.data.totalPlayer);
        }

        private void InitPlayerNumGS_JACKPOT(IEvent evt)
        {
            GS_JACKPOT jackpotEvent = evt as GS_JACKPOT;
           
        }

        private void InitPlayerNumGS_SETTLE(IEvent evt)
        {
            GS_SETTLE settleEvent = evt as GS_SETTLE;
          
        }

        private void InitPlayerNumGS_CARD(IEvent evt)
        {
            GS_CARD cardEvent = evt as GS_CARD;
          
        }

        private void InitPlayerNumGS_BET(IEvent evt)
        {
            GS_BET betEvent = evt as GS_BET;
            // The total sits under data.baseData here, unlike BET and GS_FREE, which hold
            // totalPlayer directly in data.
            RefreshPlayerCount(betEvent.data.baseData.totalPlayer);
        }

        private void InitPlayerNumGS_FREE(IEvent evt)
        {
            GS_FREE freeEvent = evt as GS_FREE;
            RefreshPlayerCount(freeEvent.data.totalPlayer);
        }

        /// <summary>
        /// hide all info
        /// </summary>
        private void HideAllInfo()
        {
            ShowNoMsgShow(true);
            luckyStar.HidePlayerList();
            Rich01.HidePlayerList();
            RichDemo.HidePlayerList();

            // Cloned rows are hidden but kept, so GetPlayerList can reuse them by index in later
            // rounds.
            foreach (PlayerList p in playerList)
            {
                p.HidePlayerList();
            }
        }

        /// <summary>
        /// close this page
        /// </summary>
        private void CloseThisPage()
        {
            if (page == null)
            {
                return;
            }
            page.SetActive(false);
            EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
        }

        /// <summary>
        /// add player info
        /// </summary>
        private void AddPlayerList(IEvent evt)
        {
            if (playerNum == 0)
            {
                // This is the first player since a reset, so every row from the previous round is
                // hidden first.
                HideAllInfo();
            }
            else
            {
                ShowNoMsgShow(false);
            }

            //record
            playerNum++;
            ADDPLAYERLIST addEvt = evt as ADDPLAYERLIST;
            // The switch uses the count after the increment: 1 goes to luckyStar, 2 to Rich01, and
            // 3 or more to cloned rows. For example, the fifth player of a round lands in cloned
            // row index 2.
            switch (playerNum)
            {
                //set lucky Start 
                case 1:
                    luckyStar.SetPlayerInfo(addEvt.data, this.playerNum);
                    break;

                //set rich 01
                case 2:
                    Rich01.SetPlayerInfo(addEvt.data, this.playerNum);
                    break;

                //other
                default:
                    CreateNewPlayerInfo(addEvt.data);
                    break;
            }
        }

        /// <summary>
        /// 是否显示 暂无数据
        /// </summary>
        private void ShowNoMsgShow(bool show)
        {
            if (noMsgShow != null && noMsgShow.gameObject.activeSelf != show)
            {
                noMsgShow.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// refresh player count
        /// </summary>
        /// <param name="num">player num</param>
        private void RefreshPlayerCount(int num)
        {
            if (playerCount != null) {
                // For example, num 12 gives "当前共有12位玩家".
                playerCount.text = "当前共有" + num + "位玩家";
            }
        }

        /// <summary>
        /// create player list info
        /// </summary>
        /// <param name="data">player data</param>
        private void CreateNewPlayerInfo(PlayerInfo data) {
            PlayerList p = GetPlayerList();
            if (p != null)
            {
                p.SetPlayerInfo(data, this.playerNum - 1);        
            }
        }

        /// <summary>
        /// 获得玩家列表头像
        /// </summary>
        /// <returns></returns>
        private PlayerList GetPlayerList()
        {
            // Cloned row i belongs to the (i + 3)th player, and a new clone is made only when no
            // row exists yet at index playerNum - 3. For example, in the first round the third
            // player sees Count 0 <= 0 and clones; in a later round Count 1 > 0 and row 0 is
            // returned.
            if (playerList.Count <= playerNum - 3 && RichDemo != null)
            {
                //add player list
                GameObject player = GameObject.Instantiate(RichDemo.gameObject);
                SetTransform(player);
                PlayerList info = player.GetComponent<PlayerList>();
                playerList.Add(info);
                return info;
            }
            else
            {
                // Reuses the row that this position held in an earlier round.
                return playerList[playerNum - 3];
            }
        }

        /// <summary>
        /// set transform for new instantiate object
        /// </summary>
        /// <param name="go">change object</param>
        private void SetTransform(GameObject go)
        {
            // Clones join RichDemo's parent so they appear in the same layout, and their scale is
            // reset to one after reparenting.
            go.transform.SetParent(RichDemo.transform.parent);
            go.transform.localScale = Vector3.one;
        }
    }
}
