/*
 * Base for components that lay out Item children on an arc. Init collects the Items from the
 * children, lets the subclass reorder them, sets radian, and then gives each Item its index and
 * the radian. ReInitPosition repeats the layout without collecting again. Subclasses must supply
 * ChangeItemsOrder and may override SetRadian, whose default is 9.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Forest

{
    public abstract class ItemControl : MonoBehaviour
    {     
        [HideInInspector]
        public float radian;    //弧度  
        public List<Item> Items = new List<Item>();
        protected ItemControl()
        {
        }


        public void InitPosition()
        {
            // Each Item gets its list position, so the order left by ChangeItemsOrder decides
            // where it is placed.
            for (int i = 0, j = Items.Count; i < j; i++)
            {
                var item = Items[i];
                item.init(i, radian);
            }
        }
        public virtual void SetRadian()
        {
            radian = 9;
           
        }
        /// <summary>
        /// AddItem runs first so that ChangeItemsOrder has a list to reorder.
        /// </summary>
        public void Init()
        {//初始化图标
            AddItem();       
            ChangeItemsOrder();
            SetRadian();
            InitPosition();
        }
        /// <summary>
        /// 重新初始化
        /// </summary>
        public void AddItem()
        {
            // Replaces the list on each call. GetComponentsInChildren also includes an Item on
            // this object itself and, by default, skips inactive children.
            Items = new List<Item>();
            foreach (var item in GetComponentsInChildren(typeof(Item)))
            {
                var c = (Item)item;
                Items.Add(c);
            }
        }

        public void ReInitPosition()
        {
            SetRadian();
            ChangeItemsOrder();
            InitPosition();

        }
        /// <summary>
        /// Swap helper for ChangeItemsOrder; both indices must be within Items.
        /// </summary>
        public void ChangeItem(int i,int j)
        {
            Item temp = Items[i];
            Items[i] = Items[j];
            Items[j] = temp;
        }
        //改变动图item次序
        public abstract void ChangeItemsOrder();
    }
}
