using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvriLor.Update.UpdateControl;
using EvriLor.Update.UpdateControl.Core;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Filter.Delta;
using EvriLor.Update.UpdateControl.Filter.External;
using EvriLor.Update.UpdateControl.Protocol;
using XmlManager = EvriLor.Update.UpdateControl.Util.XmlManager;
using Microsoft.Win32;
using UpdateServerStub;
using Xunit;

namespace EvriLorUpdate.Tests
{
    /// <summary>
    /// The updater's jobs that run without its window, against the stand-in update server on
    /// 127.0.0.1 (the registry's _protocol\tcp Path). mono.runsettings puts the registry and the
    /// download temp folder under /tmp/EvriLorUpdate.Tests.
    /// </summary>
    public sealed class UpdaterTests : IDisposable
    {
        const string UpdateKey = @"SOFTWARE\TALRETEC\Shared\TalretecUpdate";
        // the updater's own product key; Mono's registry gives key names in lower case
        const string Product = "talretecutils_2024";
        readonly string root = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
        readonly UpdateServer server;

        public UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "Utils"));
            File.WriteAllText(Path.Combine(root, "server.xml"),
                "<UpdateServer><Product Name=\"" + Product + "\" Folder=\"Utils\" Key=\"k1\" Project=\"090100\" Delta=\"090102\" ForceUpdate=\"False\" Wait=\"0\"/>" +
                "<Product Name=\"DigitalSignature\" Url=\"O=Talretec;CN=Talretec\"/></UpdateServer>");
            Registry.LocalMachine.CreateSubKey(UpdateKey + @"\_protocol\tcp").SetValue("Path", "127.0.0.1");
            SetInstalled("090102");
            // the port is the code's fixed one, which another test assembly may hold for a while
            server = UpdateServer.StartWhenFree(root);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(root, true);
        }

        static void SetInstalled(string delta)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(UpdateKey + @"\" + Product);
            key.SetValue("UpdateVersion", "2024");
            key.SetValue("Product", Product);
            key.SetValue("Project", "090100");
            key.SetValue("Delta", delta);
        }

        [Theory]
        [InlineData("090102", UpdateServerResult.Success_No_Update)]
        [InlineData("090101", UpdateServerResult.OK)]
        public void Check_compares_installed_version_with_server(string installedDelta, UpdateServerResult expected)
        {
            SetInstalled(installedDelta);
            Assert.Equal(expected, new UpdateMain().IsOccurUpdate());
        }

        [Fact]
        public void Status_report_reaches_server()
        {
            ProtocolTCP protocol = new ProtocolTCP();
            Assert.Equal(UpdateServerResult.OK, protocol.ReportUpdateStatus("id;ip;1", Product + ";090100;090101", Product + ";090100;090102", true, 10));
            Assert.Contains(server.Reports, r => r.Contains(Product + ";090100;090102"));
        }

        [Fact]
        public void Download_of_unsigned_file_is_refused()
        {
            File.WriteAllText(Path.Combine(root, "Utils", "a.bin"), "payload");
            ProtocolTCP protocol = new ProtocolTCP();
            protocol.SetDigitalSignValue();
            protocol.SetCDN(server.Url + "/Utils");
            string local = Path.Combine(Path.GetTempPath(), "a.bin");
            Assert.Equal(UpdateServerResult.Error_Invalid_Digital_Signature, protocol.DownloadFile("a.bin", local));
            Assert.False(File.Exists(local));
        }

        // the external filter of a catalog on the server; CreateFilter's download of the catalog
        // is refused like any unsigned file, so the test puts it where CreateFilter saves it
        ConfigFilterExternal ServeExternalCatalog()
        {
            File.WriteAllText(Path.Combine(root, "Utils", "Ext.xml"),
                "<Main><VersionInfo Package=\"Ext\" Project=\"1\"/><Product><Viewer Setup=\"setup.exe\" Param=\"/s\"/></Product></Main>");
            Directory.CreateDirectory(Path.Combine(root, "Utils", "Main"));
            File.WriteAllText(Path.Combine(root, "Utils", "Main", "setup.exe"), "setup-bytes");
            string folder = EvriLor.Update.UpdateControl.Util.Path.AddBackslash(EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath()) + "Ext";
            Directory.CreateDirectory(folder);
            new System.Net.WebClient().DownloadFile(server.Url + "/Utils/Ext.cab", folder + "\\Ext.cab");
            XmlManager.addXml(folder + "\\Ext.cab", "k1");
            return new ConfigFilterExternal(folder, folder + "\\Ext.cab", "Ext");
        }

        // the external package list of the served catalog
        ExternalPackageListBase BuildExternalList()
        {
            ProtocolTCP protocol = new ProtocolTCP();
            protocol.SetCDN(server.Url + "/Utils");
            ConfigFilterExternal filter = ServeExternalCatalog();
            Assert.Equal(UpdateServerResult.OK, filter.Prepare(protocol));
            return filter.GetPackageList();
        }

        [Fact]
        public void External_check_without_network_is_delayed()
        {
            // no protocol is a network failure of the product check, to be tried again later
            Assert.Equal(UpdateServerResult.OK_Delay, ServeExternalCatalog().Prepare(null));
        }

        [Fact]
        public void Catalog_read_with_another_key_is_given_up()
        {
            File.WriteAllText(Path.Combine(root, "Utils", "Ext.xml"), "<Main><VersionInfo Package=\"Ext\" Project=\"1\"/></Main>");
            string folder = EvriLor.Update.UpdateControl.Util.Path.AddBackslash(EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath()) + "Ext";
            Directory.CreateDirectory(folder);
            new System.Net.WebClient().DownloadFile(server.Url + "/Utils/Ext.cab", folder + "\\Ext.cab");

            // the key of an earlier answer of the server
            Task load = Task.Run(() => XmlManager.addXml(folder + "\\Ext.cab", "k0"));
            Assert.True(load.Wait(30000), "addXml did not return");
            Assert.Equal("", XmlManager.getAttribute("Main/VersionInfo", "Package", folder + "\\Ext.cab"));
        }

        [Fact]
        public void Installed_product_in_a_fonts_folder_keeps_its_path()
        {
            File.WriteAllText(Path.Combine(root, "Utils", "Pkg.xml"),
                "<Main><VersionInfo Package=\"Pkg\" Project=\"090100\" Delta=\"1\"/><Product><Font Project=\"090100\" Begin=\"Delta0\" End=\"Delta1\"/></Product></Main>");
            string folder = EvriLor.Update.UpdateControl.Util.Path.AddBackslash(EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath()) + "Pkg";
            Directory.CreateDirectory(folder);
            new System.Net.WebClient().DownloadFile(server.Url + "/Utils/Pkg.cab", folder + "\\Pkg.cab");
            XmlManager.addXml(folder + "\\Pkg.cab", "k1");

            // a product of its own installed in a folder named Fonts, outside the system's
            string installed = Path.Combine(root, "Talretec", "Fonts");
            Directory.CreateDirectory(installed);
            File.WriteAllText(Path.Combine(installed, "font.ttf"), "");
            RegistryKey key = Registry.LocalMachine.CreateSubKey(UpdateKey + @"\Pkg\Font");
            key.SetValue("FilePath", Path.Combine(installed, "font.ttf"));
            key.SetValue("Path", installed);

            DeltaProductItem item = new DeltaProductItem("Font", 0, folder + "\\Pkg.cab");
            Assert.True(item.IsInstalled());
            Assert.Equal(installed, item.GetInstalledPath());
        }

        [Fact]
        public void Update_list_is_built_from_catalog_with_server_sizes()
        {
            IExternalPackageItemBase viewer = (IExternalPackageItemBase)Assert.Single(BuildExternalList());
            Assert.Equal("setup.exe", viewer.GetSetupPath());
            Assert.Equal("setup-bytes".Length, viewer.GetDownloadSize());
        }

        [Fact]
        public void Disk_space_check_over_update_list()
        {
            CheckDiskSpace space = new CheckDiskSpace();
            foreach (IExternalPackageItemBase package in BuildExternalList())
                space.AddTarget(package);
            Assert.True(space.IsOK());
        }

        // A delta phase as the server lays it out: the catalog and the folder of its files side
        // by side; the self-update cabinet holds the updater under the product's folder.
        string ServeSelfUpdatePhase()
        {
            string phase = Path.Combine(root, "Utils", "Delta1");
            string files = Path.Combine(phase, "TalretecUpdate", "TalretecUpdate");
            Directory.CreateDirectory(Path.Combine(files, "TalretecUpdate"));
            File.WriteAllText(Path.Combine(files, "TalretecUpdate", "Updater.exe"), "updater");
            File.WriteAllText(Path.Combine(files, "readme.txt"), "outside the product folder");
            File.WriteAllText(Path.Combine(phase, "TalretecUpdate.xml"),
                "<Main><DownLoad Name=\"TalretecUpdate.cab\"/></Main>");
            return server.Url + "/Utils/Delta1/";
        }

        [Fact]
        public void Delta_phase_catalog_is_served_as_catalog()
        {
            // where DeltaProductItem.VerifyUpdateFile saves a phase's catalog and reads it
            string catalog = EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath() + "\\PrepareTemp\\TalretecUpdate.cab";
            Directory.CreateDirectory(Path.GetDirectoryName(catalog));
            new System.Net.WebClient().DownloadFile(ServeSelfUpdatePhase() + "TalretecUpdate.cab", catalog);
            // a cabinet of the folder's files would hold no catalog for addXml to read
            using (Ionic.Zip.ZipFile cab = Ionic.Zip.ZipFile.Read(catalog))
                Assert.Equal(new[] { "TalretecUpdate.cab" }, cab.EntryFileNames);

            XmlManager.addXml(catalog, "k1");
            Assert.Equal("TalretecUpdate.cab", XmlManager.getAttribute(XmlManager.getNodes("Main/DownLoad", catalog)[0], "Name"));
        }

        // SelfUpdate's own download is refused by the trust check; the test downloads the served
        // self-update where SelfUpdate puts it and extracts it with SelfUpdate's filter
        [Fact]
        public void Self_update_is_extracted_where_its_updater_is_started()
        {
            string folder = EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath() + "\\PrepareInstallTemp\\";
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            new System.Net.WebClient().DownloadFile(ServeSelfUpdatePhase() + "TalretecUpdate/TalretecUpdate.cab", folder + "TalretecUpdate.cab");

            CabLib.Extract extract = new CabLib.Extract();
            extract.evBeforeCopyFile += k_Info => UpdateMain.extract_evBeforeCopyFile(k_Info, "TalretecUpdate");
            extract.ExtractFile(folder + "TalretecUpdate.cab", folder);

            Assert.Equal("updater", File.ReadAllText(folder + "TalretecUpdate\\Updater.exe"));
            Assert.False(File.Exists(folder + "readme.txt"));
        }

        // the capture of the update page's preview, on a page that never finishes loading (Mono's
        // WebBrowser loads nothing); GetImageFromURL itself returns a WPF image
        [Fact]
        public void Capture_of_a_page_that_never_loads_gives_up()
        {
            System.Reflection.MethodInfo capture = typeof(EvriLor.Update.Web.WebpageCapture).GetMethod("_GetImageFromURL",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object image = "not returned";
            System.Threading.Thread ui = new System.Threading.Thread(() => image = capture.Invoke(null, new object[] { server.Url + "/Utils/none.html", 640, 480 }));
            ui.IsBackground = true;
            ui.SetApartmentState(System.Threading.ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(90000), "the capture did not return");
            Assert.Null(image);
        }

        [Fact]
        public void Finalize_removes_downloaded_setup()
        {
            string setup = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllText(setup, "x");
            File.SetAttributes(setup, FileAttributes.ReadOnly);
            new DeltaPhase().Finalize(setup);
            Assert.False(File.Exists(setup));
        }

        [Fact]
        public void Rollback_after_stopped_apply_restores_files_and_registry()
        {
            string installed = Path.Combine(Path.GetTempPath(), "installed-" + Guid.NewGuid().ToString("N"));
            string changed = Path.Combine(installed, "a.dll"), added = Path.Combine(installed, "b.dll");
            Directory.CreateDirectory(installed);
            File.WriteAllText(changed, "old");
            UpdateMain updater = new UpdateMain();
            UpdateLog.SetAction(UpdateLog.LogAction.Apply);

            // what an apply records before it changes things, stopped before its last change ended
            Rollback records = new Rollback(EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath());
            RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdateKey + @"\" + Product, true);
            records.AddRegistryValue(key, "Delta");
            key.SetValue("Delta", "090109");
            records.Add(changed, Path.Combine(installed + "_Rollback", "a.dll"), false);
            File.WriteAllText(changed, "new");
            records.Add(added, Path.Combine(installed + "_Rollback", "b.dll"), false);
            File.WriteAllText(added, "new");

            // no server for the research that rebuilds the list
            Registry.LocalMachine.CreateSubKey(UpdateKey + @"\_protocol\tcp").SetValue("Path", "");
            Assert.True(updater.IsAbnormalStopped());
            Assert.Equal(UpdateServerResult.OK, updater.DoRollback());

            Assert.Equal("old", File.ReadAllText(changed));
            Assert.False(File.Exists(added));
            Assert.Equal("090102", key.GetValue("Delta"));
        }
    }
}
