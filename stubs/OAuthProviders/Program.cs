// Stand-in for the OAuth providers (see OAuthProviders.cs), and for the user's browser: given a URL
// it follows it and its redirects, as a browser does with the sign-in page that OAuthMain opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using LocalHttpStub;

namespace OAuthProvidersStub
{
    public static class Program
    {
        // OAuthProviders.exe [port] [client_id=client_secret ...]   serves until stopped
        // OAuthProviders.exe http://...                            opens the URL as a browser
        public static void Main(string[] args)
        {
            if (args.Length == 1 && args[0].StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    using (WebResponse response = WebRequest.Create(args[0]).GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        Console.WriteLine(reader.ReadToEnd());
                }
                catch (WebException ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
                return;
            }

            LocalHttpServer.Run(args, null, () =>
            {
                int port = 0;
                Dictionary<string, string> clients = new Dictionary<string, string>();
                foreach (string arg in args)
                {
                    int at = arg.IndexOf('=');
                    if (at > 0)
                        clients[arg.Substring(0, at)] = arg.Substring(at + 1);
                    else
                        port = int.Parse(arg);
                }
                return new OAuthProviders(clients, port);
            });
        }
    }
}
