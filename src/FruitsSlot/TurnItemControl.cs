/*
 * One tile of a spinning reel column. While canMove is set, Update slides it down at a fixed rate.
 * When it passes endPosition it wraps back to startPos with a random fruit sprite and counts one
 * pass. After limitTurnNum passes it parks at homePosition and deactivates. If it has a timer
 * kind, Moveing also shows the result sprite, and for the five hide timers it tells GamePlayView
 * to show that column's line result. StopMoveing is the immediate stop path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class TurnItemControl : MonoBehaviour
    {
        /// <summary>
        /// 属于那一列
        /// </summary>
        public int kind;
        /// <summary>
        /// 属于那个定时器，用来执行停止动作
        /// </summary>
        public int timeKind;
        /// <summary>
        /// 显示的图片
        /// </summary>
        public Image image;
        /// <summary>
        /// 初始位置
        /// </summary>
        public Transform startPos;
        /// <summary>
        ///复位位置
        /// </summary>
        public Transform homePosition;
        /// <summary>
        /// 结束为止的位置
        /// </summary>
        public Transform endPosition;
        private float speed = 50;
        /// <summary>
        /// 能否移动的标志
        /// </summary>
        public bool canMove;
        /// <summary>
        ///已经移动的次数
        /// </summary>
        public int turnNum;
        /// <summary>
        /// 限制移动的次数
        /// </summary>
        public int limitTurnNum;
        /// <summary>
        /// 结果
        /// </summary>
        public int resultID;
        private GamePlayView _gamePlayView;
        void Awake()
        {
            image = gameObject.GetComponent<Image>();
            // GamePlayView must already be registered with the controller when this tile wakes.
            _gamePlayView = FruitsSlotGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
        }
        /// <summary>
        /// 动画结束执行的方法
        /// </summary>
        public void Moveing()
        {
            // A resultID of -1 means no result, so the last random sprite stays. Otherwise the
            // result is mapped through GameConfig.iTypeImgid to a sprite index.
            if (resultID != -1)
            {
                image.sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[resultID]];
            }
            // Only these five timer kinds play the stop sound and trigger the line result for this
            // tile's column, which is `kind`.
            if (timeKind == (int)CreateTimer.firstHide || timeKind == (int)CreateTimer.secondHide || timeKind == (int)CreateTimer.thirdHide
                || timeKind == (int)CreateTimer.fourthHide || timeKind == (int)CreateTimer.fifthHide)
            {
                FruitsSlotLocalResourcese.Instance.PlayStop();
                _gamePlayView.NormalShowLineResult(kind);
            }
        }
        public void DoMove()
        {

        }
        /// <summary>
        /// 开始动画效果
        /// </summary>
        public void StartMoving()
        {
            gameObject.SetActive(true);
            canMove = true;
        }
        /// <summary>
        /// 停止动画效果
        /// </summary>
        public void StopMoveing()
        {
            canMove = false;
            // Unlike the Update path, this stop sets the result sprite regardless of timeKind.
            if (resultID != -1)
            {
                image.sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[resultID]];
            }
            this.transform.localPosition = homePosition.localPosition;
            this.gameObject.SetActive(false);
            turnNum = 0;
            // Only a result of 14 plays the stop sound and asks GamePlayView to show the result at
            // once.
            if (resultID == 14)
            {
                FruitsSlotLocalResourcese.Instance.PlayStop();
                _gamePlayView.QuickShowResult();
            }
        }
        void Update()
        {

            // The wrap check runs before the move, so in the frame a tile passes the end it jumps
            // back to the start.
            if (this.transform.localPosition.y <= endPosition.localPosition.y)
            {
                this.transform.localPosition = startPos.localPosition;
                // Random.Range with ints excludes the upper bound, so sprites 0 to 10 are used
                // while spinning.
                image.sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Random.Range(0, 11)];
                // From turnNum 0 with limitTurnNum 3, the wraps count 0→1, 1→2 and 2→3, and the
                // fourth wrap stops the tile. The increment below still runs after the reset,
                // leaving turnNum at 1.
                if (turnNum >= limitTurnNum)
                {
                    if (timeKind != (int)CreateTimer.noTimer)
                    {
                        Moveing();
                    }

                    this.transform.localPosition = homePosition.localPosition;
                    this.gameObject.SetActive(false);
                    canMove = false;
                    turnNum = 0;
                }
                turnNum++;
            }
            if (canMove)
            {
                // The tile moves 3000 units per second scaled by deltaTime, which is about 50
                // units per frame at 60 fps, so the speed does not depend on frame rate.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - Time.deltaTime * 2000 * 1.5f, this.transform.localPosition.z);
            }
        }
    }

}
