/*
 * Keeps the bet line count in GameConfig.BetLineNum between 1 and 25 and mirrors it on the
 * buttons, line graphics and lineNumText. ButtonClickFun applies a count: it lights the first tag
 * buttons, shows their lines unless the reels are turning, grays the rest and asks BottomUIControl
 * to recompute the bet. The add and cut buttons wrap around, and all three changes are refused
 * while free games remain. After a spin ShowResultLines shows the winning lines, and HideLines
 * clears them when the next spin starts.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class LineControl : MonoBehaviour
    {
        public static LineControl instance;
        public GameObject[] lines;
        public Button[] btns;
        public Sprite[] lightSprites;
        public Sprite[] graySprites;
        public Text lineNumText;
        private void Awake()
        {
            instance = this;
            // During free games ButtonClickFun returns at once, so the next line still sets the
            // text on wake.
            ButtonClickFun(HNSingleton<GameConfig>.Instance.BetLineNum);
            lineNumText.text = HNSingleton<GameConfig>.Instance.BetLineNum.ToString();
        }
        /// <summary>
        /// 开始游戏隐藏玩法Line
        /// </summary>
        public void HideLines()
        {
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].SetActive(false);
            }
        }
        /// <summary>
        /// 奖励Line
        /// </summary>
        public void ShowResultLines(int[] resultArray)
        {
            // resultArray needs at least lines.Length entries; a nonzero entry shows that line,
            // and lines already shown are left on until HideLines.
            for (int i = 0; i < lines.Length; i++)
            {
                if (resultArray[i] != 0)
                {
                    lines[i].SetActive(true);
                }
            }
        }
        /// <summary>
        /// 设置下注线
        /// </summary>
        public void ButtonClickFun(int tag)
        {
            if (HNSingleton<GameConfig>.Instance.iFreeGames > 0)
            {
                return;
            }
            HNSingleton<GameConfig>.Instance.BetLineNum = tag;
            lineNumText.text = HNSingleton<GameConfig>.Instance.BetLineNum.ToString();
            for (int i = 0; i < btns.Length; i++)
            {
                // Example: tag 3 lights buttons 0, 1 and 2 and grays and hides all later ones.
                if (tag - 1 >= i)
                {
                    btns[i].GetComponent<Image>().sprite = lightSprites[i];
                    // In state 2 the reels are turning, so the buttons still light but their lines
                    // stay hidden.
                    if (HNSingleton<GameConfig>.Instance.GameState!=2)
                    {
                        lines[i].SetActive(true);
                    }
                }
                else
                {
                    btns[i].GetComponent<Image>().sprite = graySprites[i];
                    lines[i].SetActive(false);
                }
            }
            // This covers the call from Awake, when BottomUIControl.instance may still be unset.
            if(BottomUIControl.instance != null)
            {
                BottomUIControl.instance.RefreshBetNum();
            }
            
        }
        /// <summary>
        /// 加注线
        /// </summary>
        public void AddBtnFun()
        {
            if (HNSingleton<GameConfig>.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            // The count wraps from 25 back to 1.
            if (HNSingleton<GameConfig>.Instance.BetLineNum < 25)
            {
                HNSingleton<GameConfig>.Instance.BetLineNum++;
            }
            else
            {
                HNSingleton<GameConfig>.Instance.BetLineNum = 1;
            }
            lineNumText.text = HNSingleton<GameConfig>.Instance.BetLineNum.ToString();
            ButtonClickFun(HNSingleton<GameConfig>.Instance.BetLineNum);
        }
        public void CutBtnFun()
        {
            if (HNSingleton<GameConfig>.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            // The count wraps from 1 up to 25.
            if (HNSingleton<GameConfig>.Instance.BetLineNum > 1)
            {
                HNSingleton<GameConfig>.Instance.BetLineNum--;
            }
            else
            {
                HNSingleton<GameConfig>.Instance.BetLineNum = 25;
            }
            lineNumText.text = HNSingleton<GameConfig>.Instance.BetLineNum.ToString();
            ButtonClickFun(HNSingleton<GameConfig>.Instance.BetLineNum);
        }
    }
}
