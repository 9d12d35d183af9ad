// Stand-in for the Unity engine: Scene, a loaded scene by name and build index.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes of equal name are equal here, while Unity compares handles, so two loaded copies
    /// differ.
    /// </summary>
    public struct Scene
    {
        internal string sceneName;
        internal int index;
        internal bool loaded;

        public string name { get { return sceneName; } }
        public int buildIndex { get { return index; } }
        public bool isLoaded { get { return loaded; } }
        public int handle { get { return sceneName == null ? 0 : sceneName.GetHashCode(); } }

        public bool IsValid() { return sceneName != null; }

        public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName; }
        public static bool operator !=(Scene a, Scene b) { return a.sceneName != b.sceneName; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }
}
