// Stand-in for the Unity engine: the AsyncOperation of UnityWebRequest.SendWebRequest, done once the
// request's result has been taken over on the main thread.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; private set; }

        internal override void Tick()
        {
            if (webRequest.isDone) Finish();
        }
    }
}
