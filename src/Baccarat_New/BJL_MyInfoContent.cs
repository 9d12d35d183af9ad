/*
 * Content for the local player's info panel: AddView attaches a BJL_MyInfoView to this object if
 * it has none, and CopyData hides BaseContent's version but only forwards to it.
 */
using Tools;

namespace Baccarat_New
{
    public class BJL_MyInfoContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();

            if (transform.GetComponent<BJL_MyInfoView>() == null)
            {
                gameObject.AddComponent<BJL_MyInfoView>();
            }
        }

        public new void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
        }

        void TriggerEvent(long data)
        {
            REFRESH_MY_MONEY_EVENT e = new REFRESH_MY_MONEY_EVENT(data);

            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(e);
        }
    }
}
