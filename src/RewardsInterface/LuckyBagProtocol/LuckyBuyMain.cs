/*
 * Lists the shop's gift packs, one pooled LuckyBuyItem row per entry. Each enable starts listening
 * for the refresh event and requests a fresh list, so the list is reloaded every time the window
 * is shown. The reply's event calls RefreshUI, which fills rows in list order, creates rows when
 * the pool is short and hides the rest. When the content reports no items, all rows are hidden.
 */
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 买礼包
/// </summary>
namespace RewardsInterface.LuckyBagProtocol
{
    /// <summary>
    /// 显示所有的礼包类
    /// </summary>
    public class LuckyBuyMain : RichBehaver
    {
        public GameObject _ItemTemplate;
        public Transform _ItemsRoot;
        bool _Dirty;
        LuckyBagContent _Content;

        // 所有的子项
        List<LuckyBuyItem> _Items = new List<LuckyBuyItem>();

        void Awake()
        {
            // Awake runs before OnEnable, so the content is cached before the first request is
            // sent.
            _Content = GameController.Instance.RewardContent.LuckyBagContent;
        }

        void Start()
        {

        }

        private void OnEnable()
        {
            AddListenEvent(HallEvent.HNHallEventID.NotifyRefreshLuckyBuyMainWindow, OnRefreshEvent);
            // The listener is added before the request so the reply's event is not missed.
            LuckyBagContent.SendLuckyBagList();
        }

        private void OnRefreshEvent(EventHandleModel.IEvent e)
        {
            RefreshUI();
        }

        private void OnDisable()
        {
            // Removing the listener while hidden stops refreshes for an inactive window.
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyRefreshLuckyBuyMainWindow, OnRefreshEvent);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // 优先在全局数据里查找数据是否存在
            if (_Content.IsOpened())
            {
                // The list length is read once at the start of the loop, and row i shows entry i.
                for (int index = _Content._Items.list.Count, i = 0; i < index; i++)
                {
                    MSG_GP_Activity_Good data = _Content._Items.list[i];
                    RefreshItem(i, ref data);
                }
                for (int i = _Content._Items.list.Count; i < _Items.Count; i++)
                {
                    _Items[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // IsOpened is false for a count of zero or less.
                foreach (LuckyBuyItem item in _Items)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 刷新已知的Item
        /// </summary>
        /// <param name="data"></param>
        void RefreshItem(ref MSG_GP_Activity_Good data)
        {
            foreach (LuckyBuyItem item in _Items)
            {
                if (data.id == item.DataID)
                {
                    item.Data = data;
                }
            }
        }

        /// <summary>
        /// 刷新Item
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        void RefreshItem(int index, ref MSG_GP_Activity_Good data)
        {
            // A row is created when the pool is shorter than the list. Rows left over from a
            // longer earlier list are hidden by RefreshUI.
            if (_Items.Count <= index)
            {
                // 新建一个
                GameObject _go = GameObject.Instantiate(_ItemTemplate);
                if (_go != null)
                {
                    _go.SetActive(true);
                    _go.transform.SetParent(_ItemsRoot);
                    _go.transform.localScale = Vector3.one;
                    _go.transform.localPosition = Vector3.zero;

                    LuckyBuyItem script = _go.GetComponent<LuckyBuyItem>();
                    // A new row gets its data right away and renders on its own next Update.
                    script.Data = data;
                    _Items.Add(script);
                }
            }
            else
            {
                // A reused row is reactivated, since an earlier refresh may have hidden it.
                _Items[index].Data = data;
                _Items[index].gameObject.SetActive(true);
            }
        }

        void Update()
        {
            if (_Dirty)
            {
                _Dirty = false;
                RefreshUI();
            }
        }
    }
}
