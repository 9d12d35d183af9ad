// Stand-in for the Unity engine: the AsyncOperation LoadSceneAsync answers. Progress stops at 0.9
// while allowSceneActivation is false; then the scene loads and the operation is done.
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneLoadOperation : AsyncOperation
    {
        readonly string sceneName;
        readonly LoadSceneMode mode;

        internal SceneLoadOperation(string sceneName, LoadSceneMode mode)
        {
            this.sceneName = sceneName;
            this.mode = mode;
        }

        internal override void Tick()
        {
            progressValue = 0.9f;
            if (!allowSceneActivation) return;
            SceneManager.Load(sceneName, mode);
            Finish();
        }
    }
}
