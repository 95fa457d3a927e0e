// Stand-in for the DrataBex agent program (DrataBex.Agent.exe) that DrataBex.HostLib starts with
// "-U <pipe url> <arguments>": it opens the duplex named-pipe channel to the host, binds its callback,
// reports itself connected (status 1), answers function state requests with status 3 from its own
// table, hands data the host sends back as agent data, and exits when the host asks it to dispose
// the channel.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using DrataBex.Contract;

namespace DrataBexAgentStub
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Program : ICallback
    {
        private const string HeaderSeparator = "&%=Z-%&";

        private readonly Dictionary<string, bool> functions = new Dictionary<string, bool>();
        private readonly ManualResetEvent disposed = new ManualResetEvent(false);
        private INetworkService host;

        public static int Main(string[] args)
        {
            int at = Array.IndexOf(args, "-U");
            if (at < 0 || at + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: DrataBex.Agent.exe -U <pipe url> [arguments]");
                return 2;
            }

            Program agent = new Program();
            DuplexChannelFactory<INetworkService> factory = new DuplexChannelFactory<INetworkService>(
                new InstanceContext(agent), new NetNamedPipeBinding(), new EndpointAddress(args[at + 1]));
            try
            {
                agent.host = factory.CreateChannel();
                agent.host.BindService();
                agent.host.NotifyStatus(1, "", true);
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
            host.TransmitData(String.Join(HeaderSeparator, "agent", app, fk, "", "0"), s, "");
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
