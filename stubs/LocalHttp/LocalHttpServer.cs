// The shared plumbing of the local HTTP stand-ins (stubs/LogServer, OAuthProviders, YandexDiskServer,
// UpdateServer): an HttpListener on 127.0.0.1 (a free port unless given) whose accept loop hands each
// request to the stand-in, and the console start-up of their exes.
using System;
using System.Net;
using System.Net.Sockets;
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
