// Stand-in for the Yandex.Disk REST service: starts YandexDiskServer on 127.0.0.1 over a folder and
// runs until stopped. Point Talretec.YandexDisk at it with the string value "Server" (the printed
// address) under HKCU\SOFTWARE\TALRETEC\Shared\YandexDisk.
using System;
using System.Threading;

namespace YandexDiskServerStub
{
    public static class Program
    {
        // YandexDiskServer.exe <disk folder> [port]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: YandexDiskServer.exe <disk folder> [port]");
                Environment.Exit(2);
            }

            YandexDiskServer server = new YandexDiskServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            server.Start();
            Console.WriteLine(server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
