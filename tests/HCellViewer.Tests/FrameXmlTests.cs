using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Shared.Tests;
using Xunit;

namespace HCellViewer.Tests
{
    public class FrameXmlTests
    {
        /// <summary>
        /// A widget of the frame or of a context menu whose command the table does not declare
        /// runs no actor and no updater; a workspace or menu the code finds by id and the frame
        /// lacks stops the job at WorkspaceManager.Find or ContextMenuManager.Load.
        /// </summary>
        [Fact]
        public void TheFrameAndMenusNameDeclaredCommandsAndHoldTheIdsTheCodeFinds()
        {
            HashSet<string> declared = AppCommands.DeclaredCommandNames("HCellViewer");
            List<string> named = AppCommands.FrameCommandNames("HCellViewer");
            Assert.Contains("OpenDlg", named);
            Assert.Empty(named.Where(c => !declared.Contains(c)));

            string folder = AppCommands.UxXmlFolder("HCellViewer");
            XElement frame = XDocument.Load(Path.Combine(folder, "HCellViewer_frame.xml")).Root;
            HashSet<string> ids = new HashSet<string>(frame.Descendants().Select(e => (string)e.Attribute("id")).Where(i => i != null));
            Assert.Empty(new[]
            {
                // HclFrame's menu tabs and HclLayoutManager's status bars
                "IDC_File", "IDC_Edit", "IDC_View", "IDC_Insert", "IDC_Format", "IDC_Equation", "IDC_Data", "IDC_Tool",
                "IDC_PageLayout", "IDC_Review", "IDC_Help", "IDC_Preview", "IDC_Shape", "IDC_Picture", "IDC_ChartDesign",
                "IDC_DefaultStatusBar", "IDC_PreviewStatusBar",
                // the workspaces the actors show, and controls their OnInitialized reads without a check
                "IDC_ObjectProperty", "IDC_ShapeProperty", "IDC_FillGradationTabItem", "IDC_PictureHandler",
                "IDC_ObjectSelection", "IDC_Clipboard", "IDC_WS_Action", "IDC_ActionList",
                "IDC_PivotWorkspace", "IDC_PivotFields", "IDC_PivotDataField", "IDC_DelayedUpdate",
                "IDC_TRANSLATE", "IDC_COMBO_SRCLANG", "IDC_WORKSPACE_Dic", "IDC_UserCatalog", "IDC_UserCatalogLinear",
            }.Where(i => !ids.Contains(i)));

            XElement menus = XDocument.Load(Path.Combine(folder, "HCellViewer_context_menus.xml")).Root;
            HashSet<string> menuIds = new HashSet<string>(menus.Elements("ContextMenu").Select(e => (string)e.Attribute("id")));
            Assert.Empty(new[]
            {
                "IDC_UserCatalogMenu", "IDC_InsertShapeMenu", "IDC_TranslateMenu", "IDC_PivotWorkspace", "IDC_DicCtrlMenu",
                "IDC_DramezaSpaceTitleBarButtonMenu", "IDC_DramezaSpaceLauncherTitleBarButtonMenu", "IDC_StatusBar", "IDC_SheetTab",
            }.Where(i => !menuIds.Contains(i)));
        }
    }
}
