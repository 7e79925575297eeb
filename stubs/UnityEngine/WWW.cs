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
        public bool isDone { get { return request.isDone; } }
        public override bool keepWaiting { get { return !request.isDone; } }
        public float progress { get { float p = request.downloadProgress; return p < 0f ? 0f : p; } }
        public float uploadProgress { get { float p = request.uploadProgress; return p < 0f ? 0f : p; } }
        public int bytesDownloaded { get { return (int)request.downloadedBytes; } }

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
        public Texture2D textureNonReadable { get { return texture; } }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] body = bytes;
            if (tex != null && body.Length > 0) tex.LoadImage(body);
        }

        public void Dispose() { request.Dispose(); }

        public static string EscapeURL(string s) { return UnityWebRequest.EscapeURL(s); }
        public static string EscapeURL(string s, Encoding e) { return UnityWebRequest.EscapeURL(s, e); }
        public static string UnEscapeURL(string s) { return UnityWebRequest.UnEscapeURL(s); }
        public static string UnEscapeURL(string s, Encoding e) { return UnityWebRequest.UnEscapeURL(s, e); }
    }

    // Fields for a POST: application/x-www-form-urlencoded, or multipart/form-data once binary data is added.
    public class WWWForm
    {
        readonly List<string> fieldNames = new List<string>();
        readonly List<string> fileNames = new List<string>();
        readonly List<string> types = new List<string>();
        readonly List<byte[]> formData = new List<byte[]>();
        readonly string boundary;
        bool containsFiles;

        public WWWForm()
        {
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var rng = new System.Random();
            var sb = new StringBuilder(40);
            for (int i = 0; i < 40; i++) sb.Append(chars[rng.Next(chars.Length)]);
            boundary = sb.ToString();
        }

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            e = e ?? Encoding.UTF8;
            fieldNames.Add(fieldName);
            fileNames.Add(null);
            formData.Add(e.GetBytes(value ?? ""));
            types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            contents = contents ?? new byte[0];
            containsFiles = true;
            bool png = contents.Length > 8 && contents[0] == 0x89 && contents[1] == 0x50 && contents[2] == 0x4e && contents[3] == 0x47;
            fieldNames.Add(fieldName);
            fileNames.Add(fileName ?? fieldName + (png ? ".png" : ".dat"));
            formData.Add(contents);
            types.Add(mimeType ?? (png ? "image/png" : "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var output = new MemoryStream();
                if (containsFiles)
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        var part = new StringBuilder();
                        part.Append("--").Append(boundary).Append("\r\n");
                        part.Append("Content-Type: ").Append(types[i]).Append("\r\n");
                        part.Append("Content-disposition: form-data; name=\"").Append(fieldNames[i]).Append('"');
                        if (fileNames[i] != null) part.Append("; filename=\"").Append(fileNames[i]).Append('"');
                        part.Append("\r\n\r\n");
                        Write(output, Encoding.UTF8.GetBytes(part.ToString()));
                        Write(output, formData[i]);
                        Write(output, Encoding.UTF8.GetBytes("\r\n"));
                    }
                    Write(output, Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
                }
                else
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        if (i > 0) output.WriteByte((byte)'&');
                        Write(output, Encoding.UTF8.GetBytes(System.Web.HttpUtility.UrlEncode(fieldNames[i] ?? "", Encoding.UTF8)));
                        output.WriteByte((byte)'=');
                        Write(output, System.Web.HttpUtility.UrlEncodeToBytes(formData[i]));
                    }
                }
                return output.ToArray();
            }
        }

        static void Write(MemoryStream stream, byte[] bytes) { stream.Write(bytes, 0, bytes.Length); }
    }
}
