/*
 * Collects every LMRateBarItem beneath this object when it wakes and sets a digit value on one of
 * them, chosen by list index or by item reference. The items read their digit sprites from
 * numberSpr, so that array is shared by all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 倍率表
/// </summary>
public class LMRateBar : MonoBehaviour
{
    public List<LMRateBarItem> items;

    public Sprite[] numberSpr;

    void Awake()
    {
        // AddRange appends, so items already assigned in the Inspector stay in the list and can
        // appear twice if they are also children.
        items.AddRange(gameObject.transform.GetComponentsInChildren<LMRateBarItem>().ToList());
    }

    public void SetItemValue(int index, int value)
    {
        // An index at or past the end logs a message and changes nothing.
        if (index >= items.Count)
        {
            Debug.Log("OutOfArryIndex!");
            return;
        }
        items[index].SetValue(value);
    }

    public void SetItemValue(LMRateBarItem item ,int value)
    {
        if (!items.Contains(item))
        {
            Debug.Log("不存在对象！");
            return;
        }
        item.SetValue(value);
    }
}
