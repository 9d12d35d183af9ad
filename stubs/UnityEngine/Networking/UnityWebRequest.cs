// Stand-in for the Unity engine: UnityWebRequest, real HTTP through HttpFetch, taken over when polled.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        HttpFetch fetch;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
            // This stub always creates a download handler. Unity's two-argument constructor leaves
            // downloadHandler null, and helpers such as Get attach a buffer.
            downloadHandler = new DownloadHandler();
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public bool isDone
        {
            get
            {
                if (fetch == null || !fetch.Poll()) return false;
                downloadHandler.received = fetch.bytes;
                return true;
            }
        }

        public string error { get { return isDone ? fetch.error : null; } }
        public long responseCode { get { return isDone ? fetch.responseCode : 0; } }
        public bool isNetworkError { get { return isDone && fetch.error != null && fetch.responseCode == 0; } }
        public bool isHttpError { get { return isDone && fetch.responseCode >= 400; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            fetch = new HttpFetch(url, method, null, null, headers);
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation(this);
            op.Begin();
            return op;
        }

        /// <summary>
        /// Dispose does nothing here. Unity's Dispose aborts a request still in flight and frees
        /// its resources.
        /// </summary>
        public void Dispose() { }
    }
}
