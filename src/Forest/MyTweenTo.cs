/*
 * Base for components that move a Vector3 quantity from a start value to Target over Duration
 * seconds. Start calls InitStart, where a subclass must set StartPosition. Each Update then lerps
 * by elapsed/Duration and passes the components to OnUpdateTween until elapsed reaches Duration.
 */
using UnityEngine;

namespace Forest
{
    /// <summary>
    /// 从起点插值到 Target, 用 Duration 秒; 子类决定读写哪一个量
    /// </summary>
    public abstract class MyTweenTo : MonoBehaviour
    {
        public bool IsLocal;
        public Vector3 Target;
        public float Duration = 1f;

        protected Vector3 StartPosition;
        private float elapsed;

        protected abstract void InitStart();
        protected abstract void OnUpdateTween(float x, float y, float z);

        void Start()
        {
            InitStart();
            elapsed = 0;
        }

        void Update()
        {
            // The last frame clamps to 1, so Target is written exactly once the time is up. A
            // Duration of 0 or less returns here at once and never writes anything.
            if (elapsed >= Duration)
            {
                return;
            }
            elapsed += Time.deltaTime;
            Vector3 v = Vector3.Lerp(StartPosition, Target, Mathf.Clamp01(elapsed / Duration));
            OnUpdateTween(v.x, v.y, v.z);
        }
    }
}
