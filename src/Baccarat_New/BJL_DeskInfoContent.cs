/*
 * Content layer for the desk bet-info panel: AddView attaches BJL_DeskInfoView once, and
 * TriggEvent wraps bet data in a SHOW_OLD_DESKNUM_EVENT for the event center.
 */
using Tools;
using UnityEngine;
using EventHandleModel;
namespace Baccarat_New
{
    public class BJL_DeskInfoContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();
            if (transform.GetComponent<BJL_DeskInfoView>() == null)
            {
                gameObject.AddComponent<BJL_DeskInfoView>();
            }
        }

        void TriggEvent(BetData betData)
        {
            SHOW_OLD_DESKNUM_EVENT e = new SHOW_OLD_DESKNUM_EVENT(betData);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
        }
    }
}
