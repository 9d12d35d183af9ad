/*
 * Plays the jackpot display. ShowCaijinPanel plays the Bonus sound and the particles, writes
 * GameConfig.iWinMoney into the digit images, and starts the panel and background tweens. Five
 * seconds later HideCaijinPanel credits the win through ShowResult.GetMoney and resets the
 * display. The numbers and numSprits arrays are assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Slots
{
    public class CaijinPanel : MonoBehaviour
    {
        public static CaijinPanel Instance;

        public Image[] numbers;

        public Sprite[] numSprits;

        public GameObject caijinPanel;

        public ParticleSystem caijin;

        public Image caijinBG;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {

        }


        public void ShowCaijinPanel()
        {
            AudioClip bonusSound = ResourcesLoader.instance.LoadAudioClip("Bonus");
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(bonusSound);

            caijinBG.enabled = true;
            caijin.gameObject.SetActive(true);
            caijin.Play();
            ShowNumberImg();
            //延时然后把赢的钱加到身上
            this.Invoke("HideCaijinPanel", 5f);
        }

        void ShowNumberImg()
        {
            string winScore = Tools.HNSingleton<GameConfig>.Instance.iWinMoney.ToString();
            // Only as many images as the amount has digits are set, so numbers must hold at least
            // that many; 1200 fills the first four.
            for (int i = 0; i < winScore.Length; i++)
            {
                numbers[i].sprite = numSprits[int.Parse(winScore[i].ToString())];
                numbers[i].gameObject.SetActive(true);
            }
            caijinPanel.SetActive(true);
            // The panel grows to double size over 4 seconds while the background pulses in six
            // 0.2-second yoyo loops, about 1.2 seconds in all, and ends back at its starting
            // scale.
            caijinPanel.transform.DOScale(2f, 4f);
            caijinBG.transform.DOScale(2f, 0.2f).SetLoops(6, LoopType.Yoyo);
        }
        void HideNumberImg()
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }
            // The scale is reset here because the tween in ShowNumberImg leaves the panel at
            // double size.
            caijinPanel.transform.localScale = Vector3.one;
            caijinPanel.SetActive(false);
            caijin.gameObject.SetActive(false);
            caijinBG.enabled = false;
        }

        public void HideCaijinPanel()
        {
            ShowResult.instance.GetMoney();
            HideNumberImg();
        }
    }
}
