// Stand-in for the engine (UnityEngine): WWW and WWWForm. Requests are real: http(s) through
// System.Net.Http, file:// (or a plain path) read from disk. No scene exists here: a scene bundle (a .unity3d
// file in a Map folder) that is not on disk loads as a blank placeholder bundle, as other loads do. A
// coroutine yielding a WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The shared transfer behind WWW and UnityWebRequest.</summary>
    internal sealed class WebTransfer
    {
        private static readonly HttpClient s_Client = CreateClient();

        internal byte[] Data = new byte[0];
        internal long ResponseCode;
        internal string Error;
        internal bool NetworkError;
        internal Dictionary<string, string> ResponseHeaders = new Dictionary<string, string>();
        internal Task Task;

        private static HttpClient CreateClient()
        {
            HttpClient client = new HttpClient();
            client.Timeout = Timeout.InfiniteTimeSpan;
            return client;
        }

        internal bool IsDone
        {
            get { return Task != null && Task.IsCompleted; }
        }

        internal static WebTransfer Start(string url, string method, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            WebTransfer t = new WebTransfer();
            t.Task = Task.Run(() => t.Run(url, method, body, headers, timeoutSeconds));
            return t;
        }

        private async Task Run(string url, string method, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            try
            {
                Uri uri;
                if (url == null)
                {
                    throw new ArgumentException("URL is null");
                }
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
                {
                    string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                    if (!File.Exists(path) && IsSceneBundle(path))
                    {
                        ResponseCode = 200;
                        return;
                    }
                    if (!File.Exists(path))
                    {
                        NetworkError = true;
                        Error = "Couldn't open file " + path;
                        return;
                    }
                    Data = File.ReadAllBytes(path);
                    ResponseCode = 200;
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> kv in headers)
                        {
                            if (string.Equals(kv.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            if (!request.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && request.Content != null)
                            {
                                request.Content.Headers.Remove(kv.Key);
                                request.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                            }
                        }
                    }
                    using (CancellationTokenSource cts = new CancellationTokenSource())
                    {
                        if (timeoutSeconds > 0)
                        {
                            cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                        }
                        using (HttpResponseMessage response = await s_Client.SendAsync(request, cts.Token).ConfigureAwait(false))
                        {
                            ResponseCode = (long)response.StatusCode;
                            foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                            {
                                ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                            }
                            foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                            {
                                ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                            }
                            Data = await response.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                            if (!response.IsSuccessStatusCode)
                            {
                                Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                NetworkError = true;
                Error = "Request timeout";
            }
            catch (Exception e)
            {
                NetworkError = true;
                Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        private static bool IsSceneBundle(string path)
        {
            return path.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase)
                && string.Equals(Path.GetFileName(Path.GetDirectoryName(path)), "Map", StringComparison.OrdinalIgnoreCase);
        }

        internal static string DecodeText(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, start, data.Length - start);
        }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_Url;
        private readonly WebTransfer m_Transfer;
        private AssetBundle m_AssetBundle;

        public WWW(string url)
        {
            m_Url = url;
            m_Transfer = WebTransfer.Start(url, "GET", null, null, 0);
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            m_Transfer = WebTransfer.Start(url, "POST", form.data, form.headers, 0);
        }

        public WWW(string url, byte[] postData)
        {
            m_Url = url;
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/x-www-form-urlencoded";
            m_Transfer = WebTransfer.Start(url, postData == null ? "GET" : "POST", postData, headers, 0);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            m_Transfer = WebTransfer.Start(url, postData == null ? "GET" : "POST", postData, headers, 0);
        }

        /// <summary>Downloads the bundle (no cache here: every call downloads).</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version argument is ignored here, whereas Unity uses it to decide whether a copy
            // already cached can be reused.
            return new WWW(url);
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_Transfer.IsDone; }
        }

        public override bool keepWaiting
        {
            get { return !m_Transfer.IsDone; }
        }

        /// <summary>
        /// Stays at 0 until the transfer completes and then jumps to 1; Unity's WWW reports
        /// fractional progress while the download runs.
        /// </summary>
        public float progress
        {
            get { return m_Transfer.IsDone ? 1f : 0f; }
        }

        /// <summary>Null while running or on success; the failure text otherwise.</summary>
        public string error
        {
            get { return m_Transfer.IsDone ? m_Transfer.Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Transfer.IsDone ? m_Transfer.Data : new byte[0]; }
        }

        public string text
        {
            get { return m_Transfer.IsDone ? WebTransfer.DecodeText(m_Transfer.Data) : ""; }
        }

        /// <summary>A new texture holding the downloaded image (its size read from the image header).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                if (m_Transfer.IsDone && m_Transfer.Data.Length > 0)
                {
                    tex.LoadImage(m_Transfer.Data);
                }
                return tex;
            }
        }

        /// <summary>
        /// Returns the same readable texture as texture; in Unity this property gives a texture
        /// whose pixel data scripts cannot read back.
        /// </summary>
        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        /// <summary>A bundle standing for the download (null while running or when it failed).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Transfer.IsDone || m_Transfer.Error != null)
                {
                    return null;
                }
                if (m_AssetBundle == null)
                {
                    m_AssetBundle = AssetBundle.ForDownload(m_Url);
                }
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// Empty in this stub, so a transfer still running goes on to its end; Unity's Dispose
        /// aborts a download that is still in progress.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>Form fields, sent url-encoded.</summary>
    public sealed class WWWForm
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly List<string> m_Values = new List<string>();

        public void AddField(string fieldName, string value)
        {
            m_Names.Add(fieldName);
            m_Values.Add(value ?? "");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < m_Names.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(m_Names[i])).Append('=').Append(Uri.EscapeDataString(m_Values[i]));
                }
                return Encoding.ASCII.GetBytes(sb.ToString());
            }
        }
    }
}
