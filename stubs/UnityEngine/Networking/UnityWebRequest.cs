// Stand-in for the engine (UnityEngine.Experimental.Networking): UnityWebRequest, a real HTTP request
// (System.Net.Http; file:// read from disk). Send() returns an operation a coroutine can yield on.
using System;
using System.Collections.Generic;

namespace UnityEngine.Experimental.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data
        {
            get { return m_Data; }
        }

        public string text
        {
            get { return m_Data == null ? null : WebTransfer.DecodeText(m_Data); }
        }

        public bool isDone { get; internal set; }

        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private byte[] m_Body;
        private WebTransfer m_Transfer;
        private WebOperation m_Operation;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbGET);
            r.downloadHandler = new DownloadHandlerBuffer();
            return r;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST);
            r.downloadHandler = new DownloadHandlerBuffer();
            r.m_Body = formData.data;
            foreach (KeyValuePair<string, string> kv in formData.headers)
            {
                r.m_Headers[kv.Key] = kv.Value;
            }
            return r;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        /// <summary>Starts the request; the returned operation is done (in a later frame) once the answer is in.</summary>
        public AsyncOperation Send()
        {
            if (m_Operation == null)
            {
                m_Transfer = WebTransfer.Start(url, method, m_Body, m_Headers, timeout);
                m_Operation = new WebOperation(this);
                EngineLoop.AddOperation(m_Operation);
            }
            return m_Operation;
        }

        public bool isDone
        {
            get { return m_Operation != null && m_Operation.isDone; }
        }

        /// <summary>True when the request failed without an HTTP answer (no connection, timeout…).</summary>
        public bool isError
        {
            get { return isDone && m_Transfer.NetworkError; }
        }

        /// <summary>Set when the transfer itself failed (an HTTP error status leaves it null; see responseCode).</summary>
        public string error
        {
            get { return isDone && m_Transfer.NetworkError ? m_Transfer.Error : null; }
        }

        public long responseCode
        {
            get { return isDone ? m_Transfer.ResponseCode : -1; }
        }

        /// <summary>
        /// Empty in this stub, so nothing is released; in Unity, Dispose frees the request's native
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }

        private sealed class WebOperation : AsyncOperation
        {
            private readonly UnityWebRequest m_Request;

            public WebOperation(UnityWebRequest request)
            {
                m_Request = request;
            }

            internal override bool Poll()
            {
                return m_Request.m_Transfer.IsDone;
            }

            internal override void Complete()
            {
                DownloadHandler handler = m_Request.downloadHandler;
                if (handler != null)
                {
                    handler.m_Data = m_Request.m_Transfer.Data;
                    handler.isDone = true;
                }
                base.Complete();
            }
        }
    }
}
