/*
 * A pooled gem view that DropControl places, moves, explodes and scatters. Init returns a freshly
 * spawned object to its default state under a column parent, and MoveTo tweens its local Y to the
 * fixed height for a DropPosition. StartExplode and JumpDrop start animations whose end calls the
 * callback set just before, then hand the object back to the pool through DestroySelf. DestroySelf
 * renames the object "die" and sets its indices to -1, so a stale reference fails DropControl's
 * name checks.
 */
using System.Collections;
using DG.Tweening;
using Tools;
using UnityEngine;

namespace JewelStormy
{
    public class DropItem : MonoBehaviour
    {
        public const float moveTime = 2.0f; // 移动时间

        /// <summary>
        /// Set to G_KIND_ERR once an explosion starts, which marks the gem as gone before it
        /// despawns.
        /// </summary>
        public JewelType KindType;
        public ImageAnimation JewelAni; // 宝石美工
        public ImageAnimation ExplodeAni; // 爆炸动画
        /// <summary>
        /// Board row and column, or row 7 for a gem in the strip above the board; both are -1 after
        /// despawn.
        /// </summary>
        public int i;
        public int j;

        private CallBack ExplodeCallback;
        private CallBack JumpCallback;
        public bool isMoving;
        public bool isJumping;

        //数据
        public DropPosition TargetPos = DropPosition.fill_top;

        public void Init(Transform parent)
        {
            transform.SetParent(parent);
            transform.localPosition = new Vector3(0, 500, 0);
            transform.localScale = new Vector3(1, 1, 1);
            transform.localEulerAngles = Vector3.zero;
            ExplodeAni.IsLoop = false;
            // The finish callback is bound again on every Init because pooled objects are reused.
            ExplodeAni.SetFinishedCallBack(ExplodeOver);
            ExplodeAni.gameObject.SetActive(false);
            JewelAni.gameObject.SetActive(true);
            gameObject.SetActive(true);
            JewelAni.IsLoop = true;
        }

        public void SetIndex(int ii, int jj)
        {
            i = ii;
            j = jj;
        }

        public void SetExplodeCallback(CallBack callback)
        {
            ExplodeCallback = callback;
        }

        public void SetJumpCallback(CallBack callback)
        {
            JumpCallback = callback;
        }

        /// <summary>
        ///     开始爆炸动画
        /// </summary>
        public void StartExplode()
        {
            KindType = JewelType.G_KIND_ERR;
            JewelAni.gameObject.SetActive(false);
            ExplodeAni.gameObject.SetActive(true);
            GameResource.Instance.Play("GEM_BOMB"); //爆炸音效
        }

        //爆炸动画结束
        private void ExplodeOver()
        {
            if (ExplodeCallback != null)
            {
                ExplodeCallback();
                // Cleared after use so a second finish event cannot report the same gem twice.
                ExplodeCallback = null;
            }
            else
            {
                Debug.LogError("this.ExplodeCallback == null");
            }

            // Restores the normal visuals before despawn so the pooled object comes back looking
            // like a fresh gem.
            JewelAni.gameObject.SetActive(true);
            ExplodeAni.gameObject.SetActive(false);
            //宝石销毁到对象池
            DestroySelf();
        }

        /// <summary>
        ///     移动到指定位置
        /// </summary>
        /// <param name="isNewCreat">true 新生成，false 滑动生成</param>
        public void MoveTo(DropPosition TargetPos, bool isNewCreat = true)
        {
            // A move requested while a tween is running is dropped with an error, and the item
            // keeps its old target.
            if (isMoving)
            {
                var erromsg = $"DropItem is Moving,[{i},{j}] ";
                Debug.LogError(erromsg);
                return;
            }

            isMoving = true;
            this.TargetPos = TargetPos;
            var targetY = GetPosition(this.TargetPos);
            // Duration example: with delaytime -0.05 a fresh gem falls for 1.95 s and a slid gem
            // for half that, 0.975 s, each after a start delay of 0–0.2 s.
            var delaytime = Random.Range(-0.1f, 0.1f);
            var moveDelay = Random.Range(0.0f, 0.2f);
            var curMoveTime = 2.0f + delaytime;
            var alltime = curMoveTime;
            Ease ease = Ease.InCirc;
            if (isNewCreat == false)
            {
                alltime = curMoveTime*0.5f;
                ease = Ease.InSine;
            }

            var tween2 = transform.DOLocalMoveY(targetY, alltime).SetDelay(moveDelay).SetEase(ease);
            tween2.OnComplete(MoveToTargetOver);
        }

