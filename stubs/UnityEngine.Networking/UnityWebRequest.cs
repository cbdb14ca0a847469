// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest, DownloadHandler and
// UnityWebRequestAsyncOperation (this project's engine stand-in; see README).
// A real HTTP GET runs on a background task; the operation completes on the main thread.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        byte[] bytes;

        public byte[] data
        {
            get { return bytes; }
        }

        // The body as UTF-8 text.
        public string text
        {
            get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); }
        }

        internal void SetData(byte[] body)
        {
            bytes = body;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>
    /// Unity's UnityWebRequest is IDisposable and its Get attaches a DownloadHandlerBuffer; this
    /// one has no Dispose and uses the plain DownloadHandler.
    /// </summary>
    public class UnityWebRequest
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        static readonly HttpClient client = new HttpClient();

        UnityWebRequestAsyncOperation operation;

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public Result result { get; private set; }

        UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        // Starts the request once; the operation's completed event comes on the main thread.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send returns the same operation here; Unity throws
            // InvalidOperationException instead.
            if (operation != null)
            {
                return operation;
            }
            operation = new UnityWebRequestAsyncOperation();
            result = Result.InProgress;
            Task.Run(Fetch);
            return operation;
        }

        async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null)
                    {
                        downloadHandler.SetData(body);
                    }
                    if (response.IsSuccessStatusCode)
                    {
                        result = Result.Success;
                    }
                    else
                    {
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        result = Result.ProtocolError;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
                result = Result.ConnectionError;
            }
            operation.SetDone();
        }
    }
}
