// Stand-in for the Unity engine: AnimationState, the play settings of one animation of an Animation
// component (its speed and how far through it is).
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float normalizedTime { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float time
        {
            get { return normalizedTime * length; }
            set { normalizedTime = length > 0f ? value / length : 0f; }
        }
    }
}
