/*
 * Attaches the top-bar behaviours at startup. In Awake it finds the banker button, banker list,
 * options button and help button by fixed paths under FrontUI/UpUI. It adds HBBankerActionUI,
 * HBBankerListUI, HBOptionUI or HBHelpUI to each one that does not already have it.
 */
using UnityEngine;

namespace HundredBeef
{
    public class HBUpUIController : HBUIBehabior
    {

        Transform btnOpition;
        GameObject _opition;

        Transform _shangzhuang;
        UnityEngine.UI.Text _shangzhuangText;

        public HBUpUIController()
        {


        }

        void Awake()
        {
            // Every path must exist under this transform: Find returns null for a missing path,
            // and the next line dereferences the result.
            Transform ShangzhuangBtn = transform.Find("FrontUI/UpUI/Shangzhuang/ShangzhuangBtn");
            Debug.Log(ShangzhuangBtn.name);
            if (ShangzhuangBtn.GetComponent<HBBankerActionUI>() == null)
            {
                ShangzhuangBtn.gameObject.AddComponent<HBBankerActionUI>();
            }
            Transform list = transform.Find("FrontUI/UpUI/Shangzhuang/list");
            if (list.GetComponent<HBBankerListUI>() == null)
            {
                list.gameObject.AddComponent<HBBankerListUI>();
            }

            // Options Button
            btnOpition = transform.Find("FrontUI/UpUI/BtnOpition");
            if (btnOpition.GetComponent<HBOptionUI>() == null)
            {
                btnOpition.gameObject.AddComponent<HBOptionUI>();
            }

            // Help Button
            Transform _helpBtn = transform.Find("FrontUI/UpUI/Help");
            if (_helpBtn.GetComponent<HBHelpUI>() == null)
            {
                _helpBtn.gameObject.AddComponent<HBHelpUI>();
            }
        }

        void Start()
        {

        }

        void OnDestroy()
        {
        }

    }
}
