/*
 * Implements a selectable tab bar. When an item is selected, ActiveButtonBar shows that item's
 * selected visual and shows the deselected visual on every other registered item. On Start, each
 * ActiveButtonBarItem binds its child objects, finds the bar three parents up and registers an
 * item through GetBarItem(ItemIndex); only index 0 starts selected. A click on the item's
 * ActiveArea button runs SelectItem, which updates the bar, writes the item's content into a
 * shared Text, restores that Text's stored position and raises CallBack. SetData marks the item
 * dirty, so the next Update refreshes its labels.
 */
using UnityEngine;
using System.Collections.Generic;
using HallInterface;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
namespace HallInterface
{
    public class ActiveButtonBar : MonoBehaviour, IGameObjectBar
    {
        [HideInInspector]
        public List<ActiveButtonBarItem> BarItems;

        /// <summary>
        /// Items are matched by reference after the cast, and only entries already in BarItems
        /// change. A null or empty list leaves every visual as it was.
        /// </summary>
        public void ShowBarItem(IGameObjectBarItem item)
        {
            if (BarItems == null || BarItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < BarItems.Count; i++)
            {
                if ((ActiveButtonBarItem)item == BarItems[i])
                {
                    BarItems[i].selectedShow.SetActive(true);
                    BarItems[i].deselectShow.SetActive(false);
                }
                else
                {
                    BarItems[i].selectedShow.SetActive(false);
                    BarItems[i].deselectShow.SetActive(true);
                }
            }
        }

