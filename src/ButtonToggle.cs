/*
 * A click flips the selected state, swaps the Selected and UnSelect visuals, fires Callback and,
 * when now selected, tells the group so it can deselect the others.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonToggle : MonoBehaviour
{
    public string ItemId = string.Empty;
    public ButtonToggleGroup group;
    public GameObject Selected;
    public GameObject UnSelect;
    public bool IsSelected;
    public Toggle.ToggleEvent Callback;

    private void Start()
    {
        if (string.IsNullOrEmpty(ItemId))
        {
            // Falls back to the GameObject name, and the trimmed result is the key the group
            // stores and matches against.
            ItemId = name;
        }
        //Clear Write Space
        ItemId = ItemId.Trim();
        //Click
        var go = EventTriggerListener.Get(gameObject);
        go.onClick += OnClick;

        //Add to group Item
        if (group != null)
        {
            group.AddItem(this);
        }
    }

    public void SetSelected(bool IsSelected)
    {
        Debug.Log(name + " - is selected :" + IsSelected);
        this.IsSelected = IsSelected;
        Selected.SetActive(IsSelected);
        UnSelect.SetActive(!IsSelected);
    }

    private void OnClick(GameObject go)
    {
        IsSelected = !IsSelected;
        SetSelected(IsSelected);
        if (Callback != null)
        {
            Callback.Invoke(IsSelected);
        }
        // Only selecting notifies the group, so clicking the selected item off can leave the group
        // with none selected.
        if (group != null && IsSelected)
        {
            group.SelectItem(this);
        }
    }
}
