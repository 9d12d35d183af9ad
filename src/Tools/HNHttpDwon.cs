/*
 * Sends one GET or POST through a single HttpClient shared by all instances, then hands the
 * finished object to the caller's callback. A factory builds the request, AddPostParam collects
 * form fields, and StartDown runs the send on the thread pool. The fields data, HaveError and
 * Error are filled before the callback runs, so they should be read in the callback or after it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Tools
{
    /// <summary>
    /// HTTP 请求: DoGet/DoPost make a request, StartDown sends it; the callback runs on a worker
    /// thread when the answer (or the error) is in.
    /// </summary>
    public class HNHttpDwon
    {
        /// <summary>
        /// Shared so that repeated requests reuse its connections instead of each opening its own.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        private readonly string url;

        private readonly bool post;

        private readonly string contentType;

        private readonly CallBackArg<HNHttpDwon> callback;

        /// <summary>
        /// Sent form-encoded as the POST body and ignored for GET.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> postParams = new List<KeyValuePair<string, string>>();

        public string Tag;

        public byte[] data;

        public bool HaveError;

        public string Error;

        private HNHttpDwon(string url, bool post, CallBackArg<HNHttpDwon> callback, string contentType)
        {
            this.url = url;
            this.post = post;
            this.callback = callback;
            this.contentType = contentType;
        }

        public static HNHttpDwon DoGet(string url, CallBackArg<HNHttpDwon> callback, string contentType = null)
        {
            return new HNHttpDwon(url, false, callback, contentType);
        }

        public static HNHttpDwon DoPost(string url, CallBackArg<HNHttpDwon> callback)
        {
            return new HNHttpDwon(url, true, callback, null);
        }

        public void AddPostParam(string name, string value)
        {
            // A null value becomes empty, so the form encoder gets a string for every field.
            postParams.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
        }

        public void StartDown()
        {
            Task.Run(Down);
        }

        private async Task Down()
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(post ? HttpMethod.Post : HttpMethod.Get, url);
                if (post)
                {
                    request.Content = new FormUrlEncodedContent(postParams);
                }
                if (!string.IsNullOrEmpty(contentType))
                {
                    // contentType goes into the Accept header, which names the answer type wanted,
                    // not the type of the body sent.
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(contentType));
                }
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    // The body is read even for a failing status, so data holds whatever the
                    // server sent back while Error holds the code, for example "404".
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        HaveError = true;
                        Error = ((int)response.StatusCode).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                HaveError = true;
                // GetBaseException gives the innermost cause, such as the socket error beneath an
                // HttpRequestException.
                Error = ex.GetBaseException().Message;
                HNLogger.Log(url + ":" + Error, "HNHttpDwon", "StartDown");
            }
            if (callback != null)
            {
                try
                {
                    // Runs on success and on failure alike. An exception it throws is logged
                    // rather than escaping the background task unobserved.
                    callback(this);
                }
                catch (Exception ex)
                {
                    HNLogger.LogException(ex);
                }
            }
        }

        public string GetResponseText()
        {
            return data == null ? string.Empty : Encoding.UTF8.GetString(data);
        }
    }
}
