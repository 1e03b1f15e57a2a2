// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET, done synchronously inside
// SendWebRequest, which returns an already finished AsyncOperation for the coroutine to yield.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try {
                using (HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult()) {
                    downloadHandler.text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!r.IsSuccessStatusCode) {
                        isHttpError = true;
                        error = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            } catch (Exception e) {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        // The response is released inside SendWebRequest; nothing is left to free.
        public void Dispose() { }
    }
}