        /// <summary>
        ///     移动到指定位置结束回调
        /// </summary>
        private void MoveToTargetOver()
        {
            isMoving = false;
            GameResource.Instance.Play("GEM_LAND"); //落地音效
        }

        /// <summary>
        ///     宝石飞溅
        /// </summary>
        public void JumpDrop()
        {
            // x ends up in -7..6 because remainders 7–14 become 0 down to -7; y is 5..14 and speed
            // 0..9, so a speed of 0 gives no push and the gem simply falls.
            float x = Random.Range(0, 1000000000)%15;
            if (x >= 7f)
                x = 7.0f - x;
            var y = Random.Range(0, 10000000)%10 + 5;
            var drect = new Vector3(x, y, 0);
            var speed = Random.Range(0, 10);
            var rect = drect.normalized*speed;
            GameResource.Instance.Play("GEM_SCATTERED");
            isJumping = true;
            StartCoroutine(JumpTask(rect));
        }

        public IEnumerator JumpTask(Vector3 drect)
        {
            var time = 0.0f;
            while (!ReadyDestroy())
            {
                time += Time.deltaTime;
                // time is the total elapsed, so each frame's step is the current velocity times
                // the whole elapsed time and grows as the jump goes on; the loop ends once the gem
                // is below the ReadyDestroy height of -400.
                var Yspeed = drect.y - 10*time;
                var y = Yspeed*time;
                var x = drect.x*time;

                transform.localPosition += new Vector3(x, y, 0);

                yield return new WaitForEndOfFrame();
            }

            JumpOver();
        }

        /// <summary>
        ///     信号通知游戏显示消除状态
        /// </summary>
        private void JumpOver()
        {
            if (JumpCallback != null)
            {
                // Unlike ExplodeCallback, JumpCallback is not cleared after the call.
                JumpCallback();
            }
            else
            {
                Debug.LogError("JumpCallback==null");
            }

            isJumping = false;
            DestroySelf();
        }

        /// <summary>
        ///     销毁自身
        /// </summary>
        private void DestroySelf()
        {
            gameObject.name = "die";
            i = -1;
            j = -1;
            isMoving = false;
            HNGamePoolManager.Instance.GetPool().Despawn(gameObject.transform);
        }

        /// <summary>
        ///     快速销毁到低端
        /// </summary>
        private bool ReadyDestroy()
        {
            var localY = transform.localPosition.y;
            if (localY < GetPosition(DropPosition.ReadyDestroy))
            {
                return true;
            }

            return false;
        }

        public float GetPosition(DropPosition TargetPos)
        {
            // Positions not listed in the switch give 0.
            var y = 0.0f;
            switch (TargetPos)
            {
                case DropPosition.fill_top:
                    y = 180;
                    break;
                case DropPosition.Bottom1:
                    y = 60;
                    break;
                case DropPosition.Bottom2:
                    y = 10;
                    break;
                case DropPosition.Bottom3:
                    y = -40;
                    break;
                case DropPosition.Bottom4:
                    y = -90;
                    break;
                case DropPosition.Bottom5:
                    y = -140;
                    break;
                case DropPosition.Bottom6:
                    y = -190;
                    break;
                case DropPosition.ReadyDestroy:
                    y = -400;
                    break;
                default:
                    break;
            }

            return y;
        }
    }
}
