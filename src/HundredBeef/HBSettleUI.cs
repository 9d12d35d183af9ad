/*
 * Caches the settlement panel and its four score Text components when the object wakes. It fills
 * in and shows the panel on request, and hides it three seconds after a hide request. Lookups use
 * fixed child paths under this object, and a missing node or component is logged as an error.
 * SetSettleMentUI skips any Text that is null but expects the panel root to have been found.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;





namespace HundredBeef
{
    public class HBSettleUI : SingletonMono<HBSettleUI>
    {
        private static HBSettleUI Instance;
        //自己输赢结果
        private UnityEngine.UI.Text SelfWinText;
        //自己返还
        private UnityEngine.UI.Text SelfBackText;
        //庄家输赢结果
        private UnityEngine.UI.Text BankerWinText;
        //庄家返还
        private UnityEngine.UI.Text BankerBackText;

        //结算面板
        private Transform SettleMent;

        private static readonly object syslock = new object();

        private void Awake()
        {
            // Each of the four lookups follows the same steps: find the child by path, log if it
            // is absent, fetch its Text, then log if that is absent. Text_Line2 supplies the Self
            // fields and Text_Line3 the Banker fields.
            Transform uiTranform = transform.Find("SettleUI_context/Text_Line2/Score_Text");
            //确保该Gameobject实例不为Null
            if (uiTranform == null)
            {
                Debug.LogError("No Such Object");
            }
            //获取Gameobject下的指定组件  uiTranfrm.gameObject.GetComponent<自定义脚本类型名>
            this.SelfWinText = uiTranform.GetComponent<Text>();
            //代码容错处理 确保该组件不为null
            if (SelfWinText == null)
           {
                Debug.LogError("No Such Component");
           }

           uiTranform = transform.Find("SettleUI_context/Text_Line2/ReturnScore_Text");
           //确保该Gameobject实例不为Null
           if (uiTranform == null)
           {
                Debug.LogError("No Such Object");
           }
           //获取Gameobject下的指定组件  uiTranfrm.gameObject.GetComponent<自定义脚本类型名>
           this.SelfBackText = uiTranform.GetComponent<Text>();
           //代码容错处理 确保该组件不为null
           if (SelfBackText == null)
            {
               Debug.LogError("No Such Component");
            }

           uiTranform = transform.Find("SettleUI_context/Text_Line3/Score_Text");
           //确保该Gameobject实例不为Null
           if (uiTranform == null)
           {
               Debug.LogError("No Such Object");
           }
           //获取Gameobject下的指定组件  uiTranfrm.gameObject.GetComponent<自定义脚本类型名>
           this.BankerWinText = uiTranform.GetComponent<Text>();
           //代码容错处理 确保该组件不为null
           if (BankerWinText == null)
           {
               Debug.LogError("No Such Component");
           }

            uiTranform = transform.Find("SettleUI_context/Text_Line3/ReturnScore_Text");
           //确保该Gameobject实例不为Null
           if (uiTranform == null)
            {
               Debug.LogError("No Such Object");
            }
            //获取Gameobject下的指定组件  uiTranfrm.gameObject.GetComponent<自定义脚本类型名>
            this.BankerBackText = uiTranform.GetComponent<Text>();
           //代码容错处理 确保该组件不为null
           if (BankerBackText == null)
            {
                Debug.LogError("No Such Component");
            }

            this.SettleMent = transform.Find("SettleUI_context");
            //确保该Gameobject实例不为Null
            if (SettleMent == null)
            {
                Debug.LogError("No Such Object");
            }
        }

        /// <summary>
        /// 激活结算面板
        /// </summary>
        public void SetSettleMentUI(string self_win = "",string self_back = "",string banker_win = "", string banker_back = "")
        {
            // The panel is activated before the texts are set. All four arguments default to empty
            // strings, so any text not passed is cleared.
            if (!this.SettleMent.gameObject.activeSelf)
            {
                this.SettleMent.gameObject.SetActive(true);
            }

            if (this.SelfWinText != null)
            {
                this.SelfWinText.text = self_win;
            }
            if (this.SelfBackText != null)
            {
                this.SelfBackText.text = self_back;
            }

            if (this.BankerWinText != null)
            {
                this.BankerWinText.text = banker_win;
            }
            if (this.BankerBackText != null)
            {
                this.BankerBackText.text = banker_back;
            }

            
        }

        /// <summary>
        /// 关闭结算面板
        /// </summary>
        public void HideSettleMentUI()
        {
            // Invoke finds the method by name, so this string must match WaitToHideSettelMentUI
            // exactly. A later SetSettleMentUI does not cancel a pending hide, so a panel shown
            // again within three seconds is still hidden when the timer runs out.
            Invoke("WaitToHideSettelMentUI", 3f);
        }

        private void WaitToHideSettelMentUI()
        {
            // The activeSelf check means extra scheduled hides change nothing.
            if (this.SettleMent.gameObject.activeSelf)
            {
                this.SettleMent.gameObject.SetActive(false);
            }   
        }
    }
}
