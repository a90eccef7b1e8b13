// Stand-in for Unity: WWW, done with HttpClient (which honours http_proxy/https_proxy/no_proxy on Linux).
// A coroutine that yields a WWW resumes once the request has ended. error is null on success, else
// "<code> <reason>" or the transport error; text/bytes hold the body.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, this stub has no isDone, progress, texture or Dispose, so the only way
    /// to wait for it is to yield it from a coroutine.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool m_Done;
        string m_Error;
        byte[] m_Bytes = new byte[0];

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Task.Run(() => Send(req));
        }

        async Task Send(HttpRequestMessage req)
        {
            try
            {
                using (HttpResponseMessage res = await client.SendAsync(req))
                {
                    m_Bytes = await res.Content.ReadAsByteArrayAsync();
                    if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_Done = true;
        }

        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        /// <summary>
        /// This stub always decodes the body as UTF-8, whereas Unity first takes the charset from
        /// the response's Content-Type.
        /// </summary>
        public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
        public override bool keepWaiting { get { return !m_Done; } }
    }
}
