// Stand-in for UnityEngine.WWW and WWWForm: real HTTP (GET, or POST with a form) on a background task; isDone,
// error (null on success), text and bytes. The host's queue is the coroutine that waits on isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        volatile bool mDone;
        string mError;
        byte[] mBytes = new byte[0];

        public readonly string url;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(() => Fetch(form));
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await sClient.GetAsync(url) : await sClient.PostAsync(url, new FormUrlEncodedContent(form.mFields));
                mBytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
            mDone = true;
        }

        public bool isDone { get { return mDone; } }

        public string error { get { return mDone ? mError : null; } }

        public byte[] bytes { get { return mBytes; } }

        public string text { get { return mDone ? Encoding.UTF8.GetString(mBytes) : ""; } }

        public void Dispose() { }
    }
}
