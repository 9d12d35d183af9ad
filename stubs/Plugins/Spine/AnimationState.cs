// Stand-in for the Spine runtime: plays animations on tracks in stand-in time. An entry that
// waits out its Delay starts, raises Complete at the end of its animation (each loop when it
// loops), holds its last frame when it does not loop, and gives way to the entry queued after it.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;

        public float TimeScale { get; set; } = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>
        /// Queues after the track's last entry; a delay of 0 or less starts it when that entry's
        /// animation ends. On an empty track it becomes the current entry and waits its delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                entry.Delay = delay;
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.next != null)
            {
                last = last.next;
            }
            // Spine also takes the mix time set between the two animations off this delay; there
            // is no mixing here, so the queued entry takes over exactly when the delay runs out.
            if (delay <= 0f)
            {
                float duration = last.Animation.Duration;
                delay += last.Loop ? duration * (1 + (int)(last.TrackTime / duration)) : System.Math.Max(duration, last.TrackTime);
            }
            entry.Delay = delay;
            last.next = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                ClearTrack(i);
            }
            tracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
            {
                return;
            }
            tracks[trackIndex] = null;
            RaiseEnd(current);
        }

        /// <summary>
        /// Moves every track on by delta seconds (times TimeScale), raising the events passed.
        /// </summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null)
                {
                    continue;
                }
                float d = delta * current.TimeScale;
                if (current.Delay > 0f)
                {
                    current.Delay -= d;
                    if (current.Delay > 0f)
                    {
                        continue;
                    }
                    d = -current.Delay;
                    current.Delay = 0f;
                }
                current.TrackTime += d;
                while (GetCurrent(i) == current)
                {
                    // Complete is raised here from Update; Spine raises it only when the state is
                    // applied to a skeleton.
                    RaiseCompletes(current);
                    TrackEntry next = current.next;
                    if (next == null || GetCurrent(i) != current || current.TrackTime < next.Delay)
                    {
                        break;
                    }
                    next.TrackTime = current.TrackTime - next.Delay;
                    next.Delay = 0f;
                    tracks[i] = next;
                    RaiseEnd(current);
                    RaiseStart(next);
                    current = next;
                }
            }
        }

        /// <summary>
        /// Any name gives an animation of the nominal one second here; Spine looks the name up in
        /// the skeleton data and throws when none matches.
        /// </summary>
        TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.Animation = new Animation(animationName, Animation.NominalDuration);
            entry.TrackIndex = trackIndex;
            entry.Loop = loop;
            return entry;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null)
            {
                RaiseEnd(old);
            }
            RaiseStart(entry);
        }

        void RaiseCompletes(TrackEntry entry)
        {
            float duration = entry.Animation.Duration;
            if (entry.Loop)
            {
                int loops = (int)(entry.TrackTime / duration);
                while (entry.completedLoops < loops && GetCurrent(entry.TrackIndex) == entry)
                {
                    entry.completedLoops++;
                    entry.completed = true;
                    RaiseComplete(entry);
                }
            }
            else if (!entry.completed && entry.TrackTime >= duration)
            {
                entry.completed = true;
                RaiseComplete(entry);
            }
        }

        void RaiseStart(TrackEntry entry)
        {
            entry.OnStart();
            if (Start != null)
            {
                Start(entry);
            }
        }

        void RaiseEnd(TrackEntry entry)
        {
            entry.OnEnd();
            if (End != null)
            {
                End(entry);
            }
        }

        void RaiseComplete(TrackEntry entry)
        {
            entry.OnComplete();
            if (Complete != null)
            {
                Complete(entry);
            }
        }
    }
}
