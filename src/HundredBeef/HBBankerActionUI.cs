/*
 * Drives the banker button in the HundredBeef game. Awake wires the button on this object to the
 * banker manager, and ShowBankerStatus switches the button's label between its two texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HundredBeef
{
	public class HBBankerActionUI : SingletonMono<HBBankerActionUI>
	{
        Text _shangzhuangText;
        public Transform zhuangStatus;
        Button ShangzhuangBtn;
        void Awake()
        {
            // The label comes from a child named "statusText", and zhuangStatus from a sibling
            // named "ZhuangStatus" under the parent; either lookup throws if that object is
            // absent.
            _shangzhuangText = transform.Find("statusText").GetComponent<Text>();
            zhuangStatus = this.transform.parent.Find("ZhuangStatus");
            ShangzhuangBtn = gameObject.GetComponent<Button>();
            ShangzhuangBtn.onClick.AddListener(ShangZhuangClick);
        }

        void ShangZhuangClick()
        {
            // Every click sends both requests, the apply message first and then the XiaZhuang
            // message.
            Singleton<HBBankerActionUIMgr>.GetInstance.ApplyZhuangSendMsg();
            Singleton<HBBankerActionUIMgr>.GetInstance.XiaZhuangSendMsg();
        }
        /// <summary>
        /// True writes the first label and false writes the second; only the text changes, not the
        /// click handling.
        /// </summary>
        public void ShowBankerStatus(bool isAplly)
        {
            if (isAplly)
            {
                _shangzhuangText.text = "上庄";
            }
            else
            {
                _shangzhuangText.text = "下庄";

            }
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
