// Stand-in for the DOTween plugin (DG.Tweening): tweens and callbacks placed on one time line,
// run in order. Nested tweens leave the global list and are moved by the sequence.
using System.Collections.Generic;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal readonly List<float> times = new List<float>();
        internal readonly List<Tween> tweens = new List<Tween>();
        internal readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        internal float lastTweenInsertTime;
        float lastTime = -1f;
        int lastLoop;

        public Sequence()
        {
            // Render never reads this ease, so SetEase on a sequence does nothing here; DOTween
            // eases the sequence's whole time line with it.
            easeType = Ease.Linear;
        }

        internal void Add(float atPosition, Tween t, TweenCallback callback)
        {
            times.Add(atPosition);
            tweens.Add(t);
            callbacks.Add(callback);
            if (t != null)
            {
                DOTween.Detach(t);
                t.parent = this;
                t.isPlaying = false;
                lastTweenInsertTime = atPosition;
                float end = atPosition + t.delay + t.FullDuration;
                // An endlessly looping part keeps its loops and leaves the duration unchanged;
                // DOTween changes such a nested tween to one loop, with a warning.
                if (end > duration && !float.IsInfinity(end))
                {
                    duration = end;
                }
            }
            else if (atPosition > duration)
            {
                duration = atPosition;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Render(int loopIndex, float pos)
        {
            float time = pos;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                time = duration - pos;
            }
            else if (loopIndex != lastLoop)
            {
                // A new loop starts over: the parts go back to their start values first.
                for (int i = tweens.Count - 1; i >= 0; i--)
                {
                    if (tweens[i] != null && tweens[i].startupDone)
                    {
                        tweens[i].Goto(0f, UpdateMode.Goto);
                        tweens[i].completedLoops = 0;
                    }
                }
                lastTime = -1f;
            }
            lastLoop = loopIndex;
            if (time < lastTime)
            {
                lastTime = -1f;
            }
            for (int i = 0; i < tweens.Count && active; i++)
            {
                if (tweens[i] != null)
                {
                    if (tweens[i].active)
                    {
                        tweens[i].GotoFromParent(time - times[i], updateMode);
                    }
                }
                else if (updateMode == UpdateMode.Update && times[i] > lastTime && times[i] <= time)
                {
                    DOTween.Call(callbacks[i], this);
                }
            }
            lastTime = updateMode == UpdateMode.Update || time > 0f ? time : -1f;
        }
    }
}
