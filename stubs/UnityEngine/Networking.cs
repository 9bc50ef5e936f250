// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through System.Net.Http, run off
// the frame loop. Env HOSPITAL_WEB_HOST (e.g. http://127.0.0.1:8000) sends every request there instead,
// keeping the request's path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>One GET request; timeout in seconds (0: none). No answer within timeout is a network error.</summary>
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly string url;
        long responseCode;
        Dictionary<string, string> headers;

        public UnityWebRequest(string url) { this.url = url; }

        public int timeout { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public string error { get; private set; }

        /// <summary>A coroutine can yield on the result until the answer or error arrives.</summary>
        public AsyncOperation SendWebRequest()
        {
            AsyncOperation op = new AsyncOperation();
            Task.Run(() => Send(op));
            return op;
        }

        async Task Send(AsyncOperation op)
        {
            using (CancellationTokenSource cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
            {
                try
                {
                    using (HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, Target(url)))
                    using (HttpResponseMessage res = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cts.Token))
                    {
                        Dictionary<string, string> h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (KeyValuePair<string, IEnumerable<string>> kv in res.Headers) h[kv.Key] = string.Join(", ", kv.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> kv in res.Content.Headers) h[kv.Key] = string.Join(", ", kv.Value);
                        headers = h;
                        responseCode = (long)res.StatusCode;
                        if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    isNetworkError = true;
                    error = "Request timeout";
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = "Cannot connect to destination host: " + e.Message;
                }
            }
            op.isDone = true;
        }

        // Same path and query on HOSPITAL_WEB_HOST when it is set.
        static string Target(string url)
        {
            string host = Environment.GetEnvironmentVariable("HOSPITAL_WEB_HOST");
            if (string.IsNullOrEmpty(host)) return url;
            return host.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        /// <summary>Response headers, keys matched case-insensitively; null before an answer.</summary>
        public Dictionary<string, string> GetResponseHeaders() { return headers; }

        /// <summary>Nothing native is held here: the HTTP objects are released when the answer arrives.</summary>
        public void Dispose() { }
    }
}
