/*
 * Deals the round's cards onto the table when a SendCard event arrives. SendCardFun hands the
 * event's S_C_SendCard to the SendCards coroutine. SendCards waits two seconds, then calls
 * Poker.GetInstance for each nonzero card with the matching slot from
 * BJL_GamePlay.Instance.pokerPlacePos and a per-card delay. Awake also publishes the component
 * through the static Intance field.
 */
namespace Baccarat
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Tools;
    using UnityEngine.SceneManagement;
    using EventHandleModel;

    public class PaiPathScene : MonoBehaviour
    {
        

        // 扑克纹理资源与数值
        byte[] m_pai = new byte[]{                // 54张牌纹理对应的数值：可对应为花色一和点数一
                1,  2,   3,  4,  5,  6,  7,  8,  9, 10, 11, 12, 13,
                1,  2,   3,  4,  5,  6,  7,  8,  9, 10, 11, 12, 13,
                1,  2,   3,  4,  5,  6,  7,  8,  9, 10, 11, 12, 13,
                1,  2,   3,  4,  5,  6,  7,  8,  9, 10, 11, 12, 13,
                50, 100,                            // 大小王
              };
        /// <summary>
        /// Set in Awake to the latest instance, so other code can reach this component.
        /// </summary>
        public static PaiPathScene Intance;

        void Awake()
        {
            Intance = this;
            AddListener();
        }

        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.SendCard, SendCardFun, false);
           
        }
        void RemoveListener()
        {
            // Skips removal when the EventCenter singleton reports no instance.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.SendCard, SendCardFun);
        }

        void OnDestroy()
        {
            RemoveListener();
        }
        void SendCardFun(IEvent e)
        {
            SendCard_Event ev = e as SendCard_Event;
            // The string overload starts SendCards by name, with ev.data as its single argument.
            StartCoroutine("SendCards", ev.data);
        }
        IEnumerator SendCards(S_C_SendCard data)
        {
            // No card object exists until this wait ends. The times passed below are further
            // delays that each Poker waits after it is created.
            yield return new WaitForSeconds(2f);
            // Slots are dealt in the order 0,3,1,4,2,5 at 0.5 s steps. A 0 means no card, and
            // skipping it leaves a gap instead of shifting later cards. byUserCard and pokerPlacePos
            // need six matching entries.
            if (data.byUserCard[0] > 0)
            {
                Poker.GetInstance(data.byUserCard[0], BJL_GamePlay.Instance.pokerPlacePos[0], BJL_GamePlay.Instance.pokerList, 0);
            }
            if (data.byUserCard[3] > 0)
            {
                Poker.GetInstance(data.byUserCard[3], BJL_GamePlay.Instance.pokerPlacePos[3], BJL_GamePlay.Instance.pokerList, 0.5f);
            }
            if (data.byUserCard[1] > 0)
            {
                Poker.GetInstance(data.byUserCard[1], BJL_GamePlay.Instance.pokerPlacePos[1], BJL_GamePlay.Instance.pokerList, 1);
            }
            if (data.byUserCard[4] > 0)
            {
                Poker.GetInstance(data.byUserCard[4], BJL_GamePlay.Instance.pokerPlacePos[4], BJL_GamePlay.Instance.pokerList, 1.5f);
            }
            if (data.byUserCard[2] > 0)
            {
                Poker.GetInstance(data.byUserCard[2], BJL_GamePlay.Instance.pokerPlacePos[2], BJL_GamePlay.Instance.pokerList, 2f);
            }
            if (data.byUserCard[5] > 0)
            {
                Poker.GetInstance(data.byUserCard[5], BJL_GamePlay.Instance.pokerPlacePos[5], BJL_GamePlay.Instance.pokerList, 2.5f);
            }
        }
        
    }
}
