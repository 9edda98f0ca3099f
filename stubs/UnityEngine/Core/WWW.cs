// Stand-in for Unity's WWW: a real HTTP request (POST with a form, else GET) done when constructed, so the
// coroutine that yields it goes on with text or error on the next frame.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_client = new HttpClient();

        private readonly byte[] m_bytes = new byte[0];
        private readonly string m_error;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                // Blocks the constructor until the response arrives, unlike Unity, which downloads
                // in the background.
                HttpResponseMessage response = form == null
                    ? s_client.GetAsync(url).GetAwaiter().GetResult()
                    : s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).GetAwaiter().GetResult();
                using (response)
                {
                    m_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return m_error; }
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_bytes); }
        }

        public Texture2D texture
        {
            // Ignores the downloaded bytes, unlike Unity, which decodes them into the texture.
            get { return new Texture2D(2, 2); }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        public void Dispose()
        {
        }
    }
}
