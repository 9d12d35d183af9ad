/*
 * Plays the reel stop: SetResultSprite loads the final symbols from iTypeImgid, and ShowResult
 * starts Moveing for each column, delayed 0.1 seconds per index and sliding to its end position
 * over 0.5 seconds. The coroutine for index 4 schedules GoBackHome 0.9 seconds later. GoBackHome
 * copies the result sprites onto TurnControl's items, resets the columns, sets state 3, shows
 * winning lines and picks sound and effect by the win-to-bet ratio. With no win it ends the round
 * itself; otherwise ResultManager's HideText does after the display.
 */
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;


namespace GoldenDragon
{
    public class ShowTurnResult : MonoBehaviour
    {
        public static ShowTurnResult instance;
        public Transform[] endPositions;
        public Transform[] homePositions;
        public GameObject[] lines;

        public Image[] resultImages;
        private void Awake()
        {
            instance = this;
        }
        public void SetResultSprite()
        {
            for (int i = 0; i < resultImages.Length; i++)
            {
                // Symbol ids count from 1: id 1 uses cardSprites[0]. iTypeImgid needs as many
                // entries as resultImages.
                resultImages[i].sprite = TurnControl.instance.cardSprites[HNSingleton<GameConfig>.Instance.iTypeImgid[i] - 1];
            }
        }
        public IEnumerator Moveing(int index)
        {
            // Example: column 3 waits 0.3 seconds before moving.
            yield return new WaitForSeconds(0.1f * index);
            Hashtable args = new Hashtable();
            args.Add("position", endPositions[index].position);
            args.Add("easeType", iTween.EaseType.easeOutBack);
            args.Add("time", 0.5f);
            // Only index 4 schedules GoBackHome: it starts at 0.4 seconds, ends its move at 0.9
            // and triggers GoBackHome at 1.3, so lines needs at least five entries.
            if (index == 4)
            {
                Invoke("GoBackHome", 0.9f);
            }
            iTween.MoveTo(lines[index], args);
        }
        /// <summary>
        /// 回家
        /// </summary>
        public void GoBackHome()
        {
            HNSingleton<GameConfig>.Instance.GameState = 3;
            HNSingleton<GameConfig>.Instance.changeState = false;
            for (int i = 0; i < TurnControl.instance.resultItems.Length; i++)
            {
                TurnControl.instance.resultItems[i].sprite = resultImages[i].sprite;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].transform.position = homePositions[i].position;
            }
            for (int i = 0; i < TurnControl.instance.turnItems.Length; i++)
            {
                TurnControl.instance.turnItems[i].SetActive(true);
            }
            GoldenDragonAudioManager.instance.PlayStopAudio();
            TurnControl.instance.SetStop(true);
            LineControl.instance.ShowResultLines(HNSingleton<GameConfig>.Instance.iEndLines);
            if (HNSingleton<GameConfig>.Instance.iFreeGames == 10)
            {
                GoldenDragonAudioManager.instance.PlayLuckyAudio();
            }
            // A pool win alone, with iWinMoney 0, still takes this branch.
            if (HNSingleton<GameConfig>.Instance.iWinMoney > 0 || HNSingleton<GameConfig>.Instance.iWinPond > 0)
            {
                GameStateUIControl.instance.BigOrSmallButton.interactable = true;
                ResultManager.instance.ShowText(HNSingleton<GameConfig>.Instance.iWinMoney);
                // The win stays in iWinMoney for the double-up; BeginTurn or the double-up's take
                // adds it to iMoney.
                GameUIControl.instance.SetMoney();
                // Example: a win of 400 on a bet of 40 gives 10 and the super effect; 200 on 40
                // gives 5 and the big effect below.
                if (HNSingleton<GameConfig>.Instance.iWinMoney / HNSingleton<GameConfig>.Instance.BetNum >= 10)
                {
                    GoldenDragonAudioManager.instance.PlayBigWinAudio();
                    ResultManager.instance.ShowSuperWinEffect();
                }
                // A pool win takes the place of the big-win effect; ShowPonds also shows the super
                // effect.
                if (HNSingleton<GameConfig>.Instance.iWinPond > 0)
                {
                    ResultManager.instance.ShowPonds();
                }
                else if (HNSingleton<GameConfig>.Instance.iWinMoney / HNSingleton<GameConfig>.Instance.BetNum >= 4 && HNSingleton<GameConfig>.Instance.iWinMoney / HNSingleton<GameConfig>.Instance.BetNum < 10)
                {
                    GoldenDragonAudioManager.instance.PlayBigWinAudio();
                    ResultManager.instance.ShowbigWinEffect();
                }
                else
                {
                    GoldenDragonAudioManager.instance.PlayWinAudio();
                }
            }
            else
            {
                // With no win the round ends at once instead of after HideText's three-second
                // display.
                HNSingleton<GameConfig>.Instance.GameState = 5;
                HNSingleton<GameConfig>.Instance.changeState = false;
                if (HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    TurnControl.instance.BeginTurn();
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
