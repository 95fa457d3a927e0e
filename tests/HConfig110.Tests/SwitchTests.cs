using System.IO;
using Xunit;

namespace HConfig110.Tests
{
    /// <summary>The /optioninfo, /themeinfo, /binoptioninfo, /binthemeinfo switches and their
    /// ...delete forms: they edit one XML settings file and exit without the window.</summary>
    public class SwitchTests
    {
        [Fact]
        public void OptionInfo_SetsTheNodeInTheUserCopyAndExits()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");

                Sandbox.Result run = box.RunProgram("/optioninfo", "/root/Common/OptionInfo/HCellAXReg", "1");

                Assert.True(run.Exited, run.ToString());
                Assert.Equal(0, run.ExitCode);
                // The user copy is made from the bin copy, gets the new node, and the bin copy is
                // left as it was.
                Assert.Equal("1", Sandbox.XmlValue(box.UserOptionInfo, "/root/Common/OptionInfo/HCellAXReg"));
                Assert.Equal("0", Sandbox.XmlValue(box.UserOptionInfo, "/root/Common/OptionInfo/TFOffice"));
                Assert.False(Sandbox.XmlHasNode(box.BinOptionInfo, "/root/Common/OptionInfo/HCellAXReg"));
                Assert.Contains("XML handling end : exit HConfig", box.LogText);
                Assert.DoesNotContain("RunRegServer", box.LogText);
            }
        }

        [Fact]
        public void BinThemeInfoDelete_RemovesTheNodeFromTheBinCopy()
        {
            using (Sandbox box = new Sandbox())
            {
                box.SeedSuite("Hwp110");

                Sandbox.Result run = box.RunProgram("/binthemeinfodelete", "/root/Default/ThemeInfo/CultureName");

                Assert.True(run.Exited, run.ToString());
                Assert.False(Sandbox.XmlHasNode(box.BinThemeInfo, "/root/Default/ThemeInfo/CultureName"));
                Assert.True(Sandbox.XmlHasNode(box.BinThemeInfo, "/root/Default/ThemeInfo"));
                Assert.False(File.Exists(box.UserThemeInfo));
            }
        }
    }
}
