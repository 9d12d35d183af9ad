/*
 * Keeps ButtonToggle items keyed by ItemId and enforces single selection among them, applying
 * DefaultSelectKeky to each item as it registers.
 */
using System.Collections.Generic;
using UnityEngine;
using Tools;

public class ButtonToggleGroup : MonoBehaviour
{
    //All ButtonToggle in this group
    public Dictionary<string, ButtonToggle> ToggleItmes = new Dictionary<string, ButtonToggle>();

    public string DefaultSelectKeky = string.Empty;

    //Add Item
    public void AddItem(ButtonToggle Item)
    {
        var itemKey = Item.ItemId;
        // A repeated key is ignored, so the first item registered under it stays the one the group
        // controls.
        if (!ToggleItmes.ContainsKey(itemKey))
        {
            var deg = string.Format("add ButtonToggle item ,name:{0},key:{1}", Item.name, itemKey);
            HNLogger.Log(deg, "ButtonToggleGroup", "AddItem");
            ToggleItmes.Add(itemKey, Item);
            // With no default key set, a newly added item keeps its current state.
            if (!string.IsNullOrEmpty(DefaultSelectKeky))
            {
                if (itemKey == DefaultSelectKeky)
                {
                    Item.SetSelected(true);
                }
                else
                {
                    Item.SetSelected(false);
                }
            }
        }
    }

    //Select a Item
    public void SelectItem(ButtonToggle Item)
    {
        var deg = string.Format("select item:{0},key:{1}", Item.name, Item.ItemId);
        HNLogger.Log(deg, "ButtonToggleGroup", "SelectItem");
        SelectItem(Item.ItemId);
    }

    public void SelectItem(string ItemKey)
    {
        // Trimming matches the trimmed ItemId that ButtonToggle registers with.
        ItemKey = ItemKey.Trim();
        if (!ToggleItmes.ContainsKey(ItemKey))
        {
            // For an unknown key, the call logs and changes nothing.
            var deg = string.Format("所需的ButtonToggle 类型{0}没有包含在内.", ItemKey);
            HNLogger.Log(deg, "ButtonToggleGroup", "SelectItem");
            return;
        }

        // Every item is set, the match to true and the rest to false, so exactly one stays
        // selected.
        foreach (var Item in ToggleItmes)
        {
            if (Item.Key == ItemKey)
            {
                Item.Value.SetSelected(true);
            }
            else
            {
                Item.Value.SetSelected(false);
            }
        }
    }
}
