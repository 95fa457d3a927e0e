/*
 * Runs HConfig's MainForm inside the test process on the seeded suite and checks what its start
 * page writes, both for the default-settings panel and for the custom panel's OK. Before each test
 * the constructor resets the suite, writes a Used value under each app's per-user key and leaves
 * an empty recentInfo.xml. Open builds the form, Suite.Call invokes its handlers by name, and
 * Control reads its controls by field name. Results are read back from the registry and the
 * app-data XML files. Dispose releases the form opened last.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace HConfig.Tests
{
    /// <summary>The start page's default and custom settings, run in this process on the seeded suite.</summary>
    [Collection("Suite")]
    public class MainFormJobsTests : IDisposable
    {
        /// <summary>
        /// These are the per-user keys of the four apps. Each is seeded with a value, so a reset
        /// shows up as the key being gone.
        /// </summary>
        const string HkcuHwp = @"Software\TALRETEC\Hwp\13.0";
        const string HkcuHword = @"Software\TALRETEC\Hword\13.0";
        const string HkcuCell = @"Software\TALRETEC\HCell\13.0";
        const string HkcuShow = @"Software\TALRETEC\MelvaNor\13.0";
        const string WorkPathKey = @"Software\Talretec\Path";

        /// <summary>
        /// The form opened last. Open replaces it and Dispose releases it.
        /// </summary>
        MainForm form;

        public MainFormJobsTests()
        {
            Suite.Reset();
            foreach (string key in new[] { HkcuHwp, HkcuHword, HkcuCell, HkcuShow })
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                    k.SetValue("Used", "1");
            Directory.CreateDirectory(Path.GetDirectoryName(Suite.AppDataXml("recentInfo.xml")));
            // An empty root gives the settings that write a start folder a file to add to.
            File.WriteAllText(Suite.AppDataXml("recentInfo.xml"), "<root />");
        }

        public void Dispose()
        {
            form?.Dispose();
        }

        MainForm Open(params string[] args)
        {
            form = new MainForm(args);
            return form;
        }

        /// <summary>
        /// Reads a control by its field name through Suite.Get and casts it. A control of another
        /// type throws on the cast.
        /// </summary>
        T Control<T>(string name) => (T)Suite.Get(form, name);

        /// <summary>
        /// Utils hands out one static instance, so page values set on it here are the ones the
        /// form's OK handler reads.
        /// </summary>
        Utils Utils => Utils.Instance();

        void CustomOk(Action setControls)
        {
            // The custom panel is opened first, the test sets its controls and page values, and
            // then OK is pressed. The settings must be made between the two clicks to be saved.
            Suite.Call(form, "Panel_2_Click", null, null);
            setControls();
            Suite.Call(form, "Button_OK_Click", null, null);
        }

        [Fact]
        public void DefaultSettings_ResetsEveryPage()
        {
            // The files are seeded with non-default values so the reset has something to change:
            // options at 1, an old Hwp theme and a start folder elsewhere.
            File.WriteAllText(Suite.AppDataXml("optionInfo.xml"),
                "<root><Common><OptionInfo><TFOffice value=\"0\" /><DisableBlackFort value=\"1\" /><DisableUse3DRender value=\"1\" /></OptionInfo></Common></root>");
            File.WriteAllText(Suite.AppDataXml("themeInfo.xml"),
                "<root><Default><ThemeInfo><CultureName value=\"ko-KR\" /></ThemeInfo></Default><Hwp><ThemeInfo><UxXmlName value=\"MS2016\" /></ThemeInfo></Hwp></root>");
            File.WriteAllText(Suite.AppDataXml("recentInfo.xml"),
                "<root><HCell><ConfigInfo><StartFileFolder value=\"/elsewhere\" /></ConfigInfo></HCell></root>");
            Open();

            // One click on the default-settings panel runs the whole reset.
            Suite.Call(form, "Panel_1_Click", null, null);

            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Every app key is deleted, and the work path and both start folders become the user's
            // Personal folder. The options return to 0 and the Hwp theme to Drameza2016.
            foreach (string key in new[] { HkcuHwp, HkcuHword, HkcuCell, HkcuShow })
                Assert.False(Suite.RegKeyExists(Registry.CurrentUser, key), key);
            Assert.Equal(personal, Suite.RegValue(Registry.CurrentUser, WorkPathKey, "Work"));
            Assert.Equal("0", Suite.XmlValue(Suite.AppDataXml("optionInfo.xml"), "/root/Common/OptionInfo/DisableBlackFort"));
            Assert.Equal("0", Suite.XmlValue(Suite.AppDataXml("optionInfo.xml"), "/root/Common/OptionInfo/DisableUse3DRender"));
            Assert.Equal("Drameza2016", Suite.XmlValue(Suite.AppDataXml("themeInfo.xml"), "/root/Hwp/ThemeInfo/UxXmlName"));
            Assert.Equal(personal, Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/HCell/ConfigInfo/StartFileFolder"));
            Assert.Equal(personal, Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/MelvaNor/ConfigInfo/StartFileFolder"));
        }

        [Fact]
        public void CustomHwp_ResetsAppKeySavesWorkFolderAndDeletesTemplate()
        {
            // A template file is made at this path, and the test expects it to be gone afterwards.
            string template = Suite.AppData + "\\" + "TALRETEC\\User\\Shared130\\HwpTemplate\\Doc\\ko-KR\\Normal130.hwtx";
            File.WriteAllText(template, "");
            Open();

            CustomOk(() =>
            {
                // With these two checks, the Hwp key is reset and the template deleted, while the
                // work path set on Utils is saved. The Hword key stays.
                Control<CheckBox>("chk_hwp_2").Checked = true;
                Control<CheckBox>("chk_hwp_4").Checked = true;
                Utils.Page_hwp.workPath = "/srv/documents";
            });

            Assert.False(Suite.RegKeyExists(Registry.CurrentUser, HkcuHwp));
            Assert.True(Suite.RegKeyExists(Registry.CurrentUser, HkcuHword));
            Assert.Equal("/srv/documents", Suite.RegValue(Registry.CurrentUser, WorkPathKey, "Work"));
            Assert.False(File.Exists(template));
        }

        [Fact]
        public void CustomWord_ResetsOnlyHwordKey()
        {
            Open();

            // Only the Hword check is set, so the Hwp key must remain.
            CustomOk(() => Control<CheckBox>("chk_hword_1").Checked = true);

            Assert.False(Suite.RegKeyExists(Registry.CurrentUser, HkcuHword));
            Assert.True(Suite.RegKeyExists(Registry.CurrentUser, HkcuHwp));
        }

        [Fact]
        public void CustomCell_SavesChosenStartFolderAndKeepsAppKey()
        {
            Open();

            // Only a start folder is chosen for the cell page. It is written under HCell in
            // recentInfo.xml, and the HCell key is kept.
            CustomOk(() => Utils.Page_cell.startFilePath = "/srv/sheets");

            Assert.Equal("/srv/sheets", Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/HCell/ConfigInfo/StartFileFolder"));
            Assert.True(Suite.RegKeyExists(Registry.CurrentUser, HkcuCell));
        }

        [Fact]
        public void CustomShow_UserDataResetOverridesChosenFolder()
        {
            Open();

            CustomOk(() =>
            {
                // A folder is chosen and the user-data reset is also checked. The reset wins, and
                // the start folder is written as the Personal folder.
                Utils.Page_show.startFilePath = "/srv/slides";
                Control<CheckBox>("chk_show_1").Checked = true;
                Control<CheckBox>("chk_show_2").Checked = true;
            });

            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/MelvaNor/ConfigInfo/StartFileFolder"));
            Assert.False(Suite.RegKeyExists(Registry.CurrentUser, HkcuShow));
        }

        [Fact]
        public void CustomSecurity_UncheckedScanWritesDisabled()
        {
            Open();
            // The scan box starts checked. Unchecking it writes DisableBlackFort as 1, the inverse
            // of the box.
            Assert.True(Control<CheckBox>("chk_security_2").Checked);

            CustomOk(() => Control<CheckBox>("chk_security_2").Checked = false);

            Assert.Equal("1", Suite.XmlValue(Suite.AppDataXml("optionInfo.xml"), "/root/Common/OptionInfo/DisableBlackFort"));
        }

        [Fact]
        public void CustomLanguage_WritesChosenCultureForEveryInstalledApp()
        {
            // The language tab belongs to the TFOffice product.
            File.WriteAllText(Suite.AppDataXml("optionInfo.xml"), "<root><Common><OptionInfo><TFOffice value=\"1\" /></OptionInfo></Common></root>");
            Open();

            CustomOk(() =>
            {
                ComboBox combo = Control<ComboBox>("comboBox_language_1");
                // The index is looked up in Utils.cultureNameList, so the test relies on the combo
                // listing cultures in that list's order.
                combo.SelectedIndex = Array.IndexOf(Utils.cultureNameList, "ja-JP");
                // The handler is called by hand because setting SelectedIndex in code does not
                // raise SelectionChangeCommitted.
                Suite.Call(form, "ComboBox_language_1_SelectionChangeCommitted", combo, EventArgs.Empty);
            });

            // The culture goes to all six sections, Default included. The theme test below checks
            // four.
            foreach (string app in new[] { "Default", "Hwp", "HCell", "MelvaNor", "Hword", "Hpdf" })
                Assert.Equal("ja-JP", Suite.XmlValue(Suite.AppDataXml("themeInfo.xml"), "/root/" + app + "/ThemeInfo/CultureName"));
        }

        [Fact]
        public void CustomTheme_WritesChosenThemeForEveryInstalledApp()
        {
            Open();

            CustomOk(() =>
            {
                ComboBox combo = Control<ComboBox>("comboBox_theme_1");
                // Index 1 is the theme that is written as MS2016 for the four apps below.
                combo.SelectedIndex = 1;
                Suite.Call(form, "ComboBox_theme_1_SelectionChangeCommitted", combo, EventArgs.Empty);
            });

            foreach (string app in new[] { "Hwp", "HCell", "MelvaNor", "Hword" })
                Assert.Equal("MS2016", Suite.XmlValue(Suite.AppDataXml("themeInfo.xml"), "/root/" + app + "/ThemeInfo/UxXmlName"));
        }

        [Fact]
        public void CustomUpdate_StoresFtpFieldsEncryptedAndShowsThemAgain()
        {
            const string update = @"Software\TALRETEC\Shared\TalretecUpdate";
            const string ftp = update + @"\_protocol\ftp";
            Open();

            CustomOk(() =>
            {
                Control<RadioButton>("radio_update_2").Checked = true;
                Control<TextBox>("textBox_Address").Text = "127.0.0.1/updates";
                Control<TextBox>("textBox_Id").Text = "updater";
                Control<TextBox>("textBox_Password").Text = "secret";
                Control<TextBox>("textBox_Cab_Password").Text = "cabkey";
                // With this option checked, Update2024BgDownload is written as False.
                Control<RadioButton>("radio_update_4").Checked = true;
            });

            Assert.Equal("ftp", Suite.RegValue(Registry.LocalMachine, update, "Protocol"));
            Assert.Equal("False", Suite.RegValue(Registry.LocalMachine, update, "Update2024BgDownload"));
            Assert.Equal("127.0.0.1/updates", Suite.RegValue(Registry.LocalMachine, ftp, "Path"));
            Assert.Equal("updater", Suite.RegValue(Registry.LocalMachine, ftp, "User"));
            // The stored password differs from what was typed. Yet the reopened form shows it
            // again, so it is kept in a form that can be turned back.
            Assert.NotEqual("secret", Suite.RegValue(Registry.LocalMachine, ftp, "Pass"));

            form.Dispose();
            // Utils keeps its instance in a static field. Clearing it makes the next Open load
            // fresh page values instead of reusing those set above.
            typeof(Utils).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Open();

            Assert.True(Control<RadioButton>("radio_update_2").Checked);
            Assert.False(Control<TextBox>("textBox_Password").ReadOnly);
            Assert.Equal("secret", Control<TextBox>("textBox_Password").Text);
            Assert.Equal("cabkey", Control<TextBox>("textBox_Cab_Password").Text);
            Assert.True(Control<RadioButton>("radio_update_4").Checked);
        }

        [Fact]
        public void CustomUpdate_MndBuildShowsAndStoresServerUrl()
        {
            // With MndOfficeColorSet on, the update page offers a server URL box, and its text
            // goes to the tcp protocol key.
            File.WriteAllText(Suite.AppDataXml("optionInfo.xml"), "<root><Common><OptionInfo><TFOffice value=\"0\" /><MndOfficeColorSet value=\"1\" /></OptionInfo></Common></root>");
            Open();

            CustomOk(() =>
            {
                // The URL box must be enabled on this build before it is filled.
                Assert.True(Control<TextBox>("textBox_URL").Enabled);
                Control<TextBox>("textBox_URL").Text = "http://127.0.0.1:8080/update";
            });

            Assert.Equal("http://127.0.0.1:8080/update", Suite.RegValue(Registry.LocalMachine, @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\tcp", "Path"));
        }

        [Fact]
        public void DefaultSettings_NisLabelPutsWorkFoldersOnItsDrive()
        {
            // With this private label seeded, the defaults put the work path and both start
            // folders at the root of drive W instead of Personal.
            File.WriteAllText(Suite.AppDataXml("optionInfo.xml"), "<root><Common><OptionInfo><TFOffice value=\"0\" /><PrivateLabel value=\"12\" /></OptionInfo></Common></root>");
            Open();

            Suite.Call(form, "Panel_1_Click", null, null);

            Assert.Equal(@"W:\", Suite.RegValue(Registry.CurrentUser, WorkPathKey, "Work"));
            Assert.Equal(@"W:\", Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/HCell/ConfigInfo/StartFileFolder"));
            Assert.Equal(@"W:\", Suite.XmlValue(Suite.AppDataXml("recentInfo.xml"), "/root/MelvaNor/ConfigInfo/StartFileFolder"));
        }

        [Fact]
        public void CustomAdvanced_DisabledRenderingWritesOne()
        {
            Open();

            CustomOk(() =>
            {
                ComboBox combo = Control<ComboBox>("comboBox_advanced_1");
                // Index 1 of the advanced combo disables 3D rendering, written as 1.
                combo.SelectedIndex = 1;
                Suite.Call(form, "ComboBox_advanced_1_SelectionChangeCommitted", combo, EventArgs.Empty);
            });

            Assert.Equal("1", Suite.XmlValue(Suite.AppDataXml("optionInfo.xml"), "/root/Common/OptionInfo/DisableUse3DRender"));
        }

        [Fact]
        public void ErrorLogging_LogFolderThatCannotBeMade_ReturnsFalse()
        {
            string notAFolder = Path.Combine(Suite.Root, "not-a-folder");
            // A file sits where the log folder would go, so the folder cannot be created.
            File.WriteAllText(notAFolder, "");
            // The log path is static, so it is saved and restored in finally to keep other tests'
            // logging intact.
            string saved = Utils.errorLogPath;
            Utils.errorLogPath = Path.Combine(notAFolder, "HConfigError.log");
            try
            {
                // The failure to log is reported by returning false, not by throwing.
                Assert.False(Utils.ErrorLogging(new InvalidOperationException("page failed")));
            }
            finally
            {
                Utils.errorLogPath = saved;
            }
        }

        [Fact]
        public void UpdateSwitch_ShowsOnlyTheUpdateTab()
        {
            // Opened with /update, the form drops every tab but one.
            Open("/update");

            TabControl tabs = Control<TabControl>("tabControl1");
            Assert.Single(tabs.TabPages);
            // The one tab left is the update page itself, checked by identity.
            Assert.Same(Control<TabPage>("tabPage_Update"), tabs.TabPages[0]);
        }
    }
}
