/*
 * Collects SelectResultItem grid entries and submits them as a list of area codes on the
 * T_C_S_SUPERCONTROL protocol, then hides itself. AddItem keeps the list free of duplicates, and
 * Submit writes the codes into byArea in the order the items were added.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;
namespace Forest
{
    public class ChaoDuanControl : MonoBehaviour
    {
        public static ChaoDuanControl Instance;
        /// <summary>
        /// The shown code only ever adds entries, so the list keeps growing across submits.
        /// </summary>
        List<SelectResultItem> GridItem = new List<SelectResultItem>();

        void Awake()
        {
            Instance = this;
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        public void Submit()
        {
            T_SC_chaoduankongzhi da = new T_SC_chaoduankongzhi();
            da.init();
            for (int i = 0; i < GridItem.Count; i++)
            {
                SelectResultItem item = GridItem[i];
                // Slot i takes the i-th added item's area code, so the item count must not exceed
                // byArea's length.
                da.byArea[i] = (byte)Toolkit.Instance.ToAreaCode(item.animal, item.colortype);
            }

            GameLogicTable.Instance.SendData(ProtocolDefine.T_C_S_SUPERCONTROL, da);
            Close();
        }

        public void AddItem(SelectResultItem item)
        {
            if (!GridItem.Contains(item))
            {
                GridItem.Add(item);
            }
            else
            {
                // A duplicate is logged and skipped, so each item appears once.
                HNLogger.WarningInfo("GridItem already contains item:" + item.gameObject.name, "ChaoDuanControl", "AddItem");
            }
        }


    }
}
