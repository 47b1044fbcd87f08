// Stand-in for the Unity engine (UnityEngine), which does not run here: WWW and WWWForm, doing
// real HTTP through .NET's HttpClient.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Results are only text, error and isDone, whereas Unity's WWW also gives bytes, progress and
    /// response headers; the request starts in the constructor through one shared HttpClient, and
    /// Dispose cancels it, which ends it with the cancellation's message as error.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;

        /// <summary>
        /// A GET without postData, else a POST of it, with the given headers.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
            }
            foreach (var header in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            _ = send(request);
        }

        async Task send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await client.SendAsync(request, cancel.Token))
                {
                    text = await response.Content.ReadAsStringAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public bool isDone
        {
            get { return done; }
        }

        public string text { get; private set; }

        /// <summary>
        /// Null on success, else the status or the failure.
        /// </summary>
        public string error { get; private set; }

        public void Dispose()
        {
            cancel.Cancel();
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<(string field, byte[] contents, string fileName, string mimeType)> files = new List<(string, byte[], string, string)>();
        readonly string boundary = Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var type = files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + boundary;
                return new Dictionary<string, string> { { "Content-Type", type } };
            }
        }

        /// <summary>
        /// The fields url-encoded; multipart/form-data once binary data is added.
        /// </summary>
        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
                }
                var content = new MultipartFormDataContent(boundary);
                foreach (var f in fields)
                {
                    content.Add(new StringContent(f.Value), f.Key);
                }
                foreach (var f in files)
                {
                    var part = new ByteArrayContent(f.contents);
                    part.Headers.ContentType = MediaTypeHeaderValue.Parse(f.mimeType);
                    content.Add(part, f.field, f.fileName);
                }
                return content.ReadAsByteArrayAsync().Result;
            }
        }
    }
}
