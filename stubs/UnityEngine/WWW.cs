// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form; a coroutine that yields
// the WWW resumes when the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task request;
        string body = "", failure;

        public WWW(string url, WWWForm form) { request = Post(url, form); }

        async Task Post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                body = await answer.Content.ReadAsStringAsync();
                if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? body : ""; } }
        public string error { get { return isDone ? failure : null; } }

        // The stand-in's frame waits for the answer, so a request takes one frame.
        internal bool Wait()
        {
            request.Wait();
            return true;
        }
    }
}
