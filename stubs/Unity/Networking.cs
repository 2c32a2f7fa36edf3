// Stand-in for the Unity engine's web requests (not available on these machines): a real request
// with HttpClient (file:// is read from disk); the coroutine that yields it waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public MultipartFormDataSection(string name, string data)
        {
            sectionName = name;
            sectionData = Encoding.UTF8.GetBytes(data);
        }

        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName => null;
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public MultipartFormFileSection(string name, byte[] data, string fileName)
        {
            sectionName = name;
            sectionData = data;
            this.fileName = fileName;
        }

        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get; }
    }

    public class UploadHandler
    {
        internal HttpContent content;
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
        internal virtual void Complete() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }

        internal override void Complete()
        {
            texture = new Texture2D(2, 2);
            texture.LoadImage(data);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        static readonly HttpClient _client = new HttpClient();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            var form = new MultipartFormDataContent();
            foreach (var s in multipartFormSections)
            {
                if (s.fileName == null) form.Add(new ByteArrayContent(s.sectionData), s.sectionName);
                else form.Add(new ByteArrayContent(s.sectionData), s.sectionName, s.fileName);
            }
            return new UnityWebRequest(uri, kHttpVerbPOST)
            {
                downloadHandler = new DownloadHandlerBuffer(),
                uploadHandler = new UploadHandler { content = form },
            };
        }

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Send() };

        async Task Send()
        {
            try
            {
                byte[] body;
                if (url.StartsWith("file://"))
                {
                    body = File.ReadAllBytes(new Uri(url).LocalPath);
                    responseCode = 200;
                }
                else
                {
                    var request = new HttpRequestMessage(new HttpMethod(method), url) { Content = uploadHandler?.content };
                    using (var response = await _client.SendAsync(request))
                    {
                        responseCode = (long)response.StatusCode;
                        body = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                // The error stays null for HTTP failures such as 404; only an exception sets it.
                // Unity also sets error for such status codes.
                if (downloadHandler != null)
                {
                    downloadHandler.data = body;
                    if (responseCode == 200) downloadHandler.Complete();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s.Replace("+", " "));
        /// <summary>
        /// The encoding argument is ignored; UTF-8 unescaping is always used.
        /// </summary>
        public static string UnEscapeURL(string s, Encoding e) => UnEscapeURL(s);
        public void Dispose() { }
    }
}
