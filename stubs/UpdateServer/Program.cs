// Stand-in for the update server and its download server: starts UpdateServer on 127.0.0.1 and runs until stopped.
using System;
using System.Threading;

namespace UpdateServerStub
{
    public static class Program
    {
        // UpdateServer.exe <root folder with server.xml> [tcp port, 49478] [http port]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <root folder with server.xml> [tcp port] [http port]");
                Environment.Exit(2);
            }

            UpdateServer server = new UpdateServer(args[0],
                args.Length > 1 ? int.Parse(args[1]) : UpdateServer.DefaultTcpPort,
                args.Length > 2 ? int.Parse(args[2]) : 0);
            server.Start();
            Console.WriteLine("tcp 127.0.0.1:" + (args.Length > 1 ? args[1] : UpdateServer.DefaultTcpPort.ToString()) + " http " + server.HttpUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