        public ActiveButtonBarItem GetBarItem(string name)
        {
            return transform.Find(name).GetComponent<ActiveButtonBarItem>();
        }
        /// <summary>
        /// GetComponentsInChildren without the inactive flag returns only active items, in
        /// hierarchy order. The item at index is added to BarItems once, however often this is
        /// called. For example, with 3 active items, index 2 returns the last one and index 3
        /// returns null.
        /// </summary>
        public ActiveButtonBarItem GetBarItem(int index)
        {
            ActiveButtonBarItem[] items = GetComponentsInChildren<ActiveButtonBarItem>();
            if (items.Length > index)
            {
                if (!BarItems.Contains(items[index]))
                {
                    BarItems.Add(items[index]);
                }
                return items[index];
            }
            return null;
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

    public class ActiveButtonBarItem : MonoBehaviour, IGameObjectBarItem
    {
        public delegate void OnClickCallBack();

        public event OnClickCallBack CallBack;

        /// <summary>
        /// Assigned by BindGameObject from the third parent, or through the Bar property.
        /// </summary>
        private ActiveButtonBar parrent;

        private GameObject selectedshow;

        private GameObject deselectshow;

        public UnityEngine.UI.Text selecteText;

        public UnityEngine.UI.Text deselecteText;

        public int ItemIndex;

        public string ButtonName;
        public string ShowContent;
        public UnityEngine.UI.Text ShowText;
        public Vector3 ShowTextPos;

        /// <summary>
        /// Set by SetData and cleared by Refresh, so labels are rewritten once per data change.
        /// </summary>
        private bool _dirty = false;
        void Awake()
        {

        }

        void Start()
        {
            InitData();
        }

        /// <summary>
        /// gameobject 绑定
        /// </summary>
        private void BindGameObject()
        {
            // The item sits three levels below the bar. In ActiveView the chain is Grid, then
            // Mask, then LeftPanel, and LeftPanel holds the bar.
            parrent = transform.parent.parent.parent.GetComponent<ActiveButtonBar>();
            selectedShow = transform.Find("SelectShow").gameObject;
            deselectShow = transform.Find("DeselectShow").gameObject;

            selecteText = selectedShow.transform.Find("Text").GetComponent<Text>();
            deselecteText = deselectshow.transform.Find("Text").GetComponent<Text>();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        private void InitData()
        {
            BindGameObject();
            selecteText.text = ButtonName;
            deselecteText.text = ButtonName;

            // The returned item is discarded. The call only adds the active item at ItemIndex to
            // BarItems, and ShowBarItem needs that list to toggle visuals.
            parrent.GetBarItem(ItemIndex);
            // Only index 0 starts selected and pushes its content into the shared ShowText. All
            // other items start deselected.
            if (ItemIndex == 0)
            {
                deselectShow.SetActive(false);
                selectedShow.SetActive(true);
                ShowText.text = ShowContent;
            }
            else
            {
                deselectShow.SetActive(true);
                selectedShow.SetActive(false);
            }
        }

        void OnEnable()
        {
            // A listener is added on every enable. OnDisable clears all of them, so repeated
            // enable cycles do not stack duplicate clicks.
            transform.Find("ActiveArea").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                SelectItem(this);
            });
        }
        void OnDisable()
        {
            transform.Find("ActiveArea").GetComponent<Button>().onClick.RemoveAllListeners();
        }


        public IGameObjectBar Bar
        {
            set
            {
                // The 'as' cast yields null for a bar of any other type.
                parrent = value as ActiveButtonBar;
            }
            get
            {
                return parrent;
            }
        }
        public GameObject deselectShow
        {
            get { return deselectshow; }
            set { deselectshow = value; }
        }

        public GameObject selectedShow
        {
            get { return selectedshow; }
            set { selectedshow = value; }
        }
        /// <summary>
        /// The argument is ignored and this item is used. The order is: bar visuals first, then the
        /// shared text and its position, then the callback.
        /// </summary>
        public void SelectItem(IGameObjectBarItem item)
        {
            parrent.ShowBarItem(this);
            ShowText.text = ShowContent;
            ShowText.transform.localPosition = ShowTextPos;
            if (CallBack != null)
            {
                CallBack();
            }
        }

        public void SetData(int index, string buttonName, string showContent, UnityEngine.UI.Text showText)
        {
            ButtonName = buttonName;
            ShowContent = showContent;
            // ShowText and its position are captured only the first time. Later calls keep the
            // original position, which SelectItem restores.
            if (ShowText == null)
            {
                ShowText = showText;
                ShowTextPos = ShowText.transform.localPosition;
            }
            ItemIndex = index;
            _dirty = true;
            gameObject.SetActive(true);
        }
        /// <summary>
        /// Clones the template and keeps it inactive while configuring it. The fields are set
        /// before SetActive(true), so InitData, which runs from Start, reads them.
        /// </summary>
        public static ActiveButtonBarItem GetIntance(GameObject item, Transform parant, int index, string buttonName, string showContent, UnityEngine.UI.Text showText)
        {
            GameObject tempItem = GameObject.Instantiate(item);
            tempItem.SetActive(false);


            // Assigning transform.parent keeps the world transform, so local scale and rotation
            // are reset afterwards. SetAsLastSibling makes the new child's index follow the
            // existing children.
            tempItem.transform.parent = parant;
            tempItem.transform.localScale = Vector3.one;
            tempItem.transform.localEulerAngles = Vector3.zero;
            tempItem.transform.SetAsLastSibling();

            ActiveButtonBarItem parentItem = tempItem.GetComponent<ActiveButtonBarItem>();
            parentItem.ButtonName = buttonName;
            parentItem.ShowContent = showContent;
            parentItem.ShowText = showText;
            parentItem.ShowTextPos =  showText.transform.localPosition;
            parentItem.ItemIndex = index;
            tempItem.SetActive(true);
            return parentItem;
        }
        // Update is called once per frame
        void Update()
        {
            if (_dirty)
            {
                Refresh();
            }
        }
        private void Refresh()
        {
            selecteText.text = ButtonName;
            deselecteText.text = ButtonName;
            // Only item 0 rewrites the shared text, so after a reload the panel shows the first
            // entry's content.
            if (ItemIndex == 0)
            {
                ShowText.text = ShowContent;
            }
            _dirty = false;
        }
    }

 
}
