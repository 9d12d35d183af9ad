// Stand-in for the DOTween plugin (DG.Tweening): a tween's time, loops and callbacks. Tweens run
// on the engine's frame loop (DOTween.Update, driven by DOTweenComponent) in stand-in time.
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object id;
        public object target;
        public TweenCallback onStart;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isRelative;
        internal bool isBackwards;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool delayComplete = true;
        internal float elapsedDelay;
        internal float elapsed;
        internal int completedLoops;
        internal Sequence parent;
        internal UpdateMode updateMode;

        /// <summary>
        /// Seconds of all loops, without the delay; infinite loops have no end.
        /// </summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>
        /// Captures the start values, once, when the tween first runs.
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Shows the tween at pos seconds into loop number loopIndex.
        /// </summary>
        internal abstract void Render(int loopIndex, float pos);

        /// <summary>
        /// One frame of a tween that stands alone (not inside a sequence).
        /// </summary>
        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying)
            {
                return;
            }
            float dt = deltaTime * timeScale;
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
                delayComplete = true;
            }
            float to = isBackwards ? elapsed - dt : elapsed + dt;
            Goto(to, UpdateMode.Update);
            if (!active)
            {
                return;
            }
            if (isBackwards)
            {
                if (elapsed <= 0f)
                {
                    isPlaying = false;
                }
            }
            else if (isComplete)
            {
                isPlaying = false;
                if (autoKill)
                {
                    DOTween.KillTween(this, false);
                }
            }
        }

        /// <summary>
        /// Moves the tween to t seconds after its delay and shows it there; in Update mode it raises
        /// the start, update, step and complete callbacks that the move passes.
        /// </summary>
        internal void Goto(float t, UpdateMode mode)
        {
            bool fireCallbacks = mode == UpdateMode.Update;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (!playedOnce && fireCallbacks)
            {
                playedOnce = true;
                DOTween.Call(onStart, this);
            }
            float full = FullDuration;
            if (t > full)
            {
                t = full;
            }
            if (t < 0f)
            {
                t = 0f;
            }
            elapsed = t;
            updateMode = mode;
            bool atEnd = loops >= 0 && t >= full;
            int loopIndex;
            float pos;
            if (atEnd)
            {
                loopIndex = Mathf.Max(loops - 1, 0);
                pos = duration;
            }
            else if (duration <= 0f)
            {
                loopIndex = 0;
                pos = 0f;
            }
            else
            {
                loopIndex = (int)(t / duration);
                pos = t - loopIndex * duration;
            }
            Render(loopIndex, pos);
            if (!fireCallbacks)
            {
                completedLoops = atEnd ? loops : loopIndex;
                isComplete = atEnd;
                return;
            }
            DOTween.Call(onUpdate, this);
            int done = atEnd ? loops : loopIndex;
            while (completedLoops < done && active)
            {
                completedLoops++;
                DOTween.Call(onStepComplete, this);
            }
            if (done < completedLoops)
            {
                completedLoops = done;
            }
            if (atEnd && !isComplete)
            {
                isComplete = true;
                DOTween.Call(onComplete, this);
            }
            else if (!atEnd)
            {
                isComplete = false;
            }
        }

        /// <summary>
        /// Back to the start, paused; start values already captured are kept.
        /// </summary>
        internal void DoRewind(bool includeDelay)
        {
            isPlaying = false;
            if (includeDelay && delay > 0f)
            {
                elapsedDelay = 0f;
                delayComplete = false;
            }
            if (startupDone)
            {
                Goto(0f, UpdateMode.Goto);
            }
            completedLoops = 0;
            isComplete = false;
            playedOnce = false;
        }

        /// <summary>
        /// Shows the tween at the time its parent sequence gives it (its delay comes first).
        /// </summary>
        internal void GotoFromParent(float t, UpdateMode mode)
        {
            t -= delay;
            if (t < 0f && !startupDone)
            {
                return;
            }
            Goto(t, mode);
        }
    }
}
