/*
 * Displays one seven-day login reward slot. Assigning Data marks the item dirty, and the next
 * Update redraws it once. The redraw greys every graphic under the root image and shows the finish
 * marker when status is 1, then sets the name-and-count text and the icon.
 */
using HallUI;
using UnityEngine;
using UnityEngine.UI;

namespace RewardsInterface.Login7DaysReward
{
    public class RewardItem : MonoBehaviour
    {
        private MSG_GP_7DAY_LOGIN_ITEM _ItemData;
        public Image _RootImage;
        public Image _ShowIcon;
        public Text _Count;
        public Transform _Finish;
        /// <summary>
        /// Set by the Data setter and cleared in Update, so several assignments within one frame
        /// cause a single redraw.
        /// </summary>
        private bool _Dirty;

        public MSG_GP_7DAY_LOGIN_ITEM Data
        {
            set
            {
                _ItemData = value;
                _Dirty = true;
            }
        }

        void SetReceived(bool bReceived)
        {
            if (_RootImage != null)
            {
                MaskableGraphic[] _MaskableGraphics = _RootImage.GetComponentsInChildren<MaskableGraphic>();
                Color _color = bReceived ? Color.gray : Color.white;
                foreach (MaskableGraphic _Graphic in _MaskableGraphics)
                {
                    _Graphic.color = _color;
                }

                // Inside the _RootImage null check, so the marker is toggled only when a root
                // image is assigned.
                _Finish.gameObject.SetActive(bReceived);
            }
        }

        void ResetDetail()
        {
            _Count.text = CurrencyItem.Name(_ItemData.rewardItemId)+ "x" + UtilsTool.GetMoneyStringByLong(_ItemData.rewardCount);
            _ShowIcon.sprite = IconIDConfig.GetSpriteById(_ItemData.IconID);
        }

        void Awake()
        {
        }

        void Start()
        {
        }

        void Refresh()
        {
            SetReceived(_ItemData.status == 1);
            ResetDetail();
        }

        // Update is called once per frame
        void Update()
        {
            if (_Dirty)
            {
                _Dirty = false;
                Refresh();
            }
        }
    }
}
