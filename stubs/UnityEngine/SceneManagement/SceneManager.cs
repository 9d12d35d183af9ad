// Stand-in for the Unity engine: SceneManager. A scene has no content of its own here: loading one
// (Single) ends the objects not kept with DontDestroyOnLoad, then raises sceneLoaded, where the start
// puts in what that scene holds. Additive keeps them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Any scene name loads here, and each scene made has build index -1, where Unity loads only
    /// scenes in the build settings and gives their build index.
    /// </summary>
    public class SceneManager
    {
        static Scene active = new Scene { sceneName = "", index = 0, loaded = true };
        static readonly List<Scene> loadedScenes = new List<Scene> { active };
        static readonly List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        // Loads at the start of the next frame, as Unity does.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            SceneLoadOperation op = new SceneLoadOperation(sceneName, mode);
            op.Begin();
            return op;
        }

        // Unity never unloads the last loaded scene.
        public static bool UnloadScene(string sceneName)
        {
            int i = loadedScenes.FindIndex(s => s.sceneName == sceneName);
            if (i < 0 || loadedScenes.Count < 2) return false;
            loadedScenes.RemoveAt(i);
            if (active.sceneName == sceneName) active = loadedScenes[0];
            return true;
        }

        /// <summary>
        /// The scene unloads at once, before the operation is returned, while in Unity it unloads
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            UnloadScene(sceneName);
            AsyncOperation op = new AsyncOperation();
            op.Begin();
            return op;
        }

        internal static void RunPending()
        {
            while (pending.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> load = pending[0];
                pending.RemoveAt(0);
                Load(load.Key, load.Value);
            }
        }

        internal static void Load(string sceneName, LoadSceneMode mode)
        {
            Scene scene = new Scene { sceneName = sceneName, index = -1, loaded = true };
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Engine.roots.ToArray())
                    if (!root.keptOnLoad) Engine.DestroyNow(root);
                Scene old = active;
                loadedScenes.Clear();
                loadedScenes.Add(scene);
                active = scene;
                Time.LevelLoaded();
                if (activeSceneChanged != null) Raise(() => activeSceneChanged(old, scene));
            }
            else
            {
                loadedScenes.Add(scene);
            }
            if (sceneLoaded != null) Raise(() => sceneLoaded(scene, mode));
        }

        static void Raise(System.Action handler)
        {
            try
            {
                handler();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            active = new Scene { sceneName = "", index = 0, loaded = true };
            loadedScenes.Clear();
            loadedScenes.Add(active);
        }
    }
}
