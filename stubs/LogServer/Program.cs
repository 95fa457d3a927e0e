// Stand-in for the log server that BradaRex uploads to: starts LogServer on 127.0.0.1 and runs until stopped.
using System;
using System.Threading;

namespace LogServerStub
{
    public static class Program
    {
        // LogServer.exe <upload folder> [port] [--blocked]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: LogServer.exe <upload folder> [port] [--blocked]");
                Environment.Exit(2);
            }

            int port = 0;
            bool blocked = false;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--blocked")
                    blocked = true;
                else
                    port = int.Parse(args[i]);
            }

            LogServer server = new LogServer(args[0], port) { Blocked = blocked };
            server.Start();
            Console.WriteLine(server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
