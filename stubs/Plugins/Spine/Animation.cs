// Stand-in for the Spine runtime: an animation of a skeleton. The skeleton data is art that is
// not part of the scripts, so every animation lasts a nominal second.
namespace Spine
{
    public class Animation
    {
        internal const float NominalDuration = 1f;

        readonly string name;
        readonly float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name
        {
            get { return name; }
        }

        public float Duration
        {
            get { return duration; }
        }
    }
}
