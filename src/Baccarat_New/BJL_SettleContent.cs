/*
 * Content object for the settlement screen. AddView attaches one BJL_SettleView to the same
 * GameObject if none is present, and CopyData simply forwards to the base class.
 */
using UnityEngine;

namespace Baccarat_New
{
    public class BJL_SettleContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();
            if (this.transform.GetComponent<BJL_SettleView>() == null)
            {
                this.gameObject.AddComponent<BJL_SettleView>();
            }
        }

        public void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
        }
    }
}
