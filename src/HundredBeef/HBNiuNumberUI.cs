/*
 * Shows a niu value image, and for the top value an effect, for each of five areas. Awake caches
 * the niuNum image, the area root and the niuniu effect from Area0 to Area4. ShowNumberUI or
 * ShowNumberUIReload must run first, because they store the shape array that ShowAreaNiu and
 * PlayAudioNiuJi index by area. HideNiuNumberUI hides everything and clears GameConfig.paiAllShow.
 */
using UnityEngine;
using HundredBeef;
using UnityEngine.UI;

namespace HundredBeef
{
    public class HBNiuNumberUI : SingletonMono<HBNiuNumberUI>
    {
        private bool isCanShow;

        //5种牌的数值
        private int[] paiNiuJi;

        //区域牛数图片
        private Image[] niuImg = new Image[5];

        //区域牛数位置
        private Transform[] NiuAreas = new Transform[5];

        //niu特效
        private Transform[] niuEffects = new Transform[5];

        void Awake()
        {
            Transform temp = null;
            for (int i = 0; i < 5; i++)
            {
                temp = transform.Find("Area" + i + "/niuNum");
                if (temp == null)
                {
                    Debug.LogError("No Such Object");
                }
                niuImg[i] = temp.GetComponent<Image>();
                if (niuImg[i] == null)
                {
                    Debug.LogError("No Such Component");
                }

                NiuAreas[i] = transform.Find("Area" + i);
                if (NiuAreas[i] == null)
                {
                    Debug.LogError("No Such Object");
                }

                niuEffects[i] = transform.Find("Area" + i + "/niuniu");
                if (niuEffects[i] == null)
                {
                    Debug.LogError("No Such Object");
                }
            }
        }

        public void ShowNumberUI(int[] paiShape)
        {
            paiNiuJi = paiShape;
            // This only sets the sprites, and paiShape may hold at most five entries. Areas stay
            // hidden until ShowAreaNiu activates them one at a time.
            for (int i = 0; i < paiShape.Length; i++)
            {
                niuImg[i].sprite = HBGamePlay.Instance.NiuNumSpr[GetPaiP(paiShape[i])];
            }
        }

        public void ShowNumberUIReload(int[] paiShape)
        {
            paiNiuJi = paiShape;
            // Every area, and every value-10 effect, is activated at once here, so paiShape must
            // hold at least five entries.
            for (int i = 0; i < 5; i++)
            {
                niuImg[i].sprite = HBGamePlay.Instance.NiuNumSpr[GetPaiP(paiShape[i])];
                NiuAreas[i].gameObject.SetActive(true);
                if (GetPaiP(paiShape[i]) == 10)
                {
                    niuEffects[i].gameObject.SetActive(true);
                }
            }
        }

        public void PlayAudioNiuJi(int areaID)
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(HBGamePlay.Instance.NiuNumClip[GetPaiP(paiNiuJi[areaID])], false, 0.8f);
        }

        public void ShowAreaNiu(int iareaID)
        {
            if (!NiuAreas[iareaID].gameObject.activeSelf)
            {
                NiuAreas[iareaID].gameObject.SetActive(true);
            }
            if (GetPaiP(paiNiuJi[iareaID]) == 10)
            {
                niuEffects[iareaID].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Turns a shape code into an index into HBGamePlay's NiuNumSpr and NiuNumClip by
        /// subtracting 1000 and capping at 10. For example, 1007 gives 7 and 1012 gives 10. Index
        /// 10 is also the case that turns on the niuniu effect.
        /// </summary>
        private int GetPaiP(int paiShape)
        {
            int paiP = paiShape - 1000;
            if (paiP > 10)
                paiP = 10;

            return paiP;
        }

        /// <summary>
        /// Hides the niu UI.
        /// </summary>
        public void HideNiuNumberUI()
        {
            for (int i = 0; i < 5; i++)
            {
                NiuAreas[i].gameObject.SetActive(false);
                niuEffects[i].gameObject.SetActive(false);
            }
            // Clearing paiAllShow drops the card transforms that HBPaiMode recorded for flipping,
            // so the next round starts with none.
            Singleton <GameConfig>.GetInstance.paiAllShow.Clear();
        }
    }
}
