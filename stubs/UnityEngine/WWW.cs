// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET; the URL's host is mapped through Engine.Hosts
// (GAME_HOSTS) to 127.0.0.1:port, and an unmapped host is never contacted. Offline (GAME_NETWORK=none) every
// request ends with an error and no text, as on a phone with no network. The request ends before the
// constructor returns, so a frame that waits on it sees it done.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url)
        {
            var uri = new Uri(url);
            if (Engine.Reachability == NetworkReachability.NotReachable || !Engine.Hosts.TryGetValue(uri.Authority, out var mapped))
            {
                error = "host not reachable here";
                return;
            }
            client.GetAsync("http://" + mapped + uri.PathAndQuery).ContinueWith(t =>
            {
                if (t.IsFaulted) error = t.Exception.InnerException.Message;
                else
                {
                    text = t.Result.Content.ReadAsStringAsync().Result;
                    if (!t.Result.IsSuccessStatusCode) error = (int)t.Result.StatusCode + " " + t.Result.ReasonPhrase;
                }
            }).Wait();
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
