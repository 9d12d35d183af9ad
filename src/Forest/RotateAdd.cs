/*
 * Turns the transform about its local Y axis by a given angle, easing out. StartRotate records the
 * current local Euler angles, arms the rotation and fires the start callback at once. Update waits
 * out the delay, then sets y to the start plus angle × (1 − (1 − p)²). At p = 1 it stops and fires
 * the finish callback. StopRotate halts the turn where it is and fires no callback.
 */
using System;
using UnityEngine;

namespace Forest
{
    /// <summary>
    /// 绕本地Y轴转过 angle 度, 用 time 秒, 逐渐减速
    /// </summary>
    public class RotateAdd : MonoBehaviour
    {
        private Action onStart;
        private Action onFinished;
        private float duration;
        private float elapsed;
        private float totalAngle;
        private float delay;
        private Vector3 startEuler;
        private bool running;

        public void SetStartEvent(Action action)
        {
            onStart = action;
        }

        public void SetFinishedEvent(Action action)
        {
            onFinished = action;
        }

        public void StartRotate(float time, float rotationTime, float angle, float delayTime = 0)
        {
            // A floor of 0.01 s keeps the progress division in Update from dividing by zero or
            // going negative.
            duration = Mathf.Max(time, 0.01f);
            totalAngle = angle;
            delay = delayTime;
            elapsed = 0;
            // Each frame sets the angle from this snapshot, so the turn ends at the start y plus
            // angle however the frame times vary.
            startEuler = transform.localEulerAngles;
            running = true;
            // The start callback runs when the turn is armed, before any delay has passed.
            if (onStart != null)
            {
                onStart();
            }
        }

        public void StopRotate()
        {
            running = false;
        }

        void Update()
        {
            if (!running)
            {
                return;
            }
            // The delay counts down before any progress is made, and the frame that crosses zero
            // still only waits.
            if (delay > 0)
            {
                delay -= Time.deltaTime;
                return;
            }
            elapsed += Time.deltaTime;
            float p = Mathf.Clamp01(elapsed / duration);
            // Ease-out curve: for example, at p = 0.5 the turn has covered 0.75 of the angle, so
            // it slows toward the end.
            float eased = 1f - (1f - p) * (1f - p);
            Vector3 euler = startEuler;
            euler.y += totalAngle * eased;
            transform.localEulerAngles = euler;
            if (p >= 1f)
            {
                running = false;
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }
    }
}
