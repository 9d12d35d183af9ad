/*
 * Shows a reward popup with up to two items, gold and diamonds, laid out in a centered row. Awake
 * turns the hidden ItemModel into the first item and clones it for the second. SetRewardDetail
 * fills both, hides any with a zero or negative amount, and at the next end of frame recenters the
 * visible ones and shows the window at full scale. The OK button runs the stored callback and
 * shrinks the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class PopRewardWindow001 : MonoBehaviour
{
    private GameObject _RewardItem;
    private List<RewardItem001> _ItemList = new List<RewardItem001>();
    private Vector2 _ItemSize;
    private Vector2 _PointOrginal;
    public static PopRewardWindow001 Instance;
    private UnityAction _CallBackAction;

    void Awake()
    {
        Instance = this;
        _RewardItem = transform.Find("ItemModel").gameObject;
        _RewardItem.SetActive(false);
        _PointOrginal = _RewardItem.transform.localPosition;
        _ItemSize = _RewardItem.GetComponent<RectTransform>().sizeDelta;
        Button okButton = transform.Find("btn_ok").GetComponent<Button>();
        if (okButton != null)
        {
            okButton.onClick.AddListener(OnOkClick);
        }
        // Two calls give exactly two items: index 0 is ItemModel itself (gold) and index 1 a clone
        // (diamond), the indexes SetRewardDetail relies on.
        AddNewItem();
        AddNewItem();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void SetRewardDetail(long gold, long diamonds, UnityAction callback = null)
    {
        _CallBackAction = callback;
        _ItemList[0].SetItemDetail(ERewardType.kRewardGold, gold);
        _ItemList[0].gameObject.SetActive(gold > 0);
        _ItemList[1].SetItemDetail(ERewardType.kRewardDiamond, diamonds);
        _ItemList[1].gameObject.SetActive(diamonds > 0);
        Dirty();
    }

    private void Dirty()
    {
        // Layout waits for the end of the frame in the RefreshTask coroutine, started by its name.
        StartCoroutine("RefreshTask");
    }

    IEnumerator RefreshTask()
    {
        yield return new WaitForEndOfFrame();
        RefreshUI();
        transform.localScale = Vector3.one;
    }

    private void AddNewItem()
    {
        if (_ItemList.Count == 0)
        {
            _ItemList.Add(_RewardItem.GetComponent<RewardItem001>());
        }
        else
        {
            GameObject go = GameObject.Instantiate(_RewardItem);
            if (go != null)
            {
                go.transform.SetParent(_RewardItem.transform.parent);
                _ItemList.Add(go.GetComponent<RewardItem001>());
                go.transform.localScale = Vector3.one;
                UGUITools.ResetRectTransform(go.GetComponent<RectTransform>());
            }
        }
    }

    private void OnOkClick()
    {
        if (_CallBackAction != null)
        {
            _CallBackAction();
        }
        // The callback runs before the shrink starts, and the window object stays active at zero
        // scale.
        transform.DOScale(0, 0.5f);
    }

    private void RefreshUI()
    {
        int activeCount = 0;
        foreach (var item in _ItemList)
        {
            if (item.gameObject.activeSelf)
            {
                activeCount++;
            }
        }
        Vector2 pos = CalcBasePositionByCount(activeCount);
        foreach (var item in _ItemList)
        {
            if (item.gameObject.activeSelf)
            {
                item.transform.localPosition = pos;
                pos.x += _ItemSize.x;
            }
        }
    }

    private Vector2 CalcBasePositionByCount(int count)
    {
        float widthAll = count * _ItemSize.x;
        Vector2 res = _PointOrginal;
        // With item width 200 and origin x 0, two items give 0 - 400/2 + 100 = -100, so they sit
        // at -100 and 100; one item sits at 0.
        res.x = _PointOrginal.x - widthAll / 2 + _ItemSize.x / 2;
        return res;
    }

    void Update()
    {

    }
}
