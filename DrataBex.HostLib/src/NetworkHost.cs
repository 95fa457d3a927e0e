/*
 * Runs the host side of a named-pipe WCF link to a separate DrataBex.Agent process. StartService
 * builds one ServiceHost around a single NetworkService instance. It hands that instance the
 * caller's receive handlers, opens the host, then launches the agent executable on a background
 * thread with the pipe URL in its arguments. SendMsg, RequestFunctionEnableState and
 * SetEnableOfFuction pass calls through the same NetworkService, which forwards them over the
 * agent's callback channel. StopService tells the agent to release its channel before closing the
 * host, while Dispose and the Faulted handler only close or abort the host.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.Threading;
using DrataBex.Contract;
using DrataBex.Host.Contract;
namespace DrataBex.HostLib
{
    /// <summary>
    /// Hosting network w/WCF service
    /// </summary>
    public class NetworkHost : IHostService, IDisposable
    {
        /// <summary>
        /// Created by the first StartService and reused by later ones until StopService or a
        /// restart with no agent running clears it; while it is null every forwarding method does
        /// nothing.
        /// </summary>
        private NetworkService networkService;
        /// <summary>
        /// Set only when networkService is created, so a later StartService with a different URL
        /// keeps using the first one until the service is reset.
        /// </summary>
        private string serverUrl;
        /// <summary>
        /// Null means there is no host: StartService builds a new one, and OpenHost failures,
        /// stopLocalHost and the Faulted handler all set it back to null.
        /// </summary>
        private ServiceHost serviceHost;      

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only closes the host; unlike StopService it sends no exit notice through the callback
        /// channel and leaves networkService set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (serviceHost != null)
                {
                    serviceHost.Close();
                    serviceHost = null;
                }
            }
        }

        /// <summary>
        /// StartService
        /// </summary>
        /// <param name="urlParam"></param>
        /// <param name="arguments"></param>
        /// <param name="dataFromAgent"></param>
        /// <param name="statusFromAgent"></param>
        public void StartService(string urlParam, string arguments, ReceiveMessageHandler dataFromAgent, ReceiveStatusHandler statusFromAgent)
        {
            string url = urlParam.Replace("#", "1").Replace("?", "2");

            // With no agent process running, any service or host left from an earlier start is
            // dropped so that a fresh pair is built below.
            if (!Constants.IsRunningProcessByName("DrataBex.Agent"))
            {
                if( networkService != null || serviceHost != null)
                {
                    networkService = null;
                    
                    stopLocalHost();
                }
            }


            if (networkService == null)
            {
                networkService = new NetworkService();
                serverUrl = url;

            }

            try
            {
                if (serviceHost == null)
                {
                    // The host wraps the existing networkService instance rather than a type,
                    // which its single-instance service behavior allows; the endpoint serves the
                    // contract at the base address itself, since the relative address is empty.
                    serviceHost = new ServiceHost(networkService, new Uri(serverUrl));
                    serviceHost.Faulted += new EventHandler(HostFaultedEventHandler);
                    serviceHost.AddServiceEndpoint(typeof(INetworkService),// Contract 
                                                                new NetNamedPipeBinding(), // Binding type
                                                                "");
                }
            }
            catch (Exception)
            {
                // A failure while building the host returns before handlers are set or the agent
                // is launched.
                return;
            }

            if (networkService != null)
            {
                networkService.SetEventHandler(dataFromAgent, statusFromAgent);
            }

            string args = "-U " + serverUrl + " " + arguments;

            OpenHost();
            // OpenHost sets serviceHost to null when opening fails, so in that case the agent is
            // not launched.
            if (serviceHost != null)
            {
                Thread agentThread = new Thread( StartAgent);
                agentThread.Start( args );
            }
        }

        private void OpenHost()
        {
            try
            {
                if (serviceHost != null && serviceHost.State.ToString() != "Opened")
                {
                    serviceHost.Open();
                    Console.WriteLine("DrataBex : ---> Start Host .....");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                serviceHost = null;
            }
        }

        private void StartAgent(object obj)
        {
            string args = (string)obj;

            try
            {
                // The agent executable is expected in the current application's base directory;
                // any failure to start it is swallowed.
                string agent = String.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, "DrataBex.Agent.exe");

                Process.Start( agent, args );
            }
            catch
            {

            }
        }

        public void StopService()
        {
            // The exit notice goes out first, while the callback channel can still be used, and
            // the host is closed afterwards.
            if (networkService != null)
            {
                networkService.NotifyAppExit(serverUrl);
                networkService = null;
            }

            stopLocalHost();
        }

        private void stopLocalHost()
        {
            if (serviceHost != null)
            {
                try
                {
                    serviceHost.Close();
                    serviceHost = null;
                }
                catch (CommunicationObjectFaultedException ex)
                {
                    Console.WriteLine(ex.ToString());

                    // A faulted host cannot close cleanly, so it is aborted before the field is
                    // released.
                    serviceHost.Abort();
                    serviceHost.Close();
                    serviceHost = null;
                }
                catch (Exception ex)
                {
                    // Any other close failure is only logged, and serviceHost stays set.
                    Console.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Forwards a result to the agent; it does nothing before StartService or after
        /// StopService, and exceptions are only logged.
        /// </summary>
        public void SendMsg (string fk, string app, string s )
        {
            try
            {
                if( networkService != null )
                {
                    networkService.TransmitResultData( fk, app, s );
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void RequestFunctionEnableState(string url, string functionKey)
        {
            try
            {
                if (networkService != null)
                {
                    networkService.RequestFunctionEnableState(url, functionKey);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void SetEnableOfFuction(string url, string functionKey, bool enable)
        {
            try
            {
                if (networkService != null)
                {
                    networkService.SetEnableOfFuction(url, functionKey, enable);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void HostFaultedEventHandler(object sender, EventArgs e)
        {
            Console.WriteLine("DrataBex : ---> Host Faulted.....");

            // Detaching and aborting the faulted host, then clearing the field, lets the next
            // StartService build a new one. Removal with a new delegate works because delegates to
            // the same method and target compare equal.
            if (serviceHost != null)
            {
                serviceHost.Faulted -= new EventHandler(HostFaultedEventHandler);
                serviceHost.Abort();
                serviceHost = null;
            }
        }
    }
}
