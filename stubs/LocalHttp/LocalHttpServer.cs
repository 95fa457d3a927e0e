// The shared plumbing of the local HTTP stand-ins (stubs/LogServer, OAuthProviders, YandexDiskServer,
// UpdateServer, HosiServer): an HttpListener on 127.0.0.1 (a free port unless given) whose accept loop
// hands each request to the stand-in, the reading of an uploaded file and the sending of a stored one,
// and the console start-up of their exes.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LocalHttpStub
{
    public abstract class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;

        protected LocalHttpServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
        }

        /// <summary>The base address of the HTTP side.</summary>
        public string Url { get; private set; }

        public virtual void Start()
        {
            listener.Start();
            thread = new Thread(Accept) { IsBackground = true };
            thread.Start();
        }

        public virtual void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
            if (thread != null)
                thread.Join(5000);
        }

        /// <summary>What the exe prints once it serves.</summary>
        public override string ToString()
        {
            return Url;
        }

        /// <summary>Answers one request.</summary>
        protected abstract void Serve(HttpListenerContext context);

        /// <summary>The request's body.</summary>
        protected static byte[] Content(HttpListenerRequest request)
        {
            using (MemoryStream data = new MemoryStream())
            {
                request.InputStream.CopyTo(data);
                return data.ToArray();
            }
        }

        /// <summary>
        /// The content of a multipart/form-data body's file part; null when the body is not one or has none.
        /// </summary>
        protected static byte[] UploadedFile(byte[] body, string contentType)
        {
            string type = contentType ?? "";
            int at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (!type.StartsWith("multipart/form-data") || at < 0)
                return null;
            // Latin-1 keeps one character a byte, so the positions found are the body's.
            string text = Encoding.GetEncoding(28591).GetString(body);
            string boundary = "--" + type.Substring(at + "boundary=".Length).Trim('"');
            int part = text.IndexOf(boundary, StringComparison.Ordinal);
            int start = part < 0 ? -1 : text.IndexOf("\r\n\r\n", part, StringComparison.Ordinal);
            int end = start < 0 ? -1 : text.IndexOf("\r\n" + boundary, start + 4, StringComparison.Ordinal);
            if (end < 0)
                return null;
            byte[] file = new byte[end - start - 4];
            Array.Copy(body, start + 4, file, 0, file.Length);
            return file;
        }

        /// <summary>Answers with a stored file's bytes.</summary>
        protected static void AnswerFile(HttpListenerResponse response, string path)
        {
            byte[] data = File.ReadAllBytes(path);
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        private void Accept()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Serve(context);
            }
        }

        /// <summary>
        /// An exe's start-up: without arguments prints the usage (where one is given) and exits with 2;
        /// else starts the server made from them, prints its address and runs until stopped.
        /// </summary>
        public static void Run(string[] args, string usage, Func<LocalHttpServer> create)
        {
            if (usage != null && args.Length < 1)
            {
                Console.Error.WriteLine("usage: " + usage);
                Environment.Exit(2);
            }

            LocalHttpServer server = create();
            server.Start();
            Console.WriteLine(server);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
