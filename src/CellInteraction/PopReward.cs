/*
 * Shows a pop-up that lays out a row of reward items, with an OK button whose click runs a stored
 * callback and disposes the page. ShowReward creates the page, feeds each reward to AddReward and
 * stores the callback. It then calls LayoutRewards, which needs the final item count and so runs
 * last. The first reward reuses the template item from the prefab, and later ones are clones of it
 * placed under the same parent. Positions are handed to each PopRewardItem as targets rather than
 * set directly.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using System.Collections.Generic;
using CellInteraction;
namespace CellInteraction
{
    public class PopReward : UIPageBase
    {
        Transform _TemplateItem;
        List<PopRewardItem> _Items = new List<PopRewardItem>();
        Vector3 _center;
        Text _Text;
        CallBack _call;

        protected override void GameObjectBind()
        {
            Button btn = RichBehaver.BindButtonClick(gameObject.transform, "Button", OnOkClick);
            if (btn != null)
            {
                _Text = RichBehaver.SearchChild<Text>(btn.transform, "Text");
            }
            _TemplateItem = RichBehaver.SearchChild<Transform>(gameObject.transform, "item");
            // _center must be read here, before AddReward moves the template, which becomes the
            // first item, to local zero.
            _center = _TemplateItem.localPosition;
        }

        protected override void Init()
        {
            type = UIType.PopUp;
            uiCollider = UICollider.None;
			mode = UIMode.DoNothing;
        }

        void OnOkClick()
        {
            if (_call != null)
            {
                _call();
            }
            Dispose();
        }

        void Start()
        {

        }

        void Update()
        {

        }
        protected override void Destructure()
        {
            _Items.Clear();
            _Items = null;
        }
        #region reward
        /// <summary>
        /// If the object has no PopRewardItem, an error is logged and nothing is added to _Items.
        /// </summary>
        void AddReward(HallUI.HallItem item)
        {
            Transform trans = null;
            if (_Items.Count == 0)
            {
                trans = _TemplateItem;
            }
            else
            {
                GameObject newobj = GameObject.Instantiate(_TemplateItem.gameObject) as GameObject;
                trans = newobj.transform;
            }
            PopRewardItem script = trans.GetComponent<PopRewardItem>();
            if (script != null)
            {
                script.SetRewardItem(item);
                trans.SetParent(_TemplateItem.parent);
                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.zero;
                _Items.Add(script);
            }
            else
            {
                Debug.LogError("Can not find Script:PopRewardItem");
            }
        }

        void LayoutRewards()
        {
            if (_Items.Count > 1)
            {
                RectTransform _rt = _TemplateItem as RectTransform;
                if (_rt != null)
                {
                    float item_width = _rt.sizeDelta.x;
                    float width = item_width * _Items.Count;
                    // Items start half the total row width left of center and step right by one
                    // item width. With three items 100 wide and a center x of 0, width is 300 and
                    // x runs -150, -50, 50. AddReward has reset the template to zero, so y is 0 +
                    // 50 and z is 0.
                    Vector3 targetPos = new Vector3(_center.x - width / 2, _TemplateItem.localPosition.y + item_width / 2, _TemplateItem.localPosition.z);
                    for (int i = 0; i < _Items.Count; i++)
                    {
                        _Items[i].Targetpostion = new Vector3(targetPos.x, targetPos.y, targetPos.z);
                        targetPos.x += item_width;
                    }
                }
            }
            else if (_Items.Count == 1)
            {
                // A single item goes straight to the position the template had in the prefab.
                _Items[0].Targetpostion = _center;
            }
            else
            {
                Debug.LogError("no items,no layout");
            }
        }

        #endregion

        public static PopReward ShowReward(CallBack call, string btnTitle, params HallUI.HallItem[] rewards)
        {
            // An empty rewards array creates no page and returns null.
            if (rewards.Length > 0)
            {
                PopReward content = UIPageBase.Create<PopReward>("PopPrefabs/PageRewards");
                foreach (HallUI.HallItem item in rewards)
                {
                    content.AddReward(item);
                }
                content._call = call;
                content.LayoutRewards();
                return content;
            }
            return null;
        }

        public static PopReward ShowReward(CallBack call, string btnTitle, ref List<HallUI.HallItem> list)
        {
            // Copies the list into an array and delegates; the list itself is not changed.
            return ShowReward(call, btnTitle, list.ToArray());
        }
    }
}
