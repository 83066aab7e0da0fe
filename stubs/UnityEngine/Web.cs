// Stand-in for Unity's engine: WWW (UnityEngine), handing on to one HttpClient, and an empty UnityEngine.Networking
// (the game only names it in a using). Requests complete asynchronously; the result lands on the main thread at the
// start of a frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };

        /// <summary>Sends on a pool thread; `done` gets the reply's body (empty when there is none) on the main thread (EngineHost.Post).</summary>
        internal static void Send(string method, string url, byte[] body, IDictionary<string, string> headers, Action<byte[]> done)
        {
            Task.Run(async () =>
            {
                byte[] reply = new byte[0];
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
                    using var resp = await client.SendAsync(req);
                    reply = await resp.Content.ReadAsByteArrayAsync();
                }
                catch (Exception) { /* no reply: an empty body, as WWW's text is then */ }
                EngineHost.Post(() => done(reply));
            });
        }
    }

    /// <summary>GET for a url alone, POST with bytes (and headers).</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        byte[] result;
        Texture2D tex;
        public WWW(string url) { Http.Send("GET", url, null, null, r => result = r); }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Http.Send(postData == null ? "GET" : "POST", url, postData, headers, r => result = r);
        }
        public bool isDone => result != null;
        public override bool keepWaiting => !isDone;
        public string text => isDone ? Encoding.UTF8.GetString(result) : "";
        /// <summary>The image's size read from the reply (Unity shows a red "?" 8x8 texture when it is no image).</summary>
        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(8, 8); if (isDone) tex.LoadImage(result); }
                return tex;
            }
        }
        public void LoadImageIntoTexture(Texture2D t) { if (isDone) t.LoadImage(result); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Holds the namespace the game's using names; nothing of it is called.</summary>
    internal static class Namespace { }
}
