// Stand-in for Unity's engine: WWW, WWWForm (UnityEngine) and UnityWebRequest (UnityEngine.Networking), handing on to
// one HttpClient. Requests complete asynchronously; the result lands on the main thread at the start of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        /// <summary>application/x-www-form-urlencoded body.</summary>
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    internal static class Http
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        internal class Result
        {
            public long status;
            public string reason;
            public byte[] body = new byte[0];
            public string networkError;
        }

        /// <summary>Sends on a pool thread; `done` runs on the main thread (EngineHost.Post).</summary>
        internal static void Send(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds, Action<Result> done)
        {
            Task.Run(async () =>
            {
                var r = new Result();
                try
                {
                    using var req = new HttpRequestMessage(new HttpMethod(method), url);
                    string contentType = null;
                    if (headers != null)
                        foreach (var h in headers)
                        {
                            if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using var cts = new CancellationTokenSource(timeoutSeconds > 0 ? TimeSpan.FromSeconds(timeoutSeconds) : TimeSpan.FromSeconds(100));
                    using var resp = await client.SendAsync(req, cts.Token);
                    r.status = (long)resp.StatusCode;
                    r.reason = resp.ReasonPhrase;
                    r.body = await resp.Content.ReadAsByteArrayAsync();
                }
                catch (OperationCanceledException) { r.networkError = "Request timeout"; }
                catch (Exception e) { r.networkError = e is HttpRequestException ? "Cannot connect to destination host" : e.Message; }
                EngineHost.Post(() => done(r));
            });
        }
    }

    /// <summary>GET for a url alone, POST with a form or bytes (and headers).</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        Http.Result result;
        Texture2D tex;
        public string url { get; }
        public WWW(string url) { this.url = url; Http.Send("GET", url, null, null, 0, r => result = r); }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Http.Send(postData == null ? "GET" : "POST", url, postData, headers, 0, r => result = r);
        }
        public bool isDone => result != null;
        public override bool keepWaiting => !isDone;
        public byte[] bytes => result?.body ?? new byte[0];
        public string text => isDone ? Encoding.UTF8.GetString(result.body) : "";
        /// <summary>Null on success; the status line for an HTTP error, else why it could not connect.</summary>
        public string error => !isDone ? null : result.networkError ?? (result.status >= 400 ? result.status + " " + result.reason : null);
        /// <summary>The image's size read from the reply (Unity shows a red "?" 8x8 texture when it is no image).</summary>
        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(8, 8); if (isDone) tex.LoadImage(result.body); }
                return tex;
            }
        }
        public void LoadImageIntoTexture(Texture2D t) { if (isDone) t.LoadImage(result.body); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public class DownloadHandler
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation op;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public bool isDone => result != Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, WWWForm form) =>
            new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data) { contentType = "application/x-www-form-urlencoded" });
        /// <summary>As Unity 2019: the string is sent url-escaped as a form body.</summary>
        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(),
                new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" });

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            var h = new Dictionary<string, string>(headers);
            if (uploadHandler?.contentType != null && !h.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                h["Content-Type"] = uploadHandler.contentType;
            Http.Send(method, url, uploadHandler?.data, h, timeout, r =>
            {
                if (r.networkError != null) { result = Result.ConnectionError; error = r.networkError; }
                else
                {
                    responseCode = r.status;
                    if (downloadHandler != null) downloadHandler.bytes = r.body;
                    if (r.status >= 400) { result = Result.ProtocolError; error = "HTTP/1.1 " + r.status + " " + r.reason; }
                    else result = Result.Success;
                }
                op.Complete();
            });
            return op;
        }
        public void Dispose() { }
    }
}
