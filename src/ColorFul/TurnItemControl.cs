/*
 * Scrolls one slot symbol down the reel and lands it on its result. While canMove is set, Update
 * moves the symbol down. Each time it passes endPosition, Update wraps it back to startPosition
 * with a random sprite. After limitTurn wraps it hides the symbol and, when timeKind is not 0,
 * calls Move. Move shows the result sprite and drops it into homePosition after a delay set by its
 * grid slot. It then decrements counters shared on GamePlayView, one per column and one overall,
 * so the last landing in a column plays the stop sound and the last landing overall shows the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ColorFul
{
    public class TurnItemControl : MonoBehaviour
    {
        GamePlayView gamePlayView;
        public int kind;
        public int timeKind;
        public int ResultID;//记录结果
        public Image image;
        public Transform homePosition;//原始位置
        public Transform endPosition;//滑出屏幕位置
        public Transform startPosition;//开始位置
        public int turnNum;//循环的次数
        public Animator ani;
        public bool canMove = true;//是否正在转动

        private float speed = 50f;//转动速度
        public int limitTurn = 8;//限制循环数
        void Awake()
        {
            gamePlayView = ColorfulGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
            image = gameObject.GetComponent<Image>();
        }

        public void OnEnable()
        {
        }

        public void Open()
        {
            Animator animation = gameObject.GetComponent<Animator>();
        }

        public void StopMoveing()
        {
            canMove = false;
            turnNum = 0;
            transform.localPosition = homePosition.localPosition;
        }
        void Move()
        {
            transform.position = startPosition.position;
            
            // ResultID is a slot index into iTypeImgid, which gives the fruit sprite to show.
            int ID = GameConfig.Instance.iTypeImgid[ResultID];
            image.sprite = ColorfulLocalResuorces.Instance.FruitsSprite[ID];


            gameObject.SetActive(true);
            float delayTime = 0;
            // ResultID % 3 is the column and ResultID / 3 is the row. The three columns start 0,
            // 0.1 and 0.2 s in, and each row adds about 0.1 s: slot 4 waits 0.1 + 1 × 0.11 = 0.21
            // s, and slot 8 waits 0.4 s.
            if (ResultID == 0 || ResultID == 3 || ResultID == 6)
            {
                delayTime += (0 + (ResultID / 3) * 0.1f);
            }
            else if(ResultID == 1 || ResultID == 4 || ResultID == 7)
            {
                delayTime += (0.1f + (ResultID / 3) * 0.11f);
            }
            else
            {
                delayTime += (0.2f + (ResultID / 3) * 0.1f);
            }

            transform.DOMove(homePosition.position, 0.3f).SetEase(Ease.Linear).SetDelay(delayTime).OnComplete(() => 
                {
                    // After landing, a dip of 30 units and back makes a bounce before the counters
                    // are updated.
                    transform.DOLocalMoveY(-30, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutQuart).OnComplete(() => 
                    {
                        if (ResultID != -1)
                        {
                            gamePlayView.TurnLineMount[ResultID % 3]--;
                        }
                        if (gamePlayView.TurnLineMount[ResultID % 3] == 0)
                        {
                            LineComplete();
                        }
                        gamePlayView.TurnTotalMount--;
                        if (gamePlayView.TurnTotalMount == 0)
                        {
                            GameComplete();
                        }
                    });
                });
            
         }
        void LineComplete()
        {
            ColorfulLocalResuorces.Instance.PlayStopAudio();
        }
        void GameComplete()
        {
            gamePlayView.ShowResult();
        }
        // Update is called once per frame
        void Update()
        {

            if (transform.localPosition.y <= endPosition.localPosition.y)
            {
                transform.localPosition = startPosition.localPosition;
                // Random.Range with int arguments excludes 10, so sprites 0 to 9 appear while
                // spinning.
                image.sprite = ColorfulLocalResuorces.Instance.FruitsSprite[Random.Range(0, 10)];
                if (turnNum >= limitTurn)
                {
                    transform.localPosition = homePosition.localPosition;
                    gameObject.SetActive(false);
                    canMove = false;
                    turnNum = 0;
                    if (timeKind != 0)
                    {
                        Move();
                    }
                }
                turnNum++;
            }

            if (canMove)
            {
                // Moves 3600 local units per second downward (1.8 × 2000), scaled by frame time so
                // the speed does not depend on frame rate.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 1.8f * Time.deltaTime * 2000, transform.localPosition.z);
            }


        }
    }

}
