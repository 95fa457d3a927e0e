/*
 * Runs the configuration program in a child process, inside a Sandbox, and checks how it starts.
 * Each test seeds the state it needs, such as an installed suite, an update file or registry
 * values, and none seeds anything for the last test. It then drives the program with a list of
 * steps, sometimes with a switch, and reads the exit, the printed page list, the log or a stored
 * value. Each Sandbox is disposed at the end of its using block.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// Each test starts the program in a child process, and the program refuses to start while another
// copy of itself runs: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HConfig110.Tests
{
    /// <summary>The start: which pages the window shows and the checks that stop it.</summary>
    public class StartTests
    {
        [Fact]
        public void Window_ShowsOnlyThePagesOfTheInstalledProducts()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110", "HCell110");

                // The steps run in the order given, so "tabs" prints the pages after the click;
                // Cancel then closes the window so that the run can end.
                Sandbox.Result run = box.Drive(new[] { "click:panel_Start_2", "tabs", "click:button_Cancel" });

                // run.ToString() is the failure message, so a run that did not end shows its
                // details.
                Assert.True(run.Exited, run.ToString());
                // No Hword, MelvaNor, update file or TFOffice edition: those pages are taken away.
                Assert.Contains("TABS:HConfig,Hwp,Cell,Security,Theme,Association,Advanced", run.Output);
            }
        }

        [Fact]
        public void UpdateSwitch_ShowsOnlyTheUpdatePage()
        {
            using (Sandbox box = new Sandbox())
            {
                // Every suite is seeded here, yet only one page shows, so the switch decides the
                // pages and the installed set does not.
                box.SeedSuite("Hwp110", "Hword110", "HCell110", "MelvaNor110");
                box.SeedUpdateFile();

                Sandbox.Result run = box.Drive(new[] { "tabs", "click:button_Cancel" }, "/update");

                Assert.True(run.Exited, run.ToString());
                // The trailing NewLine makes Update the only page, so a line such as
                // "TABS:Update,Hwp" fails.
                Assert.Contains("TABS:Update" + System.Environment.NewLine, run.Output);
            }
        }

        [Fact]
        public void UpdateSwitch_OkStoresTheChangedFtpAddress()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                box.SeedUpdateFile();
                // The old path is seeded first, so the check at the end proves the OK click stored
                // a new value.
                box.SetValue(Sandbox.HKLM, Sandbox.Ftp, "Path", "localhost/old");

                // Every field holds its text before button_Ok, the last step.
                Sandbox.Result run = box.Drive(new[] { "check:radio_update_2=true", "text:textBox_Address=localhost/new", "text:textBox_Id=user1",
                                                       "text:textBox_Password=secret", "text:textBox_Cab_Password=cabkey", "click:button_Ok" }, "/update");

                Assert.True(run.Exited, run.ToString());
                Assert.Equal("localhost/new", box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "Path"));
            }
        }

        [Fact]
        public void PendingReboot_AsksAndExitsBeforeTheWindow()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                box.SetValue(Sandbox.HKLM, Sandbox.TalretecUpdate, "rraReboot110", "1");

                // "answer:No" replies to the reboot question.
                Sandbox.Result run = box.Drive(new[] { "answer:No", "tabs" });

                Assert.True(run.Exited, run.ToString());
                Assert.Equal(0, run.ExitCode);
                Assert.Contains("CheckReboot Click No : Exit HConfig...", box.LogText);
                // No TABS line appears because the program exited before the window, so the later
                // "tabs" step printed nothing.
                Assert.DoesNotContain("TABS:", run.Output);
            }
        }

        [Fact]
        public void RunningSuiteProgram_StopsTheStart()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                // A native program started from the suite's bin folder, as a running Hwp.exe is.
                string hwp = Path.Combine(box.Bin, "Hwp.exe");
                // Copying a Unix sleep binary means this test needs a host with /bin/sleep.
                File.Copy("/bin/sleep", hwp);
                // The copy sleeps for 60 seconds, which keeps it running for the whole Drive call.
                using (Process running = Process.Start(hwp, "60"))
                {
                    try
                    {
                        Sandbox.Result run = box.Drive(new[] { "answer:OK", "tabs" });

                        Assert.True(run.Exited, run.ToString());
                        Assert.Contains("App running : " + hwp, box.LogText);
                        Assert.DoesNotContain("TABS:", run.Output);
                    }
                    finally
                    {
                        // Kill and then WaitForExit, so the sleeper has ended before the sandbox's
                        // Dispose runs.
                        running.Kill();
                        running.WaitForExit();
                    }
                }
            }
        }

        [Fact]
        public void NoInstalledSuite_ExitsAtOnce()
        {
            using (Sandbox box = new Sandbox())
            {
                // No suite is seeded and no steps are given.
                Sandbox.Result run = box.RunProgram();

                Assert.True(run.Exited, run.ToString());
                Assert.Equal(0, run.ExitCode);
                Assert.Contains("HOffice is not installed : Exit HConfig...", box.LogText);
            }
        }
    }
}
