// Stand-in for the Unity engine: Application. Paths lie under Engine.DataFolder; Quit only sets Engine.QuitRequested.
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get { return Engine.DataFolder; } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.DataFolder, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Existing(Path.Combine(Engine.DataFolder, "Persistent")); } }
        public static string temporaryCachePath { get { return Existing(Path.Combine(Engine.DataFolder, "Cache")); } }

        /// <summary>
        /// These are fixed here, where Unity reports the real platform, whether play mode is on,
        /// and the actual network state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// These can be set here; in Unity productName, version and identifier are read-only and
        /// come from the player settings.
        /// </summary>
        public static string productName { get; set; } = "Games";
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.games.client";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static void Quit() { Engine.QuitRequested = true; }
        public static void CancelQuit() { Engine.QuitRequested = false; }
        /// <summary>
        /// This only logs the address; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }

        // As in Unity, the writable folders always exist.
        static string Existing(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }
}
