// Stand-in for the Unity engine: AudioListener, holding the overall volume and pause.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = Mathf.Clamp01(value); }
        }

        public static bool pause { get; set; }
    }
}
