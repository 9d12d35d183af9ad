// Stand-in for the Unity engine: AnimationClip, holding its length and settings (a placeholder clip is 0 long).
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public AnimationClip() { }

        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }
}
