/*
 * Tests the update packet library against a stub update server on the loopback address. A shared
 * fixture writes a server.xml describing one product into a unique temp folder and serves from it.
 * One test drives Packet00 over a raw socket to check request building, framing and reply parsing.
 * The other goes through HPacketAuthClient, which finds the server through registry values written
 * under a throwaway HKCU key.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Drameza.Server.PacketLib;
using Microsoft.Win32;
using PacketLib;
using UpdateServerStub;
using Xunit;

namespace PacketLib.Tests
{
    /// <summary>
    /// Owns the temp folder and the running server. Dispose stops the server before deleting the
    /// folder it serves from.
    /// </summary>
    public sealed class StubServerFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "PacketLibTests." + Guid.NewGuid().ToString("N"));
        public UpdateServer Server { get; private set; }

        public StubServerFixture()
        {
            Directory.CreateDirectory(Root);
            // The round-trip test expects these attributes back: the CDN address ends in '/Utils',
            // and Key, Project and Delta return unchanged.
            File.WriteAllText(Path.Combine(Root, "server.xml"),
                "<UpdateServer><Product Name=\"TalretecUtils\" Folder=\"Utils\" Key=\"k1\" Project=\"090100\" Delta=\"090101\"/></UpdateServer>");
            // Another test assembly may hold the fixed port for a while.
            Server = UpdateServer.StartWhenFree(Root);
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Root, true);
        }
    }

    // Both tests use the code's fixed port 49478, so they share one server and run one after the other.
    public class PacketLibTests : IClassFixture<StubServerFixture>
    {
        private readonly StubServerFixture fixture;

        public PacketLibTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Packet00_RoundTripThroughServer_ReadsVersionsKeyAndRefusedAuth()
        {
            var packet = new Packet00();
            // The product name matches the Product entry of server.xml, so the reply carries that
            // entry's folder, key and versions.
            Assert.True(packet.MakeDataRequestURL_Key_Version_Auth("id;127.0.0.1", "TalretecUtils", "1", 1, 0, false));

            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                socket.Connect("127.0.0.1", UpdateServer.DefaultTcpPort);
                socket.Send(packet.CommBuf, 0, packet.GetDataLength(), SocketFlags.None);

                // Read as TCPService does: the leading bytes first, then the announced body.
                packet.ClearBuf();
                int header = packet.LeadingBytesLength();
                packet.SetBufferSize(header);
                int got = 0;
                while (got < header) got += socket.Receive(packet.CommBuf, got, header - got, SocketFlags.None);
                packet.SetDataLength(got);
                // The leading bytes announce the body length, which sets how much more to read.
                int body = packet.AnalLeadingBytes();
                Assert.True(packet.SetBufferSize(header + body + 1));
                while (got < header + body) got += socket.Receive(packet.CommBuf, got, header + body - got, SocketFlags.None);
                packet.SetDataLength(got);
            }

            Assert.True(packet.AnalCommBuf());
            string cdn = null, key = null, project = null, delta = null;
            int auth = 0, errCode = -1, delay = -1;
            // errCode starts at -1, so a reply that left it untouched could not pass as 0.
            Assert.True(packet.GetDataURL_Key_Version_Auth(ref cdn, ref key, ref project, ref delta, ref auth, ref errCode, ref delay));
            Assert.Equal(fixture.Server.Url + "/Utils", cdn);
            Assert.Equal(new[] { "k1", "090100", "090101" }, new[] { key, project, delta });
            Assert.Equal(2, auth);
            Assert.Equal(0, errCode);
            // A reply is not mistaken for another request's answer.
            Assert.False(packet.GetDataProductVersion(ref project, ref delta, ref errCode, ref delay));
        }

        [Fact]
        public void RequestAuth_IsRefusedByServer_AndStoresAuthFalse()
        {
            // A fresh GUID keeps runs apart, and the finally block removes the whole key tree even
            // when an assertion fails.
            string keyPath = "Software\\PacketLibTests\\" + Guid.NewGuid().ToString("N");
            string regPath = "HKEY_CURRENT_USER\\" + keyPath + "\\";
            try
            {
                Registry.SetValue(regPath + "tcp\\", "Path", "127.0.0.1");
                var client = new HPacketAuthClient();
                // The 'tcp' key's Path value tells the client which host to contact, and the
                // parent key is where the auth result is written.
                client.SetUpdateRegKey(regPath + "tcp\\");
                client.SetAuthRegKey(regPath);

                client.RequestAuth("TalretecUtils", "SERIAL-0001", out int resAuth, out int resErrCode);

                Assert.Equal(0, resErrCode);
                Assert.Equal(3, resAuth); // bad serial (101) -> not authorized
                // The refused authorization is stored as the string "False" in the auth key's Auth
                // value.
                Assert.Equal("False", Registry.GetValue(regPath, "Auth", null));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
            }
        }
    }
}
