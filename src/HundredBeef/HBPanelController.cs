/*
 * On Awake, adds an HBSettleUI component to FrontUI/PanelUI/SettleUI under this object if that
 * child has none yet, so the settlement panel script is present.
 */
using UnityEngine;

namespace HundredBeef
{
    public class HBPanelController : MonoBehaviour
    {
        private void Awake()
        {
            Transform uiTranform = transform.Find("FrontUI/PanelUI");
            if (uiTranform.Find("SettleUI").GetComponent<HBSettleUI>() == null)
            {
                uiTranform.Find("SettleUI").gameObject.AddComponent<HBSettleUI>();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
