using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Shared.Tests;
using Xunit;

namespace Hword.Tests
{
    public class FrameXmlTests
    {
        /// <summary>
        /// A widget whose command the table does not declare runs no actor and no updater; a status
        /// bar widget HwordFrame.UpdateStatusbar looks for and the frame lacks is never shown or
        /// hidden, and a menu the code opens by name and the file lacks never opens.
        /// </summary>
        [Fact]
        public void TheFrameAndMenusNameDeclaredCommandsAndHoldTheIdsTheCodeFinds()
        {
            Assert.Empty(AppCommands.FrameCommandNames("HwordViewer").Except(AppCommands.DeclaredCommandNames("HwordViewer")));

            string folder = AppCommands.UxXmlFolder("HwordViewer");
            XElement statusBar = XDocument.Load(Path.Combine(folder, "HwordViewer_frame.xml")).Root.Descendants("StatusBar").Single();
            Dictionary<string, string> widgets = statusBar.Elements().ToDictionary(e => (string)e.Attribute("id"), e => (string)e.Attribute("command"));
            Assert.Empty(new[]
            {
                "IDC_StatusBarPageInfo", "IDC_StatusBarSeparator1", "IDC_StatusBarWordInfo", "IDC_StatusBarSeparator2",
                "IDC_StatusBarOver", "IDC_StatusBarSeparator3", "IDC_StatusBarTrackChange", "IDC_StatusBarSeparator4",
                "IDC_StatusBarCapslock", "IDC_StatusBarSeparator5", "IDC_StatusBarLayout", "IDC_StatusBarZoomWidth",
                "IDC_StatusBarFitPage", "IDC_StatusBarZoomDec", "IDC_StatusBarSlider", "IDC_StatusBarZoomInc", "IDC_StatusBarZoomDlg",
            }.Where(i => !widgets.ContainsKey(i)));
            Assert.Equal("SBPanePageInfo", widgets["IDC_StatusBarPageInfo"]);
            Assert.Equal("SBPaneWordCount", widgets["IDC_StatusBarWordInfo"]);

            XElement menus = XDocument.Load(Path.Combine(folder, "HwordViewer_context_menus.xml")).Root;
            Dictionary<string, XElement> byId = menus.Elements("ContextMenu").ToDictionary(e => (string)e.Attribute("id"));
            Assert.Empty(new[] { "IDC_Default", "IDC_SkinThemeSettingMenu", "IDC_DramezaSpaceTitleBarButtonMenu" }.Where(i => !byId.ContainsKey(i)));
            // the theme palette's radios and buttons SkinThemeSettingMenuActor finds (Setting and Cancel without a check)
            HashSet<string> palette = new HashSet<string>(byId["IDC_SkinThemeSettingMenu"].Descendants().Select(e => (string)e.Attribute("id")));
            Assert.Empty(new[] { "IDC_BasicSkin", "IDC_LightGray", "IDC_DarkSkin", "IDC_SystemSetting", "IDC_UserSettingButton", "IDC_Setting", "IDC_Cancel" }
                .Where(i => !palette.Contains(i)));
        }
    }
}
