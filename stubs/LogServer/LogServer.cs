// Stand-in for the log server that BradaRex uploads usage and exception logs to: an HttpListener on
// 127.0.0.1 that answers "{url}/status" with a ticket (or the blocked code) and keeps each zip that
// "{url}/upload?ticket=..." receives in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LocalHttpStub;

namespace LogServerStub
{
    public sealed class LogServer : LocalHttpServer
    {
        private const string CODE_SERVER_READY = "01.001";
        private const string CODE_AUTHENTICATION_FAILED = "02.001";
        private const string CODE_BAD_PARAMETERS = "02.002";
        private const string CODE_BAD_COLLECT_DATA_TYPE = "02.003";
        private const string CODE_UPLOAD_COMPLETE = "03.001";
        private const string CODE_UPLOAD_FAILED = "03.002";
        private const string CODE_INVALID_FILE_TYPE = "03.003";
        private const string CODE_INTERNAL_SERVER_ERROR = "04.001";
        private const string CODE_SERVER_NOT_COLLECT_DATA = "05.001";

        private readonly Dictionary<string, string> tickets = new Dictionary<string, string>();
        private readonly List<string> received = new List<string>();

        /// <summary>Serves at Url, the base address to pass to BradaRex; it asks Url + "/status" and Url + "/upload".</summary>
        public LogServer(string uploadFolder, int port = 0) : base(port)
        {
            UploadFolder = uploadFolder;
        }

        public string UploadFolder { get; private set; }

        /// <summary>When set, "/status" answers that the server does not collect logs.</summary>
        public bool Blocked { get; set; }

        /// <summary>Full paths of the files kept so far.</summary>
        public IList<string> Received
        {
            get { lock (received) return received.ToArray(); }
        }

        public override void Start()
        {
            Directory.CreateDirectory(UploadFolder);
            base.Start();
        }

        protected override void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string json;
            try
            {
                if (path.EndsWith("/status", StringComparison.OrdinalIgnoreCase))
                    json = Status(context.Request);
                else if (path.EndsWith("/upload", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "POST")
                    json = Upload(context.Request);
                else
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
            }
            catch (Exception)
            {
                json = Code(CODE_INTERNAL_SERVER_ERROR);
            }

            byte[] body = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private string Status(HttpListenerRequest request)
        {
            foreach (string name in new[] { "GUID", "type", "productId", "version", "authKey" })
            {
                if (string.IsNullOrEmpty(request.QueryString[name]))
                    return Code(CODE_BAD_PARAMETERS);
            }

            string type = request.QueryString["type"];
            if (type != "HUC" && type != "HDC")
                return Code(CODE_BAD_COLLECT_DATA_TYPE);

            if (Blocked)
                return Code(CODE_SERVER_NOT_COLLECT_DATA);

            // Letters and digits only, so the ticket comes back unchanged however the client escapes it.
            string ticket = Guid.NewGuid().ToString("N");
            lock (tickets)
                tickets[ticket] = request.QueryString["GUID"];
            return "{\"code\":\"" + CODE_SERVER_READY + "\",\"ticket\":\"" + ticket + "\"}";
        }

        private string Upload(HttpListenerRequest request)
        {
            string ticket = request.QueryString["ticket"];
            string guid;
            lock (tickets)
            {
                if (ticket == null || !tickets.TryGetValue(ticket, out guid))
                    return Code(CODE_AUTHENTICATION_FAILED);
                tickets.Remove(ticket);
            }

            string contentType = request.ContentType ?? string.Empty;
            int at = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return Code(CODE_BAD_PARAMETERS);
            string boundary = contentType.Substring(at + "boundary=".Length).Trim('"');

            byte[] body;
            using (MemoryStream memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }

            // One part: "--boundary\r\n" headers "\r\n\r\n" content "\r\n--boundary--".
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            int headerEnd = IndexOf(body, latin1.GetBytes("\r\n\r\n"), 0);
            int contentEnd = headerEnd < 0 ? -1 : IndexOf(body, latin1.GetBytes("\r\n--" + boundary), headerEnd + 4);
            if (contentEnd < 0)
                return Code(CODE_UPLOAD_FAILED);

            string headers = Encoding.UTF8.GetString(body, 0, headerEnd);
            string fileName = HeaderValue(headers, "filename");
            if (HeaderValue(headers, "name") != "talretecData" || string.IsNullOrEmpty(fileName))
                return Code(CODE_BAD_PARAMETERS);
            if (!fileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                return Code(CODE_INVALID_FILE_TYPE);

            string target = Path.Combine(UploadFolder, Path.GetFileName(fileName));
            using (FileStream file = new FileStream(target, FileMode.Create, FileAccess.Write))
                file.Write(body, headerEnd + 4, contentEnd - (headerEnd + 4));

            lock (received)
                received.Add(target);
            return Code(CODE_UPLOAD_COMPLETE);
        }

        private static string HeaderValue(string headers, string name)
        {
            string key = " " + name + "=\"";
            int start = headers.IndexOf(key, StringComparison.Ordinal);
            if (start < 0)
                return null;
            start += key.Length;
            int end = headers.IndexOf('"', start);
            return end < 0 ? null : headers.Substring(start, end - start);
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        private static string Code(string code)
        {
            return "{\"code\":\"" + code + "\"}";
        }
    }
}
