// Stand-in for the update server the updater (TCPService) and HPacketAuthClient talk to, and for
// its download (CDN) server. TCP on 127.0.0.1 (port 49478 unless given) answers Packet00
// requests from <root>/server.xml:
//   <UpdateServer>
//     <Product Name="TalretecUtils" Folder="Utils" Key="k" Project="090100" Delta="090101" ForceUpdate="False" Wait="0"/>
//     <Product Name="DigitalSignature" Url="O=Talretec;CN=Talretec"/>
//   </UpdateServer>
// A product's URL is its Url, or the HTTP address of its Folder. The licence answer always
// refuses (auth 2) and any serial/pid key sent (other than the client's "none", "1") gets 101,
// bad serial or key. Reports are answered with echo 0 and kept in Reports.
// HTTP on 127.0.0.1 serves the files under <root> (with byte ranges). A missing "X.cab" is
// packed on the fly: from "X.xml" as the catalog: a cabinet holding cabinet "X.cab" that holds
// "X.xml", protected with the Key of the product whose Folder holds it; else from folder "X" as
// a cabinet (zip, see stubs/CabLib). A delta phase has both the catalog and its files' folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Ionic.Zip;
using LocalHttpStub;

namespace UpdateServerStub
{
    public sealed class UpdateServer : LocalHttpServer
    {
        public const int DefaultTcpPort = 49478;
        const int LEADING_BYTES = 8;
        static readonly byte[] SIGNATURE = { (byte)'P', (byte)'0', (byte)'0', 1 };

        private readonly TcpListener tcp;
        private readonly List<XElement> products;
        private readonly List<string> reports = new List<string>();

        /// <summary>Url is the HTTP address.</summary>
        public UpdateServer(string root, int tcpPort = DefaultTcpPort, int httpPort = 0) : base(httpPort)
        {
            Root = Path.GetFullPath(root);
            products = XDocument.Load(Path.Combine(Root, "server.xml")).Root.Elements("Product").ToList();
            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        }

        public string Root { get; private set; }

        /// <summary>Each report received, as "cmd|field|field...".</summary>
        public IList<string> Reports
        {
            get { lock (reports) return reports.ToArray(); }
        }

        public override void Start()
        {
            tcp.Start();
            base.Start();
            new Thread(AcceptTcp) { IsBackground = true }.Start();
        }

        public override void Dispose()
        {
            tcp.Stop();
            base.Dispose();
        }

        public override string ToString()
        {
            return "tcp " + tcp.LocalEndpoint + " http " + Url;
        }

        /// <summary>Starts a server on the fixed TCP port, which another process may hold for a while: tries again for up to a minute.</summary>
        public static UpdateServer StartWhenFree(string root)
        {
            for (int tries = 0; ; tries++)
            {
                UpdateServer server = new UpdateServer(root);
                try
                {
                    server.Start();
                    return server;
                }
                catch (SocketException) when (tries < 60)
                {
                    server.Dispose();
                    Thread.Sleep(1000);
                }
            }
        }

