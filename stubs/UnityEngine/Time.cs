// Stand-in for the Unity engine: Time. Stand-in time: each frame advances Engine.Step seconds, so a run repeats.
namespace UnityEngine
{
    /// <summary>
    /// Time moves only by the steps given, and deltaTime is not clamped by maximumDeltaTime.
    /// realtimeSinceStartup follows unscaledTime and fixedTime follows time, unlike Unity's real
    /// clock and fixed-step count.
    /// </summary>
    public class Time
    {
        static float scale = 1f;
        static float levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.333333343f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * scale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            scale = 1f;
            levelLoadTime = 0f;
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
