/*
 * Performs one TCP request and reply exchange over IPv4. OpenServer replaces any earlier socket
 * with a new connection. GetAuth builds an auth request and sends it, then reads a fixed-length
 * header followed by a body whose length the header gives. It finally extracts three values from
 * the reply. GetAuth closes the socket on every exit, so each call needs a fresh OpenServer first.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Drameza.Server.PacketLib;

namespace Drameza.Update
{
    /// <summary>
    /// One licence-auth exchange with the update server: OpenServer connects, GetAuth sends a
    /// Packet00 auth request, reads the reply and closes the connection.
    /// </summary>
    public class PacketComm
    {
        private Socket m_socket = null;

        public bool OpenServer(string ip, int port)
        {
            // Closing first keeps a repeated OpenServer from leaving the earlier socket open.
            Close();
            try
            {
                m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_socket.Connect(new IPEndPoint(IPAddress.Parse(ip), port));
            }
            catch (Exception)
            {
                // A failed parse or connect leaves m_socket null, so a later GetAuth returns -1.
                Close();
                return false;
            }
            return true;
        }

        public void Close()
        {
            if (m_socket != null)
                m_socket.Close();
            m_socket = null;
        }

        /// <summary>
        /// Returns 0 when the server answered; authCode, eventCode and graceCount then hold its
        /// answer. Returns -1 when not connected, -2 on a send or receive failure or timeout, -3
        /// on a reply that is not an auth answer.
        /// </summary>
        public int GetAuth(string uniqueId, string product, string serial, int requestAuth, int authTimeStamp, bool noWait,
            out int authCode, out int eventCode, out int graceCount, int timeout)
        {
            // The outputs are set before any early return, so callers see defined values on every
            // failure path.
            authCode = -1;
            eventCode = 0;
            graceCount = 0;

            if (m_socket == null)
                return -1;

            try
            {
                Packet00 packet = new Packet00();
                if (packet.MakeDataRequestURL_Key_Version_Auth(uniqueId, product, serial, requestAuth, authTimeStamp, noWait) == false)
                    return -3;

                // The timeout is in seconds. For example, 5 becomes 5000 ms for both sending and
                // receiving.
                m_socket.SendTimeout = timeout * 1000;
                m_socket.ReceiveTimeout = timeout * 1000;
                m_socket.Send(packet.CommBuf, 0, packet.GetDataLength(), SocketFlags.None);

                packet.ClearBuf();
                int length = packet.LeadingBytesLength();
                packet.SetBufferSize(length);
                if (!Receive(packet, 0, length))
                    return -2;

                int bodyLength = packet.AnalLeadingBytes();
                // A body length of zero or less, or a buffer that cannot grow to header plus body,
                // counts as a malformed reply.
                if (bodyLength <= 0 || !packet.SetBufferSize(length + bodyLength))
                    return -3;
                // The body bytes are stored directly after the header, starting at offset length.
                if (!Receive(packet, length, bodyLength))
                    return -2;

                if (!packet.AnalCommBuf() || !packet.GetDataAuth(ref authCode, ref eventCode, ref graceCount))
                    return -3;
            }
            catch (SocketException)
            {
                return -2;
            }
            finally
            {
                // This runs on every exit, including the early returns, so the next GetAuth needs
                // OpenServer again.
                Close();
            }
            return 0;
        }

        private bool Receive(Packet00 packet, int offset, int length)
        {
            while (length > 0)
            {
                // Socket.Receive may return fewer bytes than asked, so the loop repeats until all
                // requested bytes arrive. A return of zero means the peer closed the connection.
                int read = m_socket.Receive(packet.CommBuf, offset, length, SocketFlags.None);
                if (read <= 0)
                    return false;
                offset += read;
                length -= read;
                // The packet's data length tracks the total number of bytes received so far.
                packet.SetDataLength(offset);
            }
            return true;
        }
    }
}
