/*
 * Serves as the game scene's root. Awake sets Instance, adds any missing UserInfoController,
 * BtnController, TextInfoController, GameStateController and UIEventListenerCenter to the same
 * object, and finds the effect container. While it is enabled it listens for the hall's quit
 * notification and quits only when the event's game id matches that of the connected room.
 * Quitting hands the next run state to the room layer, which calls back to destroy the game table.
 */
using UnityEngine;
using System;
using EventHandleModel;
using Tools;
namespace Slots
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        [HideInInspector]
        public Transform EffectList;
        public Sprite Gray;
        public Sprite Default;
        // Use this for initialization
        void Awake()
        {
            Instance = this;
            // AddComponent runs each added component's Awake right away, so singletons such as
            // BtnController.Instance exist before any Start.
            if (GetComponent<UserInfoController>() == null)
            {
                gameObject.AddComponent<UserInfoController>();
            }
            if (GetComponent<BtnController>() == null)
            {
                gameObject.AddComponent<BtnController>();
            }
            if (GetComponent<TextInfoController>() == null)
            {
                gameObject.AddComponent<TextInfoController>();
            }
            if (GetComponent<GameStateController>() == null)
            {
                gameObject.AddComponent<GameStateController>();
            }
            if (GetComponent<UIEventListenerCenter>() == null)
            {
                gameObject.AddComponent<UIEventListenerCenter>();
            }
            EffectList = transform.Find("UIRoot/EffectList");
        }

        void OnEnable()
        {
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }
        void OnDisable()
        {
            // The EventCenter singleton may already be gone when the scene shuts down, so it is
            // checked before the listener is removed.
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
                // Any exception while comparing the ids still leads to quitting with the state the
                // event asked for.
                QuitGame(O.NextState);
            }
        }
        /// <summary>
        /// 请求退出游戏
        /// </summary>
        public void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is passed as the callback, so the table is destroyed only when the
            // room layer invokes it.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }
        /// <summary>
        /// 销毁到当前游戏
        /// </summary>
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }

    }
}
