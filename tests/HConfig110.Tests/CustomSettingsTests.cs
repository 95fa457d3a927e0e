/*
 * Each test seeds a fresh Sandbox with installed programs, registry values and option XML, drives
 * the window with the Driver's step syntax, and then reads back what the program wrote. Custom
 * builds the step list: open the custom-settings start panel, apply the page choices in order,
 * press OK, then Finish, and require the child run to have ended. WriteOptions replaces the
 * installed option file so that a test can pick the edition. The asserts read the user copies of
 * the option and theme files, not the installed ones.
 */
using System.IO;
using Xunit;

namespace HConfig110.Tests
{
    /// <summary>"Custom settings": the choices made on one page, then OK, write that page's
    /// registry and XML values.</summary>
    public class CustomSettingsTests
    {
        private const string HwpKey = @"Software\TALRETEC\Hwp\11.0";
        private const string ShellFolders = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        /// <summary>
        /// Ends with a slash so that a value name appended to it forms the full node path, as in
        /// Options + "DisableUseOpenCL".
        /// </summary>
        private const string Options = "/root/Common/OptionInfo/";

        private static Sandbox.Result Custom(Sandbox box, params string[] choices)
        {
            // Three fixed steps surround the choices. With two choices the array holds five steps:
            // start panel, choice 1, choice 2, button_Ok, button_Finish. With no choices it holds
            // only the three fixed steps.
            string[] steps = new string[choices.Length + 3];
            steps[0] = "click:panel_Start_2";
            choices.CopyTo(steps, 1);
            steps[steps.Length - 2] = "click:button_Ok";
            steps[steps.Length - 1] = "click:button_Finish";
            Sandbox.Result run = box.Drive(steps);
            // A run that never ended fails here, with the run's own text as the message, before
            // any value is read back.
            Assert.True(run.Exited, run.ToString());
            return run;
        }

        /// <summary>
        /// Overwrites the installed option file entirely, so any option not listed in nodes is
        /// absent for that run.
        /// </summary>
        private static void WriteOptions(Sandbox box, string nodes) =>
            File.WriteAllText(box.BinOptionInfo, "<root><Common><OptionInfo>" + nodes + "</OptionInfo></Common></root>");

        [Fact]
        public void Hwp_ResetInMndEditionKeepsTheWorkFolderAndTheMndCorrections()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                // TFOffice 0 together with MndOfficeColorSet 1 selects the MND edition for this
                // run.
                WriteOptions(box, "<TFOffice value=\"0\" /><MndOfficeColorSet value=\"1\" />");
                box.SetValue(Sandbox.HKCU, HwpKey, "Used", 1);
                box.SetValue(Sandbox.HKCU, ShellFolders, "Personal", "/docs");

                // Checking the reset box must remove the Used value. In the same run, the MND
                // quick-correction values must be written and the Personal shell folder /docs must
                // become the work folder.
                Custom(box, "check:chk_hwp_2=true");

