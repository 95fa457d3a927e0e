// Stand-in for the log server that BradaRex uploads to: starts LogServer on 127.0.0.1 and runs until stopped.
using LocalHttpStub;

namespace LogServerStub
{
    public static class Program
    {
        // LogServer.exe <upload folder> [port] [--blocked]
        public static void Main(string[] args)
        {
            LocalHttpServer.Run(args, "LogServer.exe <upload folder> [port] [--blocked]", () =>
            {
                int port = 0;
                bool blocked = false;
                for (int i = 1; i < args.Length; i++)
                {
                    if (args[i] == "--blocked")
                        blocked = true;
                    else
                        port = int.Parse(args[i]);
                }
                return new LogServer(args[0], port) { Blocked = blocked };
            });
        }
    }
}
