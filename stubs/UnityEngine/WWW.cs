// Engine stand-in: Unity's WWW and WWWForm. The form's fields are posted for real over HTTP. The
// environment variable GAME_SERVER_URL (for example http://127.0.0.1:5080) takes the place of the
// scheme and host of every URL, so the hosts named in the scripts are never called; unset, every
// request fails at once.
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

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<Tuple<string, string>> request;

        public WWW(string url, WWWForm form)
        {
            request = Post(url, form);
        }

        static async Task<Tuple<string, string>> Post(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server)) return Tuple.Create("", "Cannot resolve destination host");
            try
            {
                string target = server.TrimEnd('/') + new Uri(url).PathAndQuery;
                using (HttpResponseMessage reply = await client.PostAsync(target, new FormUrlEncodedContent(form.fields)))
                {
                    string body = await reply.Content.ReadAsStringAsync();
                    string error = reply.IsSuccessStatusCode ? null : (int)reply.StatusCode + " " + reply.ReasonPhrase;
                    return Tuple.Create(body, error);
                }
            }
            catch (Exception e)
            {
                return Tuple.Create("", e.Message);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result.Item1 : ""; } }
        public string error { get { return isDone ? request.Result.Item2 : null; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }
}
