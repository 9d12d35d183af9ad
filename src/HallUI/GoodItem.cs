/*
 * Shows one diamond package in the shop. Init stores the Goods and looks up child widgets once,
 * Show writes the price text and picks a diamond icon by price tier, and the buy button hands the
 * package to PayControl.SelectedItem.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GarreTro;
using Tools;

namespace HallUI
{
    public class GoodItem : MonoBehaviour
    {
        Text Content;
        Button buyButton;

        Goods good;

        RectTransform self;

        bool _Inited;

        Image DiamondIcon;

        private void FindChild()
        {
            // Repeated Init calls skip the lookups here and don't add Buy to the button a second
            // time.
            if (_Inited)
                return;
            self = (RectTransform)transform;
            Content = transform.Find("Content").GetComponent<Text>();
            buyButton = transform.Find("BuyButton ").GetComponent<Button>();
            DiamondIcon = transform.Find("Diamond").GetComponent<Image>();
            _Inited = true;

            buyButton.onClick.AddListener(Buy);
        }


        public void Init(Goods g)
        {
            FindChild();
            good = g;
        }

        public void Show()
        {
            int iconIndex = 1;
            // Upper bounds are exclusive here: PayRMB 10 gives tier 2 and 30 gives tier 3. The
            // sprite icon_daimond_N is loaded from hall/others.
            if (good.PayRMB < 10)
            {
                iconIndex = 1;
            }
            else if (good.PayRMB < 20)
            {
                iconIndex = 2;
            }
            else if (good.PayRMB < 50)
            {
                iconIndex = 3;
            }
            else if (good.PayRMB < 100)
            {
                iconIndex = 4;
            }
            else if (good.PayRMB < 300)
            {
                iconIndex = 5;
            }
            else
            {
                iconIndex = 6;
            }

            Content.text = string.Format("价格:￥{0}购买{1}钻石", good.PayRMB, good.PayChip);
            DiamondIcon.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("icon_daimond_"+ iconIndex, "hall/others");
        }


        public void Buy()
        {
            PayControl.Instance.SelectedItem(good);
        }
    }
}
