/*
 * Animates one symbol on a spinning reel. While canMove is set, Update slides it down each frame
 * and, whenever it passes endPosition, wraps it back to startPos with a random symbol sprite and
 * counts the wrap in turnNum. After limitTurnNum wraps it parks at homePosition and deactivates;
 * items with a non-zero timeKind then show their final symbol from GameConfig and may notify
 * GamePlayView. StartMoving begins the cycle and StopMoveing ends it at once with the final
 * symbol.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FiveBlessing
{
    /// <summary>
    /// 转圈小物体
    /// </summary>
    public class TurnItemControl : MonoBehaviour
    {
        public int kind;   //1代表师师 2代表九王爷 3代表Q帅
        public int timeKind;  //哪一根轨道的图
        public Image image;
        public Transform startPos;
        public Transform homePosition;
        public Transform endPosition;
        public bool canMove = false;
        public int turnNum = 0;
        public int limitTurnNum = 0;
        public int resultID;   //0-17是底牌图片 -1则是 linesItem的图片

        private float speed = 50.0f;
        private GamePlayView _gamePlayView;

        void Awake()
        {
            image = this.gameObject.GetComponent<Image>();
            _gamePlayView = FiveBlessingGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
        }

        public void Moveing()
        {
            // resultID -1 keeps the current sprite; any other value indexes GameConfig.iTypeImgid,
            // whose entry selects the sprite. When that entry is 6 and iScrollMode is 1, sprite 18
            // is shown instead.
            if (resultID != -1)
            {
                if (Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[resultID] == 6 && Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1)
                {
                    image.sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[18];
                }
                else
                {
                    image.sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[resultID]];
                }
            }
            // The values 1, 4, 7, 10 and 13 are every third timeKind starting at 1; only these
            // items stop the reel sound and ask GamePlayView to show the line result for this
            // kind.
            if (timeKind == 1 || timeKind == 4 || timeKind == 7 || timeKind == 10 || timeKind == 13)
            {
                FiveBlessingLocalResourcese.Instance.PlayStop();
                _gamePlayView.NormalShowLineResult(kind);
            }
        }

        public void DoMove()
        {
        }

        /// <summary>
        /// 开始转动
        /// </summary>
        public void StartMoving()
        {
            gameObject.SetActive(true);
            canMove = true;
        }

        /// <summary>
        /// 停止转动
        /// </summary>
        public void StopMoveing()
        {
            canMove = false;
            if (resultID != -1)
            {
                // Unlike Moveing, this path has no case for entry 6, so the sprite comes straight
                // from iTypeImgid.
                image.sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[Tools.HNSingleton<GameConfig>.Instance.iTypeImgid[resultID]];
            }
            this.transform.localPosition = homePosition.localPosition;
            this.gameObject.SetActive(false);
            turnNum = 0;
            //小玛莉结果
            if (resultID == 14)
            {
                FiveBlessingLocalResourcese.Instance.PlayStop();
                _gamePlayView.QuickShowResult();
            }

        }

        void Update()
        {
            #region 线的转动
            // The wrap check runs every frame, even when canMove is false, and fires only once the
            // item is at or below endPosition.
            if (this.transform.localPosition.y <= endPosition.localPosition.y)
            {
                this.transform.localPosition = startPos.localPosition;
                // Random.Range with int bounds excludes the upper bound, so one of sprites 0 to 17
                // is picked.
                image.sprite = FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[Random.Range(0, 18)];
                // Example: with limitTurnNum 3, turnNum reaches 3 after three wraps and the item
                // parks on the fourth pass below endPosition.
                if (turnNum >= limitTurnNum)
                {
                    if (timeKind != 0)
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
                // The fall speed is 3000 local units per second, so at 60 frames per second the
                // item moves about 50 units per frame.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - Time.deltaTime * 2000.0f * 1.5f, this.transform.localPosition.z);
            }
            #endregion
        }


    }  //endClass
}
