/*
 * Implements the same selection bar for bank buttons. BankButtonBar toggles selected and
 * deselected visuals across the items in its BarItems list. In Awake, each BankButtonBarItem takes
 * the bar from two parents up. A click on its ActiveArea button selects the item and then raises
 * CallBack. Items do not add themselves to BarItems; only GetBarItem(int) does.
 */
using UnityEngine;
using System.Collections.Generic;
using HallInterface;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
namespace HallInterface
{
    public class BankButtonBar : MonoBehaviour, IGameObjectBar
    {

        [HideInInspector]
        public List<BankButtonBarItem> BarItems;

        /// <summary>
        /// Items are matched by reference, and only listed items change. A null or empty list
        /// returns without touching any visual.
        /// </summary>
        public void ShowBarItem(IGameObjectBarItem item)
        {
            if (BarItems == null || BarItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < BarItems.Count; i++)
            {
                if ((BankButtonBarItem)item == BarItems[i])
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

        public BankButtonBarItem GetBarItem(string name)
        {
            return transform.Find(name).GetComponent<BankButtonBarItem>();
        }

        /// <summary>
        /// The index counts only active child items in hierarchy order. Each item is added to
        /// BarItems at most once, and an index past the end returns null.
        /// </summary>
        public BankButtonBarItem GetBarItem(int index)
        {
            BankButtonBarItem[] items = GetComponentsInChildren<BankButtonBarItem>();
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



    public class BankButtonBarItem : MonoBehaviour, IGameObjectBarItem
    {
        public delegate void OnClickCallBack();

        public event OnClickCallBack CallBack;

        private BankButtonBar parrent;

        private GameObject selectedshow;

        private GameObject deselectshow;
        void Awake()
        {
            // The item is two levels below its bar.
            parrent = transform.parent.parent.GetComponent<BankButtonBar>();
            selectedShow = transform.Find("SelectShow").gameObject;
            deselectShow = transform.Find("DeselectShow").gameObject;
        }

        void OnEnable()
        {
            // Listeners added on each enable are all cleared in OnDisable, so clicks do not stack
            // across enable cycles.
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
                parrent = value as BankButtonBar;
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
        /// The argument is ignored: the bar is updated for this item, then CallBack fires.
        /// </summary>
        public void SelectItem(IGameObjectBarItem item)
        {
            parrent.ShowBarItem(this);
            if (CallBack != null)
            {
                CallBack();
            }
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
