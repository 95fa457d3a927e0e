using System.IO;
using System.Runtime.Serialization;
using System.Reflection;
using HosiServerStub;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Service.HOSI;
using Talretec.Util;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// A HOSI link an app is asked to open, against stubs/HosiServer named by the option
    /// HosiTestServer. Under Mono the client's storage steps (HosiUtils.RestApi, which shows WPF
    /// message boxes) do not load, so the link is followed up to the document's protocol.
    /// </summary>
    public class HosiTests : IClassFixture<UserFolders>
    {
        readonly UserFolders folders;

        public HosiTests(UserFolders folders)
        {
            this.folders = folders;
        }

        /// <summary>
        /// VfsManager makes its protocol manager for the server of the option; the client fetches
        /// the server's key (its certification version is new), decrypts the document's storage
        /// data and steps, and a link to a document the storage lacks gets nothing. A plain path
        /// goes back unchanged, as the apps' shell open passes every path through VfsManager.
        /// </summary>
        [Fact]
        public void HosiLinkIsAnsweredWithTheStoredDocumentsProtocol()
        {
            string storage = Path.Combine(this.folders.Root, "storage");
            UserFolders.Write(Path.Combine(storage, "reports", "q1.txt"), "first quarter");

            using (HosiServer server = new HosiServer(storage))
            {
                server.Start();
                UserFolders.Write(this.folders.UserFile(Paths(null).OptionInfoPath),
                    "<Root><Common><OptionInfo><HosiTestServer value=\"" + server.Url + "\" /></OptionInfo></Common></Root>");
                Framework framework = new Framework();
                framework.InitOptionInfo("921");
                Engine engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
                engine.Framework = framework;
                typeof(Engine).GetField("<PathManager>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(engine, Paths(engine));

                VfsManager vfs = new VfsManager(engine);
                Assert.Equal("/docs/q1.txt", vfs.ConvertProtocolToFilePath("/docs/q1.txt"));
                Assert.IsType<HosiManager>(vfs.ProtocolManager);

                string link = "https://storage.example/reports/q1.txt?type=dooray";
                Assert.Equal((int)VfsUtils.VfsType.HOSI_Dooray, VfsUtils.IsHosiProtocol(link));
                HosiInfoResponse info = HosiConnector.Instance.GetHosiInfo(link);

                Assert.Equal(server.CertificationVersion, HosiCertification.Instance.Version);
                Assert.Equal("q1.txt", info.auth_info.filename);
                Assert.Equal("dooray", info.auth_info.storage_name);
                Assert.StartsWith(server.Url + "/storage/lock/", info.protocol.@lock.action[0].url);
                Assert.Equal("GET", info.protocol.@get.action[0].method);
                Assert.StartsWith(server.Url + "/storage/put/", info.protocol.put.action[0].url);
                Assert.StartsWith(server.Url + "/storage/unlock/", info.protocol.unlock.action[0].url);

                Assert.Null(HosiConnector.Instance.GetHosiInfo("https://storage.example/reports/q2.txt?type=dooray"));
            }
        }

        static PathManager Paths(Engine engine)
        {
            PathManager paths = new PathManager();
            paths.Init(engine, null, "921", "HwpViewer", null, null, "en-US");
            return paths;
        }
    }
}
