/*
 * Shows a spin's outcome: the win amount, a pool image, big and super win effects, and the
 * free-game tip. Each display hides itself after 3 seconds through Invoke by method name, so the
 * method names must match those strings. HideText ends the round by setting state 5 and, in auto
 * mode, starting the next spin. HidePondImage adds the pool win to iMoney.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class ResultManager : MonoBehaviour
    {
        public static ResultManager instance;
        public Text winMoney;
        public GameObject bigWinEffect;
        public GameObject superWinEffect;
        public GameObject[] ponds;
        public GameObject freeGameTip;
        public Text freeGameText;
        private void Start()
        {
            // The instance is set in Start, not Awake, so it is still null during other scripts'
            // Awake.
            instance = this;
            FindMyChild();
        }
        /// <summary>
        /// 免费Tip
        /// </summary>
        private void FindMyChild()
        {
            // The children are found by path, so FreeGameTip and FreeGameTip/Text must exist under
            // this object; they replace any values set in the inspector.
            freeGameTip = transform.Find("FreeGameTip").gameObject;
            freeGameText = transform.Find("FreeGameTip/Text").GetComponent<Text>();
        }
        public void ShowFreeGameTip()
        {
            freeGameTip.SetActive(true);
            freeGameText.text = "免费游戏还剩" + HNSingleton<GameConfig>.Instance.iFreeGames + "次";
        }
        public void HideFreeGameTip()
        {
            freeGameTip.SetActive(false);
        }
        /// <summary>
        /// 本次赢奖
        /// </summary>
        public void ShowText(long win)
        {
            winMoney.gameObject.SetActive(true);
            winMoney.text = win.ToString();
            Invoke("HideText", 3f);
        }
        public void HideText()
        {
            HNSingleton<GameConfig>.Instance.GameState = 5;
            HNSingleton<GameConfig>.Instance.changeState = false;
            winMoney.gameObject.SetActive(false);
            // Auto mode chains the next spin from here, three seconds after a win was shown.
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                TurnControl.instance.BeginTurn();
            }
        }
        /// <summary>
        /// 展示彩金
        /// </summary>
        public void ShowPondImage(int index)
        {
            // ShowPonds passes iPondType minus one, so pond types are counted from 1.
            ponds[index].SetActive(true);
            Invoke("HidePondImage", 3f);
        }
        public void HidePondImage()
        {
            for (int i = 0; i < ponds.Length; i++)
            {
                ponds[i].SetActive(false);
            }
            // The pool win reaches iMoney only when the image hides, three seconds after it
            // showed.
            HNSingleton<GameConfig>.Instance.iMoney += HNSingleton<GameConfig>.Instance.iWinPond;
        }
        public void ShowPonds()
        {
            // This shows the pool amount, not the line win, in the same text. The HideText
            // already armed by GoBackHome is cancelled first, so the round ends once.
            CancelInvoke("HideText");
            ShowText(HNSingleton<GameConfig>.Instance.iWinPond);
            // Example: iPondType 1 shows ponds[0].
            ShowPondImage(HNSingleton<GameConfig>.Instance.iPondType - 1);
            ShowSuperWinEffect();
        }
        /// <summary>
        /// 大奖
        /// </summary>
        public void ShowbigWinEffect()
        {
            bigWinEffect.SetActive(true);
            Invoke("HidebigWinEffect", 3f);
        }
        public void HidebigWinEffect()
        {
            bigWinEffect.SetActive(false);
        }
        public void ShowSuperWinEffect()
        {
            superWinEffect.SetActive(true);
            Invoke("HideSuperWinEffect", 3f);
        }
        public void HideSuperWinEffect()
        {
            superWinEffect.SetActive(false);
        }
        private void Update()
        {

        }
    }
}
