// Stand-in for the HOSI storage server: starts HosiServer on 127.0.0.1 over a folder and runs until
// stopped. Point the apps at it with the option HosiTestServer (the printed address), which
// PathManager.HosiServerUrl hands to the framework's HOSI client.
using LocalHttpStub;

namespace HosiServerStub
{
    public static class Program
    {
        // HosiServer.exe <storage folder> [port]
        public static void Main(string[] args)
        {
            LocalHttpServer.Run(args, "HosiServer.exe <storage folder> [port]",
                () => new HosiServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0));
        }
    }
}
