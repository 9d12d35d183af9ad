/*
 * Plays the win-type caption animation each time the object is enabled. The caption drops with an
 * elastic ease, rotates, pauses, then flies toward the main camera, for 7 seconds in all. On
 * completion Reset returns it to the origin and deactivates it, so the next activation replays
 * from the start.
 */
using UnityEngine;
using DG.Tweening;
namespace Forest
{
    /// <summary>
    /// 获胜动画脚本
    /// </summary>
    public class GameTypePlay : MonoBehaviour
    {
        /// <summary>
        /// OnEnable runs before Start, so an object that starts active begins playing and then
        /// Start hides it; OnDisable then kills that tween.
        /// </summary>
        void Start()
        {
            Reset();
        }
        void OnEnable()
        {
            StartPlayTween();
        }
        /// <summary>
        /// 启动
        /// </summary>
        public void StartPlayTween()
        {
            gameObject.SetActive(true);
            playTween();
        }
        /// <summary>
        /// 重置属性
        /// </summary>
        private void Reset()
        {
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            gameObject.SetActive(false);
        }
        public void playTween()
        {
            // Activation runs OnEnable, which already plays; the play before is killed.
            transform.DOKill();
            Sequence s = DOTween.Sequence();
            // Targeting the sequence at the transform lets transform.DOKill stop the whole
            // sequence, not just single tweens.
            s.SetTarget(transform);
            //由上降下来
            Tweener t = transform.DOLocalMoveY(-75, 1, false);
            t.OnStart(PlayComeIn);//开始动作时运行
            t.SetEase(Ease.InOutElastic);
            //当降落时  旋转 
            Tweener r = transform.DOLocalRotate(new Vector3(0, 180, -30), 2, RotateMode.Fast);
            //文字离开时飞向相机
            Vector3 pos = (MainCaremaControl.Instance.transform.position - transform.position) * Mathf.Cos(15 * Mathf.Deg2Rad) * 1.1f + transform.position;
            Tweener p = transform.DOMove(pos, 3, false);
            p.SetEase(Ease.OutExpo);
            p.OnStart(PlayComeOut);
            s.Append(t);
            s.Append(r);
            s.AppendInterval(1);
            s.Append(p);
            // Reset deactivates the object, which runs OnDisable and zeroes the transform again.
            s.OnComplete(Reset);
        }
        void PlayComeIn()
        {
            GameResource.Instance.Play("wenzidiaoxia");
        }
        void PlayComeOut()
        {
            GameResource.Instance.Play("wenzifeichu");
        }
        void OnDisable()
        {
            transform.DOKill();
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