        private void AcceptTcp()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => ServeTcp(client)) { IsBackground = true }.Start();
            }
        }

        // One connection may carry several requests; it ends when the client closes it.
        private void ServeTcp(TcpClient client)
        {
            var json = new JavaScriptSerializer();
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] header = ReadExactly(stream, LEADING_BYTES);
                        if (header == null || !header.Take(SIGNATURE.Length).SequenceEqual(SIGNATURE))
                            return;
                        byte[] body = ReadExactly(stream, BitConverter.ToInt32(header, SIGNATURE.Length));
                        if (body == null)
                            return;

                        var request = json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(body));
                        byte[] reply = Encoding.UTF8.GetBytes(json.Serialize(Answer(request)));
                        stream.Write(SIGNATURE, 0, SIGNATURE.Length);
                        stream.Write(BitConverter.GetBytes(reply.Length), 0, 4);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, int length)
        {
            if (length <= 0)
                return null;
            byte[] buffer = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(buffer, read, length - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        private Dictionary<string, object> Answer(Dictionary<string, object> request)
        {
            string cmd = Field(request, "cmd");
            var reply = new Dictionary<string, object>();
            reply["cmd"] = cmd;

            if (cmd.StartsWith("Report"))
            {
                lock (reports)
                    reports.Add(string.Join("|", request.Where(p => p.Key != "cmd").Select(p => Convert.ToString(p.Value)).Prepend(cmd)));
                reply["echo"] = 0;
                return reply;
            }

            XElement product = products.FirstOrDefault(p => string.Equals((string)p.Attribute("Name"), Field(request, "product"), StringComparison.OrdinalIgnoreCase));
            string serial = request.ContainsKey("serial") ? Field(request, "serial") : Field(request, "pidKey");
            reply["errCode"] = product == null ? 103 : (serial.Length > 0 && serial != "1" ? 101 : 0);
            reply["waitTime"] = product == null || Field(request, "noWait") == "True" ? 0 : (int?)product.Attribute("Wait") ?? 0;
            reply["url"] = product == null ? "" : (string)product.Attribute("Url") ?? Url + "/" + (string)product.Attribute("Folder");
            reply["key"] = product == null ? "" : (string)product.Attribute("Key") ?? "";
            reply["project"] = product == null ? "" : (string)product.Attribute("Project") ?? "";
            reply["delta"] = product == null ? "" : (string)product.Attribute("Delta") ?? "";
            reply["forceUpdate"] = product != null && (bool?)product.Attribute("ForceUpdate") == true;
            // The licence check never passes here: 2 is "not authorized".
            reply["auth"] = Field(request, "requestAuth") == "1" ? 2 : 0;
            reply["grace"] = 0;
            return reply;
        }

        private static string Field(Dictionary<string, object> request, string name)
        {
            object value;
            return request.TryGetValue(name, out value) && value != null ? Convert.ToString(value) : "";
        }

        protected override void Serve(HttpListenerContext context)
        {
            try
            {
                DateTime modified;
                byte[] data = Load(Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/'), out modified);
                if (data == null)
                    context.Response.StatusCode = 404;
                else
                    Send(context, data, modified);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        private byte[] Load(string path, out DateTime modified)
        {
            modified = DateTime.UtcNow;
            string full = Path.GetFullPath(Path.Combine(Root, path));
            if (!full.StartsWith(Root + Path.DirectorySeparatorChar))
                return null;
            if (File.Exists(full))
            {
                modified = File.GetLastWriteTimeUtc(full);
                return File.ReadAllBytes(full);
            }
            if (!full.EndsWith(".cab", StringComparison.OrdinalIgnoreCase))
                return null;

            string source = full.Substring(0, full.Length - 4);
            if (Directory.Exists(source) && !File.Exists(source + ".xml"))
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddDirectory(source);
                    return Save(zip);
                }
            }
            if (!File.Exists(source + ".xml"))
                return null;

            string folder = path.Split('/')[0];
            XElement product = products.FirstOrDefault(p => (string)p.Attribute("Folder") == folder);
            using (ZipFile inner = new ZipFile())
            using (ZipFile outer = new ZipFile())
            {
                inner.Password = product == null ? null : (string)product.Attribute("Key");
                inner.AddFile(source + ".xml", "");
                outer.AddEntry(Path.GetFileName(full), Save(inner));
                return Save(outer);
            }
        }

        private static byte[] Save(ZipFile zip)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                zip.Save(memory);
                return memory.ToArray();
            }
        }

        // Answers "Range: bytes=N-" with the rest from N, as the downloader resumes.
        private static void Send(HttpListenerContext context, byte[] data, DateTime modified)
        {
            int start = 0;
            string range = context.Request.Headers["Range"];
            if (range != null && range.StartsWith("bytes=") && range.EndsWith("-"))
                start = Math.Min(int.Parse(range.Substring(6, range.Length - 7)), data.Length);
            if (range != null)
            {
                context.Response.StatusCode = 206;
                context.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, data.Length - 1, data.Length));
            }
            context.Response.AddHeader("Last-Modified", modified.ToString("R"));
            context.Response.ContentLength64 = data.Length - start;
            context.Response.OutputStream.Write(data, start, data.Length - start);
        }
    }
}
