/*
 * Implements the host end of the named-pipe contract that the agent calls into, plus the outgoing
 * side that reaches the agent through its duplex callback channel. Incoming TransmitData and
 * NotifyStatus calls are raised to the handlers registered through SetEventHandler. BindService
 * and WakeUp record the calling agent's callback channel. TransmitResultData, NotifyAppExit,
 * RequestFunctionEnableState and SetEnableOfFuction send over that channel only while it is open.
 * One instance serves every call and calls may run concurrently, so the event handler fields are
 * updated with lock-free compare-and-swap loops.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using DrataBex.Contract;
using DrataBex.Host.Contract;

namespace DrataBex.HostLib
{
    /// <summary>
    /// Host side implementation of the INetworkService interface.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class NetworkService : INetworkService
    {
        public delegate void DataHandler(object sender, string header, string s, string path);
        public delegate void StatusHandler(object sender, int status, bool data);

        /// <summary>
        /// Backing fields for the two events; while one is null, the matching TransmitData or
        /// NotifyStatus call is dropped.
        /// </summary>
        private ReceiveMessageHandler receiveData;
        private ReceiveStatusHandler receiveStatus;

        public event ReceiveMessageHandler receiveDataFromAgent
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and store it
                // only if the field still holds what was read. If another thread changed the field
                // in between, CompareExchange returns the newer value and the loop retries with
                // it. Example: with handler A stored, adding B installs A+B unless a racing add
                // replaced A first.
                ReceiveMessageHandler Old = this.receiveData;
                ReceiveMessageHandler Before;
                do
                {
                    Before = Old;
                    Old = System.Threading.Interlocked.CompareExchange<ReceiveMessageHandler>(ref this.receiveData, (ReceiveMessageHandler)System.Delegate.Combine(Before, value), Before);
                }
                while (Old != Before);
            }
            remove
            {
                // Same retry loop as add, but with Delegate.Remove, which yields null once the
                // last handler is removed.
                ReceiveMessageHandler Old = this.receiveData;
                ReceiveMessageHandler Before;
                do
                {
                    Before = Old;
                    Old = System.Threading.Interlocked.CompareExchange<ReceiveMessageHandler>(ref this.receiveData, (ReceiveMessageHandler)System.Delegate.Remove(Before, value), Before);
                }
                while (Old != Before);
            }
        }

        /// <summary>
        /// Thread-safe accessors built the same way as receiveDataFromAgent.
        /// </summary>
        public event ReceiveStatusHandler receiveStatusFromAgent
        {
            add
            {
                ReceiveStatusHandler Old = this.receiveStatus;
                ReceiveStatusHandler Before;
                do
                {
                    Before = Old;
                    Old = System.Threading.Interlocked.CompareExchange<ReceiveStatusHandler>(ref this.receiveStatus, (ReceiveStatusHandler)System.Delegate.Combine(Before, value), Before);
                }
                while (Old != Before);
            }
            remove
            {
                ReceiveStatusHandler Old = this.receiveStatus;
                ReceiveStatusHandler Before;
                do
                {
                    Before = Old;
                    Old = System.Threading.Interlocked.CompareExchange<ReceiveStatusHandler>(ref this.receiveStatus, (ReceiveStatusHandler)System.Delegate.Remove(Before, value), Before);
                }
                while (Old != Before);
            }
        }

        /// <summary>
        /// Attaches each handler only while its event is still empty, so repeated StartService
        /// calls on the same instance keep the first handlers and ignore later ones; null arguments
        /// are skipped.
        /// </summary>
        public void SetEventHandler(ReceiveMessageHandler dataFromAgent, ReceiveStatusHandler statusFromAgent)
        {
            if (receiveData == null)
            {
                if (dataFromAgent != null)
                {
                    receiveDataFromAgent += dataFromAgent;
                }
            }

            if (receiveStatus == null)
            {
                if (statusFromAgent != null)
                {
                    receiveStatusFromAgent += statusFromAgent;
                }
            }
        }

        /// <summary>
        /// Holds a single callback channel, the one from the latest BindService or WakeUp call; a
        /// later caller replaces an earlier one.
        /// </summary>
        private ICallback clients;

        public void BindService()
        {
            OperationContext context = OperationContext.Current;
            // GetCallbackChannel needs an active operation context, so this works only inside a
            // call that arrives from the agent.
            ICallback callback = context.GetCallbackChannel<ICallback>();
            clients = callback;
        }

        public void TransmitData(string header, string text, string path)
        {
            if (receiveData != null)
            {
                try
                {
                    // Handler exceptions are caught and logged here, so they end in this method
                    // and are not rethrown to the WCF runtime.
                    receiveData(this, header, text, path);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Re-registers the caller's callback channel exactly as BindService does.
        /// </summary>
        public void WakeUp()
        {
            OperationContext context = OperationContext.Current;
            ICallback callback = context.GetCallbackChannel<ICallback>();
            clients = callback;
        }

        public void NotifyStatus(int status, string functionKey, bool data)
        {
            if (receiveStatus != null)
            {
                try
                {
                    receiveStatus(this, status, functionKey, data);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }


        public void TransmitResultData(string fk, string app, string s)
        {
            if (clients != null)
            {
                // The callback proxy is also a client channel. Its state is compared by enum name,
                // so a closed or faulted channel is skipped without making the call.
                IClientChannel proxy = clients as IClientChannel;

                if (proxy.State.ToString() == "Opened")
                {
                    try
                    {
                        clients.Callback_TransmitData(fk, app, s);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    // This message is printed for any state other than Opened, not only Faulted.
                    Console.WriteLine("SendClient: clients is Faulted!");
                }
            }
        }

        /// <summary>
        /// Asks the agent to release the channel for url. The host calls this before closing, and
        /// both communication failures and other errors are only logged.
        /// </summary>
        public void NotifyAppExit(string url)
        {
            if (clients != null)
            {
                IClientChannel proxy = clients as IClientChannel;

                if (proxy.State.ToString() == "Opened")
                {
                    try
                    {
                        Console.WriteLine("NotifyAppExit: try!");
                        clients.Callback_RequestChannelDispose(url);
                    }
                    catch (CommunicationException ex)
                    {
                        Console.WriteLine("NotifyAppExit: CommunicationException! : " + ex);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("NotifyAppExit: Exception! : " + ex);
                    }
                }
                else
                {
                    Console.WriteLine("NotifyAppExit: clients is Faulted!");
                }
            }
        }

        /// <summary>
        /// Nothing is returned to the caller; the request is sent only through an open channel, and
        /// failures are only logged.
        /// </summary>
        public void RequestFunctionEnableState(string url, string functionKey)
        {
            if (clients != null)
            {
                IClientChannel proxy = clients as IClientChannel;

                if (proxy.State.ToString() == "Opened")
                {
                    try
                    {
                        clients.Callback_RequestFunctionEnableState(url, functionKey);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    Console.WriteLine("IsEnableOfFunction: clients is Faulted!");
                }
            }
        }

        /// <summary>
        /// Passes the enable flag to the agent's Callback_RequestFunctionEnable; nothing is sent
        /// while no channel has been bound.
        /// </summary>
        public void SetEnableOfFuction(string url, string functionKey, bool enable)
        {
            if (clients != null)
            {
                IClientChannel proxy = clients as IClientChannel;

                if (proxy.State.ToString() == "Opened")
                {
                    try
                    {
                        clients.Callback_RequestFunctionEnable(url, functionKey, enable);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    Console.WriteLine("SetEnableOfFuction: clients is Faulted!");
                }
            }
        }
    }
}
