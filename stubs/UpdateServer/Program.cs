// Stand-in for the update server and its download server: starts UpdateServer on 127.0.0.1 and runs until stopped.
using LocalHttpStub;

namespace UpdateServerStub
{
    public static class Program
    {
        // UpdateServer.exe <root folder with server.xml> [tcp port, 49478] [http port]
        public static void Main(string[] args)
        {
            LocalHttpServer.Run(args, "UpdateServer.exe <root folder with server.xml> [tcp port] [http port]",
                () => new UpdateServer(args[0],
                    args.Length > 1 ? int.Parse(args[1]) : UpdateServer.DefaultTcpPort,
                    args.Length > 2 ? int.Parse(args[2]) : 0));
        }
    }
}