                Assert.Null(box.GetValue(Sandbox.HKCU, HwpKey, "Used"));
                Assert.Equal("1", box.GetValue(Sandbox.HKCU, HwpKey + @"\QCorrect", "AutoStyle_Hyperlink"));
                Assert.Equal("0", box.GetValue(Sandbox.HKCU, HwpKey + @"\QCorrect", "AutoStyle_Quote"));
                Assert.Equal("/docs", box.GetValue(Sandbox.HKCU, @"Software\Talretec\Path", "Work"));
            }
        }

        [Fact]
        public void Hword_ResetDeletesOnlyTheHwordKey()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110", "Hword110");
                box.SetValue(Sandbox.HKCU, HwpKey, "Used", 1);
                box.SetValue(Sandbox.HKCU, @"Software\TALRETEC\Hword\11.0", "Used", 1);

                // Both programs are seeded with Used = 1, but only the Hword box is checked, so
                // the Hwp value must still read back as "1".
                Custom(box, "check:chk_hword_1=true");

                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\Hword\11.0", "Used"));
                Assert.Equal("1", box.GetValue(Sandbox.HKCU, HwpKey, "Used"));
            }
        }

        [Fact]
        public void Cell_WithoutResetStoresTheStartFolder()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("HCell110");
                box.SetValue(Sandbox.HKCU, ShellFolders, "Personal", "/docs");
                box.SetValue(Sandbox.HKCU, @"Software\TALRETEC\HCell\11.0", "Used", 1);

                // With no choices, only the start panel, OK and Finish run, so no program is
                // reset. Used stays, and the Personal folder becomes HCell's start folder.
                Custom(box);

                Assert.Equal("/docs", box.GetValue(Sandbox.HKCU, @"Software\Talretec\HCell\11.0\HCellFrame\AppState", "StartFileFolder"));
                Assert.Equal("1", box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\HCell\11.0", "Used"));
            }
        }

        [Fact]
        public void Show_ResetDeletesTheMelvaNorKey()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("MelvaNor110");
                box.SetValue(Sandbox.HKCU, @"Software\TALRETEC\MelvaNor\11.0", "Used", 1);

                Custom(box, "check:chk_show_1=true");

                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\MelvaNor\11.0", "Used"));
            }
        }

        [Fact]
        public void Security_UncheckedBoxIsStoredAsDisabled()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");

                // Unchecking the security box must set only DisableAppShield. DisableBlackFort is
                // still written into the user option file, as 0.
                Custom(box, "check:chk_security_1=false");

                Assert.Equal("1", Sandbox.XmlValue(box.UserOptionInfo, Options + "DisableAppShield"));
                Assert.Equal("0", Sandbox.XmlValue(box.UserOptionInfo, Options + "DisableBlackFort"));
            }
        }

        [Fact]
        public void Advanced_UncheckedBoxTurnsOpenClOff()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");

                // The unchecked box is stored inverted, as DisableUseOpenCL = 1 in the user option
                // file.
                Custom(box, "check:chk_advanced_1=false");

                Assert.Equal("1", Sandbox.XmlValue(box.UserOptionInfo, Options + "DisableUseOpenCL"));
            }
        }

        [Fact]
        public void Theme_ChosenThemeIsWrittenForEachInstalledProgram()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110", "HCell110");

                // The combo item text "MS Office 2016" is stored as the name MS2016 under each
                // seeded program. MelvaNor is not seeded, so it gets no node.
                Custom(box, "combo:comboBox_theme_1=MS Office 2016");

                Assert.Equal("MS2016", Sandbox.XmlValue(box.UserThemeInfo, "/root/Hwp/ThemeInfo/UxXmlName"));
                Assert.Equal("MS2016", Sandbox.XmlValue(box.UserThemeInfo, "/root/HCell/ThemeInfo/UxXmlName"));
                Assert.False(Sandbox.XmlHasNode(box.UserThemeInfo, "/root/MelvaNor"));
            }
        }

        [Fact]
        public void Language_ChosenCultureIsWrittenForEachInstalledProgram()
        {
            using (Sandbox box = new Sandbox())
            {
                // The Language page belongs to the TFOffice edition.
                box.SeedSuite("Hwp110");
                WriteOptions(box, "<TFOffice value=\"1\" />");

                // The item text Japanese is stored as the culture name ja-JP, both under Default
                // and under the seeded Hwp.
                Custom(box, "combo:comboBox_language_1=Japanese");

                Assert.Equal("ja-JP", Sandbox.XmlValue(box.UserThemeInfo, "/root/Default/ThemeInfo/CultureName"));
                Assert.Equal("ja-JP", Sandbox.XmlValue(box.UserThemeInfo, "/root/Hwp/ThemeInfo/CultureName"));
            }
        }

        [Fact]
        public void Association_ChosenProgramBecomesTheExtensionsDefault()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                // Two programs that can open .hwp, each named by its file's description.
                string suiteProgram = new System.Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
                string otherProgram = new System.Uri(typeof(Driver).Assembly.CodeBase).LocalPath;
                // Before the run, .hwp opens with Other.Document, and the suite's class is only
                // listed in OpenWithProgids.
                box.SetValue(Sandbox.HKCR, ".hwp", "", "Other.Document");
                box.SetValue(Sandbox.HKCR, @".hwp\OpenWithProgids", "Hwp.Document.110", "");
                box.SetValue(Sandbox.HKCR, @"Other.Document\shell\open\command", "", "\"" + otherProgram + "\" \"%1\"");
                box.SetValue(Sandbox.HKCR, @"Hwp.Document.110\shell\open\command", "", "\"" + suiteProgram + "\" \"%1\"");

                // The extension is selected in the tree first, because the association combo lists
                // the programs of the selected extension, as the .hwpx case of the next test
                // shows.
                Custom(box, "node:tree_association_1=.hwp", "combo:comboBox_association_1=HConfig110");

                // Choosing the suite's program swaps the two classes. Hwp.Document.110 becomes the
                // default, Other.Document moves into OpenWithProgids with an empty value, and the
                // user's FileExts Application names the chosen class.
                Assert.Equal("Hwp.Document.110", box.GetValue(Sandbox.HKCR, ".hwp", ""));
                Assert.Equal("", box.GetValue(Sandbox.HKCR, @".hwp\OpenWithProgids", "Other.Document"));
                Assert.Equal("Hwp.Document.110", box.GetValue(Sandbox.HKCU, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.hwp", "Application"));
            }
        }

        [Fact]
        public void Association_ListOpensOnTheUsersCurrentProgram()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                string suiteProgram = new System.Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
                string otherProgram = new System.Uri(typeof(Driver).Assembly.CodeBase).LocalPath;
                box.SetValue(Sandbox.HKCR, @"Other.Document\shell\open\command", "", "\"" + otherProgram + "\" \"%1\"");
                box.SetValue(Sandbox.HKCR, @"Hwp.Document.110\shell\open\command", "", "\"" + suiteProgram + "\" \"%1\"");
                // The class default is the suite's program, and the user's own Explorer choice
                // the other one: the user's choice comes first.
                box.SetValue(Sandbox.HKCU, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.hwp\UserChoice", "Progid", "Other.Document");

                // .hwpx has no program registered: its list is empty and shows nothing.
                Sandbox.Result run = box.Drive(new[] { "click:panel_Start_2", "node:tree_association_1=.hwp",
                                                       "show:comboBox_association_1", "node:tree_association_1=.hwpx",
                                                       "show:comboBox_association_1", "click:button_Cancel" });

                Assert.True(run.Exited, run.ToString());
                // The Driver prints each step on its own line, so this matches a .hwp list that
                // opens on the test assembly's program, the one the user's choice names.
                Assert.Contains("SHOW:comboBox_association_1=HConfig110.Tests" + System.Environment.NewLine, run.Output);
                // Only an empty combo text puts the newline right after the equals sign, which is
                // the .hwpx line. Cancel then closes the window without writing.
                Assert.Contains("SHOW:comboBox_association_1=" + System.Environment.NewLine, run.Output);
            }
        }

        [Fact]
        public void Update_FtpSettingsAreStoredWithEncryptedPasswords()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                box.SeedUpdateFile();

                // The FTP method is chosen, and its address, user and two passwords are typed into
                // their boxes before OK.
                Custom(box, "check:radio_update_2=true", "text:textBox_Address=localhost/update", "text:textBox_Id=user1",
                       "text:textBox_Password=secret", "text:textBox_Cab_Password=cabkey");

                Assert.Equal("ftp", box.GetValue(Sandbox.HKLM, Sandbox.TalretecUpdate, "Protocol"));
                Assert.Equal("localhost/update", box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "Path"));
                Assert.Equal("user1", box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "User"));
                string pass = box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "Pass");
                string key = box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "Key");
                // Only the password is checked against its clear text; the stored Key is checked
                // below, by decryption.
                Assert.NotEqual("secret", pass);
                // The stored values open again with the page's own cipher.
                Page_Update page = new Page_Update("Update");
                page.Initialize();
                // Each Decrypt must return true and put the clear text into plain, which both
                // calls reuse as the ref target.
                string plain = "";
                Assert.True(page.Decrypt(pass, ref plain));
                Assert.Equal("secret", plain);
                Assert.True(page.Decrypt(key, ref plain));
                Assert.Equal("cabkey", plain);
            }
        }

        [Fact]
        public void Update_MndEditionStoresTheServerUrl()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                box.SeedUpdateFile();
                WriteOptions(box, "<TFOffice value=\"0\" /><MndOfficeColorSet value=\"1\" />");

                // The URL field is shown only in the MND edition, and editable for the server method.
                Custom(box, "check:radio_update_1=true", "text:textBox_URL=http://localhost/update");

                // The server method is stored as protocol tcp, with the typed URL as the tcp
                // protocol's Path.
                Assert.Equal("tcp", box.GetValue(Sandbox.HKLM, Sandbox.TalretecUpdate, "Protocol"));
                Assert.Equal("http://localhost/update", box.GetValue(Sandbox.HKLM, Sandbox.TalretecUpdate + @"\_protocol\tcp", "Path"));
            }
        }

        [Fact]
        public void Update_FtpWithoutAddressIsRefusedAndNothingIsStored()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");
                box.SeedUpdateFile();

                // OK with a user but no address raises a message, and answer:OK closes it. The
                // Driver retries tabs until the main window is shown, so its output proves the
                // window stayed open.
                Sandbox.Result run = box.Drive(new[] { "click:panel_Start_2", "check:radio_update_2=true", "text:textBox_Id=user1",
                                                       "click:button_Ok", "answer:OK", "tabs", "click:button_Cancel" });

                Assert.True(run.Exited, run.ToString());
                // The message is answered and the pages stay open, with nothing written.
                Assert.Contains("TABS:", run.Output);
                // User is checked because it was typed; its absence shows that OK wrote nothing
                // before refusing.
                Assert.Null(box.GetValue(Sandbox.HKLM, Sandbox.Ftp, "User"));
            }
        }
    }
}
