/*
 * Shows one route marker that fades in as red or black. Hide deactivates it and makes both images
 * fully transparent, so the next ShowPath fades up from alpha 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RFB
{
    /// <summary>
    /// 龙虎斗历史路线图片展示
    /// </summary>
    public class HistoryPathShow : MonoBehaviour
    {
        public GameObject red;
        public GameObject black;
        public Image redImg;
        public Image blackImg;

        Color alpha0 = new Color(1, 1, 1, 0);

        public void ShowPath(byte data)
        {
            gameObject.SetActive(true);
            SlowShow(data);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            redImg.color = alpha0;
            blackImg.color = alpha0;
        }

        void SlowShow(byte data)
        {
            // 1 fades red in over 0.5 and clears black, 0 does the reverse, and any other value
            // changes neither image.
            if (data == 1 && redImg != null)
            {
                redImg.DOFade(1f, 0.5f);
                blackImg.color = alpha0;
            }
            else if (data == 0 && blackImg != null)
            {
                blackImg.DOFade(1f, 0.5f);
                redImg.color = alpha0;
            }
        }
    }
}
