// Stand-in for the DOTween Pro plugin (DG.Tweening): an animation set up on a prefab. What it
// animates lives in the prefab, which is not part of the scripts, so its tween only runs its
// duration (after its delay) and then raises onComplete. autoKill is off so the project can
// restart and rewind it, as it does.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public string id = "";
        public bool autoPlay = true;
        public bool autoKill;
        public UnityEvent onComplete = new UnityEvent();
        public Tween tween;

        void Awake()
        {
            CreateTween();
        }

        void OnDestroy()
        {
            if (tween != null && tween.active)
            {
                tween.Kill();
            }
            tween = null;
        }

        void CreateTween()
        {
            tween = DOTween.NewTweener(gameObject, duration, null, e => { })
                .SetDelay(delay)
                .SetAutoKill(autoKill)
                .OnComplete(() => onComplete.Invoke());
            tween.id = id;
            tween.onKill = () => tween = null;
            if (!autoPlay)
            {
                tween.Pause();
            }
        }

        public void DORestart(bool fromHere = false)
        {
            if (tween != null)
            {
                tween.Restart();
            }
        }

        public void DORewind()
        {
            if (tween != null)
            {
                tween.Rewind();
            }
        }

        public void DOKill()
        {
            if (tween != null)
            {
                tween.Kill();
            }
            tween = null;
        }

        /// <summary>
        /// Restarts the tweens of this object that have this id.
        /// </summary>
        public void DORestartById(string id)
        {
            DOTween.Restart(gameObject, id);
        }

        /// <summary>
        /// Restarts every tween that has this id.
        /// </summary>
        public void DORestartAllById(string id)
        {
            DOTween.Restart(id);
        }
    }
}
