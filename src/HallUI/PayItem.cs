/*
 * One payment-type option. Awake hides it when PayConfig reports its type unavailable and routes
 * clicks through EventTriggerListener, which passes the type to StoreControl.SelectPay.
 */
using UnityEngine;
using ClientPlat;
using Tools;
using Store;

namespace HallUI
{
    public class PayItem : MonoBehaviour
    {
        public PayType type;

        void Awake()
        {
            if (!HNSingleton<PayConfig>.Instance.IsAvaible(type))
            {
                gameObject.SetActive(false);
            }
            EventTriggerListener listener = EventTriggerListener.Get(gameObject);
            listener.onClick = OnClick;
        }

        void OnClick(GameObject go)
        {
            StoreControl.Instance.SelectPay(type);
        }
    }
}
