/*
 * On Awake, attaches the exchange, settlement and rotate-number components to their nodes under
 * FrontUI.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class Forest_FrontUIController : MonoBehaviour
    {

        void Awake()
        {
            transform.Find("FrontUI/ExchangeChips").gameObject.AddComponent<Forest_ExchangeChip>();
            transform.Find("FrontUI/SettleUI").gameObject.AddComponent<Forest_SettleUI>();
            transform.Find("FrontUI/ShowRotateNum").gameObject.AddComponent<Forest_ShowRotateNum>();
        }
        private void Update()
        {
        }
    }
}
