/*
 * Starts HConfig.exe as its own process on the shared Suite fixture and checks its command line.
 * The XML switches set or delete one node in a settings file and then exit. The update switch
 * edits the FTP address through the form. Two start checks stop a start: a copy already running
 * and a pending reboot. The constructor resets the suite before each test, and the Suite
 * collection keeps these tests from running in parallel with the other tests in it.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace HConfig.Tests
{
    /// <summary>HConfig.exe started under Mono: the XML switches and the checks that stop a start.</summary>
    [Collection("Suite")]
    public class CommandLineTests
    {
        const string Node = "/root/Common/OptionInfo/TestSwitch";

        public CommandLineTests()
        {
            Suite.Reset();
        }

        static string FileFor(string xmlSwitch)
        {
            // The file follows the switch. A name containing "option" means optionInfo.xml, and
            // any other means themeInfo.xml. A /bin prefix picks the bin copy; otherwise the
            // app-data copy is used. For /BinThemeInfo, the lower-cased name starts with /bin and
            // lacks "option", so the bin themeInfo.xml is used.
            string name = xmlSwitch.ToLower().Contains("option") ? "optionInfo.xml" : "themeInfo.xml";
            return xmlSwitch.ToLower().StartsWith("/bin") ? Suite.BinXml(name) : Suite.AppDataXml(name);
        }

        static void RunToExit(params string[] args)
        {
            using (Process process = Suite.StartHConfig(Suite.AppData, args))
            {
                // The wait is capped at 60 seconds. A hung process is killed before the assertion
                // so it does not outlive the test.
                bool exited = process.WaitForExit(60000);
                if (!exited)
                    process.Kill();
                Assert.True(exited, "HConfig did not exit");
                // Exiting is not enough: the exit code must also be 0.
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Theory]
        [InlineData("/optioninfo")]
        [InlineData("/themeinfo")]
        [InlineData("/binoptioninfo")]
        [InlineData("/BinThemeInfo")]
        public void XmlSwitch_SetsNodeValueInItsFileAndExits(string xmlSwitch)
        {
            RunToExit(xmlSwitch, Node, "7");

            Assert.Equal("7", Suite.XmlValue(FileFor(xmlSwitch), Node));
        }

        [Theory]
        [InlineData("/optioninfodelete")]
        [InlineData("/themeinfodelete")]
        [InlineData("/binoptioninfodelete")]
        [InlineData("/binthemeinfodelete")]
        public void XmlDeleteSwitch_RemovesNodeFromItsFileAndExits(string xmlSwitch)
        {
            string file = FileFor(xmlSwitch);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // A sibling node is seeded so the test can check that only the named node is removed.
            File.WriteAllText(file, "<root><Common><OptionInfo><TestSwitch value=\"7\" /><Kept value=\"1\" /></OptionInfo></Common></root>");

            RunToExit(xmlSwitch, Node);

            Assert.Null(Suite.XmlValue(file, Node));
            Assert.Equal("1", Suite.XmlValue(file, "/root/Common/OptionInfo/Kept"));
        }

        [Fact]
        public void UpdateSwitch_OkStoresTheChangedFtpAddress()
        {
            const string Ftp = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\ftp";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Ftp))
                key.SetValue("Path", "localhost/old");

            // Suite.Drive plays the control actions in order: pick the second update option, fill
            // the FTP fields, then press OK.
            Process process = Suite.Drive(Suite.AppData, new[] { "check:radio_update_2=true", "text:textBox_Address=localhost/new", "text:textBox_Id=user1",
                                                                 "text:textBox_Password=secret", "text:textBox_Cab_Password=cabkey", "click:button_Ok" }, "/update");
            try
            {
                Assert.True(process.WaitForExit(60000), "HConfig did not exit: " + Suite.Output);
            }
            finally
            {
                Suite.Stop(process);
            }
            // The registry is read after the process has exited and been stopped, so the new path
            // must have been written by then.
            Assert.Equal("localhost/new", Suite.RegValue(Registry.LocalMachine, Ftp, "Path"));
        }

        [Fact]
        public void RunningCheck_SecondCopyStopsBeforeItsPages()
        {
            string firstAppData = Path.Combine(Suite.Root, "first");
            string secondAppData = Path.Combine(Suite.Root, "second");
            Process first = null, second = null;
            try
            {
                first = Suite.StartHConfigListedAsHConfig(firstAppData);
                // Reaching RunRegServer in its log shows the first copy got past its start checks
                // to its pages.
                Assert.True(Suite.WaitForLog(firstAppData, "RunRegServer"), "first copy did not reach its pages: " + Suite.ReadLog(firstAppData) + Suite.Output);

                second = Suite.StartHConfig(secondAppData);
                // Set_Culture shows the second copy started. After a further wait it is still
                // running and has never logged RunRegServer, so it stopped before its pages.
                Assert.True(Suite.WaitForLog(secondAppData, "Set_Culture"));
                Thread.Sleep(3000);

                Assert.False(second.HasExited);
                Assert.DoesNotContain("RunRegServer", Suite.ReadLog(secondAppData));
            }
            finally
            {
                // Both copies are stopped even when an assertion fails, the second first.
                Suite.Stop(second);
                Suite.Stop(first);
            }
        }

        [Fact]
        public void RebootCheck_PendingRebootStopsTheStart()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\TALRETEC\Shared\TalretecUpdate"))
                key.SetValue("rraReboot130", "1");
            string appData = Path.Combine(Suite.Root, "reboot");
            Process process = null;
            try
            {
                process = Suite.StartHConfig(appData);
                // The copy first reaches the end of its XML processing. The wait then gives it
                // time to go further if it would.
                Assert.True(Suite.WaitForLog(appData, "exit ProcessInfoXml()"));
                Thread.Sleep(3000);

                // The restart question is open and left unanswered.
                Assert.False(process.HasExited);
                // Init_Product_Type never appears, so the start halted at the reboot check with
                // its question still open.
                Assert.DoesNotContain("Init_Product_Type", Suite.ReadLog(appData));
            }
            finally
            {
                Suite.Stop(process);
            }
        }
    }
}
