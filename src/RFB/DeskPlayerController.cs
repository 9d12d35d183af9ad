/*
 * Keeps the desk's seat views in step with game events, using listeners added in Awake and removed
 * in OnDestroy on the shared event center. Arriving players are seated into the playercontrollers
 * slots, players who leave are stood up, and money changes are shown on the matching slot. Each
 * money-refresh event also appends its player record to playerList. On the next bet event, if at
 * least two records have been collected, the first two are applied to slots 0 and 1 and the list
 * is cleared. Public methods let other code set balances and after-bet amounts by logical seat
 * number.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;

namespace RFB {
    public class DeskPlayerController : MonoBehaviour {

        /// <summary>
        /// Seat views in on-screen order. Slots 0 and 1 take the first two buffered records at a
        /// bet, and later slots are searched for free places and duplicate seats. Null entries are
        /// skipped by every lookup.
        /// </summary>
        public PlayerShow[] playercontrollers;

        /// <summary>
        /// The local player's own view, handled apart from playercontrollers.
        /// </summary>
        public PlayerShow myInfo;

        /// <summary>
        /// Buffer of records received through money-refresh events; DealBet consumes it and then
        /// clears it.
        /// </summary>
        System.Collections.Generic.List<DeskPlayerInfo> playerList = new System.Collections.Generic.List<DeskPlayerInfo>();

        //当前牌桌内玩家人数
        private int DeskPlayerCount;
        /// <summary>
        /// Last money change per slot, indexed like playercontrollers, with eight entries for slot
        /// indexes 0 to 7.
        /// </summary>
        private long[] moneyChange = new long[8];

        /// <summary>
        /// Index of the last slot filled by DealDeskPlayerIn. The value -1 means none, so the first
        /// arrival goes to slot 0.
        /// </summary>
        private int playerInNum = -1;

        void Awake() {
            //只监听：把其他人移到位置上，那么以此时movein的数据为请求哪个人的依据；
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEvent.DeskPlayerIn, DealDeskPlayerIn);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEvent.UserUp, DealUserUp);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEvent.RefreshDeskPlayerMoney, DealRefreshDeskPlayerMoney);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEvent.Bet, DealBet);

            playerInNum = -1;
            DeskPlayerCount = 0;
        }

        private void DealBet (EventHandleModel.IEvent evt) {

            // Two records are needed because RefreshWhenRichLuckyChange reads playerList[0] and
            // [1] directly. With fewer, the buffer is kept until a later bet.
            if (playerList == null || playerList.Count < 2)
                return;

            RefreshWhenRichLuckyChange();

            // Clearing here means each bet uses only the records received since the last bet that
            // was applied.
            playerList.Clear();
        }

        private void RefreshWhenRichLuckyChange () {

            int i = playercontrollers.Length;

            for (int num = 0; num < 2; num++) {

                // A seat number of 255 stands the slot up. Any other value fills the slot and then
                // stands up any later slot that shows the same seat.
                byte seatNo = playerList[num].userSeatNo;

                if (seatNo == 255 && playercontrollers != null && i > num) {
                    playercontrollers[num].UserUp();
                }
                else if (seatNo != 255 && playercontrollers != null && i > num) {
                    playercontrollers[num].SetPlayerData(playerList[num], false);
                    CheckAndHidePlayerBySeat(seatNo);    //两个移动的人和其他玩家里是否有相同的玩家，如果有，把其他玩家设置为起立
                }
            }
        }

        void CheckAndHidePlayerBySeat (byte seatNo) {

            // Starting at 2 means the two slots just filled are never stood up by matching their
            // own seat.
            for (int i = 2; i < playercontrollers.Length; i++) {
                if (playercontrollers[i] != null && playercontrollers[i].PlayerData.userSeatNo == seatNo) {
                    playercontrollers[i].UserUp();
                }
            }
        }

        /// <summary>
        /// Maps playerList[i] onto slot i and stands up slots past the end of the list. For
        /// example, three records and five slots fill slots 0 to 2 and stand up slots 3 and 4.
        /// </summary>
        private void RefreshAll () {
            int count = playerList.Count;
            for (int i = 0; i < playercontrollers.Length; i++) {
                if (playercontrollers[i] != null && count > i) {
                    playercontrollers[i].SetPlayerData(playerList[i], false);
                }
                else if (count <= i) {
                    playercontrollers[i].UserUp();
                }
            }
        }

        void OnDestroy() {
            // The event center may already be gone when this object is destroyed, so it is checked
            // before unsubscribing.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null) {
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEvent.DeskPlayerIn, DealDeskPlayerIn);
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEvent.UserUp, DealUserUp);
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEvent.RefreshDeskPlayerMoney, DealRefreshDeskPlayerMoney);
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEvent.Bet, DealBet);
            }

            playercontrollers = null;
            myInfo = null;

            playerInNum = -1;
            DeskPlayerCount = 0;
        }

        //收到玩家数据变化
        private void DealRefreshDeskPlayerMoney(EventHandleModel.IEvent evt) {

            REFRESH_DESK_USER_MONEY msg = (REFRESH_DESK_USER_MONEY)evt;
            // The record is buffered for the next bet first, whatever the handle code.
            playerList.Add(msg.data);

            // Only with handle code 1, and only while the game data instance is alive, moneyChange
            // is passed to CopyDeskPlayerMoneyChange and a RECYCLE_CHIPS event carrying the game
            // data's deskPlayerMoneyChange is raised. This happens before the slot display below
            // is updated.
            if (msg.handleCode == 1) {
                if (RFB_GameData.IsAlive) {
                    RFB_GameData.Instance.CopyDeskPlayerMoneyChange(moneyChange);

                    RECYCLE_CHIPS eventRecycle = new RECYCLE_CHIPS(RFB_GameData.Instance.deskPlayerMoneyChange);
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(eventRecycle);

                }
            }

            RefreshPlayerMoneyShow(msg.data);
        }

        /// <summary>
        /// Updates every slot showing data.userID, not just the first. For each one it stores the
        /// change at that slot's index in moneyChange, resets the shown balance and plays the
        /// change.
        /// </summary>
        void RefreshPlayerMoneyShow (DeskPlayerInfo data) {

            int num = playercontrollers.Length;

            for (int i = 0; i < num; i++) {

                if (playercontrollers[i] == null || playercontrollers[i].PlayerData.userID != data.userID)
                    continue;

                if (playercontrollers[i] != null) {

                    if (playercontrollers[i].PlayerData.userID == data.userID) {
                        moneyChange[i] = data.userChangeMoney;
                        playercontrollers[i].ResetMoney(data.userMoney, false);

                        playercontrollers[i].ShowMoneyChange(moneyChange[i]);
                    }
                }
            }
        }

        //处理用户自动掉视图
        private void DealUserUp(EventHandleModel.IEvent evt) {
            // Stops at the first slot whose user ID equals the event data, clearing that slot's
            // money change and lowering DeskPlayerCount. When nothing matches, nothing changes.
            USER_UP userUp = (USER_UP)evt;
            int num = playercontrollers.Length;
            for (int i = 0; i < num; i++) {
                if (playercontrollers[i] == null || playercontrollers[i].PlayerData.userID != userUp.data)
                    continue;

                if (playercontrollers[i] != null) {
                    if (playercontrollers[i].PlayerData.userID == userUp.data) {
                        playercontrollers[i].UserUp();
                        moneyChange[i] = 0;
                        DeskPlayerCount--;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores a player whose seat is already shown. Otherwise the next sequential slot is
        /// used, and once playerInNum passes the end of the array, the first slot from index 2
        /// without info is filled instead.
        /// </summary>
        private void DealDeskPlayerIn(EventHandleModel.IEvent evt) {
            if (playercontrollers == null) {
                return;
            }

            DESK_PLAYER_IN desk = (DESK_PLAYER_IN)evt;
            byte seatNo = desk.data.userSeatNo;
            bool exist = CheckPlayerIsExistBySeatNo(seatNo);

            if (exist)
                return;
            //playerInNum从0开始，奖池放在第一位
            playerInNum++;
            DeskPlayerCount++;

            // Example with four slots: arrivals go to slots 0 to 3, and the fifth makes
            // playerInNum 4, so slots 2 and 3 are searched for one without info. The counters rise
            // even when the sequential slot is null and no one is placed.
            if (playercontrollers.Length > playerInNum && playercontrollers[playerInNum] != null) {
                playercontrollers[playerInNum].SetPlayerData(desk.data, false);
            }
            else if (playercontrollers.Length <= playerInNum) {
                for (int i = 2; i < playercontrollers.Length; i++) {
                    if (playercontrollers[i] != null && !playercontrollers[i].HasInfo) {
                        playercontrollers[i].SetPlayerData(desk.data, false);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Only slots that report HasInfo are compared against seatNo.
        /// </summary>
        private bool CheckPlayerIsExistBySeatNo(byte seatNo) {

            if(playercontrollers == null) {
                return false;
            }

            for (int i = 0; i < playercontrollers.Length; i++) {
                if (playercontrollers[i] != null && playercontrollers[i].HasInfo) {
                    if (playercontrollers[i].PlayerData.userSeatNo == seatNo) {
                        return true;
                    }
                }

            }

            return false;
        }

        //设置最新的金额数目
        public void SetUserMoney(int logicSeatNo, long money) {
            int deskPlayerNum = playercontrollers.Length;
            for (int i = 0; i < deskPlayerNum; i++) {
                if (playercontrollers[i] != null) {
                    if (playercontrollers[i].PlayerData.userSeatNo == logicSeatNo) {
                        playercontrollers[i].SetPlayerMoney(money);
                    }
                }
            }
        }

        public void SetMyInfo(DeskPlayerInfo myData, bool isArtFont) {

            myInfo.SetPlayerData(myData, isArtFont);
        }

        public void SetMyMoney(long currentMoney) {
            myInfo.SetPlayerMoney(currentMoney);
        }

        /// <summary>
        /// Returns the first matching slot index, or 8 when none matches, so callers must check the
        /// result against the array length.
        /// </summary>
        public int GetUserIndexBySeatNo(int seatNo){
            int num = playercontrollers.Length;
            for(int i=0;i<num;i++){
                if (playercontrollers[i] != null) {
                    if (playercontrollers[i].PlayerData.userSeatNo == seatNo) {
                        return i;
                    }
                }
            }

            return 8;
        }

        /// <summary>
        /// The amount comes from GetBetMoney with autoBet false, so it is data.betMoney. The local
        /// player is matched by seat first. For others, a zero amount or an index outside the array
        /// is skipped.
        /// </summary>
        public void SetPlayerAfterBetMoney (UserBetResult data, bool autoBet = false) {
            long value = GetBetMoney(data, false);

            if (data.betUserSeatNo == myInfo.PlayerData.userSeatNo) {
                myInfo.SetAfterBetMoney(value);
            } else {
                int index = GetUserIndexBySeatNo(data.betUserSeatNo);

                if (playercontrollers != null && playercontrollers.Length > index && playercontrollers[index] != null && value > 0) {
                    playercontrollers[index].SetAfterBetMoney(value);
                }
            }
              
        }

        /// <summary>
        /// With autoBet, sums the first three entries of areaMyBetMoney; for example, 100, 0 and 50
        /// give 150.
        /// </summary>
        long GetBetMoney (UserBetResult data, bool autoBet) {
            if (autoBet) {
                return data.areaMyBetMoney[0] + data.areaMyBetMoney[1] + data.areaMyBetMoney[2];
            } else {
                return data.betMoney;
            }
        }

        /// <summary>
        /// The local view is reset before the null check, so it is reset even when
        /// playercontrollers is null.
        /// </summary>
        public void ResetAfterBetMoney () {
            myInfo.ResetAfterBetMoney();

            if (playercontrollers == null)
                return;

            for (int i = 0; i < playercontrollers.Length; i++) {
                if (playercontrollers[i] != null) {
                    playercontrollers[i].ResetAfterBetMoney();
                }
            }


        }

    }

}
