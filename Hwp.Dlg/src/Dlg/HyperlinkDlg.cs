/*
 * Edits the parameters of one hyperlink: Initialize reads the items present in the parameter set
 * `Set`, the Init methods build three tabs (web address, existing file or new document on the URL
 * tab; a document and a place inside it on the document tab; a mail address on the email tab), and
 * OnClosing writes the chosen target back into `Set` when the dialog closes with a true result.
 * OnInitDialog fixes the call order: the tab initializers read the tab index that InitializeCtrl
 * chooses from the loaded Category and ActionMode. The event handlers share the fields DisplayText
 * and hyperlinkTextChanged. Together these decide whether a newly chosen target may overwrite the
 * link text. Every handler ends by recomputing whether OK is enabled. The static recent folders
 * and filter index live in statics, so every instance of the dialog shares them.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using System.Diagnostics;
using HwpEngineWrapper;
using System.Text;
using TextChangedEventHandler = System.Windows.Controls.TextChangedEventHandler;
using TextChangedEventArgs = System.Windows.Controls.TextChangedEventArgs;

namespace Hwp.Dlg
{
    /// <summary>
    /// The members Set, Engine, Find, Caption, Help, DialogResult and GetHandle are not declared in
    /// this class and come from the ParameterSetDlg base; all results leave the dialog through Set
    /// item ids.
    /// </summary>
    [SecurityCritical]
    sealed class HyperlinkDlg : ParameterSetDlg
    {
        // Controls
        public Talretec.Controls.Widgets.Edit hyperlinkText;
        /// <summary>
        /// Its SelectedIndex is compared against HyperlinkTypeIndex values, so the tab order in the
        /// layout must stay URL, document, email.
        /// </summary>
        public Tab HyperlinkTypeTab;
        /// <summary>
        /// Loaded from Set item 2 in Initialize; OnOK and OnCancel write the selected tab index to
        /// that same item.
        /// </summary>
        public int HyperlinkTypeTabIndex;
        /// <summary>
        /// Hidden together with its label for the two revision action modes.
        /// </summary>
        public Edit hyperlinkTooltip;
        
        // Variables
        string DisplayText = "";
        /// <summary>
        /// Written back unchanged unless the tooltip edit changes it; an absent Set item leaves it
        /// empty.
        /// </summary>
        string TooltipText = "";
        /// <summary>
        /// The link target. Initialize loads it from Set. OnClosing rebuilds it from the active tab
        /// as a URL with a scheme, a file path, a document path or an empty string for the current
        /// document, or a mailto string.
        /// </summary>
        string FilePath = "";
        /// <summary>
        /// Starting folder for the existing-file dialog; it is saved after every open attempt,
        /// confirmed or not, and is shared by all instances.
        /// </summary>
        public static string ExistFileDlgRecentFolder = string.Empty;
        /// <summary>
        /// Starting folder for the new-document save dialog, updated the same way after every
        /// attempt.
        /// </summary>
        public static string NewFileDlgRecentFolder = string.Empty;
        /// <summary>
        /// Starting folder for the document-tab open dialog; it is not updated when the chosen file
        /// is already in the combo.
        /// </summary>
        public static string ExistHwpDlgRecentFolder = string.Empty;
        /// <summary>
        /// Assigned only in OnClosing: the caption of a non-top-of-document node under the
        /// top-of-document branch, otherwise empty.
        /// </summary>
        string ObjectName = "";
        /// <summary>
        /// On load, the tree node to preselect in UpdateDocumentTree; on close, the Tag of the
        /// chosen node, or 0 when the target is not a node.
        /// </summary>
        int InstanceID;
        /// <summary>
        /// Holds a HyperlinkFileType value. In modify modes it picks the starting tab, and
        /// OnClosing overwrites it from the tab and radio that were used.
        /// </summary>
        int Category = 0;
        /// <summary>
        /// A non-empty Command marks an existing link, which Initialize turns into one of the two
        /// modify modes.
        /// </summary>
        string Command;
        /// <summary>
        /// Stays at insert unless the HYPERLINKTYPE item is present in Set, even when Command is
        /// non-empty.
        /// </summary>
        HyperlinkActionMode ActionMode = HyperlinkActionMode.HYPERLINK_INSERT_ACTION;
        /// <summary>
        /// Derived in OnClosing from the branch of the chosen tree node; -1 and -2 are reset to 0
        /// before writing.
        /// </summary>
        int TargetType;
        /// <summary>
        /// Holds a HyperLinkCreateType value; -1 leaves all three open radios unchecked, and any
        /// other unknown value checks the current-tab radio.
        /// </summary>
        int OpenType = 0;
        /// <summary>
        /// Set to 1 only by the remove button; it suppresses every recent-list addition in
        /// OnClosing and is written back to Set.
        /// </summary>
        int NoLink = 0;
        /// <summary>
        /// Zero means a plain hyperlink; any other value selects the revision insert or modify
        /// mode.
        /// </summary>
        int HyperlinkType;

        // Enums
        enum HyperlinkTypeIndex
        {
            /// <summary>
            /// Tab positions; the URL tab also holds the existing-file and new-document radios, so
            /// the tab alone does not fix the Category.
            /// </summary>
            HYPERLINK_URL_TAB = 0,
            HYPERLINK_DOCUMENT_TAB = 1,
            HYPERLINK_EMAIL_TAB = 2,
        };

        /// <summary>
        /// Category values; existing-file and new-document links both close with
        /// HYPERLINK_EXIST_FILE_ITEM.
        /// </summary>
        enum HyperlinkFileType
        {
            HYPERLINK_DOCUMENT_ITEM = 0,
            HYPERLINK_WEB_ITEM = 1,
            HYPERLINK_EMAIL_ITEM = 2,
            HYPERLINK_EXIST_FILE_ITEM = 3,
        };

        /// <summary>
        /// OpenType values, matched one to one with the three open radios on the document tab.
        /// </summary>
        enum HyperLinkCreateType
        {
            HYPERLINK_CURRENT_TAB = 0,
            HYPERLINK_NEW_TAB = 1,
            HYPERLINK_NEW_WINDOW = 2,
        };

        /// <summary>
        /// Tags of grouping nodes in the document tree; IsHwpObjectRoot treats all six as unusable
        /// targets, and FindTargetType stops walking up at HYPERLINK_INSTANCEID_DOCUMENT.
        /// </summary>
        enum HyperlinkInstanceObject
        {
            HYPERLINK_INSTANCEID_DOCUMENT = 1,
            HYPERLINK_INSTANCEID_TOPOFDOC = 2,
            HYPERLINK_INSTANCEID_HEADER = 3,
            HYPERLINK_INSTANCEID_FOOTER = 4,
            HYPERLINK_INSTANCEID_TABLE = 5,
            HYPERLINK_INSTANCEID_PICTURE = 6,
        };

        /// <summary>
        /// Keys into Set used with ItemExist, GetString, GetInt, SetString and SetInt; the tab
        /// index uses the separate literal key 2.
        /// </summary>
        enum HyperlinkDataIndex
        {
            DATA_ID_HYPERLINK_DISPLAYTEXT = 28672,
            DATA_ID_HYPERLINK_COMMAND = 28673,
            DATA_ID_HYPERLINK_NO_HYPERLINK = 28674,
            DATA_ID_HYPERLINK_SELECTED_SO = 28675,
            DATA_ID_HYPERLINK_FILEPATH = 28677,
            DATA_ID_HYPERLINK_OBJECTNAME = 28678,
            DATA_ID_HYPERLINK_INSTANCEID = 28679,
            DATA_ID_HYPERLINK_CATEGORY = 28680,
            DATA_ID_HYPERLINK_OPENTYPE = 28681,
            DATA_ID_HYPERLINK_TARGETTYPE = 28682,
            DATA_ID_HYPERLINK_CURRENTDOCUMENT = 28683,
            DATA_ID_HYPERLINK_OPENSEPARATEDOCUMENT = 28684,
            DATA_ID_HYPERLINK_TOOLTIP = 28685,
            DATA_ID_HYPERLINK_HYPERLINKTYPE = 28686,
        };

        /// <summary>
        /// Filter index that the document-tab open dialog starts with, saved after a dialog that
        /// ends without an early return.
        /// </summary>
        static public int ExistHwpDlgRecentFilter = 1;

        // Constants
        const int RecentItemCount = 9;
        /// <summary>
        /// Passed as the second argument of every SetInt call in this class.
        /// </summary>
        const int DLG_DATA = 5;
        /// <summary>
        /// Base for the header, footer, table and picture target types, which become 1, 2, 3 and 4
        /// in OnClosing.
        /// </summary>
        const int HYPERLINKTARGETTYPE_REFTARGET = 1;

        // controls (not declared in XML)
        public Radio Url;
        /// <summary>
        /// Recent web addresses, shown newest first because each stored entry is inserted at index
        /// 0.
        /// </summary>
        public Combo WebAddress;
        public Button WebBrowser;
        public Radio ExistFile;
        /// <summary>
        /// Made editable only when the PrivateLabel option equals 12, which is also the only case
        /// where its editing text is read without a selection.
        /// </summary>
        public Combo ExistFilePath;
        public Button ExistFileOpen;
        /// <summary>
        /// Converts the existing-file path to a relative one; it shares its handler with
        /// NewFileConvertPath, and the checked radio decides which path is converted.
        /// </summary>
        public Button ExistFileConvertPath;
        public Radio NewDocument;
        public Edit NewDocumentPath;
        public Button NewDocumentOpen;
        public Check NewDocumentEditNow;
        public Button NewFileConvertPath;
        /// <summary>
        /// The current-document string is inserted first, so it always ends up as the last combo
        /// entry.
        /// </summary>
        public Combo HwpFileName;
        public Button HwpFileOpen;
        public Radio OpenCurrentTab;
        public Radio OpenNewTab;
        public Radio OpenNewWindow;
        /// <summary>
        /// Rebuilt by UpdateDocumentTree whenever the chosen document changes; each node's Tag
        /// holds an int instance id.
        /// </summary>
        public TreeView HwpFileTreeView;
        public Button HwpFileConvertPath;
        public Edit EmailAddress;
        public Edit EmailSubject;
        /// <summary>
        /// Stored mail links, which may include a "?subject=" part that the handlers split off.
        /// </summary>
        public List EmailList;
        public Button RemoveEmail;
        /// <summary>
        /// Visible only in the modify modes; InitializeCtrl collapses it when inserting.
        /// </summary>
        public Button noLinkBtn;

        /// <summary>
        /// True once the link text is non-empty. While it is false and DisplayText is empty, the
        /// handlers may fill the link text from the chosen target.
        /// </summary>
        bool hyperlinkTextChanged = false; 
        /// <summary>
        /// When 1, the link text is disabled, OK does not require it, and OnClosing keeps the
        /// DisplayText loaded from Set.
        /// </summary>
        public int selectedSO;

        // Functions
        public HyperlinkDlg(Engine engine)
            : base(engine, "hwp_hyperlink_dlg.xml")
        {
            // OnClosing collects the results, so it must stay attached until the dialog closes
            // with a true result.
            this.Closing += new System.ComponentModel.CancelEventHandler(OnClosing);
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate over the same method and instance compares equal to the one added in
            // the constructor, so this detaches it.
            this.Closing -= new System.ComponentModel.CancelEventHandler(OnClosing);
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Must run before InitializeCtrl, which reads DisplayText, ActionMode, Category and
            // selectedSO.
            Initialize();
            
            // Finds HyperlinkTypeTab and may change its SelectedIndex; every later initializer
            // reads that index.
            InitializeCtrl();

            // When the document tab is active at this point, UpdateConvertButton inside this call
            // meets a null HwpFileConvertPath and returns without changing anything.
            InitializeFileTab();
            // May switch to the document tab when a modify-mode FilePath is present, and must run
            // before UpdateDocumentTree, which needs HwpFileName and HwpFileTreeView.
            InitializeDocumentTab();
            InitializeEmailTab();
            // Fills the tree for the document currently chosen in HwpFileName.
            UpdateDocumentTree();
            // Runs last because it reads controls from all three tabs.
            UpdateOkBtn();

            // InitializeCtrl collapses the web and email tab items under this same condition.
            if (Engine.Framework.IsOption("DisableOnlineService"))
            {
                if (Engine.Framework.GetOption("PrivateLabel") != 12 && Engine.Framework.GetOption("PrivateLabel") != 14)
                {
                    // Clamps the selection away from the collapsed email tab: an index of 2
                    // becomes 1 (document), while 0 and 1 stay as they are.
                    HyperlinkTypeTab.SelectedIndex = Math.Min(HyperlinkTypeTab.SelectedIndex, 1);
                }
            }
        }

        /// <summary>
        /// Reads each item only when Set contains it, so absent items keep the field defaults, then
        /// sets the caption, help page and OK text from ActionMode.
        /// </summary>
        private void Initialize()
        {
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_DISPLAYTEXT))
                DisplayText = Set.GetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_DISPLAYTEXT);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TOOLTIP))
                TooltipText = Set.GetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TOOLTIP);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_FILEPATH))
                FilePath = Set.GetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_FILEPATH);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_INSTANCEID))
                InstanceID = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_INSTANCEID);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_CATEGORY))
                Category = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_CATEGORY);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TARGETTYPE))
                TargetType = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TARGETTYPE);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_OPENTYPE))
                OpenType = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_OPENTYPE);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_COMMAND))
                Command = Set.GetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_COMMAND);
            if (Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_HYPERLINKTYPE))
            {
                HyperlinkType = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_HYPERLINKTYPE);
                // Command is read above, so the mode test sees it: type 0 with Command "x" gives
                // HYPERLINK_MODIFY_ACTION; type 1 with an empty Command gives
                // REVISION_HYPERLINK_INSERT_ACTION.
                if (HyperlinkType == 0)
                {
                    if (Command != null && Command.Length > 0)
                        ActionMode = HyperlinkActionMode.HYPERLINK_MODIFY_ACTION;
                }
                else
                {
                    if (Command != null && Command.Length > 0)
                        ActionMode = HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION;
                    else
                        ActionMode = HyperlinkActionMode.REVISION_HYPERLINK_INSERT_ACTION;
                }
            }
            // Read on its own; it affects the link text edit, the OK rule and OnClosing.
            if(Set.ItemExist((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_SELECTED_SO))
                selectedSO = Set.GetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_SELECTED_SO);

            // Insert mode keeps the caption and OK text from the layout; the two modify modes also
            // relabel the OK button.
            if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION)
            {
                Caption = Engine.StringManager.GetString("IDS_HYPERLINK_MODIFY", false);
                (this.Find("IDC_Ok", true) as Button).Caption = Engine.StringManager.GetString("IDS_MODIFY", false);
            }
            else if (ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_INSERT_ACTION)
            {
                Caption = Engine.StringManager.GetString("IDS_FIELD_NAME_REVISION_HYPERLINK", false);
                Help = "/Insert/proofreadmark/proofreadmark(connect).htm";
            }
            else if (ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
            {
                Caption = Engine.StringManager.GetString("IDS_REVISIONHYPERLINK_MODIFY", false);
                Help = "/Insert/proofreadmark/proofreadmark(connect).htm";
                (this.Find("IDC_Ok", true) as Button).Caption = Engine.StringManager.GetString("IDS_MODIFY", false);
            }
            
            // Read after the other items, from the key that OnOK and OnCancel fill.
            if (Set.ItemExist(2))
                HyperlinkTypeTabIndex = Set.GetInt(2);
        }

        /// <summary>
        /// Finds the shared controls, loads the text and tooltip, and hides whatever the action
        /// mode or the options rule out.
        /// </summary>
        private void InitializeCtrl()
        {
            // The remove button's handler sets NoLink and closes through the base OK.
            noLinkBtn = this.Find("IDC_Remove", true) as Button;
            noLinkBtn.Commanding += new EventHandler(noLinkBtn_Commanding);

            hyperlinkText = this.Find("IDC_HYPERLINK_TEXT", true) as Edit;
            hyperlinkText.Text = DisplayText;
            // Preloaded text counts as user text, so choosing a target later does not replace it.
            if (DisplayText.Length > 0)
                hyperlinkTextChanged = true;
            // Attached after the initial text is set, so loading DisplayText does not run the
            // handler.
            hyperlinkText.TextChanged += new TextChangedEventHandler(hyperlinkText_TextChanged);
            // With selectedSO equal to 1 the display text cannot be edited, and OnClosing does not
            // read it back.
            if (selectedSO == 1)
                hyperlinkText.IsEnabled = false;

            hyperlinkTooltip = this.Find("IDC_HYPERLINK_TOOLTIP", true) as Edit;
            hyperlinkTooltip.Text = TooltipText;

            // The revision modes collapse the tooltip row, but OnClosing still writes TooltipText
            // from the hidden edit.
            if (ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION ||
                ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_INSERT_ACTION)
            {
                Label label = this.Find("IDC_LABEL_HYPERLINK_TOOLTIP", true) as Label;
                if(label != null)
                    label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                hyperlinkTooltip.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }

            HyperlinkTypeTab = this.Find("IDC_TAB_HYPERLINK_TYPE", true) as Tab;
            HyperlinkTypeTab.Commanding += new System.EventHandler(HyperlinkTypeTab_Commanding);

            // Both existing-file and web links open on the URL tab. Category 0, the default, opens
            // the document tab.
            if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
            {
                if (Category == (int)HyperlinkFileType.HYPERLINK_EXIST_FILE_ITEM)
                    HyperlinkTypeTab.SelectedIndex = (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB;
                else if(Category == (int)HyperlinkFileType.HYPERLINK_WEB_ITEM)
                    HyperlinkTypeTab.SelectedIndex = (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB;
                else if(Category == (int)HyperlinkFileType.HYPERLINK_DOCUMENT_ITEM)
                    HyperlinkTypeTab.SelectedIndex = (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB;
                else if (Category == (int)HyperlinkFileType.HYPERLINK_EMAIL_ITEM)
                    HyperlinkTypeTab.SelectedIndex = (int)HyperlinkTypeIndex.HYPERLINK_EMAIL_TAB;
            }
            else
            {
                // Only an existing link can be removed, so insert modes hide the button.
                noLinkBtn.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
            
            // Hides the web and email tabs under the same condition that OnInitDialog uses to move
            // the selection off the email tab.
            if (Engine.Framework.IsOption("DisableOnlineService"))
            {
                if (Engine.Framework.GetOption("PrivateLabel") != 12 && Engine.Framework.GetOption("PrivateLabel") != 14)
                {
                    {
                        TabItem item = this.Find("IDC_TAB_WEB", true) as TabItem;
                        if (item != null)
                            item.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    }
                    {
                        TabItem item = this.Find("IDC_TAB_EMAIL", true) as TabItem;
                        if (item != null)
                            item.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a tab switch. When no text was loaded or typed it clears the link text, which
        /// makes the TextChanged handler reset hyperlinkTextChanged. An empty text is then refilled
        /// from the new tab's current choice.
        /// </summary>
        private void HyperlinkTypeTab_Commanding(object sender, EventArgs e)
        {
            if (DisplayText.Length == 0 && !hyperlinkTextChanged)
                hyperlinkText.Text = "";

            if(hyperlinkText.Text == "")
            {
                if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
                {
                    TreeViewItem treeitem = HwpFileTreeView.SelectedItem;
                    if (treeitem != null)
                    {
                        if (treeitem.Tag != null)
                        {
                            // Grouping nodes are not targets, so their captions are never copied
                            // into the link text.
                            bool isRootItem = this.IsHwpObjectRoot((int)treeitem.Tag);

                            if (!isRootItem)
                            {
                                hyperlinkText.Text = treeitem.Caption;
                            }
                        }
                    }
                }                     
                else if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_EMAIL_TAB)
                {
                    if(this.EmailList.SelectedItem != null)
                    {
                        hyperlinkText.Text = this.EmailList.SelectedItem.Caption;
                    }
                    else
                    {
                        if (EmailAddress.Text.Length > 0)
                        {
                            hyperlinkText.Text = "mailto:" + EmailAddress.Text;

                            if (EmailSubject.Text.Length > 0)
                                hyperlinkText.Text += "?subject=" + EmailSubject.Text;
                        }

                    }
                }
            }

            UpdateOkBtn();
        }

        /// <summary>
        /// Clearing the text also forgets DisplayText, so later target choices may fill the link
        /// text again.
        /// </summary>
        private void hyperlinkText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Edit defaultCombo = sender as Edit;
            // The handler is attached only to hyperlinkText, so the sender is that Edit.
            if (defaultCombo.Text.Length == 0)
            {
                hyperlinkTextChanged = false;
                this.DisplayText = "";
            }
            else
                hyperlinkTextChanged = true;

            UpdateOkBtn();
        }

        /// <summary>
        /// Enables a convert button only when the active document has a saved path, because a
        /// relative path needs a base; the email tab changes nothing here.
        /// </summary>
        private void UpdateConvertButton()
        {
            // An unsaved active document has an empty path, so bActiveDoc starts as false and no
            // convert button is enabled.
            bool bActiveDoc = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker().GetDocumentPath().Length > 0 ? true : false;

            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
            {
                // Returns when the controls are not yet found, for example when the call comes
                // from InitializeFileTab before NewDocumentPath exists.
                if (ExistFileConvertPath == null || ExistFilePath == null || NewDocumentPath == null)
                    return;

                if (ExistFile.IsChecked == true)
                {
                    // The path comes from GetComboText, so either typed text or the selected entry
                    // counts.
                    bActiveDoc &= IsValidControl(ExistFilePath);
                    ExistFileConvertPath.IsEnabled = bActiveDoc;
                }
                else if (NewDocument.IsChecked == true)
                {
                    bActiveDoc &= NewDocumentPath.Text.Length > 0;
                    NewFileConvertPath.IsEnabled = bActiveDoc;
                }
                else
                {
                    bActiveDoc = false;
                }
            }
            else if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
            {
                // HwpFileConvertPath is found only in InitializeDocumentTab, so earlier calls stop
                // here.
                if (HwpFileConvertPath == null || HwpFileName == null)
                    return;

                bActiveDoc &= IsValidControl(HwpFileName);
                HwpFileConvertPath.IsEnabled = bActiveDoc;
            }
        }

        //Url 인터넷 주소
        private void InitializeFileTab()
        {
            //URL Part
            Url = this.Find("IDC_RADIO_URL", true) as Radio;
            // Builds the URL tab: fills the web and existing-file combos from the recent lists,
            // preselects the loaded target in modify mode, and finds the new-document controls.
            Url.Commanding += new System.EventHandler(Url_Commanding);
            WebAddress = this.Find("IDC_COMBO_URL", true) as Combo;
            WebAddress.Commanding += new System.EventHandler(WebAddress_Commanding);
            // WebAddress_TextChanged can rewrite the combo text; see that handler for why it does
            // not loop.
            WebAddress.TextChanged += new TextChangedEventHandler(WebAddress_TextChanged);

            // The recent lists come back oldest first: the loops trim from index 0, and inserting
            // each item at index 0 reverses the order.
            HwpDlgRecentManager recentmgr = Engine.RecentManager as HwpDlgRecentManager;
            List<string> urlItem = recentmgr.GetItem("Hyperlink", "WebAddress");

            if (urlItem.Count > RecentItemCount)
            {
                // Removes the oldest entries from both the stored recent list and the local copy,
                // so index 0 stays the oldest entry.
                for (int i = 0; i < urlItem.Count - RecentItemCount; i++)
                {
                    recentmgr.DeleteItem("Hyperlink", "WebAddress", urlItem[0]);
                    urlItem.RemoveAt(0);
                }
            }

            int urlSelIndex = -1;
            foreach (string item in urlItem)
            {
                // Entries longer than 2000 characters raise the combo's MaxLength to their own
                // length, so they display whole.
                if(item.Length > 2000)
                {
                    WebAddress.MaxLength = item.Length;
                }
                WebAddress.Insert(0, new Data(item));
                // The tab index here is the one InitializeCtrl chose from Category.
                if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
                {
                    if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                        ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
                    {
                        if (FilePath.Equals(item, StringComparison.OrdinalIgnoreCase))
                        {
                            // Maps a list position to a combo position after the reversal. For the
                            // list [a, b, c] with FilePath "b", IndexOf is 1, giving 3 - 1 - 1 =
                            // 1, and combo entry 1 is b.
                            urlSelIndex = urlItem.Count - urlItem.IndexOf(item) - 1;
                        }
                    }   
                }
            }
            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
            {
                if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                    ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
                {
                    if (urlSelIndex != -1)
                        WebAddress.SelectedIndex = urlSelIndex;
                    // A loaded web address that is not in the recent list is added at the top and
                    // selected, and the URL radio is checked so the loaded link shows as a web
                    // link.
                    if (Category == (int)HyperlinkFileType.HYPERLINK_WEB_ITEM)
                    {
                        if (WebAddress.GetItemIndex(FilePath) == -1)
                        {
                            if(FilePath.Length > 2000)
                            {
                                WebAddress.MaxLength = FilePath.Length;
                            }
                            WebAddress.Insert(0, new Data(FilePath));
                            WebAddress.SelectedIndex = 0;
                        }
                        Url.IsChecked = true;
                    }
                }
            }
            WebBrowser = this.Find("IDC_OPEN_WEBBROWSER", true) as Button;
            WebBrowser.Commanding += new System.EventHandler(WebBrowser_Commanding);

            //ExistFile Part
            ExistFile = this.Find("IDC_RADIO_EXISTFILE", true) as Radio;
            ExistFile.Commanding += new System.EventHandler(ExistFile_Commanding);
            ExistFilePath = this.Find("IDC_COMBO_EXISTFILE", true) as Combo;
            ExistFilePath.Commanding += new System.EventHandler(ExistFilePath_Commanding);
            // The option value 12 turns on free typing in the existing-file combo and re-checks
            // the buttons on every keystroke.
            if (Engine.Framework.GetOption("PrivateLabel") == 12)
            {
                ExistFilePath.TextChanged += new System.Windows.Controls.TextChangedEventHandler(ExistFilePath_TextChanged);
                // control의 editable 설정
                ExistFilePath.IsEditable = true;
            }

            List<string> existfileItem = recentmgr.GetItem("Hyperlink", "ExistFile");

            if (existfileItem.Count > RecentItemCount)
            {
                for (int i = 0; i < existfileItem.Count - RecentItemCount; i++)
                {
                    recentmgr.DeleteItem("Hyperlink", "ExistFile", existfileItem[0]);
                    existfileItem.RemoveAt(0);
                }
            }

            // Uses the same reversed-index mapping as the web list; an empty FilePath never
            // matches.
            int existSelIndex = -1;
            foreach (string item in existfileItem)
            {
                ExistFilePath.Insert(0, new Data(item));
                if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
                {
                    if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                        ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
                    {
                        if (FilePath.Length > 0)
                        {
                            if (FilePath.Equals(item, StringComparison.OrdinalIgnoreCase))
                            {
                                existSelIndex = existfileItem.Count - existfileItem.IndexOf(item) - 1;
                            }
                        }
                    }
                }
            }
            if (existSelIndex != -1)
                ExistFilePath.SelectedIndex = existSelIndex;
            // A loaded existing-file link is appended at the end and selected, whether or not the
            // recent list already held it.
            if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
            {
                if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
                {
                    if (FilePath.Length > 0)
                    {                        
                        if (Category == (int)HyperlinkFileType.HYPERLINK_EXIST_FILE_ITEM)
                        {
                            ExistFilePath.Add(new Data(FilePath));
                            ExistFilePath.SelectedIndex = ExistFilePath.Count - 1;
                            ExistFile.IsChecked = true;
                        }
                    }
                }
            }
            
            ExistFileOpen = this.Find("IDC_BUTTON_EXISTFILE_OPEN", true) as Button;
            ExistFileOpen.Commanding += new System.EventHandler(ExistFileOpenBtn_Commanding);

            ExistFileConvertPath = this.Find("IDC_EXISTFILE_CONVERTPATH", true) as Button;
            ExistFileConvertPath.Commanding += new System.EventHandler(ExistFileConvertPath_Commanding);

            //NewFile Part
            NewDocument = this.Find("IDC_RADIO_NEWFILE", true) as Radio;
            NewDocument.Commanding += new System.EventHandler(NewDocument_Commanding);
            NewDocumentPath = this.Find("IDC_EDIT_NEWDOCUMENT_PATH", true) as Edit;
            NewDocumentOpen = this.Find("IDC_BUTTON_NEWDOCUMENT_OPEN", true) as Button;
            NewDocumentOpen.Commanding += new System.EventHandler(NewDocumentOpenBtn_Commanding);
            NewDocumentEditNow = this.Find("IDC_CHECK_EDITNOW", true) as Check;
            NewFileConvertPath = this.Find("IDC_NEWFILE_CONVERTPATH", true) as Button;
            // Both convert buttons share one handler, which checks the radios to pick the path.
            NewFileConvertPath.Commanding += new System.EventHandler(ExistFileConvertPath_Commanding);

            // At this point the document-tab controls do not exist yet, so on the document tab
            // this returns without changes.
            UpdateConvertButton();

            // Falls back to the URL radio when nothing was preselected; the new-document radio is
            // never preselected.
            if (Url.IsChecked == false &&
                ExistFile.IsChecked == false)
                Url.IsChecked = true;
        }

        private void Url_Commanding(object sender, EventArgs e)
        {
            // Switching to the web radio changes which control UpdateOkBtn validates.
            UpdateOkBtn();
        }
        /// <summary>
        /// Choosing a web address copies it into the link text unless the user has typed there.
        /// </summary>
        private void WebAddress_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
            {
                string strtemp = combo.Text;
                if (strtemp.Length > 0 && !this.hyperlinkTextChanged)
                    hyperlinkText.Text = strtemp;
            }
            UpdateOkBtn();
        }

        private void WebAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            if (combo.Text.IndexOf("www.") == 0
                        && !combo.Text.Contains("http://"))
            {
                combo.Text = "http://" + combo.Text;
                combo.Select(combo.Text.Length, combo.Text.Length);
            }
            // the default text set in the associate string.
            string strtemp = combo.Text;

            // Unlike most handlers, this does not check DisplayText, so a loaded display text is
            // replaced when hyperlinkTextChanged is false.
            if (!this.hyperlinkTextChanged)
                hyperlinkText.Text = strtemp;           


            UpdateOkBtn();
        }

        private void WebBrowser_Commanding(object sender, EventArgs e)
        {
            // Text is read through the ITalretecTextable interface, which may resolve to a different
            // member than the Combo's own Text.
            ITalretecTextable combo = WebAddress;

            try
            {
                if(combo.Text != null && combo.Text.Length > 0)
                {
                    string strurl = combo.Text;

                    if(strurl.Contains("http") || strurl.Contains("https"))
                    {
                        System.Diagnostics.Process.Start(strurl);
                    }
                    else
                    {
                        strurl = strurl.Insert(0, "https://");
                        System.Diagnostics.Process.Start(strurl);
                    }
                }
                else
                {
                    System.Diagnostics.Process.Start("https://www.wordprocessor.example");
                }
            }
            catch
            {
                System.Diagnostics.Process.Start("https://www.wordprocessor.example");
            }
        }

        private void ExistFile_Commanding(object sender, EventArgs e)
        {
            // Selecting the existing-file radio switches which convert button and path rule apply.
            UpdateConvertButton();
            UpdateOkBtn();
        }

        /// <summary>
        /// Derives the link text from the chosen file's name without its extension, so
        /// "C:\docs\report.txt" gives "report". Quotes added for the option value 12 are removed
        /// first, and path errors leave the link text unchanged.
        /// </summary>
        private void ExistFilePath_Commanding(object sender, EventArgs e)
        {
            if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
            {
                string strPath = null;

                if (ExistFilePath.SelectedIndex != -1)
                    strPath = ExistFilePath.GetSelectedItem().Caption;
                else if (Engine.Framework.GetOption("PrivateLabel") == 12)
                    strPath = ExistFilePath.EditingText;

                if(strPath != null && strPath != string.Empty)
                {
                    // Removes the quotes that ExistFileOpenBtn_Commanding adds around paths when
                    // the option value is 12.
                    strPath = SplitExistFile(strPath);
                    try
                    {
                        FileInfo fileInfo = new FileInfo(strPath);
                        if (fileInfo.Extension == "")
                            hyperlinkText.Text = fileInfo.Name;
                        else
                            hyperlinkText.Text = fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf(fileInfo.Extension));
                    }
                    catch
                    { }
                }
            }
            UpdateConvertButton();
            UpdateOkBtn();
        }

        /// <summary>
        /// Attached only when the option value is 12, so typed paths update the convert and OK
        /// buttons at once.
        /// </summary>
        private void ExistFilePath_TextChanged(object sender, EventArgs e)
        {
            UpdateConvertButton();
            UpdateOkBtn();
        }

        /// <summary>
        /// Derives the link text from the new-document path up to its extension. Unlike the
        /// existing-file case it keeps the folder, so "C:\a\new.hwp" gives "C:\a\new".
        /// </summary>
        private void NewDocument_Commanding(object sender, EventArgs e)
        {
            if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
            {
                string strPath = NewDocumentPath.Caption;
                if (strPath != null && strPath != string.Empty)
                {
                    FileInfo fileInfo = new FileInfo(strPath);
                    if (fileInfo.Extension == "")
                        hyperlinkText.Text = fileInfo.Name;
                    else
                        hyperlinkText.Text = strPath.Substring(0, strPath.LastIndexOf(fileInfo.Extension));
                }
            }
            UpdateConvertButton();
            UpdateOkBtn();
        }

        /// <summary>
        /// Converts targetPath to a path relative to the active document through HwpEngineUtil and
        /// writes it into relativePath. It returns false for an empty target, an unsaved active
        /// document or an exception from path checks. With showMsg it also shows a message and
        /// returns false when the roots differ, so a base "C:\docs\a.hwp" and target "D:\x.hwp"
        /// fail on "C:\" against "D:\".
        /// </summary>
        bool GetRelativeAbsolutePath(string targetPath, ref string relativePath, bool showMsg = true)
        {
            if (targetPath.Length == 0)
                return false;

            HwpMarker marker = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker();

            try
            {
                if (!Path.IsPathRooted(targetPath) && !IsValidPath(targetPath) && showMsg)
                {

                    string strLocalizedMsg = Engine.StringManager.GetString("IDS_HYPERLINK_ERR_ASSOC_INCOMPLETE");
                    Engine.Framework.ShowMessageBox(strLocalizedMsg);
                    return false;
                }
            }
            catch
            {
                return false;
            }
            string sBasePath = marker.GetDocumentPath();
            if (sBasePath.Length == 0)
                return false;

            // Runs before the root check, so relativePath may be filled even when false is
            // returned; callers use it only on true.
            HwpEngineUtil.ConvertRelativeAbsolutePath(sBasePath, targetPath, ref relativePath);
                        
            string root = Path.GetPathRoot(sBasePath);
            string target_root = Path.GetPathRoot(targetPath);
            if (target_root.Length > 0 && showMsg && !target_root.Equals(root, StringComparison.OrdinalIgnoreCase))
            {
                string strLocalizedMsg = Engine.StringManager.GetString("IDS_HYPERLINK_ERR_CONVERT_ABSTOREL");
                Engine.Framework.ShowMessageBox(strLocalizedMsg);
                return false;
            }  
            return true;
        }

        /// <summary>
        /// Handles both convert buttons. The checked radio picks the source path, and the button's
        /// checked state is reset because it acts as a push button here.
        /// </summary>
        private void ExistFileConvertPath_Commanding(object sender, EventArgs e)
        {
            string strAbsPath = string.Empty;
            if (ExistFile.IsChecked == true)
            {
                if (ExistFilePath.GetSelectedItem() != null)
                    strAbsPath = ExistFilePath.GetSelectedItem().Caption;
                else
                    strAbsPath = ExistFilePath.EditingText;

                ExistFileConvertPath.IsChecked = false;
            }
            else if (NewDocument.IsChecked == true)
            {
                strAbsPath = NewDocumentPath.Text;
                NewFileConvertPath.IsChecked = false;
            }
            
            string relativePath = null;

            if (GetRelativeAbsolutePath(strAbsPath, ref relativePath, true))
            {   
                int nSelIndex = -1;
                if (ExistFile.IsChecked == true)
                {                    
                    // Replaces the selected entry at the same index so the list order stays the
                    // same; typed text without a selection is simply overwritten.
                    if (ExistFilePath.GetSelectedItem() != null)
                    {
                        nSelIndex = ExistFilePath.GetItemIndex(ExistFilePath.GetSelectedItem().Caption);
                        ExistFilePath.RemoveAt(nSelIndex);
                        ExistFilePath.Insert(nSelIndex, new Data(relativePath));
                        ExistFilePath.SelectedIndex = nSelIndex;
                    }
                    else if (ExistFilePath.EditingText.Length > 0)
                        ExistFilePath.Text = relativePath;
                }
                else if (NewDocument.IsChecked == true)
                {  
                    NewDocumentPath.Text = relativePath;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a save location for a new document. The path goes into
        /// NewDocumentPath and the link text gets the path without its extension. The folder is
        /// saved even when the dialog is cancelled.
        /// </summary>
        private void NewDocumentOpenBtn_Commanding(object sender, EventArgs e)
        {
            string strTitle = Engine.StringManager.GetString("IDS_CreateNewDocument");
            string strFilter = Engine.StringManager.GetString("IDS_HWP_FILTER");

            // The title and filter strings come from the string manager; the filter is passed to
            // FileDlg unchanged.
            FileDlg fileDlg = new FileDlg(Engine, AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, strTitle, strFilter);
            fileDlg.SetFolder(HyperlinkDlg.NewFileDlgRecentFolder);

            if (fileDlg.ShowDialog(GetHandle()))
            {
                NewDocumentPath.Text = fileDlg.GetPathName();
                UpdateConvertButton();

                if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
                {
                    string strFile = fileDlg.GetFileName();
                    FileInfo fileInfo = new FileInfo(strFile);
                    if (fileInfo.Extension == "")
                        hyperlinkText.Text = fileInfo.Name;
                    else
                        hyperlinkText.Text = strFile.Substring(0, strFile.LastIndexOf(fileInfo.Extension));
                }
            }
            HyperlinkDlg.NewFileDlgRecentFolder = fileDlg.GetFolder();
            UpdateOkBtn();
            fileDlg.Dispose();
        }

        /// <summary>
        /// Lets the user pick any existing file, appends it to the combo and selects it, and fills
        /// the link text from the file name when allowed.
        /// </summary>
        private void ExistFileOpenBtn_Commanding(object sender, EventArgs e)
        {
            FileDlg fileDlg = new FileDlg(Engine, AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);

            string strTitle = Engine.StringManager.GetString("IDS_Browse",Talretec.Controls.ContainerType.Widgets,false);

            if (!String.IsNullOrEmpty(strTitle))
                fileDlg.SetTitle(strTitle);

            fileDlg.SetFolder(HyperlinkDlg.ExistFileDlgRecentFolder);

            if (fileDlg.ShowDialog(GetHandle()))
            {
                string strFile = fileDlg.GetPathName();

                // With the option value 12 the path is stored in quotes, and SplitExistFile
                // removes them before any name parsing.
                if (Engine.Framework.GetOption("PrivateLabel") == 12)
                    strFile = "\"" + strFile + "\"";

                ExistFilePath.Add(new Data(strFile));
                ExistFilePath.SelectedIndex = ExistFilePath.Count - 1;

                if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
                {
                    // The link text uses the bare file name, while the combo keeps the full path.
                    strFile = fileDlg.GetFileName();
                    try
                    {
                        FileInfo fileInfo = new FileInfo(strFile);
                        if (fileInfo.Extension == "")
                            hyperlinkText.Text = fileInfo.Name;
                        else
                            hyperlinkText.Text = strFile.Substring(0, strFile.LastIndexOf(fileInfo.Extension));
                    }
                    catch
                    {}
                }
                UpdateConvertButton();
            }
            HyperlinkDlg.ExistFileDlgRecentFolder = fileDlg.GetFolder();
            UpdateOkBtn();
            fileDlg.Dispose();
        }

        /// <summary>
        /// Builds the document tab: a combo of recent documents with the current-document entry
        /// last, the open-type radios and the document tree. In modify mode it selects the loaded
        /// document.
        /// </summary>
        private void InitializeDocumentTab()
        {
            HwpFileName = this.Find("IDC_COMBO_FILENAME", true) as Combo;
            HwpFileName.Commanding += new System.EventHandler(HwpFileName_Commanding);

            HwpDlgRecentManager recentmgr = Engine.RecentManager as HwpDlgRecentManager;
            List<string> fileNameItem = recentmgr.GetItem("Hyperlink", "HwpFile");
            if (fileNameItem.Count > RecentItemCount)
            {
                for (int i = 0; i < fileNameItem.Count - RecentItemCount; i++)
                {
                    recentmgr.DeleteItem("Hyperlink", "HwpFile", fileNameItem[0]);
                    fileNameItem.RemoveAt(0);
                }
            }
            // Inserted at the front of the list so that the reversal places it last in the combo;
            // initindex starts there, so the current document is the default choice.
            fileNameItem.Insert(0, Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT"));
            int initindex = fileNameItem.Count - 1;

            foreach (string item in fileNameItem)
            {
                HwpFileName.Insert(0, new Data(item));
                if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                        ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
                {
                    if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
                    {
                        if (FilePath.Length > 0)
                        {
                            FileInfo fileInfo = null;
                            try
                            {
                                // A FilePath that FileInfo rejects skips the matching step for
                                // this item only; the item was already inserted above.
                                fileInfo = new FileInfo(FilePath);
                            }
                            catch
                            {
                                continue;
                            }

                            if (fileInfo.Extension.Equals(".hwp", StringComparison.OrdinalIgnoreCase) ||
                                fileInfo.Extension.Equals(".hwpx", StringComparison.OrdinalIgnoreCase))
                            {
                                if (FilePath.Equals(item, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Only .hwp and .hwpx targets are matched. Example: list
                                    // [current, x.hwp, y.hwp] with FilePath "x.hwp" gives 3 - 1 -
                                    // 1 = 1, and combo entry 1 is x.hwp.
                                    initindex = fileNameItem.Count - fileNameItem.IndexOf(item) - 1;
                                }
                            }

                            HyperlinkTypeTab.SelectedIndex = (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB;
                        }
                    }                    
                }
            }
            HwpFileName.SelectedIndex = initindex;
            if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
            {
                // When no recent entry matched, the loaded document path is added at the top and
                // selected, so a modify dialog never falls back to the current document.
                if (HwpFileName.SelectedIndex == fileNameItem.Count - 1)
                {
                    if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
                    {
                        if (FilePath.Length > 0)
                        {
                            HwpFileName.Insert(0, new Data(FilePath));
                            HwpFileName.SelectedIndex = 0;
                        }
                    }
                }
            }

            
            HwpFileOpen = this.Find("IDC_BUTTON_DOCUMENT_OPEN", true) as Button;
            HwpFileOpen.Commanding += new System.EventHandler(HwpFileOpenBtn_Commanding);

            OpenCurrentTab = this.Find("IDC_CURRENT_TAB", true) as Radio;
            OpenNewTab = this.Find("IDC_NEW_TAB", true) as Radio;
            OpenNewWindow = this.Find("IDC_NEW_WINDOW", true) as Radio;

            // Maps the loaded OpenType onto the three radios; -1 leaves all of them unchecked, and
            // OnClosing then keeps -1 unless the user checks one.
            if (OpenType == (int)HyperLinkCreateType.HYPERLINK_CURRENT_TAB)
                OpenCurrentTab.IsChecked = true;
            else if (OpenType == (int)HyperLinkCreateType.HYPERLINK_NEW_TAB)
                OpenNewTab.IsChecked = true;
            else if (OpenType == (int)HyperLinkCreateType.HYPERLINK_NEW_WINDOW)
                OpenNewWindow.IsChecked = true;
            else if (OpenType == -1) //Dameaged case
            {
                OpenCurrentTab.IsChecked = false;
                OpenNewTab.IsChecked = false;
                OpenNewWindow.IsChecked = false;
            }
            else
                OpenCurrentTab.IsChecked = true;

            // SelectedIndex was set above, so a selected item exists. The open type only applies
            // to another document, so the radios are disabled for the current document.
            bool bNotCurrentSel = !HwpFileName.GetSelectedItem().Caption.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT"));
            OpenCurrentTab.IsEnabled = bNotCurrentSel;
            OpenNewTab.IsEnabled = bNotCurrentSel;
            OpenNewWindow.IsEnabled = bNotCurrentSel;

            HwpFileTreeView = this.Find("IDC_TREE_DOCUMENT", true) as TreeView;
            HwpFileTreeView.Commanding += new System.EventHandler(HwpFileTreeView_Commanding);

            HwpFileConvertPath = this.Find("IDC_HwpDocument_CONVERTPATH", true) as Button;
            HwpFileConvertPath.Commanding += new System.EventHandler(HwpFileConvertPath_Commanding);

            // The current document cannot be converted to a relative path, so its entry keeps the
            // convert button disabled.
            bool bActiveDoc = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker().GetDocumentPath().Length > 0 ? true : false;
            if (HwpFileName.GetSelectedItem().Caption == Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT"))
                bActiveDoc = false;

            HwpFileConvertPath.IsEnabled = bActiveDoc;
        }

        /// <summary>
        /// Replaces the selected document entry with its relative form at the same data index and
        /// keeps it selected; the button's checked state is always reset.
        /// </summary>
        private void HwpFileConvertPath_Commanding(object sender, EventArgs e)
        {
            if (HwpFileName.GetSelectedItem() == null)
                return;
            string strAbsPath = HwpFileName.GetSelectedItem().Caption;
            string relativePath = null;

            if (GetRelativeAbsolutePath(strAbsPath, ref relativePath, true))
            {
                int index = HwpFileName.GetSelectedItem().DataSourceIndex;
                HwpFileName.RemoveAt(index);
                HwpFileName.Insert(index, new Data(relativePath));
                HwpFileName.SelectedIndex = index;
            }
            HwpFileConvertPath.IsChecked = false;
        }

        /// <summary>
        /// Copies the chosen node's caption into the link text unless text was loaded or typed;
        /// grouping nodes are skipped.
        /// </summary>
        private void HwpFileTreeView_Commanding(object sender, EventArgs e)
        {
            if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
            {
                TreeViewItem treeitem = HwpFileTreeView.SelectedItem;
                if (treeitem != null)
                {
                    if (treeitem.Tag != null)
                    {
                        bool isRootItem = this.IsHwpObjectRoot((int) treeitem.Tag);

                        //DATA_ID_HYPERLINK_DISPLAYTEXT maintain
                        if (!isRootItem)
                        {
                           hyperlinkText.Text = treeitem.Caption;
                        }
                    }
                }
            }

            UpdateOkBtn();
        }

        /// <summary>
        /// Recomputes the convert button and the open-type radios for the new selection, then
        /// rebuilds the tree for the chosen document.
        /// </summary>
        private void HwpFileName_Commanding(object sender, EventArgs e)
        {
            bool bActiveDoc = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker().GetDocumentPath().Length > 0 ? true : false;
            // A null selection is checked here, and the Caption accesses below depend on it.
            bool bValidCurSel = HwpFileName.GetSelectedItem() == null ? false : true;
            bActiveDoc &= bValidCurSel;
            if (bValidCurSel && HwpFileName.GetSelectedItem().Caption.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT")))
                bActiveDoc = false;
            HwpFileConvertPath.IsEnabled = bActiveDoc;

            bool bNotCurrentSel = !(bValidCurSel && HwpFileName.GetSelectedItem().Caption.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT")));
            OpenCurrentTab.IsEnabled = bNotCurrentSel;
            OpenNewTab.IsEnabled = bNotCurrentSel;
            OpenNewWindow.IsEnabled = bNotCurrentSel;
            UpdateOkBtn();
            UpdateDocumentTree();
        }

        /// <summary>
        /// Opens a document file for the document tab. A path already in the combo, compared
        /// without case, is selected and the method returns early without saving the filter or
        /// folder. A new path is inserted at the top and selected.
        /// </summary>
        private void HwpFileOpenBtn_Commanding(object sender, EventArgs e)
        {
            string strTitle = Engine.StringManager.GetString("IDS_LinkHwp");
            string strFilter = Engine.StringManager.GetString("IDS_LINKHWP_LOAD_FILTERS");
            FileDlg fileDlg = new FileDlg(Engine, AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, strTitle, strFilter);
            fileDlg.SetFolder(HyperlinkDlg.ExistHwpDlgRecentFolder);
            fileDlg.SetFilterIndex(ExistHwpDlgRecentFilter);
            if (fileDlg.ShowDialog(GetHandle()))
            {
                // A file picked here is never the current document, so the open-type radios are
                // enabled.
                OpenCurrentTab.IsEnabled = true;
                OpenNewTab.IsEnabled = true;
                OpenNewWindow.IsEnabled = true;
                UpdateConvertButton();

                for (int i = 0; i < HwpFileName.Count; ++i)
                {
                    if (HwpFileName.GetItemAt(i).Caption.Equals(fileDlg.GetPathName(), StringComparison.OrdinalIgnoreCase))
                    {
                        HwpFileName.SelectedIndex = i;
                        UpdateDocumentTree();
                        fileDlg.Dispose();
                        return;
                    }
                }
                HwpFileName.Insert(0, new Data(fileDlg.GetPathName()));
                HwpFileName.SelectedIndex = 0;
                UpdateDocumentTree();
            }
            HyperlinkDlg.ExistHwpDlgRecentFilter = fileDlg.GetFilterIndex();
            HyperlinkDlg.ExistHwpDlgRecentFolder = fileDlg.GetFolder();
            fileDlg.Dispose();
        }

        /// <summary>
        /// Builds the email tab from the stored mail links, newest first, and in modify mode splits
        /// the loaded FilePath into address and subject.
        /// </summary>
        private void InitializeEmailTab()
        {
            EmailAddress = this.Find("IDC_EDIT_EMAIL_ADDRESS", true) as Edit;
            EmailAddress.TextChanged += new TextChangedEventHandler(EmailAddress_TextChanged);
            EmailSubject = this.Find("IDC_EDIT_EMAIL_SUBJECT", true) as Edit;
            EmailSubject.TextChanged += new TextChangedEventHandler(EmailSubject_TextChanged);

            EmailList = this.Find("IDC_EDIT_RECENT_EMAIL_ADDRESS", true) as List;
            EmailList.Commanding += new System.EventHandler(EmailList_Commanding);

            HwpDlgRecentManager recentmgr = Engine.RecentManager as HwpDlgRecentManager;
            List<string> emailItem = recentmgr.GetItem("Hyperlink", "EmailAddress");
            foreach (string item in emailItem)
            {
                EmailList.Insert(0, new Data(item));
            }

            RemoveEmail = this.Find("IDC_BUTTON_REMOVE", true) as Button;
            RemoveEmail.Commanding += new System.EventHandler(RemoveEmail_Commanding);
            // The remove button starts disabled and is enabled only when a list entry is selected.
            RemoveEmail.IsEnabled = false;
            if (this.EmailList.Count == 0)
            {
                RemoveEmail.IsEnabled = false;
            }

            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_EMAIL_TAB)
            {
                if (ActionMode == HyperlinkActionMode.HYPERLINK_MODIFY_ACTION ||
                        ActionMode == HyperlinkActionMode.REVISION_HYPERLINK_MODIFY_ACTION)
                {
                    string[] Splited = FilePath.Split(new string[] { "?subject=" }, StringSplitOptions.None);

                    foreach (Data _item in this.EmailList.ItemsSource)
                    {
                        if (_item.Caption.Equals(Splited[0], StringComparison.OrdinalIgnoreCase))
                        {
                            // Setting these texts runs the email TextChanged handlers, which may
                            // rebuild the link text when it was neither loaded nor typed.
                            EmailAddress.Text = Splited[0];

                            if (Splited.Length > 1)
                            {
                                EmailSubject.Text = Splited[1];
                            }
                            break;
                        }
                    }
                    // A loaded address that is missing from the stored list is still shown, in the
                    // same way.
                    if (EmailAddress.Text.Length == 0)
                    {
                        EmailAddress.Text = Splited[0];

                        if (Splited.Length > 1)
                        {
                            EmailSubject.Text = Splited[1];
                        }
                    }
                    if (EmailAddress.Text.Length > 0)
                        EmailAddress.Text = EmailAddress.Text.Replace("mailto:", "");
                }
            }
        }

        /// <summary>
        /// Rebuilds the link text as "mailto:address?subject=..." when the subject changes, but
        /// only while an address exists and no text was loaded or typed.
        /// </summary>
        private void EmailSubject_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
            {
                if (EmailAddress.Text.Length > 0)
                {
                    hyperlinkText.Text = "mailto:" + EmailAddress.Text;
                    if (EmailSubject.Text.Length > 0)
                        hyperlinkText.Text = hyperlinkText.Text + "?subject=" + EmailSubject.Text;
                }
            }
            UpdateOkBtn();
        }

        /// <summary>
        /// Loads a stored mail link into the address and subject boxes and enables removal. The
        /// stored entry is copied whole into the link text before the address setter can rebuild
        /// it.
        /// </summary>
        private void EmailList_Commanding(object sender, EventArgs e)
        {
            if (this.EmailList.SelectedItem != null)
            {
                RemoveEmail.IsEnabled = true;
                string[] Splited = this.EmailList.SelectedItem.Caption.Split(new string[] { "?subject=" }, StringSplitOptions.None);

                if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
                    hyperlinkText.Text = this.EmailList.SelectedItem.Caption;

                EmailAddress.Text = Splited[0].Replace("mailto:", "");

                if (Splited.Length > 1)
                {
                    EmailSubject.Text = Splited[1];
                }
                else
                    EmailSubject.Text = "";

                UpdateOkBtn();
            }
        }

        /// <summary>
        /// Rebuilds the link text from the address and subject; an emptied address also clears the
        /// link text.
        /// </summary>
        private void EmailAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (DisplayText.Length == 0 && !this.hyperlinkTextChanged)
            {
                if (EmailAddress.Text.Length > 0)
                {
                    hyperlinkText.Text = "mailto:" + EmailAddress.Text;

                    if (EmailSubject.Text.Length > 0)
                        hyperlinkText.Text = hyperlinkText.Text + "?subject=" + EmailSubject.Text;
                }
                else
                    hyperlinkText.Text = "";
            }
            UpdateOkBtn();
        }

        /// <summary>
        /// Deletes the selected stored mail link from the list and from the recent store, then
        /// disables removal if nothing is left selected.
        /// </summary>
        private void RemoveEmail_Commanding(object sender, EventArgs e)
        {
            if (EmailList.SelectedItem == null)
            {
                return;
            }
            string removeItem = EmailList.SelectedItem.Caption;

            if (EmailList.Count > 0)
                EmailList.RemoveAt(EmailList.SelectedIndex);

            HwpDlgRecentManager recentmgr = Engine.RecentManager as HwpDlgRecentManager;
            recentmgr.DeleteItem("Hyperlink", "EmailAddress", removeItem);

            if (EmailList.Count == 0 || EmailList.SelectedItem == null)
            {
                RemoveEmail.IsEnabled = false;                
            }
        }

        /// <summary>
        /// True for the six grouping ids 1 through 6; these nodes cannot be link targets and block
        /// OK on the document tab.
        /// </summary>
        private bool IsHwpObjectRoot(int instID)
        {
            if (instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_DOCUMENT || 
                instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_TOPOFDOC || 
                instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_HEADER ||
                instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_FOOTER ||
                instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_TABLE ||
                instID == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_PICTURE)
                return true;
            return false;
        }

        /// <summary>
        /// Rebuilds the document tree for the document named in HwpFileName. Only the listed
        /// extensions or the current-document entry are accepted, and a relative name is resolved
        /// against the active document's path. The tree comes from HwpEngineUtil as parents holding
        /// items with levels. Then the loaded InstanceID, or the top-of-document node, is selected.
        /// </summary>
        private void UpdateDocumentTree()
        {
            HwpFileTreeView.RemoveAllItem();

            HwpMarker marker = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker();

            string fileName = GetComboText(HwpFileName);
            FileInfo tempFileInfo = null;
            try
            {
                tempFileInfo = new FileInfo(fileName);
            }
            catch
            {
                return;
            }
            if (!tempFileInfo.Extension.Equals(".hwp", StringComparison.OrdinalIgnoreCase) &&
                !tempFileInfo.Extension.Equals(".hwt", StringComparison.OrdinalIgnoreCase) &&
                !tempFileInfo.Extension.Equals(".hwpx", StringComparison.OrdinalIgnoreCase) &&
                !tempFileInfo.Extension.Equals(".hwtx", StringComparison.OrdinalIgnoreCase) &&
                !tempFileInfo.Extension.Equals(".hml", StringComparison.OrdinalIgnoreCase) &&
                !fileName.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT")))
            {
                return;
            }

            // The current-document entry is passed on unchanged, so GetHyperlinkDocumentTree
            // receives that display string as the file name.
            if (!Path.IsPathRooted(fileName) && !fileName.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT")))
            {
                string relativePath = fileName;
                if (relativePath.Length == 0)
                    return;

                if (!IsValidPath(relativePath))
                {
                    return;
                }
                HwpEngineUtil.ConvertRelativeAbsolutePath(marker.GetDocumentPath(), relativePath, ref fileName);
            }

            if (fileName == null || fileName.Length == 0)
                return;

            List<HyperlinkObjectParent> DocumentTree = HwpEngineUtil.GetHyperlinkDocumentTree(marker, fileName);
            if (DocumentTree != null)
            {
                HyperlinkObjectItem _beforeitem = null;
                TreeViewItem HeadItem = null;
                TreeViewItem Before = null;
                TreeViewItem TopItem = null;
                bool check = false;
                
                foreach (HyperlinkObjectParent Pitem in DocumentTree)
                {
                    foreach (HyperlinkObjectItem Citem in Pitem.GetObjectItemList())
                    {
                        TreeViewItem _item = CreateObjectTreeItem(Citem);
                        
                        int? level = Citem.GetLevel();
                        
                        if(_item.Caption.Equals(Engine.StringManager.GetString("IDS_HYPERLINK_TOPOFDOC")))
                            TopItem = _item;

                        // Level 0 nodes go to the tree root and level 1 nodes go under the latest
                        // level 0 node. Deeper nodes are placed relative to the node added just
                        // before them.
                        if (level == 0)
                        {
                            HwpFileTreeView.AddItem(_item);
                            Before = _item;
                        }
                        else if (level == 1)
                        {
                            Before.AddItem(_item);
                        }
                        else
                        {

                            // A node deeper than the previous one becomes a child of the previous
                            // node.
                            if (_beforeitem.GetLevel() < level)
                            {
                                HeadItem.AddItem(_item);
                            }
                            else
                            {
                                // Otherwise it climbs from the previous node's parent until one
                                // level gap remains. For levels 0, 1, 2, 3, 2: the last node
                                // starts at bclevel 2 with the level 2 parent; 2 - 2 is not 1, so
                                // it climbs to the level 1 node (bclevel 1), where 2 - 1 = 1, and
                                // is added there.
                                int? bclevel = _beforeitem.GetLevel() - 1;
                                TreeViewItem Parent = HeadItem.GetParent();
                                if (Parent != null)
                                {
                                    while (Parent.GetParent() != null
                                            && level - bclevel != 1)
                                    {
                                        Parent = Parent.GetParent();
                                        bclevel = bclevel - 1;
                                    }
                                    Parent.AddItem(_item);
                                }
                                else
                                    HeadItem.AddItem(_item);
                            }
                            // Only nodes of level 2 or deeper are matched against the loaded
                            // InstanceID.
                            if (InstanceID != 0)
                            {
                                if ((int)_item.Tag == InstanceID)
                                {
                                    _item.IsSelected = true;
                                    check = true;
                                }
                            }
                        }
                        // HeadItem and _beforeitem always describe the node added just before the
                        // next one.
                        HeadItem = _item;
                        _beforeitem = Citem;
                    }
                 }
                // Without a match, the top-of-document node becomes the default selection.
                if (!check)
                {
                    TopItem.IsSelected = true;
                    HwpFileTreeView.SelectedItem = TopItem;
                }
                HwpFileTreeView.ScrollToSelectedItem();
            }

        }

        /// <summary>
        /// Makes a tree node whose caption is the object's name and whose Tag is its instance id,
        /// which the rest of the class reads back as an int. Levels 0 and 1 get folder images,
        /// deeper levels get file images.
        /// </summary>
        private TreeViewItem CreateObjectTreeItem(HyperlinkObjectItem objectItem)
        {
            TreeViewItem item = TreeViewItem.Create(Engine);
            item.Caption = objectItem.GetName();
            item.Tag = objectItem.GetInstanceID();

            item.IsExpanded = true;
            item.Style = TreeViewItemStyle.DocumentTreeItem;

            if(objectItem.GetLevel() == 0 || objectItem.GetLevel() == 1)
            {
                item.Image = Engine.ImageManager.GetImage("sm_url_folder_close.png");
                item.SelectedImage = Engine.ImageManager.GetImage("sm_opendlg.png");
            }
            else
            {
                item.Image = Engine.ImageManager.GetImage("sm_url_file.png");
                item.SelectedImage = Engine.ImageManager.GetImage("sm_url_file.png");
            }

            return item;

        }

        /// <summary>
        /// Checks for the scheme anywhere in the string, not only at the start.
        /// </summary>
        private bool IsHttpUrl(string url)
        {
            if (url.Contains("http://") || url.Contains("https://") || url.Contains("mms://"))
            {
                return true;
            }
            return false;
        }

        private bool HtmpHelpUrl(string url)
        {
            if (url.Contains(".chm::/"))
            {
                return true;
            }
            return false;
        }

        private bool IsFtpUrl(string url)
        {
            if (url.Contains("ftp://"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enables OK when the link text is non-empty (unless selectedSO is 1) and the active tab
        /// has a usable target. That means the checked URL-tab path is non-empty, the selected tree
        /// node is not a grouping node, or the mail address is non-empty.
        /// </summary>
        private void UpdateOkBtn()
        {
            bool bOk = true;

            if(selectedSO != 1)
            {
                if(hyperlinkText != null)
                    bOk = hyperlinkText.Text.Length > 0 ? true : false;
            }

            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
            {
                if (Url.IsChecked == true)
                {
                    bOk &= this.IsValidControl(WebAddress);
                }
                else if (ExistFile.IsChecked == true)
                {
                    bOk &= this.IsValidControl(ExistFilePath);
                }
                else
                {
                    bOk &= NewDocumentPath.Text.Length > 0;
                }
            }        
            else if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
            {
                // On the document tab, having no selected node does not by itself disable OK.
                TreeViewItem treeitem = HwpFileTreeView.SelectedItem;
                if (treeitem != null)
                {
                    if (treeitem.Tag != null)
                    {
                        bool isRootItem = this.IsHwpObjectRoot((int)treeitem.Tag);
                        bOk &= isRootItem ? false : true;
                    }
                }
            }
            else if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_EMAIL_TAB)
            {
                if (EmailAddress.Text != null)
                    bOk &= (EmailAddress.Text.Length > 0) ? true : false;
                else
                    bOk = false;
            }

            (this.Find("IDC_Ok", true) as Button).IsEnabled = bOk;
        }

        /// <summary>
        /// Returns the combo's editing text when it is non-empty or when nothing is selected, and
        /// otherwise the selected caption. So typed text wins over a stale selection, and an empty
        /// combo gives the empty string.
        /// </summary>
        private string GetComboText(Combo combo)
        {
            string strCombo = string.Empty;

            if(combo.EditingText.Length != 0 && combo.GetSelectedItem() != null)
            {
                strCombo = combo.EditingText;
            }
            else if (combo.GetSelectedItem() == null)
            {
                strCombo = combo.EditingText;
            }
            else
            {
                strCombo = combo.GetSelectedItem().Caption;
            }
            return strCombo;
        }

        /// <summary>
        /// Any non-empty relative path counts as valid. A rooted path is valid when FileInfo
        /// accepts it and it has both a file name and a root; "C:\" fails because its file name is
        /// empty.
        /// </summary>
        private bool IsValidPath(string path)
        {
            bool isValidPath = false;
            if (string.IsNullOrEmpty(path))
            {
                return isValidPath;
            }
            try
            {
                if (Path.IsPathRooted(path) == false)
                {
                    // Relative path
                    return true;
                }
                FileInfo fileinfo = new FileInfo(path);
                isValidPath = true;
                if (string.IsNullOrEmpty(fileinfo.Name) || string.IsNullOrEmpty(Path.GetPathRoot(path))) // No filename and Root
                {
                    isValidPath = false;
                }
            }
            catch
            {
                isValidPath = false;
            }
            return isValidPath;
        }

        private bool IsValidControl(Combo combo)
        {  
                // A combo counts as filled when GetComboText returns a non-empty string.
                if (GetComboText(combo).Length > 0)
                    return true;  
            return false;
        }

        /// <summary>
        /// Walks up from a node to the ancestor just below the document node and returns that
        /// ancestor's id. A node tagged 57 under group 5 under document 1 gives 5. A direct child
        /// of the document returns its own id, and the document node itself returns 1.
        /// </summary>
        private int FindTargetType(TreeViewItem item)
        {
            int InstanceID = int.Parse(item.Tag.ToString());
            int TargetType = InstanceID;
            TreeViewItem Parent = item;
            while (InstanceID != (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_DOCUMENT)
            {
                TargetType = InstanceID;
                Parent = Parent.GetParent();
                InstanceID = int.Parse(Parent.Tag.ToString());
            }
            return TargetType;
        }

        /// <summary>
        /// Returns the first non-empty segment between double quotes, so "\"C:\a b\f.txt\"" gives
        /// C:\a b\f.txt. An unquoted path comes back whole, and a string made only of quotes is
        /// returned unchanged.
        /// </summary>
        private string SplitExistFile(string FilePath)
        {
            string[] StringParse = FilePath.Split('\"');
            if (StringParse != null)
            {
                for (int i = 0; i < StringParse.Length; ++i)
                {
                    if (StringParse[i] != null && StringParse[i].Length > 0)
                        return StringParse[i];
                }
            }
            return FilePath;
        }

        /// <summary>
        /// Runs on every close but returns at once unless DialogResult is true. It builds FilePath,
        /// Category and the target fields from the active tab, records recent entries unless NoLink
        /// is 1, and writes every result item into Set.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
            if (DialogResult != true)
                return;

            int nCurDoc = 0;
            int nMode = 0;
            // With selectedSO equal to 1 the text edit was disabled, so the DisplayText loaded
            // from Set is kept.
            if (selectedSO != 1)
                this.DisplayText = hyperlinkText.Text;
            this.TooltipText = hyperlinkTooltip.Text;

            HwpDlgRecentManager recentmgr = Engine.RecentManager as HwpDlgRecentManager;

            HwpMarker marker = HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker();

            if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_URL_TAB)
            {
                if (Url.IsChecked == true)
                {
                    this.FilePath = GetComboText(WebAddress);


                    if (NoLink != 1)
                        recentmgr.AddItem("Hyperlink", "WebAddress", this.FilePath);

                    if (IsHttpUrl(this.FilePath) == false && HtmpHelpUrl(this.FilePath) == false && IsFtpUrl(this.FilePath) == false)
                    {
                        this.FilePath = this.FilePath.Insert(0, "http://");
                    }
                    Category = (int)HyperlinkFileType.HYPERLINK_WEB_ITEM;
                }
                else if (ExistFile.IsChecked == true)
                {
                    // Without a selection the typed text is used, so paths typed with the option
                    // value 12 still reach FilePath.
                    if (ExistFilePath.SelectedIndex == -1)
                    {
                            FilePath = ExistFilePath.EditingText;
                    }
                    else
                        FilePath = ExistFilePath.GetItemAt(ExistFilePath.SelectedIndex).Caption;

                    if (NoLink != 1)
                        recentmgr.AddItem("Hyperlink", "ExistFile", this.FilePath);
                    Category = (int)HyperlinkFileType.HYPERLINK_EXIST_FILE_ITEM;
                }
                else
                {
                    this.FilePath = NewDocumentPath.Text;
                    // Appends ".hwpx" when neither ".hwpx" nor ".hwp" appears anywhere in the
                    // path, so "C:\a\new" becomes "C:\a\new.hwpx".
                    if (!this.FilePath.Contains(".hwpx") && !this.FilePath.Contains(".hwp"))
                        this.FilePath += ".hwpx";
                    try
                    {
                        // FileInfo is built only to reject a malformed path; on failure the close
                        // is cancelled and the dialog stays open.
                        FileInfo fileInfo = new FileInfo(this.FilePath);
                    }
                    catch
                    {
                        string strLocalizedMsg = Engine.StringManager.GetString("IDS_HYPERLINK_ERR_CANNOTCREATE");
                        Engine.Framework.ShowMessageBox(strLocalizedMsg);
                        e.Cancel = true;
                        return;
                    }

                    // nCurDoc and nMode are set only here, so all other targets write 0 for both.
                    nCurDoc = NewDocumentEditNow.IsChecked == true ? 1: 0;

                    if (NoLink != 1)
                        recentmgr.AddItem("Hyperlink", "HwpFile", this.FilePath);

                    nMode = 1; //New document
                    Category = (int)HyperlinkFileType.HYPERLINK_EXIST_FILE_ITEM;
                }
            }
            else if (HyperlinkTypeTab.SelectedIndex == (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
            {
                // The current-document entry becomes an empty FilePath and is never stored as a
                // recent item.
                this.FilePath = GetComboText(HwpFileName);
                if (this.FilePath.Equals(Engine.StringManager.GetString("IDS_CURRENT_DOCUMENT")))
                    this.FilePath = "";
                else if (NoLink != 1)
                    recentmgr.AddItem("Hyperlink", "HwpFile", this.FilePath);

                if (this.HwpFileTreeView.SelectedItem != null)
                {
                    TreeViewItem item = this.HwpFileTreeView.SelectedItem;
                    if (item == null && item.Tag == null)
                    {
                        this.InstanceID = (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_TOPOFDOC;
                    }
                    else
                    {
                        // This local TargetType is the walked-up branch id; the assignments below
                        // set the field. The header, footer, table and picture branches give 1, 2,
                        // 3 and 4. The top-of-document node itself clears the object, and other
                        // nodes under it keep their caption as ObjectName.
                        int TargetType = FindTargetType(item);
                        this.InstanceID = int.Parse(item.Tag.ToString());

                        if (TargetType == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_TOPOFDOC)
                        {
                            if (item.Caption == Engine.StringManager.GetString("IDS_HYPERLINK_TOPOFDOC"))
                            {
                                this.ObjectName = "";
                                this.InstanceID = 0;
                            }
                            else
                            {
                                this.ObjectName = item.Caption;
                                this.TargetType = 0;
                            }

                        }
                        else if (TargetType == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_HEADER)
                        {
                            this.TargetType = HYPERLINKTARGETTYPE_REFTARGET;
                        }
                        else if (TargetType == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_FOOTER)
                        {
                            this.TargetType = HYPERLINKTARGETTYPE_REFTARGET + 1;
                        }
                        else if (TargetType == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_TABLE)
                        {
                            this.TargetType = HYPERLINKTARGETTYPE_REFTARGET + 2;
                        }
                        else if (TargetType == (int)HyperlinkInstanceObject.HYPERLINK_INSTANCEID_PICTURE)
                        {
                            this.TargetType = HYPERLINKTARGETTYPE_REFTARGET + 3;
                        }
                        else
                        {
                            this.ObjectName = "";
                            this.InstanceID = 0;
                        }
                    }
                }
                Category = (int)HyperlinkFileType.HYPERLINK_DOCUMENT_ITEM;

                // Outside the block above, TargetType refers to the field again.
                if (TargetType == -1 || TargetType == -2) // documennt state unknown/damaged
                    TargetType = 0;

                // When no radio is checked, OpenType keeps its loaded value.
                if (OpenCurrentTab.IsChecked == true)
                {
                    OpenType = (int)HyperLinkCreateType.HYPERLINK_CURRENT_TAB;
                }
                else if (OpenNewTab.IsChecked == true)
                {
                    OpenType = (int)HyperLinkCreateType.HYPERLINK_NEW_TAB;
                }
                else if (OpenNewWindow.IsChecked == true)
                {
                    OpenType = (int)HyperLinkCreateType.HYPERLINK_NEW_WINDOW;
                }

            }
            else
            {
                this.FilePath = "mailto:" + EmailAddress.Text;
                if (EmailSubject.Text.Length > 0)
                {
                    this.FilePath = FilePath + "?subject=" + EmailSubject.Text;
                }

                if (NoLink != 1)
                    recentmgr.AddItem("Hyperlink", "EmailAddress", this.FilePath);
                Category = (int)HyperlinkFileType.HYPERLINK_EMAIL_ITEM;
            }

            // Object name, instance id and target type only apply to document targets, so every
            // other tab clears them.
            if (HyperlinkTypeTab.SelectedIndex != (int)HyperlinkTypeIndex.HYPERLINK_DOCUMENT_TAB)
            {
                this.ObjectName = "";
                this.InstanceID = 0;
                TargetType = 0;
            }

            // Every result item is written even if unchanged, so Set always holds the full state
            // after an accepted close.
            Set.SetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_DISPLAYTEXT, this.DisplayText);
            Set.SetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_FILEPATH, this.FilePath);
            Set.SetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_OBJECTNAME, this.ObjectName);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_INSTANCEID, DLG_DATA, this.InstanceID);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_CATEGORY, DLG_DATA, this.Category);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_OPENTYPE, DLG_DATA, this.OpenType);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TARGETTYPE, DLG_DATA, this.TargetType);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_CURRENTDOCUMENT, DLG_DATA, nCurDoc);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_OPENSEPARATEDOCUMENT, DLG_DATA, nMode);
            Set.SetInt((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_NO_HYPERLINK, DLG_DATA, NoLink);
            Set.SetString((int)HyperlinkDataIndex.DATA_ID_HYPERLINK_TOOLTIP, TooltipText);      
        }

    

        /// <summary>
        /// Stores the active tab under key 2 before the base closes the dialog, so Initialize can
        /// read it next time.
        /// </summary>
        protected override void OnOK()
        {
            Set.SetInt(2, DLG_DATA, HyperlinkTypeTab.SelectedIndex);
      
            base.OnOK();
        }

        /// <summary>
        /// Detaches OnClosing so a cancelled dialog writes nothing but the tab index into Set.
        /// </summary>
        protected override void OnCancel()
        {
            this.Closing -= new System.ComponentModel.CancelEventHandler(OnClosing);
            Set.SetInt(2, DLG_DATA, HyperlinkTypeTab.SelectedIndex);
            base.OnCancel();
        }

        /// <summary>
        /// Marks the link for removal and calls the base OnOK directly, skipping this class's
        /// tab-index write. If the dialog then closes with a true result, OnClosing writes NoLink =
        /// 1 and adds no recent entries.
        /// </summary>
        private void noLinkBtn_Commanding(object sender, EventArgs e)
        {
            NoLink = 1;
            base.OnOK();
        }
    }
}
