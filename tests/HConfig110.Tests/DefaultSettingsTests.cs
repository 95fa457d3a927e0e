/*
 * Seeds all four programs with changed values, runs the start page's default-settings panel
 * straight to Finish, and checks the reset. Every program's Used value, the changed Normal110
 * template and the disabled options must be reset, while HCell's start folder must be kept.
 */
using System.IO;
using Xunit;

namespace HConfig110.Tests
{
    /// <summary>"Default settings" on the start page: every page's DoJobs(true).</summary>
    public class DefaultSettingsTests
    {
        [Fact]
        public void DefaultSettings_ResetEveryInstalledProgram()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110", "Hword110", "HCell110", "MelvaNor110");
                // With TFOffice 0, the installed options turn all three protections off, so the
                // reset must write 0 for each of them into the user copy.
                File.WriteAllText(box.BinOptionInfo, "<root><Common><OptionInfo><TFOffice value=\"0\" />" +
                    "<DisableAppShield value=\"1\" /><DisableBlackFort value=\"1\" /><DisableUseOpenCL value=\"1\" />" +
                    "</OptionInfo></Common></root>");
                // The installed theme names MS2016 for Hwp; the reset must write Drameza2016 into
                // the user theme file instead.
                File.WriteAllText(box.BinThemeInfo, "<root><Hwp><ThemeInfo><CultureName value=\"en-US\" />" +
                    "<UxXmlName value=\"MS2016\" /></ThemeInfo></Hwp></root>");
                foreach (string key in new[] { @"Software\TALRETEC\Hwp\11.0", @"Software\TALRETEC\Hword\11.0",
                                               @"Software\TALRETEC\HCell\11.0", @"Software\TALRETEC\MelvaNor\11.0" })
                    box.SetValue(Sandbox.HKCU, key, "Used", 1);
                const string cellAppState = @"Software\TALRETEC\HCell\11.0\HCellFrame\AppState";
                // The start folder sits in a subkey under HCell's key. The reset clears HCell's
                // Used value, yet this value must survive.
                box.SetValue(Sandbox.HKCU, cellAppState, "StartFileFolder", @"D:\Sheets");
                string template = Path.Combine(box.AppData, "TALRETEC", "User", "Shared110", "HwpTemplate", "Doc", "ko-KR", "Normal110.hwtx");
                Directory.CreateDirectory(Path.GetDirectoryName(template));
                // A user template with changed content, which the reset must delete.
                File.WriteAllText(template, "changed");

                // Only the default-settings panel and Finish are clicked; no OK step is needed.
                Sandbox.Result run = box.Drive(new[] { "click:panel_Start_1", "click:button_Finish" });

                Assert.True(run.Exited, run.ToString());
                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\Hwp\11.0", "Used"));
                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\Hword\11.0", "Used"));
                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\HCell\11.0", "Used"));
                Assert.Equal(@"D:\Sheets", box.GetValue(Sandbox.HKCU, cellAppState, "StartFileFolder"));
                Assert.Null(box.GetValue(Sandbox.HKCU, @"Software\TALRETEC\MelvaNor\11.0", "Used"));
                Assert.False(File.Exists(template));
                Assert.Equal("0", Sandbox.XmlValue(box.UserOptionInfo, "/root/Common/OptionInfo/DisableAppShield"));
                Assert.Equal("0", Sandbox.XmlValue(box.UserOptionInfo, "/root/Common/OptionInfo/DisableBlackFort"));
                Assert.Equal("0", Sandbox.XmlValue(box.UserOptionInfo, "/root/Common/OptionInfo/DisableUseOpenCL"));
                Assert.Equal("Drameza2016", Sandbox.XmlValue(box.UserThemeInfo, "/root/Hwp/ThemeInfo/UxXmlName"));
            }
        }
    }
}
