// Stand-in for the engine's WWW and WWWForm: WWW sends through the stand-in's UnityWebRequest (Networking.cs), so it reaches the same game's server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        Texture2D downloadedTexture;

        public WWW(string url)
        {
            this.url = url;
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            request = form == null ? UnityWebRequest.Get(url) : UnityWebRequest.Post(url, form);
            request.SendWebRequest();
        }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (postData == null) request = UnityWebRequest.Get(url);
            else request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" });
            if (headers != null)
                foreach (var header in headers)
                {
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase) && request.uploadHandler != null)
                        request.uploadHandler.contentType = header.Value;
                    else request.SetRequestHeader(header.Key, header.Value);
                }
            request.SendWebRequest();
        }

        public string url { get; private set; }
        public override bool keepWaiting { get { return !request.isDone; } }

        // null while downloading and on success; the transport error, or "404 Not Found" for an HTTP error.
        public string error
        {
            get
            {
                if (!request.isDone) return null;
                if (request.isNetworkError) return request.error;
                if (request.responseCode >= 400) return request.responseCode + " " + request.reasonPhrase;
                if (request.result == UnityWebRequest.Result.DataProcessingError) return request.error;
                return null;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (!request.isDone) return new byte[0];
                return (request.downloadHandler != null ? request.downloadHandler.data : null) ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                if (!request.isDone) return "";
                return (request.downloadHandler != null ? request.downloadHandler.text : null) ?? "";
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (!request.isDone) return headers;
                var received = request.GetResponseHeaders();
                if (received != null) foreach (var h in received) headers[h.Key.ToUpperInvariant()] = h.Value;
                if (request.responseCode > 0) headers["STATUS"] = "HTTP/1.1 " + request.responseCode + " " + request.reasonPhrase;
                return headers;
            }
        }

        // A texture made from the downloaded image (a blank 2x2 one when the body is not an image).
        public Texture2D texture
        {
            // Caches the first texture made and returns it on every later read, unlike Unity's
            // WWW, where each read of texture allocates a new Texture2D.
            get
            {
                if (downloadedTexture == null)
                {
                    var tex = new Texture2D(2, 2);
                    byte[] body = bytes;
                    if (body.Length > 0) tex.LoadImage(body);
                    downloadedTexture = tex;
                }
                return downloadedTexture;
            }
        }

        public void Dispose() { request.Dispose(); }

    }

    // Fields for a POST, sent as application/x-www-form-urlencoded.
    public class WWWForm
    {
        readonly List<string> fieldNames = new List<string>();
        readonly List<byte[]> formData = new List<byte[]>();

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            e = e ?? Encoding.UTF8;
            fieldNames.Add(fieldName);
            formData.Add(e.GetBytes(value ?? ""));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        /// <summary>
        /// Always url-encoded: this stub has no AddBinaryData, so it never builds the
        /// multipart/form-data body that Unity's WWWForm switches to once binary data is added.
        /// </summary>
        public byte[] data
        {
            get
            {
                var output = new MemoryStream();
                for (int i = 0; i < formData.Count; i++)
                {
                    if (i > 0) output.WriteByte((byte)'&');
                    Write(output, Encoding.UTF8.GetBytes(System.Web.HttpUtility.UrlEncode(fieldNames[i] ?? "", Encoding.UTF8)));
                    output.WriteByte((byte)'=');
                    Write(output, System.Web.HttpUtility.UrlEncodeToBytes(formData[i]));
                }
                return output.ToArray();
            }
        }

        static void Write(MemoryStream stream, byte[] bytes) { stream.Write(bytes, 0, bytes.Length); }
    }
}
