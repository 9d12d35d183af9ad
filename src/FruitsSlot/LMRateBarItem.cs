/*
 * Shows a number of up to three decimal digits on three images named Rate/Image1 to Rate/Image3,
 * with one small-number sprite per digit.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FruitsSlot
{
    public class LMRateBarItem : MonoBehaviour
    {

        /// <summary>
        /// 显示数字的数组
        /// </summary>
        private Image[] Number;
        private LMRateBar parent;

        private void Awake()
        {
            Init();
            BindGameObjet();
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        private void Init()
        {
            // Fixed at three slots, so SetValue shows at most three digits.
            Number = new Image[3];
        }

        /// <summary>
        /// 绑定组建
        /// </summary>
        private void BindGameObjet()
        {
            parent = transform.parent.GetComponent<LMRateBar>();
            for (int i = 0; i < Number.Length; i++)
            {
                Number[i] = transform.FindChild("Rate/Image" + (i + 1).ToString()).GetComponent<Image>();
            }
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(int value)
        {
            // Digits fill the images left to right and unused images are hidden. For 25, the first
            // image gets sprite 2, the second gets 5 and the third is hidden; for 1234 only 1, 2
            // and 3 are shown.
            string str = value.ToString();
            for (int i = 0; i < Number.Length; i++)
            {
                if (i < str.Length)
                {
                    Number[i].sprite = FruitsSlotLocalResourcese.Instance.SmallNumberSprites[int.Parse(str[i].ToString())];
                    Number[i].gameObject.SetActive(true);
                }
                else
                {
                    Number[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
