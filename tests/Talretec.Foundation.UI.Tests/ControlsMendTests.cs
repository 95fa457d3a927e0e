using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using LocalHttpStub;
using Talretec.Controls;
using Talretec.Controls.AppDownload;
using Talretec.Controls.Manager;
using Talretec.Util;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// The framework's download client against a local server, and the closing of a cloud
    /// document's local copy.
    /// </summary>
    public class ControlsMendTests
    {
        /// <summary>
        /// Serves one setup file at /setup.exe (a range past its end gets 416); any other path
        /// gets 404 with a text body.
        /// </summary>
        sealed class SetupServer : LocalHttpServer
        {
            public static readonly byte[] Setup = Encoding.ASCII.GetBytes("setup program bytes");

            public SetupServer() : base(0) { }

            protected override void Serve(HttpListenerContext context)
            {
                HttpListenerResponse response = context.Response;
                byte[] body = Encoding.ASCII.GetBytes("not found");
                if (context.Request.Url.AbsolutePath != "/setup.exe")
                    response.StatusCode = 404;
                else if (context.Request.Headers["Range"] != null)
                    response.StatusCode = 416;
                else
                    body = Setup;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
        }

        /// <summary>
        /// A failed request leaves nothing at the destination, and a setup whose download had
        /// already finished in the temp file is taken from it instead of being fetched again.
        /// </summary>
        [Fact]
        public void DownloadLeavesOnlyTheWholeFileAtTheDestination()
        {
            using (UserFolders folders = new UserFolders())
            using (SetupServer server = new SetupServer())
            {
                string dir = Path.Combine(folders.Root, "downloads");
                Directory.CreateDirectory(dir);
                server.Start();
                long written;

                string missing = Path.Combine(dir, Guid.NewGuid().ToString("N") + "_Setup.exe");
                DownloadClient client = new DownloadClient(server.Url + "/missing.exe");
                Assert.Null(client.DownloadFromUrl(null, missing, out written));
                Assert.False(File.Exists(missing));

                string setup = Path.Combine(dir, Guid.NewGuid().ToString("N") + "_Setup.exe");
                string temp = Path.Combine(Path.GetTempPath(), TempName(setup));
                File.WriteAllBytes(temp, SetupServer.Setup);
                client = new DownloadClient(server.Url + "/setup.exe");
                Assert.Equal(HttpStatusCode.OK, client.DownloadFromUrl(null, setup, out written, DownloadClient.DownloadOption.Resume));
                Assert.Equal(SetupServer.Setup, File.ReadAllBytes(setup));
                Assert.Equal(SetupServer.Setup.Length, written);
                Assert.False(File.Exists(temp));
            }
        }

        static string TempName(string filePath)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(Path.GetFileName(filePath)))).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Closing a cloud document's local copy before any link was opened in this run removes
        /// the copy, and only the copy: another document in its folder stays. The copy lies in
        /// the test's own folder, its path holding the cloud temp folder's name as the apps'
        /// copies do.
        /// </summary>
        [Fact]
        public void ClosingACloudCopyBeforeAnyLinkRemovesIt()
        {
            using (UserFolders folders = new UserFolders())
            {
                Engine engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
                engine.Framework = new Framework();
                engine.Framework.InitOptionInfo("921");
                PathManager paths = new PathManager();
                paths.Init(engine, null, "921", "HwpViewer", null, null, "en-US");
                typeof(Engine).GetField("<PathManager>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(engine, paths);

                string copy = Path.Combine(folders.Root, "vfs") + VfsUtils.VfsTempPath + "q1.hwp";
                string other = Path.Combine(folders.Root, "vfs") + VfsUtils.VfsTempPath + "q2.hwp";
                UserFolders.Write(copy, "first quarter");
                UserFolders.Write(other, "second quarter");
                Assert.True(VfsUtils.IsVfsFile(copy));

                new VfsManager(engine).CloseFile(copy);

                Assert.False(File.Exists(copy));
                Assert.Equal("second quarter", File.ReadAllText(other));
            }
        }
    }
}
