/*
 * Finds six child effects, "chouma0" to "chouma5", and shows at most one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class DownUIRightBg : SingletonMono<DownUIRightBg>
    {
        Transform[] coinTypeEffs = new Transform[6];

        void Awake()
        {
            for (int i = 0; i < 6; i++)
            {
                coinTypeEffs[i] = this.transform.Find("chouma" + i);
                if (coinTypeEffs[i] == null)
                {
                    Debug.LogError("No Such Object");
                }
            }
        }

        /// <summary>
        /// 显示押筹特效
        /// </summary>
        public void ShowCoinTypeEffect(int index)
        {
            // Activates only the child at index and deactivates all the others. An index outside 0
            // to 5 therefore hides all six.
            for (int i = 0; i < 6; i++)
            {
                if (i == index)
                {
                    coinTypeEffs[i].gameObject.SetActive(true);
                }
                else
                {
                    coinTypeEffs[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
