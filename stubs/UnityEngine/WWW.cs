// Stand-in for the Unity engine: WWW, a real HTTP GET through HttpFetch.
// A coroutine waits on it while it is not done.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpFetch fetch;
        Texture2D loadedTexture;

        public WWW(string url)
        {
            this.url = url;
            fetch = new HttpFetch(url, "GET", null, null, null);
        }

        public string url { get; private set; }
        public bool isDone { get { return fetch.Poll(); } }
        /// <summary>
        /// Progress here jumps from 0 to 1 when the fetch completes; Unity's WWW reports partial
        /// download progress in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? fetch.error : null; } }
        public byte[] bytes { get { return isDone ? fetch.bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                if (loadedTexture == null && isDone)
                {
                    loadedTexture = new Texture2D(2, 2);
                    loadedTexture.LoadImage(fetch.bytes);
                }
                return loadedTexture;
            }
        }

        public AssetBundle assetBundle { get { return isDone && fetch.error == null ? AssetBundle.LoadFromMemory(fetch.bytes) : null; } }

        /// <summary>
        /// Dispose does nothing in this stub, while Unity's WWW stops the download and frees it.
        /// </summary>
        public void Dispose() { }

    }
}
