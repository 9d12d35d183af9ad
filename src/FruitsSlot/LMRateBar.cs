/*
 * Holds the row of LMRateBarItem displays and forwards a value to one of them, chosen either by
 * position or by reference.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace FruitsSlot
{
    public class LMRateBar : MonoBehaviour
    {
        /// <summary>
        /// 显示列表
        /// </summary>
        public List<LMRateBarItem> items;

        private void Awake()
        {
            // Appends every LMRateBarItem found under this object to whatever the serialized list
            // already holds; the index overload and callers looping over items rely on this order.
            items.AddRange(this.transform.GetComponentsInChildren<LMRateBarItem>().ToList());
        }

        /// <summary>
        /// 设置对应的下标的显示
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetItemValue(int index,int value)
        {
            // An index past the end is logged and ignored.
            if (index >= items.Count)
            {
                Debug.Log("OutOfArryIndex!");
                return;
            }
            items[index].SetValue(value);
        }
        /// <summary>
        /// 设置对应的下标的显示
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        public void SetItemValue(LMRateBarItem item, int value)
        {
            // An item not in the list is logged and ignored, so only registered items get updated.
            if (!items.Contains(item))
            {
                Debug.Log("不存在对象！");
                return;
            }
            item.SetValue(value);
        }
    }
}
