/*
 * Displays a multiplier as colored digit sprites. SetRate uses the Single holder for one-digit
 * values and the Double holder for longer ones. It assigns sprites from
 * FiveBlessingLocalResourcese.ColorNumber indexed by digit, shows the holder and starts an endless
 * pulsing scale tween. HideRate stops that tween, restores scale 1 and hides the active holder.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace FiveBlessing
{
    public class ExtraRate : MonoBehaviour
    {
        GameObject Double;
        GameObject Single;
        Image ImageSingle;
        Image[] ImageDouble = new Image[2];
        GameObject SpineGo;
        void Awake()
        {
            BindGameObject();
        }

        private void BindGameObject()
        {
            Double = transform.FindChild("Double").gameObject;
            Single = transform.FindChild("Single").gameObject;
            ImageSingle = Single.transform.FindChild("Num0").GetComponent<Image>();

            for (int i = 0; i < ImageDouble.Length; i++)
            {
                ImageDouble[i] = Double.transform.FindChild("Num" + i).GetComponent<Image>();
            }
        }

        public void SetRate(int rate)
        {
            string temp = rate.ToString();
            if (temp.Length > 1)
            {
                // Only the first two characters are read; for rate 12 the sprites are
                // ColorNumber[1] and ColorNumber[2].
                for (int i = 0; i < ImageDouble.Length; i++)
                {
                    ImageDouble[i].sprite = FiveBlessingLocalResourcese.Instance.ColorNumber[int.Parse(temp[i].ToString())];
                }
                Double.SetActive(true);
            }
            else
            {
                ImageSingle.sprite = FiveBlessingLocalResourcese.Instance.ColorNumber[int.Parse(temp)];
                Single.SetActive(true);
            }

            RateAniamtion(rate);
        }

        public void RateAniamtion(int rate)
        {
            string temp = rate.ToString();
            if (temp.Length > 1)
            {
                // Scales to 1.2 over 0.5 s and back forever (Yoyo with -1 loops) until HideRate
                // calls DOKill.
                Double.transform.DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                Single.transform.DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        public void HideRate()
        {
            if (Single.activeSelf)
            {
                Single.transform.DOKill();
                // DOKill alone would leave the holder at its last animated scale, so the scale is
                // reset before hiding.
                Single.transform.localScale = Vector3.one;
                Single.SetActive(false);
            }
            else if (Double.activeSelf)
            {
                Double.transform.DOKill();
                Double.transform.localScale = Vector3.one;
                Double.SetActive(false);
            }
        }

    }
}
