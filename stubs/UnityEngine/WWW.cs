// Stand-in for Unity's WWW and WWWForm: the form is posted over HTTP for real.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { Fields.Add(new KeyValuePair<string, string>(name, value ?? string.Empty)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool _done;

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return _done; } }

        public WWW(string url, WWWForm form)
        {
            text = string.Empty;
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await _client.PostAsync(url, new FormUrlEncodedContent(form.Fields));
                    string body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode) text = body;
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                _done = true;
            });
        }

        /// <summary>
        /// Dispose does nothing in this stub, so the post runs on to the end, unlike Unity's WWW,
        /// which aborts the request.
        /// </summary>
        public void Dispose() { }
    }
}
