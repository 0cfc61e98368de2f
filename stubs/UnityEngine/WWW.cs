// Stand-in for the engine's web requests (WWW, WWWForm): real HTTP, done at once in the
// constructor, so the request is done when it is made. When the environment variable
// RUSH_SERVER_URL is set (e.g. http://127.0.0.1:5080), every request's scheme, host and port
// are replaced by it, keeping path and query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> _fields = new List<string>();

        public void AddField(string fieldName, string value, Encoding e) =>
            _fields.Add(HttpUtility.UrlEncode(fieldName, e) + "=" + HttpUtility.UrlEncode(value, e));

        internal HttpContent Content => new StringContent(string.Join("&", _fields), Encoding.ASCII, "application/x-www-form-urlencoded");
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient Client = new HttpClient();

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url)) { Content = form?.Content };
                using (var response = Client.Send(request))
                using (var body = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(body);
                    bytes = body.ToArray();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        static string Redirect(string url)
        {
            var server = Environment.GetEnvironmentVariable("RUSH_SERVER_URL");
            return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        public byte[] bytes { get; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error { get; }
        public override bool keepWaiting => false;

        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);
    }
}
