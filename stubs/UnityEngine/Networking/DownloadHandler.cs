// Stand-in for the Unity engine: DownloadHandler, the received body of a UnityWebRequest.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received = new byte[0];

        public byte[] data { get { return received; } }
        public string text { get { return Encoding.UTF8.GetString(received); } }
    }
}
