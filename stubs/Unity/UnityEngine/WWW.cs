// Stand-in for the Unity engine: WWW, an HTTP request (real, with HttpClient) that runs in the background;
// EngineLoop waits for it at the next frame, so it is done one frame after it started.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        volatile bool finished;
        byte[] body = new byte[0];
        string failure;
        readonly int bundleVersion = -1;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            held = Hold != null && Hold(url);
            Start(postData, headers);
        }

        /// <summary>Test hook, not Unity's: asked with each request's url as it is sent; one it answers true for is not done while Hold is set (a late answer).</summary>
        public static Func<string, bool> Hold;
        readonly bool held;

        WWW(string url, int version)
        {
            this.url = url;
            bundleVersion = version;
            if (Caching.IsVersionCached(url, version)) finished = true;
            else Start(null, null);
        }

        internal string url { get; }

        public bool isDone { get { return finished && !(held && Hold != null); } }

        public byte[] bytes { get { return finished ? body : new byte[0]; } }

        public string text { get { return finished ? Encoding.UTF8.GetString(body).TrimStart('\uFEFF') : ""; } }

        /// <summary>Null on success; for an answer that is not 2xx "code reason" (the body stays in text and bytes).</summary>
        public string error { get { return finished ? failure : null; } }

        public AssetBundle assetBundle
        {
            get { return finished && failure == null ? bundle ??= new AssetBundle { name = url } : null; }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }

        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }

        void Start(byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Task task = Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        body = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        else if (bundleVersion >= 0) Caching.Add(url, bundleVersion);
                    }
                }
                catch (Exception ex) { failure = ex.InnerException?.Message ?? ex.Message; }
                finally { request.Dispose(); finished = true; }
            });
            lock (EngineLoop.downloads) EngineLoop.downloads.Add(task);
        }

        public void Dispose() { }
    }
}
