/*
 * Keeps the chip face values sent by the server and attaches a BJL_BetButtonsView on Awake.
 * CopyChipData replaces the list's contents but keeps the same list object that ChipsNum exposes.
 */
using System.Collections.Generic;

namespace Baccarat_New
{
    public class BJL_BetButtonsContent : BaseContent
    {
        private List<int> _chipsNum = new List<int>();  //筹码面值

        public List<int> ChipsNum
        {
            get
            {
                return _chipsNum;
            }
        }

        protected override void AddView()
        {
            base.AddView();
            if (transform.GetComponent<BJL_BetButtonsView>() == null)
            {
                gameObject.AddComponent<BJL_BetButtonsView>();
            }
        }

        public void CopyChipData(int[] chipNum)
        {
            _chipsNum.Clear();
            _chipsNum.AddRange(chipNum);
        }
    }
}
