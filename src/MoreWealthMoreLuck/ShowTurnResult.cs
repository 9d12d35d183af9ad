/*
 * Plays the end-of-spin line animation and then settles the round. ShowResult starts one Moveing
 * coroutine per line, each 0.2 s after the last, and each tweens its line to its end position with
 * iTween. The coroutine for index 4 schedules GoBackHome. GoBackHome copies the result sprites
 * onto the reel, resets the lines and reel items, and credits GameConfig's winnings to the view.
 * It then either raises the win-panel events or, when nothing was won, sets GameState 5 and starts
 * the next game if auto play is on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace MoreWealthMoreLuck
{
    public class ShowTurnResult : MonoBehaviour
    {

        public GameObject[] lines;
        public Transform[] endPositions;
        public Transform[] homePositions;
        public Image[] resultImages;
        private GDView view;

        void Awake()
        {
            // GDView is expected three parents up the hierarchy; another layout gives null here.
            view = transform.parent.parent.parent.GetComponent<GDView>();
        }

        public void SetResultSprite()
        {
            for (int i = 0; i < resultImages.Length; i++)
            {
                // Image ids start at 1, so id 1 uses cardSprites[0].
                resultImages[i].sprite = GDController.Instance.turnControl.cardSprites[GameConfig.Instance.iTypeImgid[i] - 1];
            }
        }
        public IEnumerator Moveing(int index)
        {
            yield return new WaitForSeconds(0.2f * index);
            Hashtable args = new Hashtable();
            args.Add("position", endPositions[index].position);
            args.Add("easeType", iTween.EaseType.easeOutBack);
            args.Add("time", 0.5f);
            // Only line index 4 schedules settlement, so GoBackHome runs about 0.8 + 0.9 = 1.7 s
            // after ShowResult, and lines needs an element at index 4. Invoke finds the method by
            // its name, so renaming GoBackHome breaks this call without a compile error.
            if (index == 4)
            {
                Invoke("GoBackHome", 0.9f);
            }
            iTween.MoveTo(lines[index], args);
            // The stop sound plays once per line as each one starts moving.
            GoldenDragonAudioManager.instance.PlayStopAudio();
        }
        public void GoBackHome()
        {
            view.SetStop(true);
            GameConfig.Instance.GameState = 3;
            GameConfig.Instance.changeState = false;

            //将停下的结果放置转盘上
            for (int i = 0; i < GDController.Instance.turnControl.resultItems.Length; i++)
            {
                // resultImages must be at least as long as resultItems, since both are read with
                // the same index.
                GDController.Instance.turnControl.resultItems[i].sprite = resultImages[i].sprite;
            }

            if (GameConfig.Instance.iFreeGames > 0)
            {
                GDController.Instance.content.view.FreeCounts = GameConfig.Instance.iFreeGames;
            }
            //线飞回起点
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].transform.position = homePositions[i].position;
            }

            //重新开始转动
            for (int i = 0; i < GDController.Instance.turnControl.turnItems.Length; i++)
            {
                GDController.Instance.turnControl.turnItems[i].SetActive(true);
            }
            GoldenDragonAudioManager.instance.PlayStopAudio();
            GDController.Instance.turnControl.SetStop(true);
            // Example: iMoney 1000, iWinMoney 200 and iWinPond 0 give WinScore 200 and UserMoney
            // 1200, and 1200 is then written back to iMoney as the new base.
            GDController.Instance.view.WinScore = GameConfig.Instance.iWinMoney + GameConfig.Instance.iWinPond;
            GDController.Instance.view.UserMoney = GameConfig.Instance.iMoney + GameConfig.Instance.iWinMoney + GameConfig.Instance.iWinPond;
            GameConfig.Instance.iMoney = GDController.Instance.view.UserMoney;

            // Passes iEndLines with the flag true; TurnControl.Play raises the same event with
            // false when a spin starts.
            EventHandleModel.EventCenter.Instance.TriggerEvent(new CVLinesResult(true, GameConfig.Instance.iEndLines));

            // The lucky sound plays only when the free-game count is exactly 10.
            if (GameConfig.Instance.iFreeGames == 10)
            {
                GoldenDragonAudioManager.instance.PlayLuckyAudio();
            }

            // Sound choice: a pond win plays the big-win sound first, then iWinType 2 or above
            // plays the big-or-small sound, and otherwise the normal win sound plays.
            if (GameConfig.Instance.iWinMoney > 0 || GameConfig.Instance.iWinPond > 0)
            {
                //大中奖面板
                EventHandleModel.EventCenter.Instance.TriggerEvent(new SecondaryWinPanelkResult(GameConfig.Instance.iWinType, GameConfig.Instance.iWinPond + GameConfig.Instance.iWinMoney));
                
                //中奖图案动画显示
                EventHandleModel.EventCenter.Instance.TriggerEvent(new CVWinPosAnimResult(GameConfig.Instance.iHitImg));
                
                //播放中奖音效
                if (GameConfig.Instance.iWinPond > 0)
                {
                    GoldenDragonAudioManager.instance.PlayBigWinAudio();
                }
                else
                {
                    if (GameConfig.Instance.iWinType >= 2)
                    {
                        GoldenDragonAudioManager.instance.PlayBigOrSmallWinAudio();
                    }
                    else
                    {
                        GoldenDragonAudioManager.instance.PlayWinAudio();
                    }
                }
            }
            else
            {
                // With no win, the round ends here; on a win, WinPanel.HidePanel sets the same
                // state and starts auto play instead.
                GameConfig.Instance.GameState = 5;
                GameConfig.Instance.changeState = false;
                if (GameConfig.Instance.IsAuto)
                {
                    GDController.Instance.content.BeginGame();
                }
            }
        }

        public void ShowResult()
        {

            for (int i = 0; i < lines.Length; i++)
            {
                StartCoroutine(Moveing(i));
            }

        }
    }
}
