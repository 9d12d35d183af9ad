/*
 * Manages the table's seats. It collects every child PlayerInfo at Awake and, while enabled,
 * listens for player-update and room user-up events. An update refreshes the seat already holding
 * that user, with a money popup; otherwise it fills the first free seat, where playerId is 0,
 * without a popup, and drops the update if no seat is free. A user-up event clears the seat
 * holding that user.
 */
using EventHandleModel;
using HallEvent;
using Tools;
using UnityEngine;

namespace XSHZ
{
    public class PlayerManager : MonoBehaviour
    {
        PlayerInfo[] playerInfos;

        void Awake()
        {
            playerInfos = this.transform.GetComponentsInChildren<PlayerInfo>();
        }

        void OnEnable()
        {
            // Unlike OnDisable, this does not check for a missing EventCenter instance.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.PlayerInfoUpdateEvent, UpdatePlayerInfo);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_User_Up_Event, PlayerLeave);
        }



        void OnDisable()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.PlayerInfoUpdateEvent, UpdatePlayerInfo);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_User_Up_Event, PlayerLeave);
            }
        }

        private void UpdatePlayerInfo(IEvent evt)
        {
            // This assumes the event is a PlayerInfoUpdateEvent; another type would make playerEvt
            // null.
            var playerEvt = evt as PlayerInfoUpdateEvent;
            var data = playerEvt.data;

            var found = false;
            foreach (var player in playerInfos)
            {
                if (player.playerId == data.userId)
                {
                    player.UpdatePlayerInfo(data, true);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                foreach (var player in playerInfos)
                {
                    if (player.playerId == 0)
                    {
                        player.UpdatePlayerInfo(data, false);
                        break;
                    }
                }
            }
        }

        private void PlayerLeave(IEvent evt)
        {
            // The long UserID is compared against each seat's int playerId.
            long UID = (evt as HNRoomUserUpEvent).UserID;
            foreach (var player in playerInfos)
            {
                if (player.playerId == UID)
                {
                    player.PlayerLeave();
                    break;
                }
            }
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
