/*
 * Drives the center result row of the bonus round through the arrays that
 * SmallTurnControl.instance holds. SetResultSprite copies the result ids in
 * GameConfig.smallTurnResult into resultImages as sprites. Moveing snaps result item timeKind - 1
 * to its home position; after the third item it schedules GoBackHome 0.9 seconds later. GoBackHome
 * and ResetTurnImg move the result items back to their born positions and copy their sprites onto
 * some turn items. GoBackHome then clears the stored ids through ShowAwardEffect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class SmallShowResult : MonoBehaviour
    {
        public static SmallShowResult instance;
        /// <summary>
        /// 结果的框的Transform数组
        /// </summary>
        private Transform[] endPositions;
        /// <summary>
        /// 单个小结果的Transform数组
        /// </summary>
        [HideInInspector]
        public GameObject[] lines = new GameObject[9];
        /// <summary>
        /// 单个小结果的Transform数组
        /// </summary>
        private Transform[] homePositions;
        /// <summary>
        /// 中间闪光的组合
        /// </summary>
        public Image[] resultImages;
        private int num;

        private void Awake()
        {
            instance = this;
        }
        /// <summary>
        /// 设置结果数据
        /// </summary>
        public void SetResultSprite()
        {
            // Sets one sprite per result item, taken from FruitSlotSprites by the ids in
            // smallTurnResult; resultImages and smallTurnResult need at least that many entries.
            for (int i = 0; i < SmallTurnControl.instance.resultItems.Length; i++)
            {
                resultImages[i].sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Tools.HNSingleton<GameConfig>.Instance.smallTurnResult[i]];
            }
        }
        /// <summary>
        /// 移动中间小结果的位置
        /// </summary>
        /// <param name="timeKind"></param>
        public void Moveing(int timeKind)
        {
            // timeKind is a 1-based result item number; the stop sound plays for any positive
            // value.
            if (timeKind > 0)
            {
                FruitsSlotLocalResourcese.Instance.PlayStop();
            }
            SmallTurnControl.instance.resultItems[timeKind - 1].transform.localPosition = SmallTurnControl.instance.homeTransforms[timeKind - 1].localPosition;
            // The third item completes the row, so only it schedules GoBackHome.
            if (timeKind == 3)
            {
                Invoke("GoBackHome", 0.9f);
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void ResetTurnImg()
        {
            for (int i = 0; i < SmallTurnControl.instance.resultItems.Length; i++)
            {
                SmallTurnControl.instance.resultItems[i].transform.localPosition = SmallTurnControl.instance.bornTransforms[i].localPosition;
            }
            int num = 0;
            for (int j = 0; j < SmallTurnControl.instance.turnItems.Length; j++)
            {
                SmallTurnControl.instance.turnItems[j].SetActive(true);
                // Copies result sprites onto turn items whose index is not a multiple of 3, four
                // at most: items 1, 2, 4 and 5 get result items 0 to 3.
                if (j % 3 > 0 && num < 4)
                {
                    SmallTurnControl.instance.turnItems[j].GetComponent<Image>().sprite = SmallTurnControl.instance.resultItems[num].sprite;
                    num++;
                }
            }
        }
        /// <summary>
        /// 返回
        /// </summary>
        public void GoBackHome()
        {
            for (int i = 0; i < SmallTurnControl.instance.resultItems.Length; i++)
            {
                SmallTurnControl.instance.resultItems[i].transform.localPosition = SmallTurnControl.instance.bornTransforms[i].localPosition;
            }
            int num = 0;
            for (int j = 0; j < SmallTurnControl.instance.turnItems.Length; j++)
            {
                SmallTurnControl.instance.turnItems[j].SetActive(true);
                // Here the odd turn items take the result sprites: items 1, 3, 5 and 7 get result
                // items 0 to 3, which puts result item i on turn item 2 * i + 1, the item Paoma
                // scales on a win.
                if (j % 2 > 0 && num < 4)
                {
                    SmallTurnControl.instance.turnItems[j].GetComponent<Image>().sprite = SmallTurnControl.instance.resultItems[num].sprite;
                    num++;
                }
            }
            StartCoroutine(ShowAwardEffect());
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearData()
        {
            // Zeroes the first four entries, so smallTurnResult must hold at least four.
            for (int i = 0; i < 4; i++)
            {
                Tools.HNSingleton<GameConfig>.Instance.smallTurnResult[i] = 0;
            }
        }
        /// <summary>
        /// 小玛利获胜效果
        /// </summary>
        /// <returns></returns>
        public IEnumerator ShowAwardEffect()
        {
            // Clearing runs after GoBackHome has copied the sprites, so the shown result stays
            // while the stored ids are reset for the next round.
            ClearData();
            yield return null;
        }
    }
}
