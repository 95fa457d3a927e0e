/*
 * Runs a request-and-reply exchange with an update server over a single TCP socket. The socket
 * lives in static fields: OpenServer connects it, SetAccept adopts one that is already connected,
 * and Close resets it. Each public request method builds a Packet00 and pushes it out with
 * SendPacket. It then reads the reply with ReceivePacket and reads the result fields out of the
 * packet into ref or out parameters and an UpdateServerResult. Both transfers poll the
 * non-blocking socket every 100 ms, up to timeout * 10 attempts. Some requests also read or write
 * values under a LocalMachine registry key.
 */
using Drameza.Server.PacketLib;
using Microsoft.Win32;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EvriLor.Update.UpdateControl.Protocol.TCP
{
    /// <summary>
    /// Holds one URL per instance, but every request and connection method is static, so all
    /// callers share the same socket and flags.
    /// </summary>
    class TCPService
    {
        /// <summary>
        /// Set only by the constructor and not read by any of the static methods.
        /// </summary>
        private string m_url;
        const int READ_BUFFER_SIZE = 5120;
        /// <summary>
        /// The single connection used by SendPacket and ReceivePacket through Net_SendBuf and
        /// Net_RecvBuf; it is replaced on each OpenServer or SetAccept call.
        /// </summary>
        private static Socket socket = null;
        /// <summary>
        /// True once a connection exists, either from a successful OpenServer connect or from
        /// SetAccept; Close only closes the socket while this is true.
        /// </summary>
        private static bool isOpened = false;
        /// <summary>
        /// Marks a socket handed in through SetAccept, which Close resets the flags for but does
        /// not close.
        /// </summary>
        private static bool isAccepted = false;
        /// <summary>
        /// Process-wide flag set when an auth reply code of 1 is seen; nothing in this class sets
        /// it back to false, so later codes 2, 3 or 5 can no longer write "False".
        /// </summary>
        private static bool AuthisTrue = false;

        /// <summary>
        /// Because isOpened is static, constructing any instance clears the flag for the shared
        /// connection, after which Close skips closing the socket.
        /// </summary>
        public TCPService(string url)
        {
            this.m_url = url;
            TCPService.isOpened = false;
        }

        /// <summary>
        /// The finalizer calls the static Close, so collecting any instance resets the shared
        /// connection flags and may close the shared socket.
        /// </summary>
        ~TCPService()
        {
            Close();
        }

        /// <summary>
        /// Resolves the host, connects a blocking TCP socket to its first IPv4 address, then
        /// switches the socket to non-blocking for the polling loops in the request methods.
        /// Returns false on a DNS failure, when there is no IPv4 address, or when the connect
        /// fails.
        /// </summary>
        public static bool OpenServer(string server, int port)
        {
            IPHostEntry ipHost;
            try
            {
                // Any resolution error is swallowed and reported only as false.
                ipHost = Dns.GetHostEntry(server);
            }
            catch
            {
                return false;
            }

            // Only InterNetwork addresses are accepted because the socket below is created for
            // IPv4; a host that resolves only to IPv6 yields false.
            IPAddress ipv4Address = Array.Find(ipHost.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
            if (ipv4Address == null)
            {
                return false;
            }

            IPEndPoint ipEPoint = new IPEndPoint(ipv4Address, port);

            bool result = true;

            // Both flags are cleared before connecting, so a failed connect leaves the class
            // marked as not open, even if a previous connection was open.
            TCPService.isOpened = false;
            TCPService.isAccepted = false;

            // The previous static socket, if any, is replaced without being closed here.
            TCPService.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                result = true;
                // Runs while the socket is still blocking, so this call waits until the connection
                // succeeds or fails.
                TCPService.socket.Connect(ipEPoint);
            }
            catch (SocketException)
            {
                result = false;
            }


            // isOpened is set only when the connect did not throw and the socket reports
            // Connected.
            if (result && TCPService.socket.Connected)
            {
                TCPService.isOpened = true;
            }

            // Runs on both the success and failure paths. From here on, Send and Receive can throw
            // a would-block error, which Net_SendBuf and Net_RecvBuf turn into 0.
            TCPService.socket.Blocking = false;

            return result;
        }

        /// <summary>
        /// Adopts an already-connected socket as the shared connection. It is marked as accepted
        /// and open and made non-blocking, so the request methods can use it exactly like one from
        /// OpenServer.
        /// </summary>
        public static void SetAccept(System.Net.Sockets.Socket sock)
        {
            TCPService.socket = sock;
            TCPService.isAccepted = true;
            TCPService.isOpened = true;
            // Needed because the send and receive helpers rely on would-block errors (mapped to 0)
            // to poll instead of waiting.
            TCPService.socket.Blocking = false;
        }

        /// <summary>
        /// Closes the shared socket only if this class opened it itself (not accepted), it is
        /// marked open, and it is still connected. In every case both flags end up false.
        /// </summary>
        public static void Close()
        {
            // Reading socket.Connected here relies on socket being non-null whenever isOpened is
            // true and isAccepted is false, which OpenServer guarantees once it has run.
            if (TCPService.isAccepted == false && TCPService.isOpened == true && TCPService.socket.Connected == true)
            {
                TCPService.socket.Close();
            }

            // Flags are reset even when the socket was left open, so after Close the class treats
            // an accepted socket as no longer its own.
            TCPService.isAccepted = false;
            TCPService.isOpened = false;
        }

        /// <summary>
        /// Sends a URL request built from product, serial key, version and last-update values,
        /// waits for the reply, and writes the URL into url. Returns OK with url filled, NO when
        /// the reply carries no URL (bSet false), or an error result.
        /// </summary>
        public static UpdateServerResult GetDownloadURL(
            String product,
            String lastUpdate,
            String productVersion,
            String pidKey,
            ref String url,
            int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            bool bSet = false;
            int errCode = 0;

            // Null lastUpdate, productVersion and pidKey are replaced by "1" before the packet is
            // built; empty strings are passed through unchanged.
            if (lastUpdate == null)
            {
                lastUpdate = "1";
            }

            if (productVersion == null)
            {
                productVersion = "1";
            }

            if (pidKey == null)
            {
                pidKey = "1";
            }

            // A false result from building the request returns before anything is sent, so the
            // socket is untouched.
            if (packet.MakeDataRequestURL(product, pidKey, productVersion, lastUpdate) == false)
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            // The first call reads the packet length; later calls resume at offset with restLength
            // bytes still to go, both carried across calls through ref.
            UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
            // Polls every 100 ms while only part of the packet has been sent. For example, with
            // timeout 3 the limit is 30: the 30th pass breaks before sleeping, so at most 29
            // sleeps (about 2.9 s) are spent. With timeout 0 or less the counter never equals the
            // limit, so the loop runs until the send finishes or fails.
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                // The check uses ==, not >=. The limit is hit only because the counter rises by
                // exactly one each pass.
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Send_Packet;
                    break;
                }
                Thread.Sleep(100);

                isOK = SendPacket(ref packet, false, ref offset, ref restLength);
            }
            if (isOK == UpdateServerResult.Error_Send_Packet)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            // The counter is reset so the receive phase gets its own full timeout budget, separate
            // from the send phase.
            checkTimeout = 0;
            // Here returnValue serves as the receive offset and recvLength as the byte count still
            // missing. recvStatus starts at 0 so ReceivePacket first reads the leading header
            // bytes.
            isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Recevie_Packet;
                    break;
                }
                Thread.Sleep(100);
                isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
            }
            if (isOK == UpdateServerResult.Error_Recevie_Packet)
            {
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // Only runs after ReceivePacket returned OK, meaning AnalCommBuf has already parsed
            // the full reply into the packet.
            if (packet.GetDataUpdateURL(ref bSet, ref url, ref errCode) == false)
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            // A positive server error code takes priority over the URL. 102 and 101 map to
            // specific results, and any other positive value becomes Error_Packet.
            if (errCode > 0)
            {
                switch (errCode)
                {
                    case 102:
                        return UpdateServerResult.Error_User_Full;
                    case 101:
                        return UpdateServerResult.Error_Bad_Serial;
                    default:
                        return UpdateServerResult.Error_Packet;
                }
            }

            else if (bSet == false)
            {
                // Without an error code, an unset URL is reported as NO, the same value the
                // polling loops use for "not finished".
                return UpdateServerResult.NO;
            }

            // Every backslash is removed from the returned URL before OK is reported.
            url = url.Replace("\\", string.Empty);

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Requests a download URL and encoding key for a unique ID, product and serial, then
        /// reports any server wait time through delayTime. Out parameters are set to empty values
        /// at the start, so they are defined on every early return.
        /// </summary>
        public static UpdateServerResult GetDownloadKeyAndURL(
           string uniqueID,
           String product,
           String serial,
           string lastError,
           Boolean noWait,
           out String url,
           out String encodingKey,
           out int delayTime,
           int timeout,
           out Boolean forceUpdate)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();
            url = String.Empty;
            encodingKey = String.Empty;
            delayTime = 0;

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;
            int errCode = 0;
            int waitTime = 0;

            forceUpdate = false;

            // Null or empty lastError becomes "0" and null or empty serial becomes "1" before the
            // request packet is built.
            if (string.IsNullOrEmpty(lastError))
            {
                lastError = "0";
            }

            if (string.IsNullOrEmpty(serial))
            {
                serial = "1";
            }

            // Logs the unique ID before any registry or network work so that failed attempts can
            // still be traced.
            UpdateLog.WriteLog(true, string.Format("TCPService.GetDownloadKeyAndURL(). uniqueID: {0}", uniqueID));

            // The key is opened read-only and is used only to build the path string for
            // Registry.SetValue below.
            RegistryKey RK = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\TalretecUpdate");
            // RegistryKey.ToString gives the full key name including the hive, which is the format
            // Registry.SetValue accepts. When the key is missing, the same path is built from the
            // LocalMachine root, and SetValue creates the key.
            string rkPath = RK != null ? RK.ToString() : Registry.LocalMachine.ToString() + "\\Software\\Talretec\\Shared\\TalretecUpdate";
            if (packet.MakeDataRequestURLKeyFF(uniqueID, product, serial, lastError, noWait) == false)
            {
                // The ErrCode value is set to an empty string both when building the packet fails
                // and just after it succeeds, so every run of this method leaves it empty.
                Registry.SetValue(rkPath, "ErrCode", "", RegistryValueKind.String);
                UpdateLog.WriteLog(true, string.Format("TCPService.GetDownloadKeyAndURL(). packet.MakeDataRequestURLKeyFF() => false"));
                return UpdateServerResult.Error_Process_Packet00;
            }
            Registry.SetValue(rkPath, "ErrCode", "", RegistryValueKind.String);

            UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Send_Packet;
                    break;
                }
                Thread.Sleep(100);

                isOK = SendPacket(ref packet, false, ref offset, ref restLength);
            }
            if (isOK == UpdateServerResult.Error_Send_Packet)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Recevie_Packet;
                    break;
                }
                Thread.Sleep(100);
                isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
            }
            if (isOK == UpdateServerResult.Error_Recevie_Packet)
            {
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // Fills url, encodingKey, forceUpdate, errCode and waitTime from the parsed reply.
            // When parsing fails, the error code read so far is logged.
            if (packet.GetDataUpdateURLKeyFF(ref url, ref encodingKey, ref forceUpdate, ref errCode, ref waitTime) == false)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.GetDownloadKeyAndURL(). packet.GetDataUpdateURLKeyFF() => false, errCode={0}", errCode));
                return UpdateServerResult.Error_Process_Packet00;
            }

            // Unlike GetDownloadURL, a 101 here maps to Error_Bad_Serial_OR_Key; 102 and other
            // positive codes map as before.
            if (errCode > 0)
            {
                switch (errCode)
                {
                    case 101:
                        return UpdateServerResult.Error_Bad_Serial_OR_Key;
                    case 102:
                        return UpdateServerResult.Error_User_Full;
                    default:
                        return UpdateServerResult.Error_Packet;
                }
            }

            // delayTime is assigned only after the error checks, so on an error return it keeps
            // the 0 it was set to at the start.
            delayTime = waitTime;
            url = url.Replace("\\", string.Empty);


            // A positive wait time turns success into OK_Delay. For example, waitTime 30 yields
            // OK_Delay with delayTime 30, and waitTime 0 yields plain OK.
            if (delayTime > 0)
            {
                return UpdateServerResult.OK_Delay;
            }
            else
            {
                return UpdateServerResult.OK;
            }
        }

        /// <summary>
        /// Requests the product and delta values for a unique ID and product over the shared
        /// connection, with the same send and receive polling as the other requests. It returns OK
        /// or an error result; a positive delayTime does not change the result here.
        /// </summary>
        public static UpdateServerResult GetProductVersion(string uniqueID,
         String product,
         String serial,
         Boolean noWait,
         out String project,
         out string delta,
         out int delayTime,
         int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();
            project = String.Empty;
            delta = String.Empty;
            delayTime = 0;

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            int errCode = 0;

            // Only a null serial is replaced by "1"; an empty serial is sent as is, unlike
            // GetDownloadKeyAndURL.
            if (serial == null)
            {
                serial = "1";
            }

            // Failure to build the request is logged and returned before anything is sent.
            if (packet.MakeDataRequestProductVersion(uniqueID, product, serial, noWait) == false)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.GetProductVersion(). packet.MakeDataRequestProductVersion() => false"));
                return UpdateServerResult.Error_Process_Packet00;
            }

            UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Send_Packet;
                    break;
                }
                Thread.Sleep(100);

                isOK = SendPacket(ref packet, false, ref offset, ref restLength);
            }
            if (isOK == UpdateServerResult.Error_Send_Packet)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Recevie_Packet;
                    break;
                }
                Thread.Sleep(100);
                isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
            }
            if (isOK == UpdateServerResult.Error_Recevie_Packet)
            {
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // delayTime is filled directly by the parser, so it can be non-zero even when an error
            // result is returned afterwards.
            if (packet.GetDataProductVersion(ref project, ref delta, ref errCode, ref delayTime) == false)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.GetProductVersion(). packet.GetDataProductVersion() => false"));
                return UpdateServerResult.Error_Process_Packet00;
            }

            // The error code mapping is the same as in GetDownloadKeyAndURL: 101 and 102 get
            // specific results and any other positive code gets Error_Packet.
            if (errCode > 0)
            {
                switch (errCode)
                {
                    case 101:
                        return UpdateServerResult.Error_Bad_Serial_OR_Key;
                    case 102:
                        return UpdateServerResult.Error_User_Full;
                    default:
                        return UpdateServerResult.Error_Packet;
                }
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Requests CDN path, encoding key, product, delta and an auth reply code in one exchange.
        /// It then records the auth outcome in the registry (unless UpdateMain.m_IsChecker is set)
        /// before mapping any server error code.
        /// </summary>
        public static UpdateServerResult GetProductUrl_Key_Version(string uniqueID,
          String product,
          String serial,
          Boolean noWait,
          out String project,
          out string delta,
          out String encodingKey,
          out String cdnPath,
          out int delayTime,
          int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();
            project = String.Empty;
            delta = String.Empty;
            encodingKey = String.Empty;
            cdnPath = String.Empty;
            delayTime = 0;

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            int errCode = 0;
            // Always 1 here and sent in the request along with the stored timestamp.
            int requestAuth = 1;
            int requestAuthCode = 0;

            int auth_TimeStamp = 0;

            // An auth timestamp is read from the registry and sent with the request; a missing key
            // or value leaves it at 0.
            RegistryKey RK = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\TalretecUpdate");
            if (RK != null)
            {
                // The stored value is read as a string and parsed, so a value that is not a whole
                // number makes Convert.ToInt32 throw out of this method.
                if (RK.GetValue("Auth_TimeStamp") != null)
                    auth_TimeStamp = Convert.ToInt32(RK.GetValue("Auth_TimeStamp").ToString());
            }

            if (serial == null)
            {
                serial = "1";
            }


            // The request carries the unique ID, product, serial, the auth flag, the stored
            // timestamp and noWait.
            if (packet.MakeDataRequestURL_Key_Version_Auth(uniqueID, product, serial, requestAuth, auth_TimeStamp, noWait) == false)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.GetProductVersion(). packet.MakeDataRequestProductVersion() => false"));
                return UpdateServerResult.Error_Process_Packet00;
            }

            UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Send_Packet;
                    break;
                }
                Thread.Sleep(100);

                isOK = SendPacket(ref packet, false, ref offset, ref restLength);
            }
            if (isOK == UpdateServerResult.Error_Send_Packet)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
            while (isOK == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    isOK = UpdateServerResult.Error_Recevie_Packet;
                    break;
                }
                Thread.Sleep(100);
                isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
            }
            if (isOK == UpdateServerResult.Error_Recevie_Packet)
            {
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // Exceptions from parsing the reply are caught and logged with their text, then mapped
            // to Error_Packet. A parser that returns false maps to Error_Process_Packet00 instead.
            try
            {
                if (packet.GetDataURL_Key_Version_Auth(ref cdnPath, ref encodingKey, ref project, ref delta, ref requestAuthCode, ref errCode, ref delayTime) == false)
                {
                    UpdateLog.WriteLog(true, string.Format("TCPService.GetProductVersion(). packet.GetDataProductVersion() => false"));
                    return UpdateServerResult.Error_Process_Packet00;
                }
            }
            catch (Exception e)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.GetProductVersion(). packet.GetDataProductVersion() => false, And Exception : " + e.ToString()));
                return UpdateServerResult.Error_Packet;
            }

            // Logs every field used by the auth block and the error mapping below, so the server's
            // reply can be traced.
            UpdateLog.WriteLog($"MakeDataRequestURL_Key_Version_Auth cdnPath == {cdnPath}, project == {project}, delta == {delta}, auth_response == {requestAuthCode}, errCode == {errCode}", "");

            #region Auth
            // currentAuth is the whole number of seconds between t1 and a second DateTime.Now
            // reading, rounded by Convert.ToInt32.
            int currentAuth = 0;
            DateTime t1 = DateTime.Now;

            TimeSpan tspan = DateTime.Now - t1;
            currentAuth = Convert.ToInt32(tspan.TotalSeconds);

            // The registry is updated only when UpdateMain.m_IsChecker is false. In the checker
            // case, requestAuthCode is parsed and logged but has no effect.
            if (!UpdateMain.m_IsChecker)
            {
                switch (requestAuthCode)
                {
                    case 0:
                        {
                            break;
                        }
                    // Code 1 writes "True" to Auth, stores currentAuth as a DWord under
                    // "_Auth_TimeStamp", and sets the static AuthisTrue for the rest of the
                    // process. The value written is a different name from the "Auth_TimeStamp"
                    // read above, so this write does not change what the next request sends.
                    case 1:
                        {
                            // RK.ToString() gives the full key path for Registry.SetValue, which
                            // means this branch needs the key opened above to exist.
                            Registry.SetValue(RK.ToString(), "Auth", "True", RegistryValueKind.String);
                            Registry.SetValue(RK.ToString(), "_Auth_TimeStamp", currentAuth, RegistryValueKind.DWord);
                            AuthisTrue = true;

                            break;
                        }
                    // Codes 2, 3 and 5 share one branch. Codes 0, 4 and any others leave the
                    // registry unchanged.
                    case 2:
                    case 3:
                    case 5:
                        {
                            // "False" is written only if no code-1 reply has been seen earlier in
                            // this process; the timestamp is written either way.
                            if (!AuthisTrue)
                                Registry.SetValue(RK.ToString(), "Auth", "False", RegistryValueKind.String);

                            Registry.SetValue(RK.ToString(), "_Auth_TimeStamp", currentAuth, RegistryValueKind.DWord);
                            break;
                        }
                    default:
                        break;
                }
            }
            #endregion

            // The error code is checked only after the auth registry writes, so a reply that
            // carries both an auth code and an error code still updates the registry.
            if (errCode > 0)
            {
                switch (errCode)
                {
                    case 101:
                        return UpdateServerResult.Error_Bad_Serial_OR_Key;
                    case 102:
                        return UpdateServerResult.Error_User_Full;
                    default:
                        return UpdateServerResult.Error_Packet;
                }
            }

            return UpdateServerResult.OK;
        }


        /// <summary>
        /// Sends as much of packet00.CommBuf as the non-blocking socket accepts and advances offset
        /// and restLength by that amount. Returns NO while bytes remain, OK when all are sent, and
        /// Error_Send_Packet on a non-positive length or a socket error.
        /// </summary>
        private static UpdateServerResult SendPacket(ref Drameza.Server.PacketLib.Packet00 packet00, bool first, ref int offset, ref int restLength)
        {
            int returnValue = 0;

            // On the first call the caller passes offset 0, and the full length comes from the
            // packet. Later calls keep the offset and remainder from the previous call.
            if (first == true)
            {
                restLength = packet00.GetDataLength();
                if (restLength <= 0)
                {
                    return UpdateServerResult.Error_Send_Packet;
                }
            }

            // Net_SendBuf returns 0 on would-block, so a full send buffer gives NO and the caller
            // sleeps and retries.
            returnValue = TCPService.Net_SendBuf(TCPService.socket, packet00.CommBuf, offset, restLength);

            if (returnValue < 0)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            // Example: for 200 bytes where the first send accepts 120, offset becomes 120 and
            // restLength 80, so NO is returned and the next call sends from index 120.
            offset = offset + returnValue;
            restLength = restLength - returnValue;

            if (restLength > 0)
            {
                return UpdateServerResult.NO;
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Reads a reply in two stages on the non-blocking socket: first a fixed-size leading
        /// block, whose analysis gives the body length, then the body. recvStatus records the stage
        /// across calls, and the reply is parsed once the body is complete.
        /// </summary>
        private static UpdateServerResult ReceivePacket(ref Drameza.Server.PacketLib.Packet00 packet00, bool first, ref int offset, ref int restLength, ref int recvStatus)
        {
            int returnValue = 0;

            // The first call empties the packet, gets the leading-block size and sizes the buffer
            // to exactly that, so the first Receive cannot read past the leading bytes.
            if (first == true)
            {
                packet00.ClearBuf();
                // The length query sits between two ClearBuf calls so the buffer is empty again
                // before it is resized.
                restLength = packet00.LeadingBytesLength();
                packet00.ClearBuf();

                // A failed resize ends the receive before any socket read.
                if (packet00.SetBufferSize(restLength) == false)
                {
                    UpdateLog.WriteLog(true, string.Format("TCPService.ReceivePacket(). packet00.SetBufferSize() == false"));
                    return UpdateServerResult.Error_Recevie_Packet;
                }
            }

            // CommBuf is passed by ref so the receive writes straight into the packet's buffer at
            // the current offset.
            returnValue = TCPService.Net_RecvBuf(TCPService.socket, ref packet00.CommBuf, offset, restLength);
            if (returnValue < 0)
            {
                UpdateLog.WriteLog(true, string.Format("TCPService.ReceivePacket(). Net_RecvBuf() == {0} < 0", returnValue));
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // A 0 from Net_RecvBuf (would-block) leaves offset and restLength unchanged, so NO is
            // returned and the caller polls again.
            offset = offset + returnValue;
            restLength = restLength - returnValue;
            // The packet's data length always matches the bytes received so far, which the
            // leading-block and body analysis below rely on.
            packet00.SetDataLength(offset);

            if (restLength > 0)
            {
                return UpdateServerResult.NO;
            }

            // Stage 0 runs once the leading bytes are complete. It reads the body length from
            // them, grows the buffer to hold the received bytes plus the body plus one extra byte,
            // and moves to stage 1.
            if (recvStatus == 0)
            {
                // A zero or negative body length is treated as a malformed reply.
                int tempLength = packet00.AnalLeadingBytes();
                if (tempLength <= 0)
                {
                    UpdateLog.WriteLog(true, string.Format("TCPService.ReceivePacket(). packet00.AnalLeadingBytes() == {0} <= 0", tempLength));
                    return UpdateServerResult.Error_Recevie_Packet;
                }

                // Example: 8 leading bytes and a body of 100 give a buffer size of 109. Receiving
                // continues from offset 8 until offset reaches 108.
                if (packet00.SetBufferSize(offset + tempLength + 1) == false)
                {
                    UpdateLog.WriteLog(true, string.Format("TCPService.ReceivePacket(). packet00.SetBufferSize() == false"));
                    return UpdateServerResult.Error_Recevie_Packet;
                }

                // Returns NO without reading further, so the caller sleeps once and counts one
                // timeout tick before the body read begins.
                restLength = tempLength;
                recvStatus = recvStatus + 1;
                return UpdateServerResult.NO;
            }
            else if (recvStatus == 1)
            {
                // Stage 1 is reached only after the full body has arrived, and only then is the
                // whole buffer parsed.
                if (packet00.AnalCommBuf() == false)
                {
                    UpdateLog.WriteLog(true, string.Format("TCPService.ReceivePacket(). packet00.AnalCommBuf() == false"));
                    return UpdateServerResult.Error_Recevie_Packet;
                }
            }
            else
            {
                // Any status other than 0 or 1 ends the receive as an error.
                UpdateLog.WriteLog(true, string.Format("End TCPService.ReceivePacket()"));
                return UpdateServerResult.Error_Recevie_Packet;
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Wraps Socket.Receive as an integer result. It returns the byte count, 0 on would-block,
        /// the negated socket error code for other socket errors, and -1 for any other exception.
        /// </summary>
        private static int Net_RecvBuf(Socket sock, ref Byte[] buf, int idx, int n)
        {
            try
            {
                // A graceful close by the peer also makes Receive return 0, which ReceivePacket
                // cannot tell apart from would-block, so the caller keeps polling until its
                // timeout.
                return sock.Receive(buf, idx, n, SocketFlags.None);
            }
            catch (SocketException e)
            {
                // ErrorCode is the native socket error number, so comparing it with the Winsock
                // value below is what detects a would-block.
                int rval = e.ErrorCode;

                if (rval == 10035) // WSAEWOULDBLOCK
                {
                    return 0;
                }
                else
                {
                    // Negating keeps every real error below zero, so callers can test returnValue
                    // < 0 for any failure.
                    return -rval;
                }
            }
            catch (ObjectDisposedException)
            {
                // A socket that is already closed or disposed is reported as -1, the same as an
                // unexpected exception.
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Wraps Socket.Send with the same return convention as Net_RecvBuf: bytes sent, 0 on
        /// would-block, the negated error code for socket errors, and -1 otherwise.
        /// </summary>
        private static int Net_SendBuf(Socket sock, Byte[] buf, int idx, int n)
        {
            try
            {
                // On a non-blocking socket Send may accept fewer than n bytes, which SendPacket
                // handles by resuming at the new offset.
                return sock.Send(buf, idx, n, SocketFlags.None);
            }
            catch (SocketException e)
            {
                int rval = e.ErrorCode;
                if (rval == 10035) // WSAEWOULDBLOCK
                {
                    return 0;
                }
                else
                {
                    // The negated error code is passed back to SendPacket, which reduces any
                    // negative value to Error_Send_Packet.
                    return -rval;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reports a login status for a unique ID, serial and Netffice ID, and succeeds only when
        /// the server's echo value is 0. Unlike the three Report methods below, this method has no
        /// try/catch, so exceptions from the packet or socket propagate to the caller.
        /// </summary>
        public static UpdateServerResult ReportNetfficeAuthStatus(string uniqueID, string serial, string netfficeID, int timeout)
        {
            var packet = new Packet00();

            if (packet.MakeDataReportNetfficeLoginStatus(uniqueID, serial, netfficeID) == false)
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            int checkTimeout = 0;
            int offset = 0;
            int remainLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            // The same send and receive polling pattern as the other requests, with remainLength
            // as the remainder carried between SendPacket calls.
            UpdateServerResult result = SendPacket(ref packet, true, ref offset, ref remainLength);
            while (result == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    result = UpdateServerResult.Error_Send_Packet;
                    break;
                }
                Thread.Sleep(100);

                result = SendPacket(ref packet, false, ref offset, ref remainLength);
            }

            if (result == UpdateServerResult.Error_Send_Packet)
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            result = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
            while (result == UpdateServerResult.NO)
            {
                checkTimeout++;
                if (checkTimeout == timeout * 10)
                {
                    result = UpdateServerResult.Error_Recevie_Packet;
                    break;
                }
                Thread.Sleep(100);

                result = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
            }

            if (result == UpdateServerResult.Error_Recevie_Packet)
            {
                return UpdateServerResult.Error_Recevie_Packet;
            }

            // A reply whose echo cannot be read gets the same Error_Packet result as a non-zero
            // echo.
            if (packet.GetDataEcho(out int echo) == false)
            {
                return UpdateServerResult.Error_Packet;
            }

            if (echo != 0)
            {
                return UpdateServerResult.Error_Packet;
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Reports the current patch and whether patching is needed, and returns OK only when the
        /// server echoes 0. Each phase is wrapped in its own try/catch, so any exception is turned
        /// into the result for that phase.
        /// </summary>
        public static UpdateServerResult ReportPatchStatus(string uniqueID,
            String curPatch,
            bool needPatch,
            int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            // Exceptions while building the request map to Error_Process_Packet00, the same result
            // as a false return.
            try
            {
                if (packet.MakeDataReportPatchStatus(uniqueID, curPatch, needPatch) == false)
                {
                    return UpdateServerResult.Error_Process_Packet00;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            checkTimeout = 0;
            // Any exception while sending maps to Error_Send_Packet.
            try
            {
                UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Send_Packet;
                        break;
                    }
                    Thread.Sleep(100);

                    isOK = SendPacket(ref packet, false, ref offset, ref restLength);
                }
                if (isOK == UpdateServerResult.Error_Send_Packet)
                {
                    return UpdateServerResult.Error_Send_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            // Exceptions while receiving or reading the echo map to Error_Packet, not
            // Error_Recevie_Packet.
            checkTimeout = 0;
            try
            {
                UpdateServerResult isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Recevie_Packet;
                        break;
                    }
                    Thread.Sleep(100);
                    isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
                }
                if (isOK == UpdateServerResult.Error_Recevie_Packet)
                {
                    return UpdateServerResult.Error_Recevie_Packet;
                }

                // An echo other than 0, or one that cannot be read, counts as a rejected report.
                if (packet.GetDataEcho(out int echo) == false)
                {
                    return UpdateServerResult.Error_Packet;
                }

                if (echo != 0)
                {
                    return UpdateServerResult.Error_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Packet;
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Reports the download outcome for a move from curPatch to newPatch. It uses the same
        /// build, send, receive and echo sequence, and the same per-phase exception mapping, as
        /// ReportPatchStatus.
        /// </summary>
        public static UpdateServerResult ReportDownloadStatus(string uniqueID,
            String curPatch,
            String newPatch,
            Boolean downStatus,
            int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            // A packet-builder exception and a false return both give Error_Process_Packet00, so
            // callers cannot tell them apart.
            try
            {
                if (packet.MakeDataReportDownloadStatus(uniqueID, curPatch, newPatch, downStatus) == false)
                {
                    return UpdateServerResult.Error_Process_Packet00;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            checkTimeout = 0;
            try
            {
                UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Send_Packet;
                        break;
                    }
                    Thread.Sleep(100);

                    isOK = SendPacket(ref packet, false, ref offset, ref restLength);
                }
                if (isOK == UpdateServerResult.Error_Send_Packet)
                {
                    return UpdateServerResult.Error_Send_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            try
            {
                UpdateServerResult isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Recevie_Packet;
                        break;
                    }
                    Thread.Sleep(100);
                    isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
                }
                if (isOK == UpdateServerResult.Error_Recevie_Packet)
                {
                    return UpdateServerResult.Error_Recevie_Packet;
                }

                // Success needs both a readable echo and an echo value of 0.
                if (packet.GetDataEcho(out int echo) == false)
                {
                    return UpdateServerResult.Error_Packet;
                }

                if (echo != 0)
                {
                    return UpdateServerResult.Error_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Packet;
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Reports the update outcome for a move from curPatch to newPatch. It mirrors
        /// ReportDownloadStatus, differing only in the request builder it calls.
        /// </summary>
        public static UpdateServerResult ReportUpdateStatus(string uniqueID,
            String curPatch,
            String newPatch,
            Boolean downStatus,
            int timeout)
        {
            Drameza.Server.PacketLib.Packet00 packet = new Packet00();

            int checkTimeout = 0;
            int offset = 0;
            int restLength = 0;
            int recvLength = 0;
            int recvStatus = 0;
            int returnValue = 0;

            try
            {
                // Only the packet type differs from ReportDownloadStatus; the arguments and their
                // order are the same.
                if (packet.MakeDataReportUpdateStatus(uniqueID, curPatch, newPatch, downStatus) == false)
                {
                    return UpdateServerResult.Error_Process_Packet00;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Process_Packet00;
            }

            checkTimeout = 0;
            try
            {
                UpdateServerResult isOK = SendPacket(ref packet, true, ref offset, ref restLength);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Send_Packet;
                        break;
                    }
                    Thread.Sleep(100);

                    isOK = SendPacket(ref packet, false, ref offset, ref restLength);
                }
                if (isOK == UpdateServerResult.Error_Send_Packet)
                {
                    return UpdateServerResult.Error_Send_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Send_Packet;
            }

            checkTimeout = 0;
            try
            {
                // The receive phase starts fresh with offset 0 and recvStatus 0, so any data left
                // over from an earlier request does not affect this reply.
                UpdateServerResult isOK = ReceivePacket(ref packet, true, ref returnValue, ref recvLength, ref recvStatus);
                while (isOK == UpdateServerResult.NO)
                {
                    checkTimeout++;
                    if (checkTimeout == timeout * 10)
                    {
                        isOK = UpdateServerResult.Error_Recevie_Packet;
                        break;
                    }
                    Thread.Sleep(100);
                    isOK = ReceivePacket(ref packet, false, ref returnValue, ref recvLength, ref recvStatus);
                }
                if (isOK == UpdateServerResult.Error_Recevie_Packet)
                {
                    return UpdateServerResult.Error_Recevie_Packet;
                }

                if (packet.GetDataEcho(out int echo) == false)
                {
                    return UpdateServerResult.Error_Packet;
                }

                if (echo != 0)
                {
                    return UpdateServerResult.Error_Packet;
                }
            }
            catch
            {
                return UpdateServerResult.Error_Packet;
            }

            // Reached only when the request was built, fully sent, fully received, and echoed back
            // as 0.
            return UpdateServerResult.OK;
        }
    }
}
