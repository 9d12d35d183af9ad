/*
 * Content for the card area. AddView makes sure a BJL_PokerView is attached. After BaseContent
 * handles a snapshot, CopyData raises SHOW_OLD_POKER_EVENT with the snapshot's cards when the
 * state is GS_Deing or GS_Deal. Other states raise nothing.
 */
using UnityEngine;
using Tools;
using EventHandleModel;

namespace Baccarat_New
{
    public class BJL_PokerContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();
            if (this.transform.GetComponent<BJL_PokerView>() == null)
            {
                this.gameObject.AddComponent<BJL_PokerView>();
            }
        }

        protected override void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
            switch (state)
            {
                case GameState.GS_Deing:
                    // The as casts yield null when obj is not the type that matches state, and
                    // reading cardData then throws NullReferenceException.
                    var dobj = obj as GameStation_Deing;
                    TriggerOldPokerEvent(dobj.cardData);
                    break;
                case GameState.GS_Deal:
                    var fobj = obj as GameStation_Deal;
                    TriggerOldPokerEvent(fobj.cardData);
                    break;
                default:
                    break;
            }
        }

        void TriggerOldPokerEvent(Deing cardData)
        {
            SHOW_OLD_POKER_EVENT evt = new SHOW_OLD_POKER_EVENT(cardData);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
        }
        #region Func

        /// <summary>
        /// Raises DEING_EVENT rather than the restore event SHOW_OLD_POKER_EVENT.
        /// </summary>
        void TriggerEvent(Deing gdata)
        {
            DEING_EVENT evt = new DEING_EVENT(gdata);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
        }

        #endregion

    }
}
