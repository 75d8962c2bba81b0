// Stand-in for Unity's UnityEngine.WWW and WWWForm (the engine is not rebuilt): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----unity-form-" + Guid.NewGuid().ToString("N");
        bool multipart;
        public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
        public void AddField(string fieldName, string value, Encoding e) => fields.Add((fieldName, e.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            multipart = true;
            fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }
        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded"
        };
        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.data)))));
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in fields)
                {
                    W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.file != null ? "; filename=\"" + f.file + "\"" : "") + "\r\n");
                    W("Content-Type: " + (f.mime ?? "text/plain; charset=\"utf-8\"") + "\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    W("\r\n");
                }
                W("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };
        internal static readonly List<WWW> unsettled = new List<WWW>();
        // Wall-clock seconds a frame waits for a fresh request, so that the simulated clock does not outrun the network.
        public static float FrameWaitSeconds = 15f;
        readonly CancellationTokenSource cts = new CancellationTokenSource();
        readonly Task task;
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Dictionary<string, string> headersIn = new Dictionary<string, string>();
        Texture2D tex;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            string contentType = "application/x-www-form-urlencoded";
            if (headers != null)
                foreach (var h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            unsettled.Add(this);
            task = Run(req);
        }

        async Task Run(HttpRequestMessage req)
        {
            try
            {
                using (var resp = await client.SendAsync(req, cts.Token).ConfigureAwait(false))
                {
                    var body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var hs = new Dictionary<string, string>();
                    hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    headersIn = hs;
                    data = body;
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { err = "Request aborted"; }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
            done = true;
        }

        internal static void SettleFresh()
        {
            foreach (var w in unsettled.ToArray())
            {
                try { w.task.Wait(TimeSpan.FromSeconds(FrameWaitSeconds)); } catch { }
            }
            unsettled.Clear();
        }

        public string url { get; }
        public bool isDone => done;
        public string error => done ? err : null;
        /// <summary>
        /// Progress jumps straight from 0 to 1 when the request completes in this stub; Unity
        /// reports fractional values while the transfer runs.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public float uploadProgress => done ? 1f : 0f;
        public int bytesDownloaded => done ? data.Length : 0;
        public int size => bytesDownloaded;
        public byte[] bytes => done ? data : new byte[0];
        public string text => done ? Encoding.UTF8.GetString(data) : "";
        public Dictionary<string, string> responseHeaders => done ? headersIn : new Dictionary<string, string>();
        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(2, 2); if (done) tex.LoadImage(data); }
                return tex;
            }
        }
        public Texture2D textureNonReadable => texture;
        /// <summary>
        /// Each read returns a new clip that carries only the URL as its name, and the response
        /// bytes are never decoded; Unity builds the clip from the downloaded audio.
        /// </summary>
        public AudioClip audioClip => new AudioClip { name = url };
        public void LoadImageIntoTexture(Texture2D t) { if (done) t.LoadImage(data); }
        public void Dispose() { if (!done) cts.Cancel(); }

        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        /// <summary>
        /// The encoding argument is ignored and UTF-8 is always used in this stub, unlike Unity,
        /// which escapes with the given encoding.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) => EscapeURL(s);
        public static string UnEscapeURL(string s) => System.Net.WebUtility.UrlDecode(s);
        /// <summary>
        /// The encoding argument is ignored and UTF-8 is always used in this stub, unlike Unity,
        /// which unescapes with the given encoding.
        /// </summary>
        public static string UnEscapeURL(string s, Encoding e) => UnEscapeURL(s);
    }
}
