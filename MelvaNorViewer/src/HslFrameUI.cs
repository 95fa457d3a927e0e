using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using static Talretec.Foundation.Interface.AttrType;

namespace Hsl
{
    /// <summary>
    /// The frame interface management of class 
    /// </summary>
    public class HslFrameUI : IDisposable
    {
        // Define the window frame
        private FrameWindow m_FrameWindow;
        // Define a hash, according to the type of presentation update multi line display of different lists
        private Dictionary<int, List<string>> m_LayoutTabs;
        // Define a hash, according to when the selection of type, refresh the object under the menu
        private Dictionary<string, List<string>> m_ObjectTabs;
        private Dictionary<MenuItemBase, Visibility> m_AutomationTabs;
        private bool disposed = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="frameWindow">The frame window class parameters</param>
        public HslFrameUI(FrameWindow frameWindow)
        {
            this.m_FrameWindow = frameWindow;
            InitLayoutTabs();
            InitObjectTabs();
        }

        /// <summary>
        /// Releases the held references
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                m_FrameWindow = null;
                if (m_LayoutTabs != null)
                {
                    m_LayoutTabs.Clear();
                    m_LayoutTabs = null;
                }
                if (m_ObjectTabs != null)
                {
                    m_ObjectTabs.Clear();
                    m_ObjectTabs = null;
                }
                if (m_AutomationTabs != null)
                {
                    m_AutomationTabs.Clear();
                    m_AutomationTabs = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Based on the selected object type, displays the corresponding tab
        /// </summary>
        /// <param name="objectType">Selected object type</param>
        /// <param name="showTabs">Should be displayed under the object menu list</param>
        /// <param name="isSelect">To activate the menu</param>
        public void UpdateToolboxObjectTab(int objectType, int showTabs, bool isSelect)
        {
            // First hide all object menu
            m_FrameWindow.MenuBar.HideObjectMenuItems();
            // According to the input "should be displayed in the object menu list", the list of menu to display
            List<string> items = CollectShowObjectTabs(showTabs);
            // CollectShowObjectTabs never returns null, so this branch always runs; with showTabs
            // 0 only the disabled Shape tab is shown.
            if (items != null)
            {
                // IDC_Shape always stays in the list, so the Shape tab is shown either way; it is
                // enabled only when the list already holds an object main menu item, else it is
                // shown disabled.
                MainMenuItem mainmenuItem = m_FrameWindow.FindMenuItem("IDC_Shape");
                if (mainmenuItem != null)
                {
                    // This check runs before IDC_Shape is added, so adding it cannot make the
                    // check pass.
                    if (!m_FrameWindow.ContainsObjectMainMenuItem(items))
                    {
                        items.Add("IDC_Shape");
                        mainmenuItem.IsEnabled = false;
                    }
                    else
                    {
                        mainmenuItem.IsEnabled = true;
                    }
                }

                //Display interface menu
                m_FrameWindow.ShowMenuTabs(items.ToArray(), false);
            }

            // Finally, according to the type of object selection, the menu into the corresponding page
            string menuId = "";
            string toolboxId = "";
            // The objectType codes differ from the showTabs bits: objectType 1 and 2 are chart, 4
            // multimedia, 5 audio, 6 table, 7 picture, 3 and 8 shape, 9 diagram. Any other value
            // leaves menuId empty and falls back to LastMenuTabId.
            switch (objectType)
            {
                case 1:
                case 2:
                    menuId = "IDC_ChartDesign";
                    toolboxId = "IDC_ChartDesignToolBox";
                    //Set menu style
                    foreach (MenuItemBase child in m_FrameWindow.MenuBar.Children)
                    {
                        if (child is MainMenuItem)
                        {
                            MainMenuItem mainMenuItem = child as MainMenuItem;
                            if (mainMenuItem.ToolBoxId == toolboxId)
                            {
                                // Both chart codes pick the same toolbox; only the style differs,
                                // with 1 giving the design style and 2 the format style. The loop
                                // stops at the first main item whose ToolBoxId matches.
                                if (objectType == 1)
                                {
                                    mainMenuItem.ItemStyle = MainMenuItemStyle.ChartDesignTool;
                                    break;
                                }
                                else
                                {
                                    mainMenuItem.ItemStyle = MainMenuItemStyle.ChartFormatTool;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case 4:
                    menuId = "IDC_Multimedia";
                    toolboxId = "IDC_MultimediaToolBox";
                    break;
                case 5:
                    menuId = "IDC_Audio";
                    toolboxId = "IDC_AudioToolBox";
                    break;
                case 6:
                    menuId = "IDC_TableDesign";
                    toolboxId = "IDC_TableDesignToolBox";
                    break;
                case 7:
                    // When showTabs background removal mark is present, the background removal tab click on,
                    // if the displayed background are set to remove the menu on, and to display the background removal menu
                    if ((showTabs & 512) != 0)
                    {
                        // Show background removal toolbar menu, select the menu to "Image Format"
                        MainMenuItem mainmenuItem = m_FrameWindow.FindMenuItem("IDC_Picture");
                        if (mainmenuItem != null)
                        {
                            mainmenuItem.ItemStyle = MainMenuItemStyle.ChartFormatTool;
                        }
                        menuId = "IDC_PictureBackgroundRemoval";
                        toolboxId = "IDC_PictureBackgroundRemovalToolBox";
                    }
                    else
                    {
                        // Cannot matting, "remove the background of the menu" is hidden
                        // Menubar unit test by UIAutomation, Cannot directly evoke UI or Set Visibility, 
                        // otherwise it will cause crash issues
                        MainMenuItem matingTab = m_FrameWindow.FindMenuItem("IDC_PictureBackgroundRemoval");
                        if (matingTab != null)
                        {
                            // This sets Hidden rather than Collapsed, so the tab keeps its layout
                            // space; the comment above warns that setting Visibility directly may
                            // crash under the UIAutomation menu tests.
                            matingTab.Visibility = Visibility.Hide;
                        }
                        // After selecting tab  "image editing"
                        MainMenuItem pictureTab = m_FrameWindow.FindMenuItem("IDC_Picture");
                        if (pictureTab != null)
                        {
                            pictureTab.ItemStyle = MainMenuItemStyle.ChartDesignTool;
                        }
                        menuId = "IDC_Picture";
                        toolboxId = "IDC_PictureToolBox";
                    }
                    break;
                case 3:
                case 8:
                    menuId = "IDC_Shape";
                    toolboxId = "IDC_ShapeToolBox";
                    break;
                case 9: // Diagram
                    menuId = "IDC_Diagram";
                    toolboxId = "IDC_DiagramToolBox";
                    break;
                default:
                    break;
            }

            // An empty menuId means the selected object has no tab of its own, so the last basic
            // tab is selected again.
            if (!string.IsNullOrEmpty(menuId))
            {
                if (isSelect)
                {
                    // Performing menu select
                    m_FrameWindow.SelectMenuTab(menuId, true);
                }
                else
                {
                    // Does not perform menu select, should keep oneselft of the maximum category tab
                    MainMenuItem currentmenuItem = m_FrameWindow.FindMenuItem(m_FrameWindow.SelectedMenuTabId);
                    // When the selected tab cannot be found, the code falls back to LastMenuTabId,
                    // as it does for a basic tab.
                    if (currentmenuItem != null)
                    {
                        // First Determine  the current selected or Single record Turtle menu is what menu
                        if (currentmenuItem.ItemStyle == MainMenuItemStyle.ChartDesignTool
                            || currentmenuItem.ItemStyle == MainMenuItemStyle.ChartFormatTool
                            || currentmenuItem.ItemStyle == MainMenuItemStyle.PictureEditTool)
                        {
                            // If "the toolbox" consistent, selected menu
                            if (currentmenuItem.ToolBoxId == toolboxId)
                            {
                                // The current tab belongs to the same object toolbox, so the
                                // object's main tab is selected.
                                m_FrameWindow.SelectMenuTab(menuId, true);
                            }
                            else
                            {
                                // Otherwise he switched to corresponding to the toolbox
                                m_FrameWindow.SelectMenuTab(currentmenuItem.ItemStyle, true);
                            }
                        }
                        else
                        {
                            // Indicates that the currently selected is the basic menu before selecting the menu tag
                            m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true);
                        }
                    }
                    else
                    {
                        // Indicates that the currently selected is the basic menu before selecting the menu tag
                        m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true);
                    }
                }
            }
            else
            {
                // Does not perform menu select, should keep oneselft of the maximum category tab
                m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true);
            }
        }

        /// <summary>
        /// According to the type of presentation view update multi line display different menus
        /// </summary>
        /// <param name="layoutType">The currently selected presentation format</param>
        /// <param name="oldLayoutType">Previously selected view format</param>
        public void UpdateToolboxTab(int layoutType, int oldLayoutType, bool isChangedTheme = false)
        {
            // FindMenuItem is not null-checked here, unlike elsewhere, so IDC_Shape must exist
            // whenever isChangedTheme is true.
            if (isChangedTheme)
                m_FrameWindow.FindMenuItem("IDC_Shape").IsEnabled = false;
            // The switch to page  the preview interface, mode view the hide left navigation bar and mode panning buttons etc.
            // View flashing occurs when the page switching; HIC0306-001, 0001-90903
            if (layoutType == HslDef.eFrameLayoutPrintPreview)
            {
                // Hide panning mode button
                m_FrameWindow.ShowToolBarPanel(false);
                // Hide the corresponding sample automated testing of the menu unit without affecting the normal Office Plugin menu
                HideAutomationTabs();
            }
            else
            {
                // Restore panning mode button
                m_FrameWindow.ShowToolBarPanel(true);
                // Sample of the original will be shown corresponding to the automated testing menu
                RestoreAutomationTabs();
            }
            // Only the eight view types filled in InitLayoutTabs are found; for any other
            // layoutType the tabs are left as they are and only the selection below still runs.
            List<string> items = new List<string>();
            if (m_LayoutTabs.TryGetValue(layoutType, out items))
            {
                // This works on a copy because IDC_Shape may be appended, and the cached list in
                // m_LayoutTabs must not grow on each call.
                List<string> showItems = new List<string>(items);
                if (layoutType == HslDef.eFrameLayoutPrintPreview)
                {

                    // This saves the selection before preview replaces it, so leaving preview can
                    // restore it. If preview is entered twice in a row, the second save records
                    // preview's own tab.
                    OldSelectedMenuTabId = m_FrameWindow.SelectedMenuTabId;
                    OldLastMenuTabId = m_FrameWindow.LastMenuTabId;
                    IsOldPreview = true;
                }
                else
                {
                    // Same rule as in UpdateToolboxObjectTab: the Shape tab is always present, and
                    // enabled only when an object main menu item is among the shown tabs.
                    MainMenuItem mainmenuItem = m_FrameWindow.FindMenuItem("IDC_Shape");
                    if (mainmenuItem != null)
                    {
                        if (!m_FrameWindow.ContainsObjectMainMenuItem(showItems))
                        {
                            showItems.Add("IDC_Shape");
                            mainmenuItem.IsEnabled = false;
                        }
                        else
                        {
                            mainmenuItem.IsEnabled = true;
                        }
                    }

                }
                // Display of the corresponding menu
                m_FrameWindow.ShowMenuTabs(showItems.ToArray(), true);
            }
            //Slide master, the contents of mode and enable the handout master, all file menu, edit menu, format menu disabled in the picture and Audio file
            if (layoutType == HslDef.eFrameLayoutSlideMaster || layoutType == HslDef.eFrameLayoutSlideNoteMaster ||
                layoutType == HslDef.eFrameLayoutHandoutMaster || layoutType == HslDef.eFrameLayoutPrintPreview)
            {
                // Master and preview views always open on the Standard-style tab; LastMenuTabId is
                // cleared so that no stale tab is reselected later.
                m_FrameWindow.LastMenuTabId = string.Empty;
                m_FrameWindow.SelectMenuTab(MainMenuItemStyle.Standard, true);
            }
            else
            {
                // This restore runs only on the first non-master, non-preview update after
                // preview; the flag is cleared first so it happens once.
                if (IsOldPreview)
                {
                    IsOldPreview = false;
                    if (!string.IsNullOrEmpty(OldLastMenuTabId))
                        m_FrameWindow.LastMenuTabId = OldLastMenuTabId;
                    if (!string.IsNullOrEmpty(OldSelectedMenuTabId))
                        m_FrameWindow.SelectMenuTab(OldSelectedMenuTabId, true);
                }
                else
                    m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true);
            }
        }

        /// <summary>
        /// These are written on entering preview and read on the first update after it, by
        /// UpdateToolboxTab.
        /// </summary>
        private string OldSelectedMenuTabId { get; set; }

        private string OldLastMenuTabId { get; set; }

        private bool IsOldPreview { get; set; }

        /// <summary>
        /// Layout structure of a hash database tab
        /// </summary>
        private void InitLayoutTabs()
        {
            // Each list is built once here; UpdateToolboxTab copies the list before changing it,
            // so these entries stay fixed.
            m_LayoutTabs = new Dictionary<int, List<string>>()
            {
                { HslDef.eFrameLayoutNormal, GetLayoutTab(HslDef.eFrameLayoutNormal) },
                { HslDef.eFrameLayoutSlideNote, GetLayoutTab(HslDef.eFrameLayoutSlideNote) },
                { HslDef.eFrameLayoutOutline, GetLayoutTab(HslDef.eFrameLayoutOutline) },
                { HslDef.eFrameLayoutSlideMaster, GetLayoutTab(HslDef.eFrameLayoutSlideMaster) },
                { HslDef.eFrameLayoutSlideNoteMaster, GetLayoutTab(HslDef.eFrameLayoutSlideNoteMaster) },
                { HslDef.eFrameLayoutHandoutMaster, GetLayoutTab(HslDef.eFrameLayoutHandoutMaster) },
                { HslDef.eFrameLayoutSlideSorter, GetLayoutTab(HslDef.eFrameLayoutSlideSorter) },
                { HslDef.eFrameLayoutPrintPreview, GetLayoutTab(HslDef.eFrameLayoutPrintPreview) },
            };
        }

        /// <summary>
        /// According to the menu type of a hash structure in the database
        /// </summary>
        private void InitObjectTabs()
        {
            // The keys are main tab ids, and each value is that object's full group of tabs, with
            // the main tab first.
            m_ObjectTabs = new Dictionary<string, List<string>>()
            {   // [Chart] Selected
                { "IDC_ChartDesign", new List<string> { "IDC_ChartDesign", "IDC_ChartFormat" } },
                // [Multimedia] Selected
                { "IDC_Multimedia", new List<string> { "IDC_Multimedia", "IDC_Picture" } },
                // [Audio] Selected
                { "IDC_Audio", new List<string> { "IDC_Audio", "IDC_Picture" } },
                // [Table] Selected
                { "IDC_TableDesign", new List<string> { "IDC_TableDesign", "IDC_TableLayout" } },
                // [Picture] Selected
                { "IDC_Picture", new List<string> { "IDC_Picture", "IDC_PictureBackgroundRemoval" } },
                // [Shape] Selected
                { "IDC_Shape", new List<string> { "IDC_Shape" } },
                // [Diagram] Selected
                { "IDC_Diagram", new List<string> { "IDC_Diagram" } },
            };
        }

        /// <summary>
        /// By presenting the hierarchy, to obtain a list of specific menu
        /// </summary>
        /// <param name="layoutType">Presentation Type</param>
        /// <returns>A list of menu</returns>
        private List<string> GetLayoutTab(int layoutType)
        {                        
            // Order matters: this is the order passed to ShowMenuTabs. Master views put their own
            // tab first. An unknown layoutType gives an empty list.
            List<string> items = new List<string>();
            switch (layoutType)
            {
                case HslDef.eFrameLayoutNormal:
                case HslDef.eFrameLayoutSlideNote:
                case HslDef.eFrameLayoutOutline:
                    items.Add("IDC_File");
                    items.Add("IDC_Edit");
                    items.Add("IDC_View");
                    items.Add("IDC_Insert");
                    items.Add("IDC_Format");
                    items.Add("IDC_Animation");
                    items.Add("IDC_Transition");
                    items.Add("IDC_ViewSlideShow");
                    items.Add("IDC_Tool");
                    items.Add("IDC_Memo");
                    break;
                case HslDef.eFrameLayoutSlideMaster:
                    items.Add("IDC_SlideMaster");
                    items.Add("IDC_File");
                    items.Add("IDC_Edit");
                    items.Add("IDC_View");
                    items.Add("IDC_Insert");
                    items.Add("IDC_Format");
                    items.Add("IDC_Animation");
                    items.Add("IDC_Tool");
                    break;
                case HslDef.eFrameLayoutSlideNoteMaster:
                    items.Add("IDC_NoteMaster");
                    items.Add("IDC_File");
                    items.Add("IDC_Edit");
                    items.Add("IDC_View");
                    items.Add("IDC_Insert");
                    items.Add("IDC_Format");
                    items.Add("IDC_Tool");
                    break;
                case HslDef.eFrameLayoutHandoutMaster:
                    items.Add("IDC_HandoutMaster");
                    items.Add("IDC_File");
                    items.Add("IDC_Edit");
                    items.Add("IDC_View");
                    items.Add("IDC_Insert");
                    items.Add("IDC_Format");
                    items.Add("IDC_Tool");
                    break;
                case HslDef.eFrameLayoutSlideSorter:
                    items.Add("IDC_File");
                    items.Add("IDC_Edit");
                    items.Add("IDC_View");
                    items.Add("IDC_Insert");
                    items.Add("IDC_Format");
                    items.Add("IDC_ViewSlideShow");
                    items.Add("IDC_Tool");
                    break;
                case HslDef.eFrameLayoutPrintPreview:
                    items.Add("IDC_Preview");
                    break;
            }
            return items;
        }

        /// <summary>
        /// By presenting the hierarchy of return view of the default label
        /// </summary>
        /// <param name="layoutType">Presentation Type</param>
        /// <returns>Tab label</returns>
        private string GetLayoutDefaultTab(int layoutType)
        {
            // Nothing in this class calls this method.
            switch (layoutType)
            {
                case HslDef.eFrameLayoutNormal:
                case HslDef.eFrameLayoutSlideNote:
                case HslDef.eFrameLayoutOutline:
                case HslDef.eFrameLayoutSlideSorter:
                    return "IDC_Edit";
                case HslDef.eFrameLayoutSlideMaster:
                    return "IDC_SlideMaster";
                case HslDef.eFrameLayoutSlideNoteMaster:
                    return "IDC_NoteMaster";
                case HslDef.eFrameLayoutHandoutMaster:
                    return "IDC_HandoutMaster";
                case HslDef.eFrameLayoutPrintPreview:
                    return "IDC_Preview";
                default:
                    return "";
            }
        }

        /// <summary>
        /// According to the query switch to the corresponding object menu tab that should be displayed
        /// </summary>
        /// <param name="showTabs">Should be displayed under the object menu list</param>
        /// <returns>Under the object menu list</returns>
        private List<string> CollectShowObjectTabs(int showTabs)
        {
            // Each set bit appends its object's tabs. Bit 1 adds only IDC_ChartDesign, while bit 2
            // adds both chart tabs. Duplicates are not removed, so bits 1 and 2 together give
            // IDC_ChartDesign twice. Bits 4 and 512 are ignored here.
            List<string> reItems = new List<string>();
            if ((showTabs & 128) != 0)
            {
                List<string> items;
                // The TryGetValue result is ignored; every key used in this method is filled in
                // InitObjectTabs, so items is never null here.
                m_ObjectTabs.TryGetValue("IDC_Shape", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 1) != 0)
            {
                reItems.Add("IDC_ChartDesign");
            }
            if ((showTabs & 2) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_ChartDesign", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 8) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_Multimedia", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 16) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_Audio", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 32) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_TableDesign", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 64) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_Picture", out items);
                foreach(string item in items)
                {
                    reItems.Add(item);
                }
            }
            if ((showTabs & 256) != 0)
            {
                List<string> items;
                m_ObjectTabs.TryGetValue("IDC_Diagram", out items);
                foreach (string item in items)
                {
                    reItems.Add(item);
                }
            }
            return reItems;
        }

        /// <summary>
        /// This puts back the exact Visibility saved by HideAutomationTabs, then clears the saved
        /// values so the next preview saves fresh ones.
        /// </summary>
        private void RestoreAutomationTabs()
        {
            if (m_AutomationTabs == null) return;
            if (m_AutomationTabs.Count > 0)
            {
                foreach (var item in m_AutomationTabs)
                {
                    item.Key.Visibility = item.Value;
                }
                m_AutomationTabs.Clear();
            }
        }

        private void HideAutomationTabs()
        {
            if (m_AutomationTabs == null)
                m_AutomationTabs = new Dictionary<MenuItemBase, Visibility>();
            foreach (MenuItemBase item in m_FrameWindow.MenuBar.MenuItems)
            {
                // The ContainsKey check keeps the first saved Visibility when preview is entered
                // again before a restore; otherwise Collapsed would be saved and the tab never
                // shown again.
                if (item.AutomationInfo != null && !m_AutomationTabs.ContainsKey(item))
                {
                    m_AutomationTabs.Add(item, item.Visibility);
                    item.Visibility = Visibility.Collapse;
                }
            }
        }
    }
}
