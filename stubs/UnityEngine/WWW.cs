// Stand-in for UnityEngine.WWW: a real request. file:// URLs read the file; http(s) URLs are fetched with HttpClient
// (10-second timeout). The request runs, synchronously, the first time its state is read, so frame-stepped game
// code sees a finished request deterministically.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        // LoadFromCacheOrDownload's cache: a URL's bytes per version, for the life of the process.
        static readonly Dictionary<(string, int), byte[]> s_Cache = new Dictionary<(string, int), byte[]>();

        readonly (string url, int version)? m_CacheKey;
        bool m_Done;
        string m_Error;
        byte[] m_Bytes;

        public WWW(string url) : this(url, null) { }

        WWW(string url, (string, int)? cacheKey)
        {
            this.url = url;
            m_CacheKey = cacheKey;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, (url, version));
        }

        internal string url { get; private set; }
        public bool isDone { get { Run(); return true; } }
        public float progress { get { Run(); return 1f; } }
        public string error { get { Run(); return m_Error; } }
        public byte[] bytes { get { Run(); return m_Bytes; } }
        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { m_Bytes = null; }

        void Run()
        {
            if (m_Done) return;
            m_Done = true;
            if (m_CacheKey.HasValue && s_Cache.TryGetValue(m_CacheKey.Value, out byte[] cached))
            {
                m_Bytes = cached;
                Console.WriteLine("[WWW] " + url + ": from cache (" + cached.Length + " bytes)");
                return;
            }
            try
            {
                Uri uri;
                if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) throw new ArgumentException("Invalid URL: " + url);
                if (uri.IsFile) m_Bytes = File.ReadAllBytes(uri.LocalPath);
                else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) Fetch(uri);
                else throw new NotSupportedException("Unsupported URL scheme: " + uri.Scheme);
            }
            catch (Exception e)
            {
                m_Error = e.Message;
                m_Bytes = null;
            }
            if (m_Error == null && m_CacheKey.HasValue) s_Cache[m_CacheKey.Value] = m_Bytes;
            Console.WriteLine("[WWW] " + url + ": " + (m_Error ?? m_Bytes.Length + " bytes"));
        }

        void Fetch(Uri uri)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            using (HttpResponseMessage response = s_Http.Send(request))
            using (var body = new MemoryStream())
            {
                response.Content.ReadAsStream().CopyTo(body);
                m_Bytes = body.ToArray();
                // As the engine does for an HTTP error status: the body is kept and error holds the status line.
                if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }
    }
}
