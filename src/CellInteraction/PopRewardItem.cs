/*
 * Displays one reward's icon and count, refreshing lazily through a dirty flag. SetRewardItem
 * stores the item and marks it dirty, and Update (or Awake, if it is already dirty) calls Refresh
 * to fill the icon and the "x<count>" text.
 */
using UnityEngine;
using HallUI;
using UnityEngine.UI;
using HallDefine;

namespace CellInteraction
{
    public class PopRewardItem : RichBehaver
    {
        HallItem _Item;
        Image _Icon;
        Text _Title;
        bool _bDirty = false;
        Vector3 _position;

        /// <summary>
        /// Only Start reads this value, so the target must be set before the object's first frame;
        /// later assignments do not move it.
        /// </summary>
        public Vector3 Targetpostion
        {
            set
            {
                _position = value;
            }
        }

        bool Dirty
        {
            get { return _bDirty; }
        }

        void Awake()
        {
            _Icon = RichBehaver.SearchChild<Image>(transform, "icon");
            _Title = RichBehaver.SearchChild<Text>(transform, "Text");
            if (_Icon != null)
            {
                _Icon.sprite = null;
                _Icon.gameObject.SetActive(false);
            }
            if (Dirty)
            {
                Refresh();
            }
        }

        void Start()
        {
            transform.localPosition = _position;
        }
        /// <summary>
        /// The flag is cleared first so that a missing item is not retried every frame. The icon
        /// stays hidden when the item has no sprite.
        /// </summary>
        void Refresh()
        {
            _bDirty = false;
            if(_Item==null)
                return;
            if (_Icon != null)
            {
                _Icon.sprite = _Item.GetSprite();
                _Icon.gameObject.SetActive(_Icon.sprite!=null);
            }
            if (_Title != null)
			{
                _Title.text = string.Format("x{0}", UtilsTool.GetMoneyStringByLong(_Item.Count));
			}
        }

        void Update()
        {
            if (Dirty)
            {
                Refresh();
            }
        }

        public void SetRewardItem(HallUI.HallItem item)
        {
            _bDirty = true;
            _Item = item;
        }

        public void SetRewardItem(RewardsInterface.RewardItem item)
        {
            // Converts the other reward type through CurrencyItem.CreateItem and then goes through
            // the same dirty path.
            HallUI.HallItem nitem = HallUI.CurrencyItem.CreateItem(item.item_id, item.icon_id, item.item_count);
            SetRewardItem(nitem);
        }
    }
}
