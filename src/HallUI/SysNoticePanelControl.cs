/*
 * Holds the notice record type and the popup that lists system notices. SysNoticeItem carries one
 * notice as parsed by RealSysNoticeControl. The panel loads a NoticeItem prefab and, on first
 * enable, builds one row per notice in HallUIControl.Instance.realSysNotice.notices. Clicking a
 * row calls ShowItem, which swaps the scroll content to the detail text and shows the return
 * button; ReturntoNoticePanel swaps back.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using MiniJSON;
using HallUI;
using Tools;

namespace HallUI
{
    [Serializable]
    public class SysNoticeItem
    {
        /// <summary>
        /// ID is the key ShowItem searches by; SortID sets play order in
        /// RealSysNoticeControl.SortNotice.
        /// </summary>
        public long ID;
        public string Title;
        public string Content;
        public string AddTime;
        public long SortID;
    }

    public class SysNoticePanelControl : MonoBehaviour
    {
        private GameObject NoticeItemObject;
        private Transform NoticePanel;
        private RectTransform ItemParent;
        private RectTransform NoticeContentPanel;
        private Text NoticeContentText;

        private bool _init;

        private ScrollRect scroll;
        private Button ReturnButton;

        /// <summary>
        /// Rows are built on the first OnEnable only, from the notices list at that moment; later
        /// enables reuse them.
        /// </summary>
        private bool Created = false;

        private Transform bg;
        void Awake()
        {
            FindChild();
            NoticeItemObject = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/NoticeItem");
        }
        void OnEnable()
        {
            // Opening scales bg back up from the zero scale Hide leaves, returns to the list view
            // and tells HallUIControl a popup window is open until OnDisable clears it.
            bg.DOScale(Vector3.one, 0.1f);
            ReturntoNoticePanel();
            HallUIControl.Instance.OnPropWindow = true;
            if (!Created)
            {
                CreatItems();
                Created = true;
            }
        }

        public void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
        }


        private void Hide()
        {
            // Closing shrinks bg over 0.1 seconds and only then deactivates the object, which
            // triggers OnDisable.
            bg.DOScale(Vector3.zero, 0.1f).OnComplete(HideObject);
        }

        private void HideObject()
        {
            gameObject.SetActive(false);
        }

        private void FindChild()
        {
            if (_init) return;
            bg = this.transform.Find("bg");
            NoticePanel = this.transform.Find("bg/noticePanel");

            if (NoticePanel == null)
            {
                Debug.LogError("[SysNoticePanelControl][FindChild] no find transform child:noticePanel");
                // If noticePanel is missing, the remaining lookups are skipped and _init stays
                // false.
                return;
            }
            ItemParent = NoticePanel.Find("Viewport/ItemParent").GetComponent<RectTransform>();

            NoticeContentPanel = NoticePanel.Find("NoticeContent").GetComponent<Image>().rectTransform;
            NoticeContentText = NoticeContentPanel.Find("content").GetComponent<Text>();

            ReturnButton = transform.Find("bg/ReturnButton").GetComponent<Button>();
            ReturnButton.onClick.AddListener(ReturntoNoticePanel);
            ReturnButton.gameObject.SetActive(false);

            Button closeButton = transform.Find("bg/CloseButton").GetComponent<Button>();
            closeButton.onClick.AddListener(Hide);

            scroll = NoticePanel.GetComponent<ScrollRect>();

            Transform activePanel = transform.Find("bg/ActivePanel");
            // Every direct child of ActivePanel opens the home web page on click.
            foreach (Transform item in activePanel)
            {
                EventTriggerListener lis = EventTriggerListener.Get(item.gameObject);
                lis.onClick = OnClickActive;
            }
            _init = true;
        }

        private void OnClickActive(GameObject go)
        {
            HallUIControl.Instance.OpenHomeWeb();
        }

        public void CreatItems()
        {
            int width = 100;
            List<SysNoticeItem> items = HallUIControl.Instance.realSysNotice.notices;
            for (int i = 0; i < items.Count; i++)
            {
                SysNoticeItem item = items[i];
                GameObject go = GameObject.Instantiate(NoticeItemObject) as GameObject;
                go.transform.SetParent(ItemParent);
                UtilsTool.ResetTransform(go.transform);
                // Rows are 100 units apart starting at y 180: row 0 at 180, row 1 at 80, row 2 at
                // -20.
                float posY = 180 - width * i;
                go.transform.localPosition = new Vector3(0, posY, 0);

                NoticeItem c = go.AddComponent<NoticeItem>();
                c.control = this;
                c.SetContent(item);
            }
        }

        private void ReturntoNoticePanel()
        {
            ReturnButton.gameObject.SetActive(false);
            NoticeContentPanel.gameObject.SetActive(false);
            ItemParent.gameObject.SetActive(true);
            scroll.content = ItemParent;
        }

        private void ShowNoticeContent(string msg)
        {
            NoticeContentText.text = msg;
        }

        /// <summary>
        /// 显示指定item的详情
        /// </summary>
        /// <param name="NoticeId"></param>
        public void ShowItem(long NoticeId)
        {
            List<SysNoticeItem> items = HallUIControl.Instance.realSysNotice.notices;
            // Lookup is by ID in the current notices list, not the list the rows were built from;
            // an ID no longer present logs an error and the view stays on the list.
            SysNoticeItem item = items.Find(i => i.ID == NoticeId);
            if (item == null)
            {
                Debug.LogError("no find SysNoticeItem  id:" + NoticeId);
                return;
            }
            string msg = item.Content;
            ShowNoticeContent(msg);
            ReturnButton.gameObject.SetActive(true);
            NoticeContentPanel.gameObject.SetActive(true);
            ItemParent.gameObject.SetActive(false);
            // The ScrollRect is pointed at whichever panel is visible, so scrolling acts on the
            // detail text here and on ItemParent after ReturntoNoticePanel.
            scroll.content = NoticeContentPanel;
        }
    }
}
