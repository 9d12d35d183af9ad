/*
 * Requests the game info from GameLogicTable on Awake, listens for the hall's quit notification
 * while enabled, and calls DelMe on the GameConfig singleton when destroyed. A quit notification
 * carrying this room's game id, or a confirmed SureBackFun dialog, asks the room layer to leave.
 * The room layer then destroys the game table through the callback.
 */
using EventHandleModel;
using System;
using Tools;
using UnityEngine;
using UnityEngine.UI;
namespace Slots
{
    public class GameUIControl : MonoBehaviour
    {
        public static GameUIControl instance;


         //Use this for initialization
        void Awake()
        {
             instance = this;
             GameLogicTable.Instance.SendGameInfo();

            GameLogicTable.Instance.ToString();
        }

        void AddEventListener()
        {
            // The EventCenter singleton is checked first, because it may not exist yet or may
            // already be gone.
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            }
        }

        public void OnEnable()
        {
            AddEventListener();
        }

        public void OnDisable()
        {
            RemoveEventListener();
        }

        void OnDestroy()
        {
            Tools.HNSingleton<GameConfig>.Instance.DelMe();
        }

        void RemoveEventListener()
        {
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            }
        }
        void OnQuitGameEvent(IEvent evt)
        {
            var O = evt as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                if (O != null)
                {
                    if (O.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                    {
                        this.QuitGame(O.NextState);
                    }
                }
            }
            catch (Exception)
            {
                // A failure while comparing the ids still quits with the state the event asked
                // for.
                QuitGame(O.NextState);
            }
        }
        /// <summary>
        /// 请求退出游戏
        /// </summary>
        void QuitGame(BLMGameRunState state)
        {
            // The table is destroyed only when the room layer invokes DestroyThisGame.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }
        /// <summary>
        /// 销毁到当前游戏
        /// </summary>
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }

        public void SureBackFun()
        {
            // Leaving happens only in the confirm callback and always goes back to the room state.
            MessageBox.Show("确定退出到大厅？", null, () =>
            {
                QuitGame(BLMGameRunState.InRoom);
            });
        }
      
    }
}
