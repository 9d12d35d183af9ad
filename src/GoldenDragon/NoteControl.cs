/*
 * Rotates a one-line hint every two seconds, chosen by GameConfig.GameState. States 1 and 5 show
 * the free-game count or a random hint, state 2 shows the spinning text, state 3 shows the result
 * text, and state 4 leaves the text as it is. CheckFinishText also shows or hides ResultManager's
 * free-game tip.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class NoteControl : MonoBehaviour
    {
        public static NoteControl instance;
        public Text noteText;
        /// <summary>
        /// Seconds since the last text change; Update resets it to 0 after each check.
        /// </summary>
        float currtTime;
        string[] betStrings;
        float time = 2f;
        string resultStrings = "你真幸运!";
        string turnStrings = "祝你好运!";
        private void Awake()
        {
            instance = this;
            SetStrings();
        }
        /// <summary>
        /// 游戏进入前
        /// </summary>
        public void SetStrings()
        {
            // Six hints, matching the Random.Range(0, 6) calls, whose integer upper bound is
            // exclusive and so picks 0 to 5.
            betStrings = new string[] { "请点击开始!", "免费游戏可以重复赢取", "三个累积彩金,发发发", "五个金龙赢取1000倍", "三个金凤凰出现时赢取10次免费游戏", "金龙是百搭,可以代替除铜钱和金凤凰以外的任何图标" };
        }
        /// <summary>
        /// 公布结果
        /// </summary>
        public void CheckResultText()
        {
            // Any win this round shows the lucky text; otherwise a random hint is picked.
            if (HNSingleton<GameConfig>.Instance.iWinMoney > 0)
            {
                noteText.text = resultStrings;
            }
            else
            {
                noteText.text = betStrings[Random.Range(0, 6)];
            }
        }
        /// <summary>
        /// 游戏结束
        /// </summary>
        public void CheckFinishText()
        {
            if (HNSingleton<GameConfig>.Instance.iFreeGames>0)
            {
                // Example: with 3 free games left the text reads "还有3次免费游戏,请点击开始!".
                noteText.text = ("还有" + HNSingleton<GameConfig>.Instance.iFreeGames+ "次免费游戏,请点击开始!");
                ResultManager.instance.ShowFreeGameTip();
            }
            else
            {
                ResultManager.instance.HideFreeGameTip();
                noteText.text = betStrings[Random.Range(0, 6)];
            }
        }
        /// <summary>
        /// 滚动中
        /// </summary>
        public void CheckMarqueeText()
        {
            noteText.text = turnStrings;
        }
        private void Update()
        {
            currtTime += Time.deltaTime;

            // The text follows a state change only at the next check, so it can lag by up to two
            // seconds.
            if (currtTime >= time)
            {
                switch (HNSingleton<GameConfig>.Instance.GameState)
                {
                    case 1:
                        CheckFinishText();
                        break;
                    case 2:
                        CheckMarqueeText();
                        break;
                    case 3://公布结果
                        CheckResultText();
                        break;
                    case 4:

                        break;
                    case 5:
                        CheckFinishText();
                        break;

                    default:
                        break;
                }
                currtTime = 0;
            }
        }
    }
}
