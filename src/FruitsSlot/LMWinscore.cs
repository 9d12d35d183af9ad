/*
 * Pops up the score just won as a row of up to ten digit images that drifts upward and then
 * vanishes. ShowNumber sets the digits, shows Panel and tweens it 50 units up over 2.5 seconds.
 * When the tween completes, HideNumber hides Panel and puts it back at the position captured in
 * Awake. Instance is set in Awake, so other code can reach it only after this object has woken.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace FruitsSlot
{
    public class LMWinscore : MonoBehaviour
    {
        public static LMWinscore Instance;

        /// <summary>
        /// 管理图片的
        /// </summary>
        private Image[] Numbers = new Image[10];
        private GameObject Panel;
        private LMRateBar RateBar;
        private Vector3 startPos;

        private void Awake()
        {
            Instance = this;
            BindCompnent();
        }
        /// <summary>
        /// 绑定组建，初始化变量
        /// </summary>
        private void BindCompnent()
        {
            Panel = transform.FindChild("Panel").gameObject;
            // Resting position that HideNumber restores after each rise.
            startPos = Panel.transform.localPosition;
            RateBar = transform.parent.FindChild("ItemRate").GetComponent<LMRateBar>();
            for (int i = 0; i < Numbers.Length; i++)
            {
                Numbers[i] = Panel.transform.FindChild("Image" + i.ToString()).GetComponent<Image>();
            }
        }
        /// <summary>
        /// 设置赢得分数，显示
        /// </summary>
        /// <param name="value"></param>
        public void ShowNumber(int value)
        {
            SetNumber(value);
            Panel.SetActive(true);
            //动画效果
            Panel.transform.DOLocalMoveY(Panel.transform.localPosition.y + 50f, 2.5f).OnComplete(() =>
            {
                HideNumber();
            });
        }
        /// <summary>
        /// 设置对应的显示
        /// </summary>
        /// <param name="value"></param>
        private void SetNumber(int value)
        {
            // Same digit mapping as the rate bar but over ten images: 305 shows 3, 0 and 5 on
            // images 0 to 2 and hides images 3 to 9.
            string str = value.ToString();
            for (int i = 0; i < Numbers.Length; i++)
            {
                if (i < str.Length)
                {
                    Numbers[i].sprite = FruitsSlotLocalResourcese.Instance.SmallNumberSprites[int.Parse(str[i].ToString())];
                    Numbers[i].gameObject.SetActive(true);
                }
                else
                {
                    Numbers[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        private void HideNumber()
        {
            Panel.SetActive(false);
            Panel.transform.localPosition = startPos;
        }
    }
}
