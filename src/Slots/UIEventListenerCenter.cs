/*
 * Subscribes to the table's bet and roll events while enabled, and passes each event's data to
 * display components on the same GameObject: the bet struct goes to TextInfoController, and the
 * user money from a roll result goes to UserInfoController.
 */
using EventHandleModel;
using Tools;
using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Listens to the table's events, added by GameManager: the lines and the bet go to
    /// TextInfoController, the money to UserInfoController.
    /// </summary>
    public class UIEventListenerCenter : MonoBehaviour
    {
        void OnEnable()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_BetResult, BetResult);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_RollResult, RollResult);
        }

        void OnDisable()
        {
            // EventCenter's Instance answers null once the application is quitting, so removal is
            // skipped during shutdown rather than creating a new singleton.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_BetResult, BetResult);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_RollResult, RollResult);
            }
        }

        void BetResult(IEvent evt)
        {
            GetComponent<TextInfoController>().ShowBet((evt as GameBetResult).data);
        }

        void RollResult(IEvent evt)
        {
            GetComponent<UserInfoController>().ShowMoney((evt as GameRollResult).data.i64UserMoney);
        }
    }
}
