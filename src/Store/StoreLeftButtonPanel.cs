/*
 * Keeps the list of tab buttons and registers each one at most once, giving it this panel as its
 * parent. SelecetedChild highlights the chosen tab and deselects all the others.
 */
namespace Store
{
    using UnityEngine;
    using System.Collections.Generic;

    public class StoreLeftButtonPanel : MonoBehaviour
    {
        public List<IItemEnable> buttons;

        IItemEnable selectedButton;
        // Use this for initialization
        void Awake()
        {
            buttons = new List<IItemEnable>();
        }

        public void AddChild(IItemEnable item)
        {
            if (!buttons.Contains(item))
            {
                buttons.Add(item);
                item.SetParent(this.transform);
            }
        }

        /// <summary>
        /// Simulates a click on the first button whose nameId matches, which both reselects the
        /// tabs and opens the page; with no match nothing happens.
        /// </summary>
        public void SendClickEventById(int nameId)
        {

            int count = buttons.Count;
            for (int i = 0; i < count; i++)
            {
                StoreLeftButton buttonItem = (StoreLeftButton)buttons[i];
                if (buttonItem != null && buttonItem.nameId == nameId)
                {
                    buttonItem.OnClick();
                    break;
                }
            }
        }

        /// <summary>
        /// Matching uses Equals, so an item that is not in the list leaves every button deselected.
        /// </summary>
        public void SelecetedChild(IItemEnable item)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].Equals(item))
                {
                    buttons[i].OnItemSelect();
                }
                else
                {
                    buttons[i].OnItemDeselect();
                }
            }
        }


    }
}
