// Stand-in for the DrataBex agent program (DrataBex.Agent.exe). Started without arguments it only runs,
// as the resident agent the applications look for; DrataBex.HostLib starts it with
// "-U <pipe url> <arguments>": then it opens the duplex named-pipe channel to the host, binds its callback,
// reports itself connected (status 1), answers function state requests with status 3 from its own
// table, hands data the host sends back as agent data, and exits when the host asks it to dispose
// the channel. A line typed on its console, "<command> [parameter]", goes to the host as a remote
// command (data type 601): the command name encrypted under the channel address as the host's
// Aes256.Decrypt reads it, the parameter as the path.
// A header is "agent", the application, the function key, the message's number and the data type,
// joined by the separator; the host splits it dropping empty fields, so none is empty.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using DrataBex.Contract;

namespace DrataBexAgentStub
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Program : ICallback
    {
        private const string HeaderSeparator = "&%=Z-%&";
        private const string RemoteCommandKey = "HFK_VC";
        private const int RemoteCommandType = 601;

        private readonly Dictionary<string, bool> functions = new Dictionary<string, bool>();
        private readonly ManualResetEvent disposed = new ManualResetEvent(false);
        private INetworkService host;
        private string url;
        private int sent;

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                // The resident agent: an application opens its host only while an agent runs
                // (FrameEngine.StartHNetHostService), and the host then starts one with "-U <pipe url>".
                Console.WriteLine("DrataBex agent: running until stopped");
                Thread.Sleep(Timeout.Infinite);
            }

            int at = Array.IndexOf(args, "-U");
            if (at < 0 || at + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: DrataBex.Agent.exe [-U <pipe url> [arguments]]");
                return 2;
            }

            Program agent = new Program { url = args[at + 1] };
            DuplexChannelFactory<INetworkService> factory = new DuplexChannelFactory<INetworkService>(
                new InstanceContext(agent), new NetNamedPipeBinding(), new EndpointAddress(args[at + 1]));
            try
            {
                agent.host = factory.CreateChannel();
                agent.host.BindService();
                agent.host.NotifyStatus(1, "", true);
                new Thread(agent.ReadCommands) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                // Mono builds no client side of a duplex named-pipe channel, so this ends here there.
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            agent.disposed.WaitOne();
            try
            {
                ((IClientChannel)agent.host).Close();
                factory.Close();
            }
            catch (CommunicationException)
            {
                factory.Abort();
            }
            return 0;
        }

        public void Callback_TransmitData(string fk, string app, string s)
        {
            host.TransmitData(Header(app, fk, 0), s, "");
        }

        // The channel address ends with "/<application>/<user>".
        private void ReadCommands()
        {
            string[] parts = url.Split('/');
            string app = parts[parts.Length - 2];
            for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                string[] command = line.Trim().Split(new[] { ' ' }, 2);
                if (command[0].Length > 0)
                    host.TransmitData(Header(app, RemoteCommandKey, RemoteCommandType), Encrypt(command[0], url), command.Length > 1 ? command[1] : null);
            }
        }

        // AES-256 in CBC with PKCS7 padding (the defaults of Aes), key = SHA-256 of the secret, IV = MD5
        // of it, as base64: what the host's Aes256.Decrypt takes.
        private static string Encrypt(string text, string secret)
        {
            byte[] secretBytes = Encoding.UTF8.GetBytes(secret), plain = Encoding.UTF8.GetBytes(text);
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(sha.ComputeHash(secretBytes), md5.ComputeHash(secretBytes)))
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
        }

        private string Header(string app, string functionKey, int dataType)
        {
            return String.Join(HeaderSeparator, "agent", app, functionKey, Interlocked.Increment(ref sent).ToString(), dataType.ToString());
        }

        public void Callback_RequestChannelDispose(string url)
        {
            disposed.Set();
        }

        public void Callback_RequestFunctionEnableState(string url, string functionKey)
        {
            bool enable;
            lock (functions)
                functions.TryGetValue(functionKey, out enable);
            host.NotifyStatus(3, functionKey, enable);
        }

        public void Callback_RequestFunctionEnable(string url, string functionKey, bool enable)
        {
            lock (functions)
                functions[functionKey] = enable;
            host.NotifyStatus(3, functionKey, enable);
        }
    }
}
