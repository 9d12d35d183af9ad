// Stand-in for the Unity engine: Screen, a fixed 1280x720 landscape screen.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 720, refreshRate = 60 }; } }

        // The stand-in screen keeps its fixed size.
        public static void SetResolution(int width, int height, bool fullscreen) { fullScreen = fullscreen; }
    }
}
