// Stand-in for UnityEngine.WWW and WWWForm: real HTTP, every host sent to GAME_SERVER_URL with the original host in X-Game-Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Collects form fields and sends an HTTP request that blocks inside the WWW constructor;
    /// unlike Unity's background download, isDone is always true, and a missing server URL, a bad
    /// URL or any exception all give the same offline error.
    /// </summary>
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public sealed class WWW : IDisposable
    {
        const string Offline = "Cannot connect to destination host";
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, null) { }

        // The request completes here, so the coroutine that yields this WWW resumes on the next frame.
        public WWW(string url, WWWForm form)
        {
            Uri uri;
            if (string.IsNullOrEmpty(Engine.s_ServerUrl) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                m_Error = Offline;
                return;
            }
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Engine.s_ServerUrl.TrimEnd('/') + uri.PathAndQuery);
                req.Headers.TryAddWithoutValidation("X-Game-Host", uri.Host);
                if (form != null)
                    req.Content = new FormUrlEncodedContent(form.m_Fields);
                using (HttpResponseMessage resp = s_Client.Send(req))
                {
                    MemoryStream ms = new MemoryStream();
                    resp.Content.ReadAsStream().CopyTo(ms);
                    m_Bytes = ms.ToArray();
                    if (!resp.IsSuccessStatusCode)
                        m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception)
            {
                m_Error = Offline;
            }
        }

        public bool isDone { get { return true; } }
        public string error { get { return m_Error; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public void Dispose() { }
    }
}
