/*
 * Fills four banker labels under this object: the banker's name, achievement, money and the
 * "JuNumber" value. Awake finds the child Text components by name and caches them, so it must run
 * before either setter; until then the fields are null and the setters change nothing. The
 * four-argument overload rewrites all four labels. The one-string overload updates only the
 * achievement label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class BankerInfoUI : SingletonMono<BankerInfoUI> {

        /// <summary>
        /// Cached in Awake from the children "BankerName", "Achievement", "Money" and "JuNumber".
        /// </summary>
        UnityEngine.UI.Text BankerNameText;
        UnityEngine.UI.Text AchieveText;
        UnityEngine.UI.Text MoneyText;
        UnityEngine.UI.Text JuText;

        void Awake()
        {
            // Find with a plain name only looks at direct children of this object.
            Transform transform = this.transform.Find("BankerName");
            if (transform == null)
            {
                Debug.LogError("No Such Object");
            }
            BankerNameText = transform.GetComponent<UnityEngine.UI.Text>();
            if (BankerNameText == null)
            {
                Debug.LogError("No Such Component");
            }

            transform = this.transform.Find("Achievement");
            if (transform == null)
            {
                Debug.LogError("No Such Object");
            }
            AchieveText = transform.GetComponent<UnityEngine.UI.Text>();
            if (AchieveText == null)
            {
                Debug.LogError("No Such Component");
            }

            transform = this.transform.Find("Money");
            if (transform == null)
            {
                Debug.LogError("No Such Object");
            }
            MoneyText = transform.GetComponent<UnityEngine.UI.Text>();
            if (MoneyText == null)
            {
                Debug.LogError("No Such Component");
            }

            transform = this.transform.Find("JuNumber");
            if (transform == null)
            {
                Debug.LogError("No Such Object");
            }
            JuText = transform.GetComponent<UnityEngine.UI.Text>();
            if (JuText == null)
            {
                Debug.LogError("No Such Component");
            }
        }

        //设置庄家信息
        public void SetBackerInfoUI(string name = "", string achieve = "", string money = "", int juN = 0)
        {
            // Each label is null-checked on its own, so a missing one is skipped while the others
            // are still written.
            if (BankerNameText != null)
            {
                BankerNameText.text = name;
            }
            if (AchieveText != null)
            {
                AchieveText.text = achieve;
            }
            if (MoneyText != null)
            {
                MoneyText.text = money;
            }
            if (JuText != null)
            {
                // Zero shows as a blank label rather than "0": juN = 0 gives "", juN = 12 gives
                // "12". A call with no arguments uses every default and so clears all four labels.
                if (juN == 0)
                {
                    JuText.text = string.Empty;
                }
                else
                {
                    JuText.text = juN.ToString();
                }
            }
        }

        // 广播庄家信息
        public void SetBackerInfoUI(string achieve)
        {
            // A call with a single string binds to this overload, not the four-parameter one, so
            // SetBackerInfoUI("x") leaves the name, money and the "JuNumber" label unchanged.
            if (AchieveText != null)
            {
                AchieveText.text = achieve;
            }
            
        }
    }
}
