// Stand-in for UnityEngine.Networking (UnityWebRequest, its download and upload handlers): real HTTP through HttpClient, always sent to the game's server that GAME_SERVER_URL names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    // Where every request of the stand-in goes: the path and query of the game's URL on the game's server.
    public static class ServerRoute
    {
        public const string DefaultServerUrl = "http://127.0.0.1:5080";

        // Read on every request, so a test may point it at its own server at any time.
        public static string ServerUrl
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                return string.IsNullOrWhiteSpace(v) ? DefaultServerUrl : v.Trim();
            }
        }

        // "https://liveapi.example.com/1.0/Gettime?a=1" -> "<server>/1.0/Gettime?a=1". Throws UriFormatException for a URL that isn't http(s).
        public static string Rewrite(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) throw new UriFormatException("Empty URL");
            string u = url.Trim();
            string pathAndQuery;
            if (u.StartsWith("/") && !u.StartsWith("//")) pathAndQuery = u;
            else
            {
                if (u.StartsWith("//")) u = "http:" + u;
                else if (!u.Contains("://")) u = "http://" + u;
                Uri uri;
                if (!Uri.TryCreate(u, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                    throw new UriFormatException("Malformed URL: " + url);
                pathAndQuery = uri.PathAndQuery;
            }
            Uri server;
            if (!Uri.TryCreate(ServerUrl, UriKind.Absolute, out server)) throw new UriFormatException("Malformed GAME_SERVER_URL: " + ServerUrl);
            return server.Scheme + "://" + server.Authority + server.AbsolutePath.TrimEnd('/') + pathAndQuery;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        bool fired;
        public UnityWebRequest webRequest { get; private set; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public override bool isDone { get { return webRequest.isDone; } }

        // Runs on the frame loop, so `completed` is raised on the main thread as in the engine.
        internal void Poll()
        {
            if (fired || !webRequest.isDone) return;
            fired = true;
            Engine.OnUpdate -= Poll;
            Complete();
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false, UseCookies = false })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> responseHeaders;
        CancellationTokenSource cancel;
        UnityWebRequestAsyncOperation operation;
        volatile bool done;
        volatile bool aborted;
        bool sent, disposed;
        long contentLength;
        internal string reasonPhrase;

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value.OriginalString; } }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public bool isDone { get { return done; } }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        public string error { get; private set; }
        public long responseCode { get; private set; } = -1;
        public ulong uploadedBytes { get; private set; }
        public ulong downloadedBytes { get { return (ulong)Interlocked.Read(ref received); } }
        long received;

        public float downloadProgress
        {
            get
            {
                if (done) return 1f;
                if (!sent) return -1f;
                long total = Interlocked.Read(ref contentLength);
                return total > 0 ? Math.Min(1f, (float)Interlocked.Read(ref received) / total) : 0f;
            }
        }
        /// <summary>
        /// Upload progress here is 0 while the request runs and 1 once it is done, with no value in
        /// between, unlike Unity, which reports the share of the body sent so far.
        /// </summary>
        public float uploadProgress { get { return done ? 1f : (sent ? 0f : -1f); } }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { this.uri = uri; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(Uri uri, string method) { this.uri = uri; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }
        public UnityWebRequest(Uri uri, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(uri.OriginalString, method, downloadHandler, uploadHandler) { }

        // ---- the engine's factory methods ----
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Get(Uri uri) { return Get(uri.OriginalString); }

        // As the engine's older Post(string, string): the string is URL-encoded and sent as a form.
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(EscapeURL(postData));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            byte[] body = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(postData);
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(body) { contentType = contentType });
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            byte[] body = formData != null ? formData.data : null;
            if (body != null && body.Length == 0) body = null;
            var upload = new UploadHandlerRaw(body);
            if (formData != null)
                foreach (var header in formData.headers)
                {
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) upload.contentType = header.Value;
                    else request.SetRequestHeader(header.Key, header.Value);
                }
            request.uploadHandler = upload;
            return request;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var form = new WWWForm();
            if (formFields != null) foreach (var field in formFields) form.AddField(field.Key, field.Value);
            return Post(uri, form);
        }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s.Length == 0) return "";
            return System.Web.HttpUtility.UrlEncode(s, e ?? Encoding.UTF8);
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            return System.Web.HttpUtility.UrlDecode(s, e ?? Encoding.UTF8);
        }

        // ---- headers ----
        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a Request header with a null value");
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify the request headers");
            requestHeaders[name] = value;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            var headers = responseHeaders;
            return headers == null ? null : new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
        }

        // ---- sending ----
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (disposed) throw new ObjectDisposedException("UnityWebRequest");
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent; its fields cannot be altered and it cannot be sent again");
            sent = true;
            operation = new UnityWebRequestAsyncOperation(this);
            cancel = new CancellationTokenSource();
            var job = new Job
            {
                Url = url,
                Method = string.IsNullOrEmpty(method) ? kHttpVerbGET : method.ToUpperInvariant(),
                Headers = new Dictionary<string, string>(requestHeaders, StringComparer.OrdinalIgnoreCase),
                Body = uploadHandler != null ? (uploadHandler.data ?? new byte[0]) : null,
                ContentType = uploadHandler != null ? uploadHandler.contentType : null,
                Timeout = timeout,
                RedirectLimit = redirectLimit,
                Handler = downloadHandler,
                Token = cancel.Token,
            };
            if (job.Handler != null) job.Handler.Reset();
            Engine.OnUpdate += operation.Poll;
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            Task.Run(() => Run(job));
            return operation;
        }

        [Obsolete("Use SendWebRequest.")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        public void Abort()
        {
            if (!sent || done) return;
            aborted = true;
            try { cancel.Cancel(); } catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Abort();
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
        }

        class Job
        {
            public string Url, Method, ContentType;
            public Dictionary<string, string> Headers;
            public byte[] Body;
            public int Timeout, RedirectLimit;
            public DownloadHandler Handler;
            public CancellationToken Token;
        }

        static bool IsRedirect(int code) { return code == 301 || code == 302 || code == 303 || code == 307 || code == 308; }

        HttpRequestMessage BuildMessage(string target, string httpMethod, byte[] body, Job job)
        {
            var msg = new HttpRequestMessage(new HttpMethod(httpMethod), target) { Version = HttpVersion.Version11 };
            if (body != null)
            {
                msg.Content = new ByteArrayContent(body);
                string contentType;
                if (!job.Headers.TryGetValue("Content-Type", out contentType)) contentType = job.ContentType ?? "application/octet-stream";
                msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            foreach (var header in job.Headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                if (!msg.Headers.TryAddWithoutValidation(header.Key, header.Value) && msg.Content != null)
                    msg.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            if (!job.Headers.ContainsKey("User-Agent")) msg.Headers.TryAddWithoutValidation("User-Agent", "UnityPlayer (UnityWebRequest/1.0, stand-in)");
            return msg;
        }

        async Task Run(Job job)
        {
            string current = job.Url;
            string httpMethod = job.Method;
            byte[] body = job.Body;
            long code = 0;
            try
            {
                for (int hop = 0; ; hop++)
                {
                    string target = ServerRoute.Rewrite(current);
                    using (HttpRequestMessage msg = BuildMessage(target, httpMethod, body, job))
                    using (HttpResponseMessage response = await client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, job.Token).ConfigureAwait(false))
                    {
                        code = (long)response.StatusCode;
                        if (IsRedirect((int)code) && response.Headers.Location != null)
                        {
                            if (hop >= job.RedirectLimit) { Finish(code, null, Result.ConnectionError, "Redirect limit exceeded", null); return; }
                            Uri location = response.Headers.Location;
                            current = location.IsAbsoluteUri ? location.OriginalString : new Uri(new Uri(ServerRoute.Rewrite(current)), location).PathAndQuery;
                            if (code == 303 || ((code == 301 || code == 302) && httpMethod == kHttpVerbPOST)) { httpMethod = kHttpVerbGET; body = null; }
                            continue;
                        }
                        // uploadedBytes is set to the whole body length in one step, and only once
                        // a response that is not a redirect has arrived, unlike Unity, which
                        // counts the bytes as they are sent.
                        if (body != null) uploadedBytes = (ulong)body.Length;

                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        responseHeaders = headers;

                        DownloadHandler handler = job.Handler;
                        string contentType;
                        if (handler != null && headers.TryGetValue("Content-Type", out contentType)) handler.contentTypeHeader = contentType;
                        long? length = response.Content.Headers.ContentLength;
                        if (length.HasValue)
                        {
                            Interlocked.Exchange(ref contentLength, length.Value);
                            if (handler != null) handler.OnContentLength((ulong)length.Value);
                        }

                        bool processed = true;
                        if (httpMethod != kHttpVerbHEAD)
                        {
                            using (Stream stream = await response.Content.ReadAsStreamAsync(job.Token).ConfigureAwait(false))
                            {
                                byte[] buffer = (handler != null ? handler.ReadBuffer() : null) ?? new byte[16384];
                                int n;
                                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, job.Token).ConfigureAwait(false)) > 0)
                                {
                                    Interlocked.Add(ref received, n);
                                    if (handler != null && processed && !handler.OnData(buffer, n)) processed = false;
                                }
                            }
                        }
                        if (handler != null) handler.OnComplete();

                        string reason = response.ReasonPhrase;
                        if (string.IsNullOrEmpty(reason)) reason = ((HttpStatusCode)(int)code).ToString();
                        if (!processed) Finish(code, headers, Result.DataProcessingError, "Data Processing Error, see Download Handler error", reason);
                        else if (code >= 400) Finish(code, headers, Result.ProtocolError, "HTTP/1.1 " + code + " " + reason, reason);
                        else Finish(code, headers, Result.Success, null, reason);
                        return;
                    }
                }
            }
            catch (UriFormatException)
            {
                Finish(0, null, Result.ConnectionError, "Malformed URL", null);
            }
            catch (OperationCanceledException)
            {
                Finish(0, responseHeaders, Result.ConnectionError, aborted ? "Request aborted" : "Request timeout", null);
            }
            catch (HttpRequestException e)
            {
                Finish(0, null, Result.ConnectionError, DescribeFailure(e), null);
            }
            catch (IOException)
            {
                Finish(code, responseHeaders, Result.ConnectionError, "Failed to receive data", null);
            }
            catch (Exception e)
            {
                Finish(0, null, Result.ConnectionError, "Cannot connect to destination host (" + e.Message + ")", null);
            }
        }

        static string DescribeFailure(HttpRequestException e)
        {
            if (e.HttpRequestError == HttpRequestError.NameResolutionError) return "Cannot resolve destination host";
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                if (inner is SocketException se && (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData || se.SocketErrorCode == SocketError.TryAgain))
                    return "Cannot resolve destination host";
            if (e.HttpRequestError == HttpRequestError.ResponseEnded || e.HttpRequestError == HttpRequestError.InvalidResponse) return "Failed to receive data";
            return "Cannot connect to destination host";
        }

        // Fills the results, then sets isDone last, so a reader on the main thread that sees isDone sees them all.
        void Finish(long code, Dictionary<string, string> headers, Result outcome, string message, string reason)
        {
            responseCode = code;
            responseHeaders = headers;
            reasonPhrase = reason;
            error = message;
            result = outcome;
            if (downloadHandler != null) downloadHandler.MarkDone(outcome == Result.DataProcessingError ? message : null);
            try { cancel.Dispose(); } catch (Exception) { }
            done = true;
        }
    }

    public class DownloadHandler : IDisposable
    {
        volatile bool finished;
        internal string contentTypeHeader;

        public bool isDone { get { return finished; } }
        public string error { get; private set; }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return null; }
        protected virtual string GetText()
        {
            byte[] bytes = GetData();
            return bytes != null ? TextEncoding().GetString(bytes) : null;
        }
        protected virtual bool ReceiveData(byte[] data, int dataLength) { return true; }
        protected virtual void ReceiveContentLengthHeader(ulong contentLength) { ReceiveContentLength((int)Math.Min(contentLength, (ulong)int.MaxValue)); }
        [Obsolete("Use ReceiveContentLengthHeader")]
        protected virtual void ReceiveContentLength(int contentLength) { }
        protected virtual void CompleteContent() { }
        protected virtual float GetProgress() { return finished ? 1f : 0f; }
        public virtual void Dispose() { }

        // The charset of the response's Content-Type, else UTF-8.
        protected Encoding TextEncoding()
        {
            string ct = contentTypeHeader;
            if (ct != null)
            {
                int i = ct.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                if (i >= 0)
                {
                    string name = ct.Substring(i + 8).Split(';')[0].Trim().Trim('"');
                    try { return Encoding.GetEncoding(name); } catch (ArgumentException) { }
                }
            }
            return Encoding.UTF8;
        }

        internal virtual byte[] ReadBuffer() { return null; }
        internal virtual void Reset() { finished = false; error = null; }
        internal void OnContentLength(ulong length) { ReceiveContentLengthHeader(length); }
        internal bool OnData(byte[] bytes, int length) { return ReceiveData(bytes, length); }
        internal void OnComplete() { CompleteContent(); }
        internal void MarkDone(string failure) { error = failure; finished = true; }

        protected static T GetCheckedDownloader<T>(UnityWebRequest www) where T : DownloadHandler
        {
            if (www == null) throw new NullReferenceException("Cannot get content from a null UnityWebRequest object");
            if (!www.isDone) throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
            if (www.isNetworkError) throw new InvalidOperationException(www.error);
            return (T)www.downloadHandler;
        }
    }

    // Keeps the whole body; text and data may be read at any time (the body so far), from any thread.
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        readonly object sync = new object();
        MemoryStream buffer = new MemoryStream();

        public DownloadHandlerBuffer() { }

        protected override byte[] GetData() { lock (sync) return buffer.ToArray(); }
        protected override string GetText() { byte[] bytes = GetData(); return TextEncoding().GetString(bytes); }
        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            lock (sync) buffer.Write(data, 0, dataLength);
            return true;
        }
        internal override void Reset() { base.Reset(); lock (sync) buffer = new MemoryStream(); }

    }

    // Base for the game's own download handlers: the overrides receive the body chunk by chunk (on the request's worker thread).
    public class DownloadHandlerScript : DownloadHandler
    {
        readonly byte[] preallocated;
        public DownloadHandlerScript() { }
        public DownloadHandlerScript(byte[] preallocatedBuffer)
        {
            if (preallocatedBuffer == null || preallocatedBuffer.Length < 1) throw new ArgumentException("Cannot create a preallocated-buffer DownloadHandlerScript backed by a null or zero-length array");
            preallocated = preallocatedBuffer;
        }
        internal override byte[] ReadBuffer() { return preallocated; }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get { return GetData(); } }
        public string contentType { get; set; }
        protected virtual byte[] GetData() { return null; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        readonly byte[] payload;
        public UploadHandlerRaw(byte[] data) { payload = data; }
        protected override byte[] GetData() { return payload; }
    }
}
