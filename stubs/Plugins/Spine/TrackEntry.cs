// Stand-in for the Spine runtime: one animation playing, or queued, on a track of an
// AnimationState, with its own Start/End/Complete events.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry next;
        internal int completedLoops;
        internal bool completed;

        public event AnimationState.TrackEntryDelegate Start;
        public event AnimationState.TrackEntryDelegate End;
        public event AnimationState.TrackEntryDelegate Complete;

        public Animation Animation { get; internal set; }

        public int TrackIndex { get; internal set; }

        public bool Loop { get; set; }

        public float Delay { get; set; }

        public float TrackTime { get; set; }

        public float TimeScale { get; set; } = 1f;

        public TrackEntry Next
        {
            get { return next; }
        }

        /// <summary>
        /// Here this is a flag set when Complete is raised; Spine compares TrackTime with the
        /// animation's length, so moving TrackTime alone changes it there but not here.
        /// </summary>
        public bool IsComplete
        {
            get { return completed; }
        }

        internal void OnStart()
        {
            if (Start != null)
            {
                Start(this);
            }
        }

        internal void OnEnd()
        {
            if (End != null)
            {
                End(this);
            }
        }

        internal void OnComplete()
        {
            if (Complete != null)
            {
                Complete(this);
            }
        }

        public override string ToString()
        {
            return Animation == null ? "<none>" : Animation.Name;
        }
    }
}
