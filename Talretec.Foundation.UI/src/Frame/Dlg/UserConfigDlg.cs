/*
 * Lets a user customize, for each UX theme, the ribbon-style tool box (menu tabs, panels,
 * separators and commands), the tool bars and the keyboard shortcuts, and writes the result to
 * per-user XML files. Each theme listed in the theme combo gets its own FrameEngine,
 * FrameUxXmlHandler and ShortCutUxXmlHandler. They are created on first use and cached in
 * dictionaries keyed by the theme's directory name, so every property and handler works on
 * whatever theme is selected. The trees and lists are views rebuilt from those handlers: each edit
 * first changes the handler's XML through a node GUID and mirrors the change in the tree only when
 * that call succeeds. OnInitDialog must run first, because it binds every widget field and loads
 * the active theme. OnOK saves the selected theme's modified handlers and asks the frame site to
 * switch to that theme.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;
using System.Xml;
using System.Reflection;
using Talretec.Frame.UxXml;
using System.IO;
using Talretec.Controls.Native;
using System.Windows.Media.Imaging;
using Talretec.Controls.Panels;
using MessageBox = Talretec.Controls.MessageBox;

namespace Talretec.Frame.Dlg
{
    public sealed class UserConfigDlg : Dialog
    {
        #region Fields
        /// <summary>
        /// Backing field for ExecutingAssembly, filled on first access and set back to null in
        /// Dispose.
        /// </summary>
        private Assembly executingAssembly;
        /// <summary>
        /// One FrameEngine per theme directory name, created by GetFrameEngine. Dispose calls Exit
        /// on each engine, on both the disposing and the non-disposing path.
        /// </summary>
        private Dictionary<string, FrameEngine> frameEngines;
        /// <summary>
        /// Two-level cache from theme name to group name to CommandGroup, filled by
        /// GetCommandGroups. Dispose disposes every group in it.
        /// </summary>
        private Dictionary<string, Dictionary<string, CommandGroup>> commandGroupData;
        /// <summary>
        /// Localized caption of the all-commands pseudo group. The same string is also the Tag of
        /// that combo row and the key GetCommandListDs compares groupName against, so it doubles as
        /// a group identifier.
        /// </summary>
        private string IDS_AllCommand;
        /// <summary>
        /// Suffix appended to a theme's caption while that theme has user files on disk.
        /// UpdateThemeCombo strips it and appends it again as needed.
        /// </summary>
        private string IDS_Customized;
        /// <summary>
        /// Caption shown for separator items in both trees.
        /// </summary>
        private string IDS_Separator;
        /// <summary>
        /// Suffix appended to the caption of user-created menu tabs (MenuTab_Custom). It is shown
        /// only in the tree and is stripped before a caption is edited or written back to XML.
        /// </summary>
        private string IDS_CustomMenuTab;

        // Common
        private Combo themeNameCombo;
        /// <summary>
        /// Deletes the selected theme's user directory and reloads its defaults; see
        /// resetTheme_Commanding.
        /// </summary>
        private Button resetThemeBtn;

        /// <summary>
        /// Cache from theme name to group name to the DataSource shown in a command list. Both
        /// command lists draw from it, so the same source can be assigned to either list again
        /// after a group switch. Dispose disposes every source.
        /// </summary>
        private Dictionary<string, IDictionary<string, DataSource>> commandListDs;
        /// <summary>
        /// Frame XML handler per theme. It holds the unsaved tool box and tool bar edits, whose
        /// IsModified flag is checked on OK and when the user leaves a theme.
        /// </summary>
        private Dictionary<string, FrameUxXmlHandler> userFrameUxXmls;

        // Tool Setting ---------------------------------------------
        private Tab mainTab;
        /// <summary>
        /// Command group chooser of the tool tab. Row Tags are group names, plus IDS_AllCommand for
        /// the first row.
        /// </summary>
        private Combo tab1GroupNameCombo;
        /// <summary>
        /// Commands of the chosen group on the tool tab. Each row is a CommandData whose Tag is a
        /// CommandListItemData.
        /// </summary>
        private List tab1CommandList;
        /// <summary>
        /// Filter text for tab1CommandList. It is applied through FilteringCommand, which marks
        /// matches inside the row captions.
        /// </summary>
        private Edit tab1CommandFilterEdit;
        /// <summary>
        /// Together with toolBarRadio, decides which tree is shown and which tree every tool-tab
        /// handler edits. The handlers check toolBoxRadio first.
        /// </summary>
        private Radio toolBoxRadio;
        /// <summary>
        /// Selects the tool bar tree as the target of the tool-tab handlers.
        /// </summary>
        private Radio toolBarRadio;
        /// <summary>
        /// Panel that toggles between the tool box and tool bar child panels through
        /// SelectChildPanel.
        /// </summary>
        private TabPanel toolBoxToolBarPanel;
        /// <summary>
        /// Filters the tool box tree by menu tab kind. Row Tags are MainMenuItemStyle.Normal, Case
        /// or Object, and LoadToolBoxTree casts the selected Tag to that enum.
        /// </summary>
        private Combo toolBoxStyleCombo;
        /// <summary>
        /// Level 0 holds menu tabs. Below them are the tab's tool box children: panels, separators,
        /// widgets and submenu items. Every item's Tag is a TreeItemData carrying the GUID of its
        /// XML node.
        /// </summary>
        private TreeView toolBoxTree;
        /// <summary>
        /// Level 0 holds tool bars shown as group headers, and level 1 holds their widgets. Several
        /// handlers use GetItemLevel to tell headers from widgets.
        /// </summary>
        private TreeView toolBarTree;
        /// <summary>
        /// Adds the selected command to the selected place in the visible tree.
        /// </summary>
        private Button addCommandBtn;
        /// <summary>
        /// Deletes the selected tree item and its XML node. Tool bar headers and built-in menu tabs
        /// are excluded.
        /// </summary>
        private Button deleteCommandBtn;
        private Button moveUpBtn;
        private Button moveDownBtn;
        /// <summary>
        /// Inserts a user menu tab after the selected tab. It is enabled only while the style combo
        /// shows normal tabs.
        /// </summary>
        private Button newTabBtn;
        /// <summary>
        /// Only enabled and disabled by EnableRibbonTabWidgets; no handler is attached to it here.
        /// </summary>
        private Button addPanelBtn;
        /// <summary>
        /// Adds a horizontal linear panel through AddToolBoxChild.
        /// </summary>
        private Button addHorizPanel;
        /// <summary>
        /// Adds a vertical linear panel. Such panels accept at most three children; see
        /// CreateToolBoxChildItem.
        /// </summary>
        private Button addVertPanel;
        /// <summary>
        /// Supplies the row and column counts for a new grid panel. A grid's capacity is rows times
        /// columns.
        /// </summary>
        private RowCol addCustomPanel;
        /// <summary>
        /// Adds a separator to the tool box. It is disabled when the selection sits inside a grid
        /// or vertical linear panel.
        /// </summary>
        private Button addToolBoxSeparatorBtn;
        /// <summary>
        /// Renames the selected tool box item through UserConfigRenameDlg.
        /// </summary>
        private Button editCaptionBtn;
        /// <summary>
        /// Inserts a separator after the selected tool bar widget.
        /// </summary>
        private Button addToolBarSeparatorBtn;

        // Shortcut Key Setting -------------------------------------
        private bool isLoadedShortcutTab;
        /// <summary>
        /// Shortcut handler per theme, built from the default shortcut XML with the user's custom
        /// changes applied on top.
        /// </summary>
        private Dictionary<string, ShortCutUxXmlHandler> userShortCutUxXmls;
        private Combo tab2GroupNameCombo;
        /// <summary>
        /// Commands of the chosen group on the shortcut tab. Rows have the same shape as in
        /// tab1CommandList.
        /// </summary>
        private List tab2CommandList;
        private Edit tab2CommandFilterEdit;
        /// <summary>
        /// Shortcuts mapped to the selected command. Each row's Tag is the ShortCut object, which
        /// deleteShortCutBtn_Commanding casts back.
        /// </summary>
        private List currentShortCutList;
        private Button deleteShortCutBtn;
        /// <summary>
        /// Records key presses rather than typed text. PreviewKeyDown marks every press as handled
        /// and writes newShortCut's text itself.
        /// </summary>
        private Edit newShortCutEdit;
        private string IDS_InputShortCut;
        /// <summary>
        /// Lists the commands already bound to a shortcut that conflicts with newShortCut. Any text
        /// here keeps the Add button disabled.
        /// </summary>
        private Edit currentMappingCommand;
        /// <summary>
        /// Adds newShortCut to the selected command.
        /// </summary>
        private Button addShortCutBtn;
        /// <summary>
        /// Shows the selected command's description. It is cleared whenever the command cannot take
        /// a shortcut.
        /// </summary>
        private Talretec.Foundation.Interface.ITalretecTextEditable commandDesc;
        /// <summary>
        /// Shortcut being composed from key presses. It is null while nothing has been recorded and
        /// is reset after an add, and whenever the selected command is not a flat button.
        /// </summary>
        private ShortCut newShortCut;

        // ---------------------------------------------
        private bool disposed;
        #endregion

        #region Properties
        /// <summary>
        /// Assembly containing this code, fetched once. When no XML file exists on disk, the
        /// handlers and save methods read the default frame and shortcut XML from its manifest
        /// resources.
        /// </summary>
        private Assembly ExecutingAssembly
        {
            get
            {
                if (executingAssembly == null)
                {
                    executingAssembly = Assembly.GetExecutingAssembly();
                }
                return executingAssembly;
            }
        }

        /// <summary>
        /// Engine of the running application passed to the constructor. It serves as the factory
        /// for per-theme engines (Create), and its CommandManager resolves captions and
        /// descriptions for the shortcut tab.
        /// </summary>
        private FrameEngine AppFrameEngine { get; set; }

        /// <summary>
        /// Engine of the theme selected in the combo; GetFrameEngine creates it on first access.
        /// </summary>
        private FrameEngine CurrentEngine
        {
            get { return GetFrameEngine(SelectedUxXmlName); }
        }

        /// <summary>
        /// Reads the selection of the command list on the visible main tab: index 0 is the tool tab
        /// and index 1 the shortcut tab. It returns the row's CommandListItemData, or null for any
        /// other tab, no selection, or a row without that Tag. It is evaluated on every access, so
        /// repeated calls within one handler see the same selection only while nothing changes it.
        /// </summary>
        private CommandListItemData SelectedCommandData
        {
            get
            {
                CommandData selectedCommandData = null;
                if (mainTab.SelectedIndex == 0)
                {
                    if (tab1CommandList.SelectedItem == null)
                    {
                        return null;
                    }
                    selectedCommandData = tab1CommandList.SelectedItem as CommandData;
                }
                else if (mainTab.SelectedIndex == 1)
                {
                    if (tab2CommandList.SelectedItem == null)
                    {
                        return null;
                    }
                    selectedCommandData = tab2CommandList.SelectedItem as CommandData;
                }
                if (selectedCommandData == null)
                {
                    return null;
                }

                if (selectedCommandData.Tag is CommandListItemData)
                {
                    return selectedCommandData.Tag as CommandListItemData;
                }

                return null;
            }
        }

        /// <summary>
        /// GUID of the selected item in whichever tree the radios show. The handlers use it to find
        /// the matching XML node. It reads SelectedItem.Tag directly, so the chosen tree must have
        /// a selected item, and it returns null when neither radio is checked.
        /// </summary>
        private string SelectedTreeItemGuid
        {
            get
            {
                if (toolBoxRadio.IsChecked == true)
                {
                    var toolBoxItemData = toolBoxTree.SelectedItem.Tag as TreeItemData;
                    if (toolBoxItemData == null)
                    {
                        return null;
                    }
                    return toolBoxItemData.Guid;
                }
                else if (toolBarRadio.IsChecked == true)
                {
                    var toolbarItemData = toolBarTree.SelectedItem.Tag as TreeItemData;
                    if (toolbarItemData == null)
                    {
                        return null;
                    }
                    return toolbarItemData.Guid;
                }
                return null;
            }
        }

        /// <summary>
        /// Frame XML handler of the selected theme, created and loaded by GetFrameUxXmlHandler on
        /// first access and cached after that.
        /// </summary>
        private FrameUxXmlHandler CurrentFrameUxXml
        {
            get
            {
                return GetFrameUxXmlHandler(SelectedUxXmlName);
            }
        }

        /// <summary>
        /// Shortcut handler of the selected theme, created on first access with the user's custom
        /// shortcuts applied.
        /// </summary>
        private ShortCutUxXmlHandler CurrentShortCutUxXml
        {
            get
            {
                return GetShortCutUxXmlHandler(SelectedUxXmlName);
            }
        }

        /// <summary>
        /// The combo caption is localized and may carry IDS_Customized, while the Tag holds the
        /// theme's directory name. That name is the key to every per-theme cache. Returns null when
        /// nothing is selected.
        /// </summary>
        public String SelectedUxXmlName
        {
            get
            {
                Talretec.Controls.Data data = themeNameCombo.GetSelectedItem();
                if (data == null)
                {
                    return null;
                }
                return data.Tag as String;
            }
        }

        /// <summary>
        /// Index of the theme shown before the latest combo change. themeName_Commanding reads it
        /// to find the theme being left and restores it on Cancel. It stays -1 until OnInitDialog
        /// finds the active theme.
        /// </summary>
        private int prevSelectedThemeIndex = -1;

        /// <summary>
        /// Tree items whose IsCheckedChanged is wired to tabItem_IsCheckedChanged. Items are added
        /// when created, and only Dispose clears the list, after UnregisterEvent has detached the
        /// handler from each item.
        /// </summary>
        private List<TreeViewItem> disposingTreeViewItems = new List<TreeViewItem>();
        #endregion

        #region Construct & Destruct
        /// <summary>
        /// The base dialog loads its layout from the given XML. The controls are not bound yet, so
        /// this only prepares the caches and reads the localized strings.
        /// </summary>
        public UserConfigDlg(Engine engine, FrameEngine appFrameEngine)
            : base(engine, "common_userconfig_dlg.xml")
        {
            AppFrameEngine = appFrameEngine;
            frameEngines = new Dictionary<string, FrameEngine>();
            userFrameUxXmls = new Dictionary<string, FrameUxXmlHandler>();
            userShortCutUxXmls = new Dictionary<string, ShortCutUxXmlHandler>();

            IDS_AllCommand = Engine.StringManager.GetString("IDS_AllCommand");
            IDS_Customized = Engine.StringManager.GetString("IDS_Customized");
            IDS_Separator = Engine.StringManager.GetString("IDS_Separater");
            IDS_InputShortCut = Engine.StringManager.GetString("IDS_InputShortCut");
            IDS_CustomMenuTab = Engine.StringManager.GetString("IDS_CustomMenuTab");
        }

        /// <summary>
        /// Repeated calls return at once because of the disposed flag. On the disposing path,
        /// handlers are detached first, then the cached data sources and command groups are
        /// disposed, and widget references are dropped. The frame engines are exited after
        /// base.Dispose, outside the disposing branch, so a finalizer call still exits them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            if (disposing)
            {
                // Detaches the menu-tab check handlers before any field is nulled, so a late check
                // change cannot reach a cleared handler dictionary.
                UnregisterEvent();

                if (commandListDs != null)
                {
                    foreach (var dsDic in commandListDs.Values)
                    {
                        foreach (var ds in dsDic.Values)
                        {
                            // Each cached DataSource belongs to this dialog's cache, so it is
                            // disposed here rather than by the lists that showed it.
                            ds.Dispose();
                        }
                        dsDic.Clear();
                    }
                    commandListDs.Clear();
                    commandListDs = null;
                }

                if (commandGroupData != null)
                {
                    foreach (var groups in commandGroupData.Values)
                    {
                        foreach (var group in groups.Values)
                        {
                            group.Dispose();
                        }
                        groups.Clear();
                    }
                    commandGroupData.Clear();
                    commandGroupData = null;
                }

                IDS_AllCommand = null;
                IDS_Customized = null;
                IDS_Separator = null;
                IDS_InputShortCut = null;
                IDS_CustomMenuTab = null;

                themeNameCombo = null;
                resetThemeBtn = null;

                mainTab = null;
                tab1GroupNameCombo = null;
                tab1CommandList = null;
                tab1CommandFilterEdit = null;
                toolBoxRadio = null;
                toolBarRadio = null;
                toolBoxToolBarPanel = null;
                toolBoxStyleCombo = null;
                toolBoxTree = null;
                toolBarTree = null;
                addCommandBtn = null;
                deleteCommandBtn = null;
                moveUpBtn = null;
                moveDownBtn = null;
                newTabBtn = null;
                addPanelBtn = null;
                addHorizPanel = null;
                addVertPanel = null;
                addCustomPanel = null;
                addToolBoxSeparatorBtn = null;
                editCaptionBtn = null;
                addToolBarSeparatorBtn = null;

                tab2GroupNameCombo = null;
                tab2CommandFilterEdit = null;
                tab2CommandList = null;
                currentShortCutList = null;
                deleteShortCutBtn = null;
                newShortCutEdit = null;
                currentMappingCommand = null;
                addShortCutBtn = null;
                commandDesc = null;
                newShortCut = null;

                executingAssembly = null;

                if (userFrameUxXmls != null)
                {
                    userFrameUxXmls.Clear();
                    userFrameUxXmls = null;
                }

                if (userShortCutUxXmls != null)
                {
                    userShortCutUxXmls.Clear();
                    userShortCutUxXmls = null;
                }

                if (disposingTreeViewItems != null)
                {
                    disposingTreeViewItems.Clear();
                    disposingTreeViewItems = null;
                }

                AppFrameEngine = null;
            }

            base.Dispose(disposing);

            // Exit runs for each per-theme engine, including the one of the selected theme, after
            // the base dialog has released its controls.
            if (frameEngines != null)
            {
                foreach (var frameEngine in frameEngines.Values)
                {
                    frameEngine.Exit();
                }
                frameEngines.Clear();
                frameEngines = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Detaches only the items recorded in disposingTreeViewItems; other tree items never had
        /// the handler attached.
        /// </summary>
        private void UnregisterEvent()
        {
            if (disposingTreeViewItems != null)
            {
                foreach (TreeViewItem item in disposingTreeViewItems)
                {
                    item.IsCheckedChanged -= tabItem_IsCheckedChanged;
                }
            }
        }
        #endregion  Construct & Destruct

        #region Initialize Dlg
        /// <summary>
        /// Binds every widget field by its layout ID and attaches a handler only when the control
        /// is found, so a missing control leaves its field null. Afterwards it lists the valid
        /// themes, selects the active one and builds the tool tab. The shortcut tab is built later,
        /// on its first visit.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            mainTab = Find("IDC_MainTab", true) as Tab;
            if (mainTab != null)
            {
                // Switching main tabs changes which list SelectedCommandData reads and loads the
                // shortcut tab on its first visit.
                mainTab.Commanding += mainTab_Commanding;
            }

            // Theme
            themeNameCombo = Find("IDC_ThemeName", true) as Combo;
            if (themeNameCombo != null)
            {
                themeNameCombo.Commanding += themeName_Commanding;
            }

            resetThemeBtn = Find("IDC_ResetTheme", true) as Button;
            if (resetThemeBtn != null)
            {
                resetThemeBtn.Commanding += resetTheme_Commanding;
            }

            #region ToolTab Setting
            //Ribbon & MainMenu
            tab1GroupNameCombo = Find("IDC_CommandGroupCombo", true) as Combo;
            if (tab1GroupNameCombo != null)
            {
                tab1GroupNameCombo.Commanding += commandGroupCombo_Commanding;
            }

            tab1CommandFilterEdit = Find("IDC_SearchCommandEdit", true) as Edit;
            if (tab1CommandFilterEdit != null)
            {
                tab1CommandFilterEdit.TextChanged += searchCommandEdit_TextChanged;
            }

            tab1CommandList = Find("IDC_CommandList", true) as List;
            if (tab1CommandList != null)
            {
                tab1CommandList.IsIgnoreCaseFilteringText = true;
                tab1CommandList.Commanding += commandList_Commanding;
            }

            toolBoxRadio = Find("IDC_RadioToolBox", true) as Radio;
            if (toolBoxRadio != null)
            {
                toolBoxRadio.Commanding += toolBoxRadio_Commanding;
            }

            toolBarRadio = Find("IDC_RadioToolBar", true) as Radio;
            if (toolBarRadio != null)
            {
                toolBarRadio.Commanding += toolBarRadio_Commanding;
            }

            toolBoxToolBarPanel = Find("IDC_ToolBoxToolBarPanel", true) as TabPanel;

            addCommandBtn = Find("IDC_AddCommand", true) as Button;
            if (addCommandBtn != null)
            {
                addCommandBtn.Commanding += addCommandBtn_Commanding;
            }

            deleteCommandBtn = Find("IDC_DeleteCommand", true) as Button;
            if (deleteCommandBtn != null)
            {
                deleteCommandBtn.Commanding += deleteCommandBtn_Commanding;
            }

            toolBoxStyleCombo = Find("IDC_ToolBoxStyleCombo", true) as Combo;
            if (toolBoxStyleCombo != null)
            {
                toolBoxStyleCombo.Commanding += toolBoxStyleCombo_Commanding;
            }

            toolBoxTree = Find("IDC_ToolBoxTree", true) as TreeView;
            if (toolBoxTree != null)
            {
                toolBoxTree.Commanding += toolBoxTree_Commanding;
            }

            toolBarTree = Find("IDC_ToolBarTree", true) as TreeView;
            if (toolBarTree != null)
            {
                toolBarTree.Commanding += toolBarTree_Commanding;
            }

            moveUpBtn = Find("IDC_MoveUp", true) as Button;
            if (moveUpBtn != null)
            {
                moveUpBtn.Commanding += moveUpBtn_Commanding;
            }

            moveDownBtn = Find("IDC_MoveDown", true) as Button;
            if (moveDownBtn != null)
            {
                moveDownBtn.Commanding += moveDownBtn_Commanding;
            }

            newTabBtn = Find("IDC_NewTab", true) as Button;
            if (newTabBtn != null)
            {
                newTabBtn.Commanding += newTabBtn_Commanding;
            }

            addPanelBtn = Find("IDC_AddPanel", true) as Button;

            addHorizPanel = Find("IDC_AddHorizPanel", true) as Button;
            if (addHorizPanel != null)
            {
                addHorizPanel.Commanding += addHorizPanel_Commanding;
            }

            addVertPanel = Find("IDC_AddVertPanel", true) as Button;
            if (addVertPanel != null)
            {
                addVertPanel.Commanding += addVertPanel_Commanding;
            }

            addCustomPanel = Find("IDC_CustomPanelRowCol", true) as RowCol;
            if (addCustomPanel != null)
            {
                addCustomPanel.Commanding += addCustomPanel_Commanding;
            }

            addToolBoxSeparatorBtn = Find("IDC_AddToolBoxSeparater", true) as Button;
            if (addToolBoxSeparatorBtn != null)
            {
                addToolBoxSeparatorBtn.Commanding += addToolBoxSeparatorBtn_Commanding;
            }

            editCaptionBtn = Find("IDC_EditCaption", true) as Button;
            if (editCaptionBtn != null)
            {
                editCaptionBtn.Commanding += editCaptionBtn_Commanding;
            }

            addToolBarSeparatorBtn = Find("IDC_AddToolBarSeparater", true) as Button;
            if (addToolBarSeparatorBtn != null)
            {
                addToolBarSeparatorBtn.Commanding += addToolBarSeparatorBtn_Commanding;
            }
            #endregion // ToolTab Setting

            #region ShortCutTab Setting
            tab2GroupNameCombo = Find("IDC_ShortCutGroupCombo", true) as Combo;
            if (tab2GroupNameCombo != null)
            {
                tab2GroupNameCombo.Commanding += shortCutGroupCombo_Commanding;
            }

            tab2CommandFilterEdit = Find("IDC_ShortCutFilteringEdit", true) as Edit;
            if (tab2CommandFilterEdit != null)
            {
                tab2CommandFilterEdit.TextChanged += shortCutTabFilteringEdit_TextChanged;
            }

            tab2CommandList = Find("IDC_ShortCutCommandList", true) as List;
            if (tab2CommandList != null)
            {
                tab2CommandList.IsIgnoreCaseFilteringText = true;
                tab2CommandList.Commanding += shortCutTabCommandList_Commanding;
            }

            commandDesc = Find("IDC_CommandDesc", true) as Talretec.Foundation.Interface.ITalretecTextEditable;

            currentShortCutList = Find("IDC_CurrentShortCutList", true) as List;
            if (currentShortCutList != null)
            {
                currentShortCutList.Commanding += currentShortCutList_Commanding;
            }

            newShortCutEdit = Find("IDC_NewShortCut", true) as Edit;
            if (newShortCutEdit != null)
            {
                newShortCutEdit.PreviewKeyDown += newShortCutEdit_PreviewKeyDown;
                newShortCutEdit.GotFocus += newShortCutEdit_GotFocus;
                newShortCutEdit.LostFocus += newShortCutEdit_LostFocus;
            }

            addShortCutBtn = Find("IDC_AddShortCut", true) as Button;
            if (addShortCutBtn != null)
            {
                addShortCutBtn.Commanding += addShortCutBtn_Commanding;
            }

            currentMappingCommand = Find("IDC_CurrentMappingCommand", true) as Edit;

            deleteShortCutBtn = Find("IDC_DeleteShortCut", true) as Button;
            if (deleteShortCutBtn != null)
            {
                deleteShortCutBtn.Commanding += deleteShortCutBtn_Commanding;
            }
            #endregion // Shortcut Key Setting

            // Adds one combo row per valid theme directory. The caption is the string for "IDS_"
            // plus the directory name, or the bare name when that string is empty, with
            // IDS_Customized appended when user files exist. For example, a directory named Basic
            // shows the IDS_Basic string, or "Basic" if there is none.
            foreach (string uxXmlName in Engine.PathManager.GetValidUxXmlDirectoryNames(ExecutingAssembly))
            {
                string themeName = Engine.StringManager.GetString("IDS_" + uxXmlName);
                if (string.IsNullOrEmpty(themeName))
                {
                    themeName = uxXmlName;
                }

                if (Engine.PathManager.ExistUserUxXml(uxXmlName))
                {
                    themeName = themeName + IDS_Customized;
                }
                themeNameCombo.AddItem(new Data(themeName, null, uxXmlName));
                // The row of the theme the application is using becomes the selection and is also
                // stored as the previous index, so the first theme change knows which theme it
                // leaves.
                if (Engine.PathManager.UxXmlName == uxXmlName)
                {
                    themeNameCombo.SelectedIndex = themeNameCombo.ItemsCount - 1;
                    prevSelectedThemeIndex = themeNameCombo.SelectedIndex;
                }
            }

            // Passing true lets LoadToolTab open the tool box tree at the menu tab the main frame
            // currently shows.
            UpdateThemeCombo();
            LoadToolTab(true);
        }

        /// <summary>
        /// Called when the main tab changes. The tool tab re-applies its filter text; the shortcut
        /// tab is built on its first visit and re-filtered on later ones.
        /// </summary>
        private void mainTab_Commanding(object sender, EventArgs e)
        {
            if (mainTab.SelectedIndex == 0)
            {
                // FilteringCommand returns at once when the list already carries this filter text.
                FilteringCommand(tab1CommandFilterEdit.Text, tab1CommandList);
            }
            else if (mainTab.SelectedIndex == 1)
            {
                // The shortcut tab is built only once here, on the first visit tracked by
                // isLoadedShortcutTab. Theme changes and resets rebuild it directly through
                // LoadShortCutTab.
                if (isLoadedShortcutTab == false)
                {
                    LoadShortCutTab();
                    isLoadedShortcutTab = true;
                }
                else
                {
                    FilteringCommand(tab2CommandFilterEdit.Text, tab2CommandList);
                }
            }
        }
        #endregion  Initialize Dlg

        #region Common Event Handler
        /// <summary>
        /// Only the selected theme is saved here, and each handler only when it reports changes.
        /// Edits to other themes are saved only when the user answered Yes on leaving them. The
        /// frame site is then asked to switch to the selected theme.
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();

            if (CurrentFrameUxXml.IsModified == true)
            {
                SaveUserFrameUxXml();
            }
            if (CurrentShortCutUxXml.IsModified == true)
            {
                SaveUserShortCutUxXml();
            }
            Engine.FrameSite.ChangeUxXml(SelectedUxXmlName, true);
        }

        /// <summary>
        /// Runs when a theme is chosen. If the theme being left has unsaved frame or shortcut
        /// edits, the user is asked Yes/No/Cancel. Yes saves them, No saves nothing, and Cancel
        /// restores the previous selection and skips the rest. Otherwise the selected theme's
        /// handlers are reloaded from disk, which discards any edits still cached for that theme,
        /// and both tabs are rebuilt.
        /// </summary>
        private void themeName_Commanding(object sender, EventArgs e)
        {
            bool result = true;
            // Looks up the previous theme by its stored index, creating its handlers if they are
            // not cached yet.
            Data prevSelectedItem = themeNameCombo.GetItemAt(prevSelectedThemeIndex);
            string prevUxXmlName = prevSelectedItem.Tag as string;
            FrameUxXmlHandler prevFrameUxXml = GetFrameUxXmlHandler(prevUxXmlName);
            ShortCutUxXmlHandler prevShortCutUxXml = GetShortCutUxXmlHandler(prevUxXmlName);
            // If a handler cannot be obtained, the method returns without touching
            // prevSelectedThemeIndex.
            if (prevFrameUxXml == null || prevShortCutUxXml == null)
            {
                return;
            }

            if (prevShortCutUxXml.IsModified == true || prevFrameUxXml.IsModified == true)
            {
                string prevThemeName = Engine.StringManager.GetString("IDS_" + prevUxXmlName);
                if (string.IsNullOrEmpty(prevThemeName))
                {
                    prevThemeName = prevUxXmlName;
                }

                // The confirmation text is the previous theme's display name followed by the
                // localized question.
                string message = prevThemeName + Engine.StringManager.GetString("IDS_ConfirmSavingTheme");
                MessageBox.Result r = MessageBox.Show(Engine, message, Caption, MessageBox.ButtonStyle.YesNoCancel,
                    MessageBox.IconStyle.Question);
                if (r == MessageBox.Result.Yes)
                {
                    SaveUserFrameUxXml(prevUxXmlName);
                    SaveUserShortCutUxXml(prevUxXmlName);
                }
                else if (r == MessageBox.Result.Cancel)
                {
                    // Restores the old row; the false result stops the reload below.
                    themeNameCombo.SelectedIndex = prevSelectedThemeIndex;
                    result = false;
                }
            }

            if (result == true)
            {
                // Each theme's engine has its own PathManager, so the default and user paths below
                // resolve to the newly selected theme's files.
                PathManager pathManager = CurrentEngine.ControlEngine.PathManager;
                string userFrameUxXmlFilePath = pathManager.GetUserFrameUxXmlPath(SelectedUxXmlName);
                // Frame XML comes from the user file first, then the theme's default file, then
                // the resource embedded in this assembly.
                if (File.Exists(userFrameUxXmlFilePath) == true)
                {
                    CurrentFrameUxXml.Load(userFrameUxXmlFilePath);
                }
                else if (File.Exists(pathManager.FrameUxXmlFilePath) == true)
                {
                    CurrentFrameUxXml.Load(pathManager.FrameUxXmlFilePath);
                }
                else
                {
                    CurrentFrameUxXml.LoadFromAssembly(ExecutingAssembly,
                        pathManager.FrameUxXmlResourceName);
                }

                // Shortcut loading differs from frame loading. The default file or resource is
                // always loaded first, and a user file is then applied on top with
                // ApplyCustomShortCut, so it only carries custom changes.
                string userShortCutUxXmlFilePath = pathManager.GetUserShortcutUxXmlPath(SelectedUxXmlName);
                if (File.Exists(pathManager.ShortcutUxXmlFilePath) == true)
                {
                    CurrentShortCutUxXml.Load(pathManager.ShortcutUxXmlFilePath);
                }
                else
                {
                    CurrentShortCutUxXml.LoadFromAssembly(ExecutingAssembly,
                        pathManager.ShortcutUxXmlResourceName);
                }
                if (File.Exists(userShortCutUxXmlFilePath) == true)
                {
                    var userShortCutUxXml = new ShortCutUxXmlHandler(CurrentEngine);
                    userShortCutUxXml.Load(userShortCutUxXmlFilePath);
                    CurrentShortCutUxXml.ApplyCustomShortCut(userShortCutUxXml);
                }

                // Captions are refreshed, and both tabs are rebuilt even if the shortcut tab has
                // never been shown.
                UpdateThemeCombo();
                LoadToolTab(true);
                LoadShortCutTab();
            }

            // Runs in every path that reaches it, including Cancel, where the index equals the
            // restored one.
            prevSelectedThemeIndex = themeNameCombo.SelectedIndex;
        }

        /// <summary>
        /// After the user confirms, the selected theme's user directory is deleted recursively.
        /// Both of its handlers are reloaded from the default file or the embedded resource, which
        /// also drops unsaved edits. The frame site is notified only when a directory actually
        /// existed. A wait cursor is shown while this runs.
        /// </summary>
        private void resetTheme_Commanding(object sender, EventArgs e)
        {
            MessageBox.Result r = MessageBox.Show(Engine, Engine.StringManager.GetString("IDS_ConfirmResetingTheme"),
                Caption, MessageBox.ButtonStyle.OkCancel,
                MessageBox.IconStyle.Question);
            if (r == MessageBox.Result.Ok)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                bool bNeedChange = false;
                string userUxXmlDir = Engine.PathManager.GetUserUxXmlDir(SelectedUxXmlName);
                if (Directory.Exists(userUxXmlDir) == true)
                {
                    // The recursive delete removes both the user frame file and the user shortcut
                    // file of this theme.
                    Directory.Delete(userUxXmlDir, true);
                    bNeedChange = true;
                }

                PathManager selectedPathManager = CurrentEngine.ControlEngine.PathManager;
                if (File.Exists(selectedPathManager.FrameUxXmlFilePath) == true)
                {
                    // No user file is consulted here, since it has just been deleted.
                    CurrentFrameUxXml.Load(selectedPathManager.FrameUxXmlFilePath);
                }
                else
                {
                    CurrentFrameUxXml.LoadFromAssembly(ExecutingAssembly, selectedPathManager.FrameUxXmlResourceName);
                }

                if (File.Exists(selectedPathManager.ShortcutUxXmlFilePath) == true)
                {
                    CurrentShortCutUxXml.Load(selectedPathManager.ShortcutUxXmlFilePath);
                }
                else
                {
                    CurrentShortCutUxXml.LoadFromAssembly(ExecutingAssembly,
                        selectedPathManager.ShortcutUxXmlResourceName);
                }

                if (bNeedChange == true)
                {
                    Engine.FrameSite.ChangeUxXml(SelectedUxXmlName, false);
                }
                UpdateThemeCombo();
                // False makes the tool tab skip auto-selecting the main frame's current menu tab.
                LoadToolTab(false);
                LoadShortCutTab();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        #endregion

        #region ToolTab Event Handler
        /// <summary>
        /// Swaps the tool-tab list to the chosen group's cached source, keeps the current filter
        /// text, scrolls to the first row and recomputes which buttons apply.
        /// </summary>
        private void commandGroupCombo_Commanding(object sender, EventArgs e)
        {
            LoadCommandList(tab1GroupNameCombo, tab1CommandList, tab1CommandFilterEdit.Text);
            tab1CommandList.ScrollToTop();
            EnableRibbonTabWidgets();
        }

        private void searchCommandEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Applies the new filter text at once. Matches are marked inside the row captions.
            FilteringCommand(tab1CommandFilterEdit.Text, tab1CommandList);
        }

        /// <summary>
        /// The Add button depends on a command being selected, so a selection change recomputes the
        /// buttons.
        /// </summary>
        private void commandList_Commanding(object sender, EventArgs e)
        {
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Shows the tool box panel. The tree is built only if it has never been filled, because
        /// LoadToolTab builds just the tree of the checked radio.
        /// </summary>
        private void toolBoxRadio_Commanding(object sender, EventArgs e)
        {
            toolBoxToolBarPanel.SelectChildPanel("IDC_ToolBoxPanel");
            if (toolBoxTree.Children == null)
            {
                LoadToolBoxStyleCombo(false);
                LoadToolBoxTree(false);
            }
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Shows the tool bar panel and builds its tree on first use, in the same way as the tool
        /// box radio.
        /// </summary>
        private void toolBarRadio_Commanding(object sender, EventArgs e)
        {
            toolBoxToolBarPanel.SelectChildPanel("IDC_ToolBarPanel");
            if (toolBarTree.Children == null)
            {
                LoadToolBarTree();
            }
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Rebuilds the tool box tree for the chosen tab kind without auto-selection.
        /// </summary>
        private void toolBoxStyleCombo_Commanding(object sender, EventArgs e)
        {
            LoadToolBoxTree(false);
            EnableRibbonTabWidgets();
        }

        private void toolBoxTree_Commanding(object sender, EventArgs e)
        {
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// The check box of a menu tab enables or disables that tab in the XML, keyed by the item's
        /// GUID. When EnableMenuTab returns false, the check box is flipped back so the tree keeps
        /// matching the XML.
        /// </summary>
        private void tabItem_IsCheckedChanged(object sender, EventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item == null)
            {
                return;
            }
            TreeItemData itemData = item.Tag as TreeItemData;
            if (itemData == null)
            {
                return;
            }

            if (CurrentFrameUxXml.EnableMenuTab(itemData.Guid, item.IsChecked == true) == false)
            {
                item.IsChecked = !(item.IsChecked == true);
            }
        }

        private void toolBarTree_Commanding(object sender, EventArgs e)
        {
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Creates an XML command item for the selected command and places it in the visible tree.
        /// In the tool box, AddToolBoxChild picks the place from the selection type. In the tool
        /// bar, a selected header gets the item as its last child, and a selected widget gets it
        /// right after itself. Each new node is loaded as a temporary Widget only to build its tree
        /// item, then disposed.
        /// </summary>
        private void addCommandBtn_Commanding(object sender, EventArgs e)
        {
            if (SelectedCommandData == null || SelectedCommandData.Command == null)
            {
                return;
            }

            bool bNeedLoadView = false;
            XmlNode newWidgetNode = CurrentFrameUxXml.CreateCommandItemNode(SelectedCommandData.Command.Name);
            if (toolBoxRadio.IsChecked == true)
            {
                if (AddToolBoxChild(newWidgetNode) == true)
                {
                    bNeedLoadView = true;
                }
            }
            else if (toolBarRadio.IsChecked == true)
            {
                // Level 0 is a tool bar header, so the new item is appended inside it instead of
                // being inserted after it.
                if (toolBarTree.GetItemLevel(toolBarTree.SelectedItem) == 0)
                {
                    // Parent node(Toolbar)
                    XmlNode newParentNode = CurrentFrameUxXml.AppendChildNode(SelectedTreeItemGuid, newWidgetNode);
                    if (newParentNode != null)
                    {
                        Widget widget =
                            CurrentEngine.UxXmlLoader.LoadView(newParentNode, ContainerType.ToolBar) as Widget;
                        TreeViewItem treeViewItem = CreateToolBarChildItem(widget);
                        if (treeViewItem != null)
                        {
                            toolBarTree.SelectedItem.AddItem(treeViewItem, true, true, true);
                            bNeedLoadView = true;
                        }
                        widget.Dispose();
                    }
                }
                else
                {
                    XmlNode newNode = CurrentFrameUxXml.InsertAfter(SelectedTreeItemGuid, newWidgetNode);
                    if (newNode != null)
                    {
                        Widget widget =
                            CurrentEngine.UxXmlLoader.LoadView(newNode, ContainerType.ToolBar) as Widget;
                        TreeViewItem treeViewItem = CreateToolBarChildItem(widget);
                        if (treeViewItem != null)
                        {
                            toolBarTree.SelectedItem.InsertAfter(toolBarTree.SelectedItem, treeViewItem,
                                true, true, true);
                            bNeedLoadView = true;
                        }
                        widget.Dispose();
                    }
                }
            }
            // After a successful add, the list moves to the next command, so repeated clicks add
            // consecutive commands.
            if (bNeedLoadView == true)
            {
                SelectNextCommand(tab1CommandList);
                EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// In the tool box, the selected node is removed. For a user-created tab, its linked tool
        /// box node is removed too, so no tool box is left without a tab. In the tool bar, headers
        /// cannot be deleted. After a widget is removed and the selection lands on a header with
        /// children, the selection moves to that header's first child, so repeated deletes keep
        /// removing widgets.
        /// </summary>
        private void deleteCommandBtn_Commanding(object sender, EventArgs e)
        {
            if (toolBoxRadio.IsChecked == true)
            {
                if (toolBoxTree.SelectedItem != null)
                {
                    TreeItemData data = toolBoxTree.SelectedItem.Tag as TreeItemData;
                    if (data != null)
                    {
                        // The tree item is removed only after the XML removal succeeds, which
                        // keeps the tree and the document in step.
                        if (CurrentFrameUxXml.RemoveNode(SelectedTreeItemGuid) == true)
                        {
                            if (data.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab_Custom && (string.IsNullOrEmpty(data.LinkedToolBoxId) == false))
                            {
                                CurrentFrameUxXml.RemoveNode(data.LinkedToolBoxId);
                            }

                            toolBoxTree.RemoveItem(toolBoxTree.SelectedItem, true);
                            toolBoxTree.ScrollToSelectedItem();
                        }
                    }
                }
            }
            else if (toolBarRadio.IsChecked == true)
            {
                if (toolBarTree.SelectedItem != null && toolBarTree.GetItemLevel(toolBarTree.SelectedItem) == 0)
                {
                    return;
                }
                if (CurrentFrameUxXml.RemoveNode(SelectedTreeItemGuid) == true)
                {
                    toolBarTree.RemoveItem(toolBarTree.SelectedItem, true);
                    if (toolBarTree.SelectedItem != null &&
                        toolBarTree.GetItemLevel(toolBarTree.SelectedItem) == 0 &&
                        toolBarTree.SelectedItem.Children.Count > 0)
                    {
                        toolBarTree.SelectedItem = toolBarTree.SelectedItem.Children[0];
                    }
                    toolBarTree.ScrollToSelectedItem();
                }
            }
            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Moves the selected item one place earlier, first in the XML and then, only on success,
        /// in the tree, so both keep the same order.
        /// </summary>
        private void moveUpBtn_Commanding(object sender, EventArgs e)
        {
            if (toolBoxRadio.IsChecked == true)
            {
                if (CurrentFrameUxXml.MoveBefore(SelectedTreeItemGuid) == true)
                {
                    toolBoxTree.MovePrevious(toolBoxTree.SelectedItem);
                    EnableRibbonTabWidgets();
                }
            }
            else if (toolBarRadio.IsChecked == true)
            {
                if (CurrentFrameUxXml.MoveBefore(SelectedTreeItemGuid) == true)
                {
                    toolBarTree.MovePrevious(toolBarTree.SelectedItem);
                    EnableRibbonTabWidgets();
                }
            }
        }

        /// <summary>
        /// Moves the selected item one place later, in the same XML-first order as
        /// moveUpBtn_Commanding.
        /// </summary>
        private void moveDownBtn_Commanding(object sender, EventArgs e)
        {
            if (toolBoxRadio.IsChecked == true)
            {
                if (CurrentFrameUxXml.MoveAfter(SelectedTreeItemGuid) == true)
                {
                    toolBoxTree.MoveNext(toolBoxTree.SelectedItem);
                    EnableRibbonTabWidgets();
                }
            }
            else if (toolBarRadio.IsChecked == true)
            {
                if (CurrentFrameUxXml.MoveAfter(SelectedTreeItemGuid) == true)
                {
                    toolBarTree.MoveNext(toolBarTree.SelectedItem);
                    EnableRibbonTabWidgets();
                }
            }
        }

        /// <summary>
        /// Inserts a separator after the selected tool bar widget. EnableRibbonTabWidgets enables
        /// this button only when the selection sits below level 0.
        /// </summary>
        private void addToolBarSeparatorBtn_Commanding(object sender, EventArgs e)
        {
            XmlNode sepaNode = CurrentFrameUxXml.CreateSeparatorNode();
            XmlNode newNode = CurrentFrameUxXml.InsertAfter(SelectedTreeItemGuid, sepaNode);
            if (newNode != null)
            {
                Widget widget = CurrentEngine.UxXmlLoader.LoadView(newNode, ContainerType.ToolBar) as Widget;
                toolBarTree.SelectedItem.InsertAfter(toolBarTree.SelectedItem, CreateToolBarChildItem(widget),
                    true, true, true);
                widget.Dispose();
            }
        }

        /// <summary>
        /// Inserts a user menu tab after the selected tab, using the localized IDS_UserTab string
        /// as its caption. The node is loaded as a temporary MainMenuItem to read its caption, GUID
        /// and enabled state. The new tree item is checkable, tagged MenuTab_Custom, wired to the
        /// check handler, recorded for unwiring, and then selected.
        /// </summary>
        private void newTabBtn_Commanding(object sender, EventArgs e)
        {
            XmlNode newMenuTabNode = CurrentFrameUxXml.InsertUserMenuTab(SelectedTreeItemGuid,
                CurrentEngine.ControlEngine.StringManager.GetString("IDS_UserTab"));
            if (newMenuTabNode != null)
            {
                MainMenuItem menuTabItem = CurrentEngine.UxXmlLoader.LoadView(newMenuTabNode,
                    ContainerType.MenuBar) as MainMenuItem;
                if (menuTabItem == null)
                {
                    return;
                }

                var treeViewItem = new TreeViewItem(CurrentEngine.ControlEngine);
                treeViewItem.Style = TreeViewItemStyle.CheckableTextOnly;
                treeViewItem.Caption = menuTabItem.Caption + IDS_CustomMenuTab;
                treeViewItem.Tag = new TreeItemData(menuTabItem.Guid, ToolBoxTreeItemType.MenuTab_Custom);

                if (menuTabItem.IsEnabled == true)
                {
                    treeViewItem.IsChecked = true;
                }
                else
                {
                    treeViewItem.IsChecked = false;
                }

                treeViewItem.IsCheckedChanged += tabItem_IsCheckedChanged;
                toolBoxTree.InsertItemAfter(toolBoxTree.SelectedItem, treeViewItem);
                // Recording the item lets UnregisterEvent detach the handler when the dialog is
                // disposed.
                disposingTreeViewItems.Add(treeViewItem);
                toolBoxTree.SelectedItem = treeViewItem;
                toolBoxTree.ScrollToSelectedItem();
                menuTabItem.Dispose();
                EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// Passes false to CreateLinearNode for the horizontal panel button; the vertical button
        /// passes true.
        /// </summary>
        private void addHorizPanel_Commanding(object sender, EventArgs e)
        {
            if (AddToolBoxChild(CurrentFrameUxXml.CreateLinearNode(false)) == true)
            {
                EnableRibbonTabWidgets();
            }
        }

        private void addVertPanel_Commanding(object sender, EventArgs e)
        {
            if (AddToolBoxChild(CurrentFrameUxXml.CreateLinearNode(true)) == true)
            {
                EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// Builds a grid node sized by the RowCol control. A zero row or column count is ignored,
        /// since such a grid would hold no cells.
        /// </summary>
        private void addCustomPanel_Commanding(object sender, EventArgs e)
        {
            if (addCustomPanel.RowCount == 0 || addCustomPanel.ColCount == 0)
            {
                return;
            }
            if (AddToolBoxChild(CurrentFrameUxXml.CreateGridNode(addCustomPanel.RowCount, addCustomPanel.ColCount)) ==
                true)
            {
                EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// AddToolBoxChild checks the separator element name before anything else, so a separator
        /// always goes after the selection as a sibling, even when a tab or panel is selected.
        /// </summary>
        private void addToolBoxSeparatorBtn_Commanding(object sender, EventArgs e)
        {
            if (AddToolBoxChild(CurrentFrameUxXml.CreateSeparatorNode()) == true)
            {
                EnableRibbonTabWidgets();
            }
        }

        /// <summary>
        /// Renames the selected tool box item. The custom-tab suffix is stripped before the caption
        /// is offered for editing, and the new caption is written to the node's Caption attribute.
        /// On success the tree shows the new caption, with the suffix added back for user tabs. For
        /// example, a tab shown as "My Tab" plus the suffix opens the dialog with "My Tab".
        /// </summary>
        private void editCaptionBtn_Commanding(object sender, EventArgs e)
        {
            if (toolBoxRadio.IsChecked == true)
            {
                using (UserConfigRenameDlg dlg = new UserConfigRenameDlg(CurrentEngine.ControlEngine))
                {
                    dlg.SetOwner(this);
                    if (toolBoxTree.SelectedItem.Caption != null)
                    {
                        dlg.Name = toolBoxTree.SelectedItem.Caption.Replace(IDS_CustomMenuTab, "");
                        bool? result = dlg.ShowDialog();
                        if (result == true)
                        {
                            if (CurrentFrameUxXml.UpdateAttribute(SelectedTreeItemGuid,
                                AttributeName.Caption, dlg.Name) == true)
                            {
                                toolBoxTree.SelectedItem.Caption = dlg.Name;
                                if (toolBoxTree.SelectedItem.Tag is TreeItemData &&
                                    (toolBoxTree.SelectedItem.Tag as TreeItemData).ToolBoxTreeItemType ==
                                    ToolBoxTreeItemType.MenuTab_Custom)
                                {
                                    toolBoxTree.SelectedItem.Caption += IDS_CustomMenuTab;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Shortcut Key Event Handler
        /// <summary>
        /// Mnemonic handling is switched off while the shortcut edit has focus, so recorded key
        /// combinations are not taken as the dialog's access keys. LostFocus turns it back on.
        /// </summary>
        private void newShortCutEdit_GotFocus(object sender, RoutedEventArgs e)
        {
            EnableMnemonic = false;
        }

        private void newShortCutEdit_LostFocus(object sender, RoutedEventArgs e)
        {
            EnableMnemonic = true;
        }

        /// <summary>
        /// Loads the shortcut-tab list for the chosen group, keeping the filter, and updates which
        /// controls apply.
        /// </summary>
        private void shortCutGroupCombo_Commanding(object sender, EventArgs e)
        {
            LoadCommandList(tab2GroupNameCombo, tab2CommandList, tab2CommandFilterEdit.Text);
            tab2CommandList.ScrollToTop();
            EnableShortCutTabWidgets();
        }

        private void shortCutTabFilteringEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            FilteringCommand(tab2CommandFilterEdit.Text, tab2CommandList);
        }

        /// <summary>
        /// A new command selection reloads its mapped shortcuts and description.
        /// </summary>
        private void shortCutTabCommandList_Commanding(object sender, EventArgs e)
        {
            LoadCurrentShortCutInfo();
        }

        /// <summary>
        /// Delete depends on a mapped shortcut being selected.
        /// </summary>
        private void currentShortCutList_Commanding(object sender, EventArgs e)
        {
            EnableShortCutTabWidgets();
        }

        /// <summary>
        /// Turns key presses into newShortCut. Backspace without modifiers clears the second key,
        /// or the whole shortcut when there is none. A press with the same modifiers while only the
        /// first key is set becomes the second key of a chord. Any other press restarts with its
        /// modifiers and key. For example, Ctrl+K then Ctrl+C gives a K,C chord, and a following
        /// Ctrl+Alt+X restarts with X.
        /// </summary>
        private void newShortCutEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.GetRealKey();
            // Ignored presses are lone modifier keys, unmodified keys other than Backspace,
            // Shift-only combinations, and IME mode keys; the IME keys also trigger a message.
            // Only combinations with Ctrl or Alt are recorded.
            if (key.IsModifierKey() == true ||
                (e.KeyboardDevice.Modifiers == ModifierKeys.None && key != Key.Back) ||
                e.KeyboardDevice.Modifiers == ModifierKeys.Shift ||
                key == Key.JunjaMode || key == Key.KanaMode || key == Key.HanjaMode)
            {
                if (key == Key.JunjaMode || key == Key.KanaMode || key == Key.HanjaMode)
                {
                    MessageBox.Show(Engine, Engine.StringManager.GetString("IDS_DuplicatedShortcut"), Caption,
                        MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
                }
                return;
            }

            if (newShortCut == null)
            {
                // A shortcut is started only while a command is selected; otherwise the press
                // leaves newShortCut null.
                if (SelectedCommandData != null && SelectedCommandData.Command != null)
                {
                    newShortCut = new ShortCut(ShortCutMode.Custom, SelectedCommandData.Command.Name, e.KeyboardDevice.Modifiers, key);
                }
            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.None && e.GetRealKey() == Key.Back)
            {
                if (newShortCut.NextKey != Key.None)
                {
                    newShortCut.NextKey = Key.None;
                }
                else
                {
                    newShortCut = null;
                }
            }
            else
            {
                if (e.KeyboardDevice.Modifiers != newShortCut.Modifiers || newShortCut.NextKey != Key.None)
                {
                    newShortCut.Modifiers = e.KeyboardDevice.Modifiers;
                    newShortCut.PrevKey = key;
                    newShortCut.NextKey = Key.None;
                }
                else
                {
                    newShortCut.NextKey = key;
                }
            }

            // The conflict text is rebuilt on every recorded press, so it always matches the
            // current newShortCut.
            currentMappingCommand.Text = null;

            if (newShortCut == null)
            {
                newShortCutEdit.Text = null;
            }
            else
            {
                newShortCutEdit.Text = newShortCut.ToString();

                // Lists each conflicting command as caption(shortcut), one per line. The caption
                // is taken from the application engine's command, then its sub caption, and
                // finally the raw command name.
                List<ShortCut> conflictShortCuts = CurrentShortCutUxXml.GetConflictedShortCuts(newShortCut);
                if (conflictShortCuts != null && conflictShortCuts.Count > 0)
                {
                    // Starts as null; string concatenation treats null as empty, so the first +=
                    // yields just the first entry.
                    string mappingData = null;
                    for (int i = 0; i < conflictShortCuts.Count; i++)
                    {
                        Command command = AppFrameEngine.CommandManager.GetCommand(conflictShortCuts[i].CommandName);
                        if (command != null && !string.IsNullOrEmpty(command.Caption))
                        {
                            mappingData += string.Format("{0}({1})", command.Caption, conflictShortCuts[i].ToString());
                        }
                        else
                        {
                            string subCaption = "";
                            if (command != null)
                            {
                                subCaption = command.GetSubCaption();
                                if (!string.IsNullOrEmpty(subCaption))
                                {
                                    mappingData += string.Format("{0}({1})", subCaption, conflictShortCuts[i].ToString());
                                    // This branch skips the shared separator step below through
                                    // continue, so it adds its own newline between entries, never
                                    // after the last one.
                                    if (i < conflictShortCuts.Count - 1)
                                    {
                                        mappingData += Environment.NewLine;
                                    }
                                    continue;
                                }
                            }
                            
                            mappingData += string.Format("{0}({1})", conflictShortCuts[i].CommandName, conflictShortCuts[i].ToString());
                        }

                        if (i < conflictShortCuts.Count - 1)
                        {
                            mappingData += Environment.NewLine;
                        }
                    }

                    // Any text here disables Add through EnableShortCutTabWidgets, so a
                    // conflicting shortcut cannot be added.
                    currentMappingCommand.Text = mappingData;
                }
            }

            EnableShortCutTabWidgets();

            // Marking the press handled keeps it from reaching the edit as typed text; the edit
            // shows only what this method writes.
            e.Handled = true;
        }

        /// <summary>
        /// Re-stamps the shortcut with the currently selected command before adding it, because the
        /// selection can change after recording began. On success the row is listed and the
        /// recording is cleared.
        /// </summary>
        private void addShortCutBtn_Commanding(object sender, EventArgs e)
        {
            if (SelectedCommandData == null || newShortCut == null)
            {
                return;
            }

            // Requires a selected row that carries a command, since Command is read without a null
            // test.
            newShortCut.CommandName = SelectedCommandData.Command.Name;

            if (CurrentShortCutUxXml.Add(newShortCut.Mode, newShortCut))
            {
                currentShortCutList.AddItem(new Data(newShortCut.ToString(), null, newShortCut));
                newShortCutEdit.Text = null;
                newShortCut = null;
                EnableShortCutTabWidgets();
            }
        }

        /// <summary>
        /// Removes the selected mapping from the shortcut handler first, and removes the list row
        /// only if that succeeds.
        /// </summary>
        private void deleteShortCutBtn_Commanding(object sender, EventArgs e)
        {
            Data selectedItem = currentShortCutList.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            ShortCut deleteShortCut = (ShortCut)currentShortCutList.SelectedItem.Tag;
            if (deleteShortCut == null)
            {
                return;
            }

            if (CurrentShortCutUxXml.Remove(deleteShortCut) == true)
            {
                currentShortCutList.RemoveItemAt(currentShortCutList.SelectedIndex);
            }
        }
        #endregion  Shortcut Key Event Handler

        #region Private Methods
        /// <summary>
        /// Returns the cached engine for a theme or creates one through the application engine's
        /// Create. The new engine gets the application's product, version, app, skin and culture
        /// but the requested theme name, so its PathManager and CommandManager resolve that theme's
        /// files and commands. The dictionary is recreated if it was released.
        /// </summary>
        private FrameEngine GetFrameEngine(string uxXmlName)
        {
            if (frameEngines == null)
            {
                frameEngines = new Dictionary<string, FrameEngine>();
            }
            else
            {
                if (frameEngines.ContainsKey(uxXmlName))
                {
                    return frameEngines[uxXmlName];
                }
            }
            FrameEngine frameEngine = AppFrameEngine.Create();
            frameEngine.Init(Engine.PathManager.ProductName, Engine.PathManager.VersionName,
                Engine.PathManager.AppName, uxXmlName, Engine.PathManager.SkinName,
                Engine.PathManager.CultureName);
            frameEngines.Add(uxXmlName, frameEngine);
            return frameEngine;
        }

        /// <summary>
        /// Returns the cached frame handler for a theme. On a miss it builds one and loads it from
        /// the user file, the theme's default file or the embedded resource, in that order. Once
        /// cached, the same instance keeps its in-memory edits until themeName_Commanding or
        /// resetTheme_Commanding reloads it.
        /// </summary>
        private FrameUxXmlHandler GetFrameUxXmlHandler(string uxXmlName)
        {
            if (userFrameUxXmls == null)
            {
                userFrameUxXmls = new Dictionary<string, FrameUxXmlHandler>();
            }
            else
            {
                if (userFrameUxXmls.ContainsKey(uxXmlName))
                {
                    return userFrameUxXmls[uxXmlName];
                }
            }

            FrameEngine frameEngine = GetFrameEngine(uxXmlName);
            if (frameEngine == null)
            {
                return null;
            }

            FrameUxXmlHandler frameUxXml = new FrameUxXmlHandler(frameEngine);

            string userFrameUxXmlFilePath = frameEngine.ControlEngine.PathManager.GetUserFrameUxXmlPath(SelectedUxXmlName);
            if (File.Exists(userFrameUxXmlFilePath) == true)
            {
                frameUxXml.Load(userFrameUxXmlFilePath);
            }
            else if (File.Exists(frameEngine.ControlEngine.PathManager.FrameUxXmlFilePath) == true)
            {
                frameUxXml.Load(frameEngine.ControlEngine.PathManager.FrameUxXmlFilePath);
            }
            else
            {
                frameUxXml.LoadFromAssembly(ExecutingAssembly,
                    frameEngine.ControlEngine.PathManager.FrameUxXmlResourceName);
            }

            userFrameUxXmls.Add(uxXmlName, frameUxXml);

            return frameUxXml;
        }

        /// <summary>
        /// Returns the cached shortcut handler for a theme. On a miss, the default file or embedded
        /// resource is loaded first. A user shortcut file, if present, is then loaded into a second
        /// handler and applied as custom changes, so the result holds the defaults merged with the
        /// user's changes.
        /// </summary>
        private ShortCutUxXmlHandler GetShortCutUxXmlHandler(string uxXmlName)
        {
            if (userShortCutUxXmls == null)
            {
                userShortCutUxXmls = new Dictionary<string, ShortCutUxXmlHandler>();
            }
            else
            {
                if (userShortCutUxXmls.ContainsKey(uxXmlName))
                {
                    return userShortCutUxXmls[uxXmlName];
                }
            }

            FrameEngine frameEngine = GetFrameEngine(uxXmlName);
            if (frameEngine == null)
            {
                return null;
            }

            ShortCutUxXmlHandler shortCutUxXml = new ShortCutUxXmlHandler(frameEngine);
            if (File.Exists(frameEngine.ControlEngine.PathManager.ShortcutUxXmlFilePath) == true)
            {
                shortCutUxXml.Load(frameEngine.ControlEngine.PathManager.ShortcutUxXmlFilePath);
            }
            else
            {
                shortCutUxXml.LoadFromAssembly(ExecutingAssembly,
                        frameEngine.ControlEngine.PathManager.ShortcutUxXmlResourceName);
            }

            string userShortCutUxXmlFilePath =
                frameEngine.ControlEngine.PathManager.GetUserShortcutUxXmlPath(uxXmlName);
            if (File.Exists(userShortCutUxXmlFilePath) == true)
            {
                var userShortCutUxXml = new ShortCutUxXmlHandler(frameEngine);
                userShortCutUxXml.Load(userShortCutUxXmlFilePath);
                shortCutUxXml.ApplyCustomShortCut(userShortCutUxXml);
            }

            userShortCutUxXmls.Add(uxXmlName, shortCutUxXml);

            return shortCutUxXml;
        }

        /// <summary>
        /// Returns a theme's command groups, keyed by group name, loading them through that theme's
        /// UxXmlLoader on first request. Whatever the loader returns, null included, is stored and
        /// reused.
        /// </summary>
        private Dictionary<string, CommandGroup> GetCommandGroups(string uxXmlName)
        {
            if (commandGroupData == null)
            {
                commandGroupData = new Dictionary<string, Dictionary<string, CommandGroup>>();
            }

            Dictionary<string, CommandGroup> commandGroups = null;
            if (commandGroupData.ContainsKey(uxXmlName))
            {
                commandGroups = commandGroupData[uxXmlName];
            }
            else
            {
                commandGroups = GetFrameEngine(uxXmlName).UxXmlLoader.LoadCommandGroups(uxXmlName);
                commandGroupData.Add(uxXmlName, commandGroups);
            }

            return commandGroups;
        }

        /// <summary>
        /// Builds the DataSource for a theme's command group and caches it. A normal group lists
        /// only commands with IsCustom set, filling a missing caption or image from the command's
        /// XmlText. The all-commands pseudo group recursively builds every group's source and
        /// copies each Command once, keeping the first one met. Empty results are not cached and
        /// return null, so a later call builds them again.
        /// </summary>
        private DataSource GetCommandListDs(string uxXmlName, string groupName)
        {
            if (commandListDs == null)
            {
                commandListDs = new Dictionary<string, IDictionary<string, DataSource>>();
            }

            if (commandListDs.ContainsKey(uxXmlName) == true && commandListDs[uxXmlName].ContainsKey(groupName))
            {
                return commandListDs[uxXmlName][groupName];
            }

            // The theme's inner dictionary is created before the recursive calls below, which add
            // their group sources to it.
            if (commandListDs.ContainsKey(uxXmlName) == false)
            {
                commandListDs.Add(uxXmlName, new Dictionary<string, DataSource>());
            }

            var allCommandGroups = GetCommandGroups(uxXmlName);
            if (allCommandGroups == null)
            {
                return null;
            }

            if (groupName == IDS_AllCommand)
            {
                DataSource allCommandGroupDs = new DataSource(GetFrameEngine(uxXmlName).ControlEngine);
                // Deduplicates by Command object, since one command can belong to several groups.
                HashSet<Command> allCommandHash = new HashSet<Command>();
                CommandListItemData itemData = null;
                DataSource commandDs = null;
                foreach (CommandGroup group in allCommandGroups.Values)
                {
                    commandDs = GetCommandListDs(uxXmlName, group.Name);
                    if (commandDs == null)
                    {
                        continue;
                    }
                    foreach (CommandData sdu in commandDs)
                    {
                        itemData = (CommandListItemData)sdu.Tag;
                        if (allCommandHash.Contains(itemData.Command) == false)
                        {
                            // The all-commands list gets new row objects rather than sharing rows
                            // with the group lists, so caption changes made by filtering one list
                            // do not affect the other.
                            CommandData sduTemp = new CommandData(sdu.Caption, sdu.Image, GetWidgetStyleImage(itemData.Type));
                            sduTemp.Tag = new CommandListItemData(itemData.Command, itemData.Type);
                            allCommandGroupDs.Add(sduTemp);
                            allCommandHash.Add(itemData.Command);
                        }
                    }
                }
                if (allCommandGroupDs.Count > 0)
                {
                    allCommandGroupDs.SortByCaption(true);
                    commandListDs[uxXmlName].Add(groupName, allCommandGroupDs);
                    return allCommandGroupDs;
                }
            }
            else
            {
                DataSource commandGroupDs = new DataSource(GetFrameEngine(uxXmlName).ControlEngine);
                // groupName must be a key of the theme's groups; the combo rows supply group.Name
                // values for this.
                foreach (string commandName in allCommandGroups[groupName].CommandNames)
                {
                    Command command = GetFrameEngine(uxXmlName).CommandManager.GetCommand(commandName);
                    if (command != null && command.IsCustom == true)
                    {
                        string caption = command.Caption;
                        // Command names ending in "Dlg" get "..." appended to their caption.
                        if (string.IsNullOrEmpty(command.Name) == false && command.Name.EndsWith("Dlg"))
                        {
                            caption += "...";
                        }
                        // A caption still starting with "IDS_" has the form of a string key rather
                        // than display text, so it counts as missing and is filled from the
                        // command's XML below.
                        if (caption.StartsWith("IDS_"))
                        {
                            caption = null;
                        }

                        Image smallImage = string.IsNullOrEmpty(command.SmallImage) ? null : Engine.ImageManager.GetImage(command.SmallImage);
                        if (string.IsNullOrEmpty(caption) || smallImage == null)
                        {
                            if (string.IsNullOrEmpty(command.XmlText) == false)
                            {
                                // A missing caption is taken from the XML node's Caption
                                // attribute, looked up as a string key, and failing that from the
                                // caption of the command named in its Command attribute.
                                XmlNode node = XmlUtil.CreateXmlNodeByText(command.XmlText);
                                if (node != null)
                                {
                                    Command originalCommand = null;
                                    if (node.Attributes[AttributeName.Command] != null)
                                    {
                                        string cmdName = node.Attributes[AttributeName.Command].Value;
                                        originalCommand = GetFrameEngine(uxXmlName).CommandManager.GetCommand(cmdName);
                                    }

                                    if (string.IsNullOrEmpty(caption))
                                    {
                                        if (node.Attributes[AttributeName.Caption] != null)
                                        {
                                            caption = Engine.StringManager.GetString(node.Attributes[AttributeName.Caption].Value);
                                        }

                                        if (string.IsNullOrEmpty(caption) && originalCommand != null)
                                        {
                                            caption = originalCommand.Caption;
                                        }
                                    }

                                    if (smallImage == null)
                                    {
                                        if (node.Attributes[AttributeName.Image] != null)
                                        {
                                            string imageName = node.Attributes[AttributeName.Image].Value;
                                            // An image attribute wrapped in braces names a command
                                            // whose small image is used. For example, "{Copy}"
                                            // uses the SmallImage of the command named Copy. Any
                                            // other value is an image name.
                                            if (imageName.StartsWith("{") && imageName.EndsWith("}"))
                                            {
                                                imageName = imageName.Replace("{", "");
                                                imageName = imageName.Replace("}", "");
                                                originalCommand = GetFrameEngine(uxXmlName).CommandManager.GetCommand(imageName);
                                                if (originalCommand != null && !string.IsNullOrEmpty(originalCommand.SmallImage))
                                                {
                                                    smallImage = Engine.ImageManager.GetImage(originalCommand.SmallImage);
                                                }
                                            }
                                            else
                                            {
                                                smallImage = Engine.ImageManager.GetImage(imageName);
                                            }
                                        }

                                        if (smallImage == null && originalCommand != null)
                                        {
                                            smallImage = string.IsNullOrEmpty(originalCommand.SmallImage) ? null : Engine.ImageManager.GetImage(originalCommand.SmallImage);
                                        }
                                    }
                                }
                            }
                        }

                        // The widget type sets the small style icon in the row and is stored with
                        // the command for later checks.
                        CommandWidgetType type = GetCommandWidgetType(command);
                        CommandData commandData = new CommandData(caption, smallImage, GetWidgetStyleImage(type));
                        commandData.Tag = new CommandListItemData(command, type);
                        commandGroupDs.Add(commandData);
                    }
                }
                if (commandGroupDs.Count > 0)
                {
                    commandGroupDs.SortByCaption(true);
                    commandListDs[uxXmlName].Add(groupName, commandGroupDs);
                    return commandGroupDs;
                }
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
            return null;
        }

        /// <summary>
        /// Writes the cached frame handler of a theme, the selected one by default, to the theme's
        /// user file. On the first save, the directory is created and the file is seeded from the
        /// theme's default file or the embedded resource, and the handler's Save then writes over
        /// it.
        /// </summary>
        private void SaveUserFrameUxXml(string uxXmlName = null)
        {
            string savedUxXmlName = uxXmlName ?? SelectedUxXmlName;
            var ctrlEng = GetFrameEngine(savedUxXmlName).ControlEngine;
            string userFrameUxXmlFilePath = ctrlEng.PathManager.GetUserFrameUxXmlPath(savedUxXmlName);
            if (File.Exists(userFrameUxXmlFilePath) == false)
            {
                string userFrameUxXmlDirPath = Path.GetDirectoryName(userFrameUxXmlFilePath);
                if (Directory.Exists(userFrameUxXmlDirPath) == false)
                {
                    Directory.CreateDirectory(userFrameUxXmlDirPath);
                }

                if (File.Exists(ctrlEng.PathManager.FrameUxXmlFilePath) == true)
                {
                    File.Copy(ctrlEng.PathManager.FrameUxXmlFilePath, userFrameUxXmlFilePath);
                }
                else
                {
                    using (Stream stream = ExecutingAssembly.GetManifestResourceStream(ctrlEng.PathManager.FrameUxXmlResourceName))
                    {
                        using (var fileStream = File.Create(userFrameUxXmlFilePath))
                        {
                            stream.CopyTo(fileStream);
                        }
                    }
                }
            }

            GetFrameUxXmlHandler(savedUxXmlName).Save(userFrameUxXmlFilePath);
        }

        /// <summary>
        /// Writes the cached shortcut handler to the theme's user shortcut file, seeding the file
        /// and its directory on the first save exactly as SaveUserFrameUxXml does.
        /// </summary>
        private void SaveUserShortCutUxXml(string uxXmlName = null)
        {
            string savedUxXmlName = uxXmlName ?? SelectedUxXmlName;
            var ctrlEng = GetFrameEngine(savedUxXmlName).ControlEngine;
            string userShortcutUxXmlFilePath = ctrlEng.PathManager.GetUserShortcutUxXmlPath(savedUxXmlName);
            if (File.Exists(userShortcutUxXmlFilePath) == false)
            {
                string userShortCutUxXmlDirPath = Path.GetDirectoryName(userShortcutUxXmlFilePath);
                if (Directory.Exists(userShortCutUxXmlDirPath) == false)
                {
                    Directory.CreateDirectory(userShortCutUxXmlDirPath);
                }

                if (File.Exists(ctrlEng.PathManager.ShortcutUxXmlFilePath) == true)
                {
                    File.Copy(ctrlEng.PathManager.ShortcutUxXmlFilePath, userShortcutUxXmlFilePath);
                }
                else
                {
                    using (Stream stream = ExecutingAssembly.GetManifestResourceStream(ctrlEng.PathManager.ShortcutUxXmlResourceName))
                    {
                        using (var fileStream = File.Create(userShortcutUxXmlFilePath))
                        {
                            stream.CopyTo(fileStream);
                        }
                    }
                }
            }

            GetShortCutUxXmlHandler(savedUxXmlName).Save(userShortcutUxXmlFilePath);
        }

        /// <summary>
        /// Recomputes the IDS_Customized suffix of every theme caption. Each caption is stripped
        /// first and the suffix is re-added only when the theme has user files, so repeated calls
        /// never double it. After a reset, the suffix disappears from that theme's row.
        /// </summary>
        private void UpdateThemeCombo()
        {
            foreach (var item in themeNameCombo.ItemsSource)
            {
                string uxXmlName = item.Tag as string;
                if (string.IsNullOrEmpty(uxXmlName) == true)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(IDS_Customized) == false)
                {
                    item.Caption = item.Caption.Replace(IDS_Customized, "");
                }
                if (Engine.PathManager.ExistUserUxXml(uxXmlName) == true)
                {
                    item.Caption = item.Caption + IDS_Customized;
                }

            }
        }

        /// <summary>
        /// Fills a group combo for the selected theme. The first row is the all-commands pseudo
        /// group, whose Tag is its own caption, followed by one row per group tagged with the group
        /// name. The first real group is selected when any exists, otherwise the all-commands row.
        /// For example, three groups give four rows, and index 1 is selected.
        /// </summary>
        private void LoadCommandGroupNameCombo(Combo combo)
        {
            if (combo == null)
            {
                return;
            }

            if (combo.ItemsCount > 0)
            {
                combo.RemoveAll();
            }

            var commandGroups = GetCommandGroups(SelectedUxXmlName);

            if (commandGroups != null)
            {
                combo.AddItem(new Data(IDS_AllCommand, null, IDS_AllCommand));
                foreach (CommandGroup group in commandGroups.Values)
                {
                    combo.AddItem(new Data(group.Caption, null, group.Name));
                }

                if (combo.ItemsCount == 1)
                {
                    combo.SelectedIndex = 0;
                }
                else if (combo.ItemsCount > 1)
                {
                    combo.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Assigns the selected group's cached source to the list and re-applies the filter text.
        /// The list's current ItemsSource is read before the swap, so the list must already have
        /// one. The outgoing source, which stays in commandListDs, has its RefCount raised first.
        /// </summary>
        private void LoadCommandList(Combo commandGroupNameCombo, List commandlist, string filteringText)
        {
            if (commandGroupNameCombo == null || commandlist == null)
            {
                return;
            }

            Data groupData = commandGroupNameCombo.GetItemAt(commandGroupNameCombo.SelectedIndex);
            if (groupData != null && groupData.Tag is string)
            {
                var groupName = groupData.Tag as string;
                commandlist.ItemsSource.RefCount = commandlist.ItemsSource.RefCount + 1;
                commandlist.ItemsSource = GetCommandListDs(SelectedUxXmlName, groupName);
                FilteringCommand(filteringText, commandlist);
            }
        }

        /// <summary>
        /// Rebuilds the tool tab in dependency order: group combo, command list, the tree of the
        /// checked radio, then the button states. The tree of the unchecked radio is not rebuilt
        /// here.
        /// </summary>
        private void LoadToolTab(bool autoSelect = false)
        {
            LoadCommandGroupNameCombo(tab1GroupNameCombo);
            LoadCommandList(tab1GroupNameCombo, tab1CommandList, tab1CommandFilterEdit.Text);
            if (toolBoxRadio.IsChecked == true)
            {
                LoadToolBoxStyleCombo(autoSelect);
                LoadToolBoxTree(autoSelect);
            }
            else if (toolBarRadio.IsChecked == true)
            {
                LoadToolBarTree();
            }

            EnableRibbonTabWidgets();
        }

        /// <summary>
        /// Adds at most three rows in a fixed order: normal, case and object tabs. Each row appears
        /// only if the theme has a tab of that kind. With autoSelect, the row is chosen by the kind
        /// of the main frame's current tab, as index 0, 1 or 2. When nothing was chosen, the first
        /// row is used. The menu tab views are disposed at the end.
        /// </summary>
        private void LoadToolBoxStyleCombo(bool autoSelect)
        {
            if (toolBoxStyleCombo == null)
            {
                return;
            }

            toolBoxStyleCombo.RemoveAll();

            var menuTabs = CurrentFrameUxXml.GetMenuTabItems();

            var menuTab = default(MainMenuItem);

            foreach (MenuItemBase item in menuTabs)
            {
                if (item is MainMenuItem == true)
                {
                    menuTab = item as MainMenuItem;
                    if (menuTab.ItemStyle == MainMenuItemStyle.Normal ||
                        menuTab.ItemStyle == MainMenuItemStyle.User)
                    {
                        toolBoxStyleCombo.AddItem(new Data(Engine.StringManager.GetString("IDS_MenuTab"), null,
                            MainMenuItemStyle.Normal));
                        break;
                    }
                }
            }

            foreach (MenuItemBase item in menuTabs)
            {
                if (item is MainMenuItem == true)
                {
                    menuTab = item as MainMenuItem;
                    if (menuTab.ItemStyle == MainMenuItemStyle.Case ||
                        menuTab.ItemStyle == MainMenuItemStyle.CaseFixed)
                    {
                        toolBoxStyleCombo.AddItem(new Data(Engine.StringManager.GetString("IDS_CaseTab"), null,
                            MainMenuItemStyle.Case));
                        break;
                    }
                }
            }

            foreach (MenuItemBase item in menuTabs)
            {
                if (item is MainMenuItem == true)
                {
                    menuTab = item as MainMenuItem;
                    if (menuTab.ItemStyle == MainMenuItemStyle.Object ||
                        menuTab.ItemStyle == MainMenuItemStyle.ObjectLeft ||
                        menuTab.ItemStyle == MainMenuItemStyle.ObjectRight)
                    {
                        toolBoxStyleCombo.AddItem(new Data(Engine.StringManager.GetString("IDS_ObjectTab"), null,
                            MainMenuItemStyle.Object));
                        break;
                    }
                }
            }

            MainMenuItem selectedMenuTabItem;

            // The position 0, 1 or 2 assumes that every earlier kind produced a row above it.
            if (autoSelect == true)
            {
                if (menuTabs != null && Engine.FrameSite.CurrentFrame != null &&
                    string.IsNullOrEmpty(Engine.FrameSite.CurrentFrame.SelectedMenuTabId) == false)
                {
                    selectedMenuTabItem = null;
                    foreach (MenuItemBase item in menuTabs)
                    {
                        if (item is MainMenuItem == true && item.Id == Engine.FrameSite.CurrentFrame.SelectedMenuTabId)
                        {
                            selectedMenuTabItem = item as MainMenuItem;
                            break;
                        }
                    }
                    if (selectedMenuTabItem != null)
                    {
                        if (selectedMenuTabItem.ItemStyle == MainMenuItemStyle.Normal
                            || selectedMenuTabItem.ItemStyle == MainMenuItemStyle.User)
                        {
                            toolBoxStyleCombo.SelectedIndex = 0;
                        }
                        else if (selectedMenuTabItem.ItemStyle == MainMenuItemStyle.Case
                            || selectedMenuTabItem.ItemStyle == MainMenuItemStyle.CaseFixed)
                        {
                            toolBoxStyleCombo.SelectedIndex = 1;
                        }
                        else if (selectedMenuTabItem.ItemStyle == MainMenuItemStyle.Object
                            || selectedMenuTabItem.ItemStyle == MainMenuItemStyle.ObjectLeft
                            || selectedMenuTabItem.ItemStyle == MainMenuItemStyle.ObjectRight)
                        {
                            toolBoxStyleCombo.SelectedIndex = 2;
                        }
                    }
                }
            }
            if (toolBoxStyleCombo.SelectedIndex == -1)
            {
                toolBoxStyleCombo.SelectedIndex = 0;
            }

            if (menuTabs != null)
            {
                foreach (MenuItemBase item in menuTabs)
                {
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds one tree item per child view under the parent. Views that CreateToolBoxChildItem
        /// rejects, such as hidden widgets, are skipped. The parent must already carry its
        /// TreeItemData.
        /// </summary>
        private void MakeToolBoxSubTree(Engine engine, TreeViewItem parentTreeItem, IList<Widget> children)
        {
            if (children == null || parentTreeItem == null)
            {
                return;
            }

            TreeItemData data = parentTreeItem.Tag as TreeItemData;
            if (data == null)
            {
                return;
            }

            TreeViewItem treeViewItem = null;
            foreach (Widget widget in children)
            {
                treeViewItem = CreateToolBoxChildItem(widget);
                if (treeViewItem != null)
                {
                    parentTreeItem.AddItem(treeViewItem, false, false, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tool box tree from the selected theme's menu tabs of the kind chosen in the
        /// style combo. Each tab becomes a checkable item holding its GUID, tab ID and linked tool
        /// box ID. Its children come from the tool box whose ID matches the tab's ToolBoxId. The
        /// views read from the handler are disposed afterwards, and the first item is selected when
        /// nothing else is.
        /// </summary>
        private void LoadToolBoxTree(bool autoSelect = false)
        {
            toolBoxTree.RemoveAllItem();

            var menuTabs = CurrentFrameUxXml.GetMenuTabItems();
            var toolBoxes = CurrentFrameUxXml.GetToolBoxes();

            if (menuTabs != null && menuTabs.Count > 0)
            {
                Data selectedStyle = toolBoxStyleCombo.GetSelectedItem();
                if (selectedStyle == null)
                {
                    return;
                }
                // The style combo's Tag holds one of Normal, Case or Object; tabs of the related
                // kinds are grouped under it.
                var itemStyle = (MainMenuItemStyle)selectedStyle.Tag;
                MainMenuItem menuTab;
                TreeViewItem treeViewItem;
                ToolBoxTreeItemType type;
                TreeItemData itemData;
                List<Widget> toolBox;
                foreach (MenuItemBase item in menuTabs)
                {
                    if (item == null || item is MainMenuItem == false)
                    {
                        continue;
                    }
                    menuTab = item as MainMenuItem;
                    if (itemStyle == MainMenuItemStyle.Normal)
                    {
                        if ((menuTab.ItemStyle == MainMenuItemStyle.Normal ||
                             menuTab.ItemStyle == MainMenuItemStyle.User) == false)
                        {
                            continue;
                        }
                    }
                    else if (itemStyle == MainMenuItemStyle.Case)
                    {
                        if ((menuTab.ItemStyle == MainMenuItemStyle.Case ||
                             menuTab.ItemStyle == MainMenuItemStyle.CaseFixed) == false)
                        {
                            continue;
                        }
                    }
                    else if (itemStyle == MainMenuItemStyle.Object)
                    {
                        if ((menuTab.ItemStyle == MainMenuItemStyle.Object ||
                             menuTab.ItemStyle == MainMenuItemStyle.ObjectLeft ||
                             menuTab.ItemStyle == MainMenuItemStyle.ObjectRight) == false)
                        {
                            continue;
                        }
                    }

                    treeViewItem = new TreeViewItem(CurrentEngine.ControlEngine);
                    if (itemStyle == MainMenuItemStyle.Normal || itemStyle == MainMenuItemStyle.User)
                    {
                        // The tab with this ID is not given the checkable style, so it shows no
                        // enable check box.
                        if (menuTab.Id != "IDC_Edit")
                        {
                            treeViewItem.Style = TreeViewItemStyle.CheckableTextOnly;
                        }
                    }
                    // Tabs of the User style are the ones the user created, and only they can be
                    // deleted or carry the custom suffix.
                    type = (menuTab.ItemStyle == MainMenuItemStyle.User) ? ToolBoxTreeItemType.MenuTab_Custom : ToolBoxTreeItemType.MenuTab;

                    itemData = new TreeItemData(menuTab.Guid, type);
                    itemData.MenuTabId = menuTab.Id;
                    itemData.LinkedToolBoxId = menuTab.ToolBoxId;

                    treeViewItem.Tag = itemData;
                    treeViewItem.Caption = menuTab.Caption;
                    if (type == ToolBoxTreeItemType.MenuTab_Custom)
                    {
                        treeViewItem.Caption = treeViewItem.Caption + IDS_CustomMenuTab;
                    }

                    if (menuTab.IsEnabled == true)
                    {
                        treeViewItem.IsChecked = true;
                    }
                    else
                    {
                        treeViewItem.IsChecked = false;
                    }
                    treeViewItem.IsCheckedChanged += tabItem_IsCheckedChanged;

                    // Only tabs that have a matching tool box are added to the tree.
                    if (string.IsNullOrEmpty(menuTab.ToolBoxId) == false && toolBoxes.ContainsKey(menuTab.ToolBoxId) == true)
                    {
                        toolBox = new List<Widget>();
                        foreach (View child in toolBoxes[menuTab.ToolBoxId].Children)
                        {
                            if (child is Widget == true)
                            {
                                toolBox.Add(child as Widget);
                            }
                        }

                        MakeToolBoxSubTree(CurrentEngine.ControlEngine, treeViewItem, toolBox);
                        toolBoxTree.AddItem(treeViewItem);
                        disposingTreeViewItems.Add(treeViewItem);

                        // With autoSelect, the tab the main frame currently shows is selected and
                        // expanded.
                        if (autoSelect == true && Engine.FrameSite.CurrentFrame != null &&
                            Engine.FrameSite.CurrentFrame.SelectedMenuTabId == itemData.MenuTabId)
                        {
                            toolBoxTree.SelectedItem = treeViewItem;
                            treeViewItem.IsExpanded = true;
                        }
                    }
                }

                foreach (var item in menuTabs)
                {
                    item.Dispose();
                }
            }

            if (toolBoxes != null && toolBoxes.Count > 0)
            {
                foreach (var toolBox in toolBoxes.Values)
                {
                    toolBox.Dispose();
                }
            }

            if (toolBoxTree.ItemsCount > 0 && toolBoxTree.SelectedItem == null)
            {
                toolBoxTree.SelectedItem = toolBoxTree.Children[0];
            }
        }

        /// <summary>
        /// Rebuilds the tool bar tree: one group header per tool bar, with its widgets below. The
        /// tool bar views are disposed once their items exist. The first widget of the first tool
        /// bar is selected by default, so the Add and Move buttons have a target.
        /// </summary>
        private void LoadToolBarTree()
        {
            toolBarTree.RemoveAllItem();

            var toolbars = CurrentFrameUxXml.GetToolBars();
            if (toolbars != null && toolbars.Count > 0)
            {
                foreach (var toolbar in toolbars)
                {
                    TreeViewItem treeViewItem = new TreeViewItem(Engine);
                    treeViewItem.Style = TreeViewItemStyle.GroupHeader;
                    treeViewItem.Caption = toolbar.Caption;
                    treeViewItem.Tag = new TreeItemData(toolbar.Guid, ToolBarTreeItemType.ToolBar);

                    TreeViewItem childItem = null;
                    foreach (Widget temp in toolbar.Children)
                    {
                        childItem = CreateToolBarChildItem(temp);
                        if (childItem != null)
                        {
                            treeViewItem.AddItem(childItem, false, false, false);
                        }
                    }

                    toolBarTree.AddItem(treeViewItem);
                    toolbar.Dispose();
                }

                if (toolBarTree.SelectedItem == null && toolBarTree.ItemsCount > 0 &&
                    toolBarTree.Children[0].ItemsCount > 0)
                {
                    toolBarTree.SelectedItem = toolBarTree.Children[0].Children[0];
                }
            }
        }

        /// <summary>
        /// Reports whether a panel has reached its capacity and tells the user if so. Grids allow
        /// rows times columns children and vertical linear panels allow three; other item types
        /// have no limit checked here. For example, a 2x3 grid with six children returns true, and
        /// the message shows 6.
        /// </summary>
        private bool IsFulledPanel(TreeViewItem panelTreeItem)
        {
            if (panelTreeItem == null)
            {
                return false;
            }

            TreeItemData data = panelTreeItem.Tag as TreeItemData;
            if (data == null)
            {
                return false;
            }

            if (data.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid
                || data.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
            {
                if (data.MaxChildCount <= panelTreeItem.ItemsCount)
                {
                    MessageBox.Show(Engine,
                        StringFormatConverter.ToCSharpFormat(Engine.StringManager.GetString("IDS_CantAddChildToPanel"), data.MaxChildCount),
                        Caption, MessageBox.ButtonStyle.Ok,
                        MessageBox.IconStyle.Information);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Places a new tool box node according to the selection. A separator node, or a selected
        /// separator or widget, goes after the selection, subject to the parent panel's capacity. A
        /// selected tab gets the node appended to its tool box. A selected panel gets it as a
        /// child, subject to its own capacity. Submenu items and untyped items accept nothing and
        /// return false.
        /// </summary>
        private bool AddToolBoxChild(XmlNode newNode)
        {
            if (toolBoxTree.SelectedItem == null)
            {
                return false;
            }

            TreeItemData data = toolBoxTree.SelectedItem.Tag as TreeItemData;
            if (data == null)
            {
                return false;
            }

            // The separator test comes first, so a separator is inserted next to even a selected
            // panel rather than inside it.
            if (newNode.Name == ElementName.Separator ||
                data.ToolBoxTreeItemType == ToolBoxTreeItemType.Spearater ||
                data.ToolBoxTreeItemType == ToolBoxTreeItemType.Widget)
            {
                TreeViewItem parentItem = toolBoxTree.SelectedItem.GetParent();

                if (IsFulledPanel(parentItem) == true)
                {
                    return false;
                }

                var newParentNode = CurrentFrameUxXml.InsertAfter(data.Guid, newNode);
                if (newParentNode != null)
                {
                    TreeViewItem treeViewItem = CreateToolBoxChildItem(newParentNode);
                    if (treeViewItem != null)
                    {
                        toolBoxTree.SelectedItem.InsertAfter(toolBoxTree.SelectedItem, treeViewItem, true, true, true);
                        return true;
                    }
                }
            }
            else if (data.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab_Custom ||
                     data.ToolBoxTreeItemType == ToolBoxTreeItemType.MenuTab)
            {
                var newChildNode = CurrentFrameUxXml.AppendToolBoxChild(data.Guid, newNode);
                if (newChildNode != null)
                {
                    TreeViewItem newChildItem = CreateToolBoxChildItem(newChildNode);
                    if (newChildItem != null)
                    {
                        toolBoxTree.SelectedItem.AddItem(newChildItem, true, true, true);
                        return true;
                    }
                }
            }
            else if (data.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid ||
                     data.ToolBoxTreeItemType == ToolBoxTreeItemType.HorizLinear ||
                     data.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
            {
                if (IsFulledPanel(toolBoxTree.SelectedItem) == true)
                {
                    return false;
                }

                var newChildNode = CurrentFrameUxXml.AppendChildNode(data.Guid, newNode);
                if (newChildNode != null)
                {
                    TreeViewItem newChildItem = CreateToolBoxChildItem(newChildNode);
                    if (newChildItem != null)
                    {
                        toolBoxTree.SelectedItem.AddItem(newChildItem, true, true, true);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A widget whose Updater implements IOptionalVisibility decides its own visibility; any
        /// other widget counts as visible, and null counts as hidden.
        /// </summary>
        private bool IsVisibleTreeItem(Widget widget)
        {
            if (widget == null)
            {
                return false;
            }
            if (widget.Updater != null)
            {
                var updater = widget.Updater;
                if (updater != null && updater is IOptionalVisibility)
                {
                    return (updater as IOptionalVisibility).IsVisible(widget);
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a tool box view into a tree item. Menu-item wrappers are unwrapped, separators and
        /// panels get fixed captions, capacities and icons, and panels recurse into their children.
        /// Plain widgets take their caption and image from reflection or their command. Combo and
        /// two-part buttons and galleries also list their submenu items. It returns null for hidden
        /// widgets and for views that are neither panels nor widgets.
        /// </summary>
        private TreeViewItem CreateToolBoxChildItem(View view)
        {
            if (view is Widget == true)
            {
                var widget = view as Widget;
                if (IsVisibleTreeItem(widget) == false)
                {
                    return null;
                }
            }

            TreeViewItem treeViewItem = new TreeViewItem(CurrentEngine.ControlEngine);
            treeViewItem.TreeView = toolBoxTree;
            treeViewItem.Style = TreeViewItemStyle.IconText;

            if (view is WidgetMenuItem)
            {
                return CreateToolBoxChildItem((view as WidgetMenuItem).Widget);
            }
            if (view is Separator)
            {
                treeViewItem.Tag = new TreeItemData(view.Guid, ToolBoxTreeItemType.Spearater);
                treeViewItem.Caption = IDS_Separator;
                treeViewItem.Style = TreeViewItemStyle.FreeIconText;
            }
            else if (view is Grid)
            {
                var grid = view as Grid;
                var data = new TreeItemData(view.Guid, ToolBoxTreeItemType.Grid);
                // Example: a 2x3 grid gets capacity 6, which IsFulledPanel enforces.
                data.MaxChildCount = grid.RowCount * grid.ColCount;
                treeViewItem.Tag = data;
                // The localized format uses printf-style %s placeholders and is converted to a C#
                // format string. With "%sx%s", a 2x3 grid is captioned "2x3". If the conversion
                // yields null, the caption is built by concatenation.
                string format = Engine.StringManager.GetString("IDS_GridTreeItemFormat");
                if (string.IsNullOrEmpty(format))
                {
                    format = "%sx%s";
                }
                string cSharpFormat = StringFormatConverter.ToCSharpFormat(format);
                if (cSharpFormat != null)
                {
                    treeViewItem.Caption = string.Format(cSharpFormat, grid.RowCount, grid.ColCount);
                }
                else
                {
                    treeViewItem.Caption = grid.RowCount + "x" + grid.ColCount;
                }

                treeViewItem.Image = GetPanelStyleImage(data.ToolBoxTreeItemType);

                if (grid.Children != null)
                {
                    MakeToolBoxSubTree(CurrentEngine.ControlEngine, treeViewItem, grid.Children);
                }
            }
            else if (view is Linear)
            {
                var linear = view as Linear;
                var data = new TreeItemData(view.Guid, linear.Vert ? ToolBoxTreeItemType.VertLinear : ToolBoxTreeItemType.HorizLinear);
                if (linear.Vert == true)
                {
                    // Horizontal linear panels keep MaxChildCount 0 and are never reported as
                    // full.
                    data.MaxChildCount = 3;
                }
                treeViewItem.Tag = data;
                treeViewItem.Caption = linear.Vert ? Engine.StringManager.GetString("IDS_VertLinear") : Engine.StringManager.GetString("IDS_HorizLinear");
                treeViewItem.Image = GetPanelStyleImage(data.ToolBoxTreeItemType);

                if (linear.Children != null)
                {
                    MakeToolBoxSubTree(CurrentEngine.ControlEngine, treeViewItem, linear.Children);
                }
            }
            else
            {
                Widget widget = view as Widget;
                if (widget == null)
                {
                    return null;
                }

                treeViewItem.Tag = new TreeItemData(widget.Guid, ToolBoxTreeItemType.Widget);
                treeViewItem.Caption = GetCaption(widget);
                if (treeViewItem.Caption == null)
                {
                    if (widget.CommandRef != null)
                    {
                        treeViewItem.Caption = widget.CommandRef.Caption;
                    }
                    else if (SelectedCommandData != null)
                    {
                        // A command item just added may load with neither a caption nor a
                        // CommandRef, so the selected command's caption is used instead.
                        treeViewItem.Caption = SelectedCommandData.Command.Caption;
                    }
                }
                if (widget.CommandRef != null && string.IsNullOrEmpty(widget.CommandRef.SmallImage) == false)
                {
                    treeViewItem.Image = Engine.ImageManager.GetImage(widget.CommandRef.SmallImage);
                }
                if (treeViewItem.Image == null)
                {
                    treeViewItem.Image = GetImage(widget);
                }
            }

            if (view is Button)
            {
                var button = view as Button;
                if (button.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart)
                {
                    // Find("", true) is called before Children is read, so the sub-items are in place
                    // when the submenu items are listed.
                    button.Find("", true);
                    AddSubMenuTreeItem(treeViewItem, button.Children);
                }

                // Buttons that still have no image get a generic icon so every button row shows
                // one.
                if (treeViewItem.Image == null)
                {
                    treeViewItem.Image = CurrentEngine.ControlEngine.ImageManager.GetImage("sm_etcicon.png");
                }
            }
            else if (view is ToolBoxGallery)
            {
                var gallery = view as ToolBoxGallery;
                gallery.Find("", true);
                AddSubMenuTreeItem(treeViewItem, gallery.Children);
            }

            return treeViewItem;
        }

        /// <summary>
        /// Loads a temporary view for an XML node, builds its tree item and then disposes the view.
        /// </summary>
        private TreeViewItem CreateToolBoxChildItem(XmlNode node)
        {
            View view = CurrentEngine.UxXmlLoader.LoadView(node, ContainerType.ToolBar);
            if (view == null)
            {
                return null;
            }

            TreeViewItem result = CreateToolBoxChildItem(view);
            view.Dispose();

            return result;
        }

        /// <summary>
        /// Kind of a tool bar tree item. None in TreeItemData marks an item of the tool box tree,
        /// which AddSubMenuTreeItem uses to tell the two trees apart.
        /// </summary>
        private enum ToolBarTreeItemType
        {
            None = 0,
            ToolBar,
            Widget,
            SubMenuItem,
            Linear,
            Spearater,
        }

        /// <summary>
        /// Kind of a tool box tree item. It selects the placement rules in AddToolBoxChild and the
        /// enabled buttons in EnableRibbonTabWidgets. None marks a tool bar item.
        /// </summary>
        private enum ToolBoxTreeItemType
        {
            None = 0,
            MenuTab,
            MenuTab_Custom,
            Spearater,
            HorizLinear,
            VertLinear,
            Grid,
            Widget,
            SubMenuItem,
        }

        /// <summary>
        /// Widget form of a command, derived by GetCommandWidgetType from its XmlText. Only
        /// FlatButton commands can take shortcuts, and Gallery commands cannot be added to a tool
        /// bar.
        /// </summary>
        enum CommandWidgetType
        {
            FlatButton = 0,
            ComboButton,
            TwopartButton,
            Spin,
            SpinCombo,
            Gallery
        };

        /// <summary>
        /// Turns a tool bar widget into a tree item. Menu-item wrappers are unwrapped, and the
        /// caption and image come from the separator text, the referenced command or reflection.
        /// Only widgets with a CommandRef go through the visibility check. The Tag is set last,
        /// after submenus are added, so AddSubMenuTreeItem finds no TreeItemData on the parent and
        /// files the sub-items under the tool bar tree.
        /// </summary>
        private TreeViewItem CreateToolBarChildItem(Widget child)
        {
            if (child.CommandRef != null && IsVisibleTreeItem(child) == false)
            {
                return null;
            }

            TreeViewItem treeViewItem = new TreeViewItem(Engine);
            treeViewItem.TreeView = toolBarTree;
            treeViewItem.Style = TreeViewItemStyle.IconText;
            // Starts as None and is given its final kind in the branches below.
            var itemData = new TreeItemData(child.Guid, ToolBarTreeItemType.None);
            if (child is WidgetMenuItem)
            {
                return CreateToolBarChildItem((child as WidgetMenuItem).Widget);
            }
            else if (child is Separator)
            {
                treeViewItem.Caption = IDS_Separator;
                treeViewItem.Style = TreeViewItemStyle.FreeIconText;
                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Spearater;
            }
            else if (child.CommandRef != null)
            {
                treeViewItem.Caption = child.CommandRef.Caption;
                treeViewItem.Image = Engine.ImageManager.GetImage(child.CommandRef.SmallImage);
                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Widget;
            }
            else
            {
                var strCaption = ReflectionUtil.GetProperty(child, "Caption") as string;
                if (strCaption != null)
                {
                    treeViewItem.Caption = strCaption;
                }
                var image = ReflectionUtil.GetProperty(child, "Image") as Image;
                if (image != null)
                {
                    treeViewItem.Image = image;
                }
                itemData.ToolBarTreeItemType = ToolBarTreeItemType.Widget;
            }

            if (child is Button)
            {
                var button = child as Button;
                if (button.ButtonStyle == ButtonStyle.Combo || button.ButtonStyle == ButtonStyle.TwoPart)
                {
                    button.Find("", true);
                    AddSubMenuTreeItem(treeViewItem, button.Children);
                }

                if (treeViewItem.Image == null)
                {
                    treeViewItem.Image = CurrentEngine.ControlEngine.ImageManager.GetImage("sm_etcicon.png");
                }
            }
            else if (child is ToolBoxGallery)
            {
                var gallery = child as ToolBoxGallery;
                gallery.Find("", true);
                AddSubMenuTreeItem(treeViewItem, gallery.Children);
            }

            treeViewItem.Tag = itemData;

            return treeViewItem;
        }

        /// <summary>
        /// Adds the buttons among a widget's children as submenu items, recursing into nested combo
        /// and two-part buttons; other child views are skipped. The parent's TreeItemData decides
        /// the tree: a None tool bar kind with a real tool box kind means the tool box tree, and
        /// anything else means the tool bar tree. Items are tagged SubMenuItem, which makes them
        /// immovable and unfit as tool bar insert targets.
        /// </summary>
        private void AddSubMenuTreeItem(TreeViewItem parentTreeItem, List<View> children)
        {
            if (children == null || children.Count == 0)
            {
                return;
            }
            // Because the recursion passes items tagged here, a tool box submenu keeps a None tool
            // bar kind and stays in the tool box tree on deeper levels.
            bool isToolBox = false;
            if (parentTreeItem.Tag is TreeItemData)
            {
                if ((parentTreeItem.Tag as TreeItemData).ToolBarTreeItemType == ToolBarTreeItemType.None)
                {
                    if ((parentTreeItem.Tag as TreeItemData).ToolBoxTreeItemType != ToolBoxTreeItemType.None)
                    {
                        isToolBox = true;
                    }
                    else
                    {
                        isToolBox = false;
                    }
                }
            }
            foreach (var child in children)
            {
                if (child is Widget == true && IsVisibleTreeItem(child as Widget) == false)
                {
                    continue;
                }

                if (child is Button == true)
                {
                    var childButton = child as Button;
                    TreeViewItem childTreeItem = new TreeViewItem(CurrentEngine.ControlEngine);
                    childTreeItem.Style = TreeViewItemStyle.IconText;
                    childTreeItem.Caption = GetCaption(child as Widget);
                    childTreeItem.Image = GetImage(child as Widget);

                    TreeItemData itemData = null;
                    if (isToolBox == true)
                    {
                        childTreeItem.TreeView = toolBoxTree;
                        itemData = new TreeItemData(child.Guid, ToolBoxTreeItemType.SubMenuItem);
                    }
                    else
                    {
                        childTreeItem.TreeView = toolBarTree;
                        itemData = new TreeItemData(child.Guid, ToolBarTreeItemType.SubMenuItem);
                    }

                    if (itemData != null && childTreeItem != null)
                    {
                        childTreeItem.Tag = itemData;
                        parentTreeItem.AddItem(childTreeItem, false, false, false);
                    }

                    if (childButton.ButtonStyle == ButtonStyle.Combo || childButton.ButtonStyle == ButtonStyle.TwoPart)
                    {
                        childButton.Find("", true);
                        AddSubMenuTreeItem(childTreeItem, childButton.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Disables every tool-tab action and enables only those that fit the selection. In the
        /// tool box, panels and separators allow add, delete, panel and separator. Built-in tabs
        /// allow add, new tab, panel and rename. User tabs also allow delete, and widgets allow
        /// add, delete, panel, separator and rename. In the tool bar, add needs a non-gallery
        /// command and a non-submenu target. Move, separator and delete need a widget below the
        /// header level.
        /// </summary>
        private void EnableRibbonTabWidgets()
        {
            if (toolBoxRadio.IsChecked == true)
            {
                //Disable All
                addCommandBtn.IsEnabled = false;
                deleteCommandBtn.IsEnabled = false;
                moveUpBtn.IsEnabled = false;
                moveDownBtn.IsEnabled = false;
                newTabBtn.IsEnabled = false;
                addPanelBtn.IsEnabled = false;
                addToolBoxSeparatorBtn.IsEnabled = false;
                editCaptionBtn.IsEnabled = false;

                if (toolBoxTree.SelectedItem != null)
                {
                    // Every tool box item carries a TreeItemData, so the Tag is used without a
                    // null test.
                    TreeItemData data = toolBoxTree.SelectedItem.Tag as TreeItemData;
                    ToolBoxTreeItemType type = data.ToolBoxTreeItemType;
                    var selectedStyle = toolBoxStyleCombo.GetSelectedItem();
                    bool parentIsGrid = false;
                    bool parentIsVertLinear = false;
                    TreeViewItem selectedItem = toolBoxTree.SelectedItem;
                    if (selectedItem != null)
                    {
                        TreeViewItem parentItem = selectedItem.GetParent();
                        if (parentItem != null)
                        {
                            TreeItemData parentData = parentItem.Tag as TreeItemData;
                            if (parentData != null)
                            {
                                if (parentData.ToolBoxTreeItemType == ToolBoxTreeItemType.Grid)
                                {
                                    parentIsGrid = true;
                                }
                                else if (parentData.ToolBoxTreeItemType == ToolBoxTreeItemType.VertLinear)
                                {
                                    parentIsVertLinear = true;
                                }
                            }
                        }
                    }

                    if (type == ToolBoxTreeItemType.Grid || type == ToolBoxTreeItemType.VertLinear ||
                        type == ToolBoxTreeItemType.HorizLinear || type == ToolBoxTreeItemType.Spearater)
                    {
                        if (tab1CommandList.SelectedItem != null)
                        {
                            addCommandBtn.IsEnabled = true;
                        }
                        deleteCommandBtn.IsEnabled = true;
                        addPanelBtn.IsEnabled = true;
                        // Separators cannot be added inside grids or vertical linear panels, which
                        // hold a fixed number of cells.
                        if (parentIsGrid == false && parentIsVertLinear == false)
                        {
                            addToolBoxSeparatorBtn.IsEnabled = true;
                        }
                    }
                    else if (type == ToolBoxTreeItemType.MenuTab)
                    {
                        if (tab1CommandList.SelectedItem != null)
                        {
                            addCommandBtn.IsEnabled = true;
                        }
                        // New tabs can only be created while the style combo shows normal tabs.
                        if (selectedStyle != null && (MainMenuItemStyle)selectedStyle.Tag == MainMenuItemStyle.Normal)
                        {
                            newTabBtn.IsEnabled = true;
                        }
                        addPanelBtn.IsEnabled = true;
                        editCaptionBtn.IsEnabled = true;
                    }
                    else if (type == ToolBoxTreeItemType.MenuTab_Custom)
                    {
                        if (tab1CommandList.SelectedItem != null)
                        {
                            addCommandBtn.IsEnabled = true;
                        }
                        if (selectedStyle != null && (MainMenuItemStyle)selectedStyle.Tag == MainMenuItemStyle.Normal)
                        {
                            newTabBtn.IsEnabled = true;
                        }
                        addPanelBtn.IsEnabled = true;
                        editCaptionBtn.IsEnabled = true;
                        deleteCommandBtn.IsEnabled = true;
                    }
                    else if (type == ToolBoxTreeItemType.Widget)
                    {
                        if (tab1CommandList.SelectedItem != null)
                        {
                            addCommandBtn.IsEnabled = true;
                        }

                        deleteCommandBtn.IsEnabled = true;
                        addPanelBtn.IsEnabled = true;
                        if (parentIsGrid == false && parentIsVertLinear == false)
                        {
                            addToolBoxSeparatorBtn.IsEnabled = true;
                        }
                        editCaptionBtn.IsEnabled = true;
                    }

                    //moveUp & MoveDown
                    if (parentIsGrid == false && type != ToolBoxTreeItemType.SubMenuItem)
                    {
                        TreeViewItem treeViewItem = toolBoxTree.SelectedItem;
                        if (treeViewItem != null && toolBoxTree.IsFirstItem(treeViewItem) == false)
                        {
                            moveUpBtn.IsEnabled = true;
                        }
                        if (treeViewItem != null && toolBoxTree.IsLastItem(treeViewItem) == false)
                        {
                            moveDownBtn.IsEnabled = true;
                        }
                    }
                }
            }
            else if (toolBarRadio.IsChecked == true)
            {
                addCommandBtn.IsEnabled = false;
                deleteCommandBtn.IsEnabled = false;
                moveUpBtn.IsEnabled = false;
                moveDownBtn.IsEnabled = false;
                addToolBarSeparatorBtn.IsEnabled = false;
                if (SelectedCommandData != null && toolBarTree.SelectedItem != null)
                {
                    CommandWidgetType type = GetCommandWidgetType(SelectedCommandData.Command);
                    var data = toolBarTree.SelectedItem.Tag as TreeItemData;
                    // Gallery commands and submenu targets are excluded from the tool bar.
                    if (type != CommandWidgetType.Gallery &&
                        data.ToolBarTreeItemType != ToolBarTreeItemType.SubMenuItem)
                    {
                        addCommandBtn.IsEnabled = true;
                    }
                }

                if (toolBarTree.SelectedItem != null && toolBarTree.GetItemLevel(toolBarTree.SelectedItem) != 0)
                {
                    var data = toolBarTree.SelectedItem.Tag as TreeItemData;
                    if (data.ToolBarTreeItemType != ToolBarTreeItemType.SubMenuItem)
                    {
                        TreeViewItem treeViewItem = toolBarTree.SelectedItem;
                        if (treeViewItem != null && toolBarTree.IsFirstItem(treeViewItem) == false)
                        {
                            moveUpBtn.IsEnabled = true;
                        }
                        if (treeViewItem != null && toolBarTree.IsLastItem(treeViewItem) == false)
                        {
                            moveDownBtn.IsEnabled = true;
                        }
                        addToolBarSeparatorBtn.IsEnabled = true;
                        deleteCommandBtn.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the shortcut tab: group combo, command list, the selected command's mappings,
        /// then the control states.
        /// </summary>
        private void LoadShortCutTab()
        {
            LoadCommandGroupNameCombo(tab2GroupNameCombo);
            LoadCommandList(tab2GroupNameCombo, tab2CommandList, tab2CommandFilterEdit.Text);
            LoadCurrentShortCutInfo();
            EnableShortCutTabWidgets();
        }

        /// <summary>
        /// Lists the shortcuts mapped to the selected command and skips entries that have no keys
        /// and no modifiers. A built-in shortcut that also appears among the handler's custom Add
        /// or Modify changes is marked Custom before it is listed. The command's description comes
        /// from the command itself or, when empty, from the application engine's command.
        /// </summary>
        private void LoadCurrentShortCutInfo()
        {
            currentShortCutList.RemoveAll();
            commandDesc.Text = null;
            if (SelectedCommandData != null && SelectedCommandData.Command != null)
            {
                List<KeyValuePair<string, ShortCut>> mappingInfos = CurrentShortCutUxXml.GetMappingShortCuts(SelectedCommandData.Command.Name);
                if (mappingInfos != null)
                {
                    foreach (KeyValuePair<string, ShortCut> mappingInfo in mappingInfos)
                    {
                        if (mappingInfo.Value.PrevKey == Key.None && mappingInfo.Value.NextKey == Key.None &&
                            mappingInfo.Value.Modifiers == ModifierKeys.None)
                        {
                            continue;
                        }

                        if (mappingInfo.Value.Mode != ShortCutMode.Custom)
                        {
                            if (CurrentShortCutUxXml.FindCustomShortCut(mappingInfo.Value, ShortCutChangeType.Add) != null ||
                                CurrentShortCutUxXml.FindCustomShortCut(mappingInfo.Value, ShortCutChangeType.Modify) != null)
                            {
                                // The row's Tag is the ShortCut object returned by
                                // GetMappingShortCuts, so the Mode change is made on that object.
                                mappingInfo.Value.Mode = ShortCutMode.Custom;
                                currentShortCutList.AddItem(new Data(mappingInfo.Value.ToString(), null, mappingInfo.Value));
                            }
                            else
                            {
                                currentShortCutList.AddItem(new Data(mappingInfo.Value.ToString(), null, mappingInfo.Value));
                            }
                        }
                        else
                        {
                            currentShortCutList.AddItem(new Data(mappingInfo.Value.ToString(), null, mappingInfo.Value));
                        }
                    }
                    if (SelectedCommandData != null && SelectedCommandData.Command != null)
                    {
                        // The description is filled only when mapping data was returned;
                        // EnableShortCutTabWidgets clears it again for commands that are not flat
                        // buttons.
                        commandDesc.Text = SelectedCommandData.Command.Desc;
                        if (!string.IsNullOrEmpty(SelectedCommandData.Command.Desc))
                        {
                            commandDesc.Text = SelectedCommandData.Command.Desc;
                        }
                        else
                        {
                            var cmd = AppFrameEngine.CommandManager.GetCommand(SelectedCommandData.Command.Name);
                            if (cmd != null)
                                commandDesc.Text = cmd.GetSubDesc();
                        }
                    }
                }
            }

            EnableShortCutTabWidgets();
        }

        /// <summary>
        /// Only flat-button commands can take shortcuts. For any other selection, or none, every
        /// shortcut control is cleared and disabled, including a half-recorded shortcut. Otherwise
        /// the controls are enabled. Add requires recorded text and an empty conflict field, and
        /// Delete requires a selected mapping row.
        /// </summary>
        private void EnableShortCutTabWidgets()
        {
            if (SelectedCommandData == null || SelectedCommandData.Type != CommandWidgetType.FlatButton)
            {
                commandDesc.Text = null;
                newShortCut = null;
                newShortCutEdit.Text = null;
                newShortCutEdit.IsEnabled = false;
                newShortCutEdit.HintText = null;
                currentShortCutList.RemoveAll();
                currentShortCutList.IsEnabled = false;
                addShortCutBtn.IsEnabled = false;
                deleteShortCutBtn.IsEnabled = false;
                currentMappingCommand.Text = null;
                currentMappingCommand.IsEnabled = false;
            }
            else
            {
                newShortCutEdit.IsEnabled = true;
                newShortCutEdit.HintText = IDS_InputShortCut;
                currentShortCutList.IsEnabled = true;
                currentMappingCommand.IsEnabled = true;

                if (newShortCutEdit != null && addShortCutBtn != null)
                {
                    if (string.IsNullOrEmpty(newShortCutEdit.Text) == true || !string.IsNullOrEmpty(currentMappingCommand.Text))
                    {
                        addShortCutBtn.IsEnabled = false;
                    }
                    else
                    {
                        addShortCutBtn.IsEnabled = true;
                    }
                }
                else
                {
                    return;
                }

                if (currentShortCutList != null && deleteShortCutBtn != null)
                {
                    if (currentShortCutList.SelectedIndex != -1)
                    {
                        deleteShortCutBtn.IsEnabled = true;
                    }
                    else
                    {
                        deleteShortCutBtn.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the filter text in every row caption of the list's source through
        /// UpdateBoldBrackets. Empty text is normalized to null, so null and "" compare equal and
        /// an unchanged filter returns early. Captions are rewritten in place, so the marks stay on
        /// the cached source and show in any list it is assigned to later.
        /// </summary>
        private void FilteringCommand(string filteringText, List commandList)
        {
            if (commandList == null || commandList.ItemsSource == null)
            {
                return;
            }

            filteringText = string.IsNullOrEmpty(filteringText) ? null : filteringText;

            if (commandList.FilteringText == filteringText)
            {
                return;
            }

            commandList.FilteringText = (string.IsNullOrEmpty(filteringText)) ? null : filteringText;

            foreach (var item in commandList.ItemsSource)
            {
                item.Caption = FormattedTextBlock.UpdateBoldBrackets(item.Caption, filteringText, true);
            }
        }

        /// <summary>
        /// Derives the widget form from the start of the command's XmlText. No XML or compat
        /// options means a flat button. A Button element is two-part when its Command attribute
        /// names a command with an Actor and it has children, and combo when it has no Command
        /// attribute but has children; other Buttons fall through to the flat button default.
        /// Combo-like elements give SpinCombo, Spin gives Spin and Gallery gives Gallery. Any other
        /// XML is two-part when the command has an Actor, and combo otherwise.
        /// </summary>
        private CommandWidgetType GetCommandWidgetType(Command command)
        {
            string xmlText = command.XmlText;

            if (string.IsNullOrEmpty(xmlText) || xmlText.StartsWith("<" + ElementName.CompatOptions))
            {
                return CommandWidgetType.FlatButton;
            }
            else if (xmlText.StartsWith("<" + ElementName.Button))
            {
                XmlNode node = XmlUtil.CreateXmlNodeByText(xmlText);
                if (node != null)
                {
                    if (node.Attributes[AttributeName.Command] != null)
                    {
                        string cmdName = node.Attributes[AttributeName.Command].Value;
                        Command origCommand = Engine.FrameSite.GetCommand(cmdName);
                        if (origCommand != null && string.IsNullOrEmpty(origCommand.Actor) == false && node.HasChildNodes)
                        {
                            // text with arrow
                            return CommandWidgetType.TwopartButton;
                        }
                    }
                    else
                    {
                        if (node.HasChildNodes)
                        {
                            // text only
                            return CommandWidgetType.ComboButton;
                        }
                    }
                }
            }
            else if (xmlText.StartsWith("<" + ElementName.Combo) || xmlText.StartsWith("<" + ElementName.SpinCombo) ||
                     xmlText.StartsWith("<FontNameCombo") || xmlText.StartsWith("<IncSearchCombo"))
            {
                return CommandWidgetType.SpinCombo;
            }
            else if (xmlText.StartsWith("<" + ElementName.Spin))
            {
                return CommandWidgetType.Spin;
            }
            else if (xmlText.StartsWith("<" + ElementName.Gallery))
            {
                return CommandWidgetType.Gallery;
            }

            else if (string.IsNullOrEmpty(command.Actor) == false)
            {
                // text with arrow
                return CommandWidgetType.TwopartButton;
            }
            else
            {
                // text only
                return CommandWidgetType.ComboButton;
            }

            return CommandWidgetType.FlatButton;
        }

        /// <summary>
        /// Icon for panel items in the tool box tree; non-panel types get none.
        /// </summary>
        private Image GetPanelStyleImage(ToolBoxTreeItemType type)
        {
            switch (type)
            {
                case ToolBoxTreeItemType.Grid:
                    return Engine.ImageManager.GetImage("sm_gridpanel.png");
                case ToolBoxTreeItemType.HorizLinear:
                    return Engine.ImageManager.GetImage("sm_horizlinear.png");
                case ToolBoxTreeItemType.VertLinear:
                    return Engine.ImageManager.GetImage("sm_vertlinear.png");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Small style icon for command rows, read from the skin dictionary. Flat buttons and
        /// galleries get none, and every call creates a new Image.
        /// </summary>
        Image GetWidgetStyleImage(CommandWidgetType type)
        {
            BitmapSource imageSource = null;
            switch (type)
            {
                case CommandWidgetType.FlatButton:
                    break;
                case CommandWidgetType.ComboButton:
                    imageSource = Engine.SkinManager.Dic["_List.Item.Command.ComboButton"] as BitmapSource;
                    break;
                case CommandWidgetType.TwopartButton:
                    imageSource = Engine.SkinManager.Dic["_List.Item.Command.TwoPartButton"] as BitmapSource;
                    break;
                case CommandWidgetType.Spin:
                    imageSource = Engine.SkinManager.Dic["_List.Item.Command.Spin"] as BitmapSource;
                    break;
                case CommandWidgetType.SpinCombo:
                    imageSource = Engine.SkinManager.Dic["_List.Item.Command.SpinCombo"] as BitmapSource;
                    break;
                case CommandWidgetType.Gallery:
                    break;

                default:
                    break;
            }
            if (imageSource != null)
            {
                return (new Image(Engine, imageSource));
            }
            return null;
        }

        /// <summary>
        /// Tag of each command row. It pairs the Command with its widget form, which is computed
        /// once when the list is built and read by the button and shortcut logic.
        /// </summary>
        private class CommandListItemData
        {
            public Command Command { get; private set; }
            public CommandWidgetType Type { get; private set; }

            public CommandListItemData(Command command, CommandWidgetType type)
            {
                Command = command;
                Type = type;
            }
        }

        /// <summary>
        /// Tag of each tree item. The Guid links the item to its XML node. Each constructor sets
        /// one type field and leaves the other None, which tells tool box items from tool bar
        /// items. MaxChildCount 0 means no capacity check.
        /// </summary>
        private class TreeItemData
        {
            public string Guid { get; private set; }
            public int MaxChildCount { get; set; }
            public ToolBoxTreeItemType ToolBoxTreeItemType { get; set; }
            public ToolBarTreeItemType ToolBarTreeItemType { get; set; }
            /// <summary>
            /// ID of the menu tab, compared with the main frame's selected tab ID for
            /// auto-selection.
            /// </summary>
            public string MenuTabId { get; set; }
            //MenuTab_Custom과 Linked Toolbox는 스킨을 바꾸어도 연관관계가 끊어지면 안 된다. / A relation of MenuTab_Custom and LinkedToolbox should not be vanished when skin was changed.
            public string LinkedToolBoxId { get; set; }

            public TreeItemData(string guid, ToolBoxTreeItemType type)
            {
                Guid = guid;
                ToolBoxTreeItemType = type;
                ToolBarTreeItemType = ToolBarTreeItemType.None;
            }
            public TreeItemData(string guid, ToolBarTreeItemType type)
            {
                Guid = guid;
                ToolBoxTreeItemType = ToolBoxTreeItemType.None;
                ToolBarTreeItemType = type;
            }
        }

        /// <summary>
        /// Reads a Caption property of type string by reflection, so any widget type with such a
        /// property works; other widgets give null.
        /// </summary>
        private string GetCaption(Widget widget)
        {
            return ReflectionUtil.GetProperty(widget, "Caption") as string;
        }

        /// <summary>
        /// Reads an Image property by reflection; other widgets give null.
        /// </summary>
        private Image GetImage(Widget widget)
        {
            return ReflectionUtil.GetProperty(widget, "Image") as Image;
        }

        /// <summary>
        /// Moves the selection one row down unless the last row is selected, so repeated adds walk
        /// through the list.
        /// </summary>
        private void SelectNextCommand(List commandList)
        {
            if (commandList.SelectedIndex < commandList.ItemsCount - 1)
            {
                commandList.SelectedIndex++;
            }
        }
        #endregion
    }
}
