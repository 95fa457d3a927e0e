// Stand-in for the Yandex.Disk REST service: starts YandexDiskServer on 127.0.0.1 over a folder and
// runs until stopped. Point Talretec.YandexDisk at it with the string value "Server" (the printed
// address) under HKCU\SOFTWARE\TALRETEC\Shared\YandexDisk.
using LocalHttpStub;

namespace YandexDiskServerStub
{
    public static class Program
    {
        // YandexDiskServer.exe <disk folder> [port]
        public static void Main(string[] args)
        {
            LocalHttpServer.Run(args, "YandexDiskServer.exe <disk folder> [port]",
                () => new YandexDiskServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0));
        }
    }
}
