// Stand-in for the Unity engine: the real HTTP behind WWW and UnityWebRequest. The request runs on a
// worker thread with one shared HttpClient; its result is taken over on the main thread when polled.
// file:// URLs are read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class HttpFetch
    {
        /// <summary>
        /// Every HTTP request gives up after 30 seconds, while Unity's UnityWebRequest has no
        /// timeout unless one is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task<HttpFetch> task;
        byte[] resultBytes;
        string resultError;
        long resultCode;
        Dictionary<string, string> resultHeaders;

        internal bool finished;
        internal byte[] bytes;
        internal string error;
        internal long responseCode;
        internal Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

        internal HttpFetch(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            task = Task.Run(() => Run(url, method, body, contentType, headers));
        }

        async Task<HttpFetch> Run(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    resultBytes = File.ReadAllBytes(path);
                    resultCode = 200;
                    return this;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (contentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        resultCode = (long)response.StatusCode;
                        resultBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        resultHeaders = new Dictionary<string, string>();
                        foreach (var h in response.Headers) resultHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (var h in response.Content.Headers) resultHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        if (!response.IsSuccessStatusCode) resultError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                resultError = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            return this;
        }

        // Called on the main thread: takes the result over once the worker is done.
        internal bool Poll()
        {
            if (finished) return true;
            if (!task.IsCompleted) return false;
            bytes = resultBytes ?? new byte[0];
            error = resultError;
            responseCode = resultCode;
            if (resultHeaders != null) responseHeaders = resultHeaders;
            finished = true;
            return true;
        }
    }
}
