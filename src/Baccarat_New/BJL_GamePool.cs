/*
 * Lazily created singleton that keeps a growing list of player-row GameObjects cloned from a
 * template, so the player list page can refill rows by index instead of instantiating them on
 * every refresh. Demo and Parent must be set before the first SetContext call that needs a new
 * row. Clear destroys every pooled row and drops the singleton. The next Instance access then
 * returns a new empty pool whose Demo and Parent are unset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RoomInterface;
using Content;


namespace Baccarat_New
{
    /// <summary>
    /// 闲家列表对象池
    /// </summary>
    public class BJL_GamePool
    {
        private static BJL_GamePool _instance;

        public static BJL_GamePool Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BJL_GamePool();
                }
                return _instance;
            }
        }

        private GameObject _demo;
        private Transform _parent;

        private List<GameObject> _data = new List<GameObject>();



        #region api
        public List<GameObject> Data { get { return _data; } set { _data = value; } }
        public GameObject Demo { get { return _demo; } set { _demo = value; } }
        public Transform Parent { get { return _parent; } set { _parent = value; } }
        #endregion
        #region private
        private GameObject CreateItem(GameObject go, Transform parent)
        {
            // Parent is set before BJL_ItemShow is added because that component's Awake reads
            // parent.parent. The row is named after its list position, so the third clone is named
            // "2".
            GameObject item = GameObject.Instantiate(go) as GameObject;
            item.transform.SetParent(parent);
            item.transform.localScale = Vector3.one;
            item.name = _data.Count.ToString();
            item.AddComponent<BJL_ItemShow>();
            _data.Add(item);
            return item;
        }

        /// <summary>
        /// Returns null both for an index past the end and for a destroyed slot. A negative index
        /// throws from the list indexer.
        /// </summary>
        private GameObject QueryItemExist(int index)
        {

            if (index < _data.Count && _data[index] != null)
            {
                return _data[index];
            }
            return null;
        }
        #endregion
        #region public

        /// <summary>
        /// A missing row is appended at the end, not placed at index. Rows therefore line up with
        /// indices only when callers fill them in order from zero, as CreateUserGameObjectAsync
        /// does.
        /// </summary>
        public void SetContext(RoomPlayer data, int index)
        {
            GameObject item = QueryItemExist(index);
            if (item == null)
            {
                item = CreateItem(_demo, _parent);
            }

            var head = item.transform.SearchChild<Image>("mask/icon");
            var kuang = item.transform.SearchChild<Image>("kuang");
            var vipkuang = item.transform.SearchChild<Image>("vipkuang");
            var vip = item.transform.SearchChild<Image>("vip");

            var name = item.transform.SearchChild<Text>("name");
            var money = item.transform.SearchChild<Text>("money");
            var head_sprite = Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", data.LogoID));
            head.sprite = head_sprite;
            kuang.gameObject.SetActive(data.ShowVipIcon);
            vipkuang.gameObject.SetActive(data.ShowVipIcon);
            vip.gameObject.SetActive(data.ShowVipIcon);
            name.text = data.NickName;
            money.text = UtilsTool.GetMoneyStringByLong(data.Money);
            item.SetActive(true);
        }

        public void Clear()
        {
            for (int i = 0, count = _data.Count; i < count; i++)
            {
                GameObject.DestroyObject(_data[i]);
            }
            _data.Clear();
            _instance = null;
        }

        #endregion
    }
}
