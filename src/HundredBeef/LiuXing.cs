/*
 * Moves a streak 300 units to the right over half a second. Each call restarts it from the
 * position saved in Awake, so repeated plays do not drift.
 */
using DG.Tweening;
using UnityEngine;

namespace HundredBeef
{
    /// <summary>
    /// 上庄列表打开时划过的流星
    /// </summary>
    public class LiuXing : SingletonMono<LiuXing>
    {
        private Vector3 startPos;

        public override void Awake()
        {
            base.Awake();
            startPos = transform.localPosition;
        }

        public void MoveLiuXing()
        {
            transform.localPosition = startPos;
            transform.DOLocalMoveX(startPos.x + 300, 0.5f);
        }
    }
}
