// Stand-in for the Unity engine: AudioClip. It holds its name and size; a placeholder clip is empty
// (length 0).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public bool LoadAudioData() { return true; }
    }
}
