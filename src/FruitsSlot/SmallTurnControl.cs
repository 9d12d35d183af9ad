/*
 * Shared holder for the center reel's transforms and images, which SmallShowResult and LittleView
 * reach through the static instance. Awake gives every turn item a random fruit sprite. Play sets
 * each turn item's SmallTurnItemControl moving and resets its turn count. StopTurn stops each
 * item, then calls ResetTurnImg to move the result items back and copy their sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class SmallTurnControl : MonoBehaviour
    {
        public static SmallTurnControl instance;
        /// <summary>
        /// 结果框起点与终点的数组
        /// </summary>
        public Transform[] bornTransforms;
        /// <summary>
        /// 结果框终点与起点的数组
        /// </summary>
        public Transform[] endTransforms;
        /// <summary>
        /// 单个结果小框的起点与终点的数组
        /// </summary>
        public Transform[] homeTransforms;
        //当前结果框的数组
        public Sprite[] cardSprites;

        public bool canMove;
        /// <summary>
        /// 临时转动的循环图，仅用于动画效果
        /// </summary>
        public GameObject[] turnItems;
        /// <summary>
        /// 中间看似最终结果转动图
        /// </summary>
        public Image[] resultItems;
        /// <summary>
        /// 中间真正的结果转动图
        /// </summary>
        public Image[] resultImages;
        private void Awake()
        {
            instance = this;
            InitTurnImg();
        }

        private void InitTurnImg()
        {
            for (int i = 0; i < turnItems.Length; i++)
            {
                // Random.Range with integers excludes the upper bound, so the sprite index is 4 to
                // 10; FruitsSlotLocalResourcese.Instance must exist before this Awake runs.
                turnItems[i].GetComponent<Image>().sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Random.Range(4, 11)];
            }
        }
        public void OnEnable()
        {
        }

        public void OnDisable()
        {
        }
        public void Play()
        {
            canMove = true;
            for (int i = 0; i < turnItems.Length; i++)
            {
                turnItems[i].GetComponent<SmallTurnItemControl>().canMove = true;
                // Resets each item's turn count, so every spin starts from zero.
                turnItems[i].GetComponent<SmallTurnItemControl>().turnNum = 0;
            }

        }
        /// <summary>
        /// 停止转动
        /// </summary>
        public void StopTurn()
        {
            for (int i = 0; i < turnItems.Length; i++)
            {
                turnItems[i].GetComponent<SmallTurnItemControl>().StopMoveing();
            }
            // Result items return to their born positions only after every turn item has been told
            // to stop.
            SmallShowResult.instance.ResetTurnImg();
        }

        private void Update()
        {
        }
    }
}
