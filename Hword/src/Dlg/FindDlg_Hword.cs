/*
 * Drives a find and replace dialog for the active document frame. It wires the widgets loaded from
 * the dialog layout and turns checkbox and selector states into option bits and Set items. The
 * search itself is handed to subscribers of ExecuteFind, ExecuteReplace and ExecuteReplaceAll.
 * Direction, highlight choice and option bits live in one static FindReplace object, so they carry
 * over to later instances in the process, while search text, replace text, format sets and the
 * replace-mode flag sit in the dialog's parameter Set and are written just before an event is
 * raised. Whichever combo last got edit focus decides whether the format, emphasis and
 * special-code buttons act on the find side or the replace side. After each action the code asks
 * the active frame's find/replace object about visited, first/last, found and replace-count state
 * to choose prompts and warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BriraTor;
using Hword;
using Hword.Util;
using Button = Talretec.Controls.Widgets.Button;
using Label = Talretec.Controls.Widgets.Label;
using GroupBox = Talretec.Controls.Panels.GroupBox;

namespace Hword.Dlg
{
    /// <summary>
    /// One layout serves both a find-only view and a find-and-replace view, switched by
    /// ResetReplaceMode from the IDC_ReplaceMode item of Set.
    /// </summary>
    public class FindDlg_Hword : ParameterSetDlg
    {
        #region Private class

        /// <summary>
        /// Holds the search direction, the highlight choice and a bit mask of HwordFindOption
        /// values; the dialog keeps one static instance of it, so these values outlive a single
        /// dialog.
        /// </summary>
        public class FindReplace
        {
            /// <summary>
            /// Defaults are: search the entire document (direction 2), no option bits, and
            /// highlighting on.
            /// </summary>
            public FindReplace()
            {
                direction = (uint)HwordFindDirection.HWORD_FIND_DIRECTION_ENTIRE;
                findOption = (uint)HwordFindOption.HWORD_FIND_OPTION_NONE;
                highlight = true;
            }

            public bool GetHighlight()
            {
                return highlight;
            }

            public void SetHighlight(bool highlight)
            {
                this.highlight = highlight;
            }

            public uint GetDirection()
            {
                return direction;
            }

            public void SetDirection(uint direction)
            {
                this.direction = direction;
            }

            public uint GetFindOption()
            {
                return findOption;
            }

            public void SetFindOption(uint findOption)
            {
                this.findOption = findOption;
            }

            /// <summary>
            /// Sets bits without clearing the others; for example, a mask of 1 followed by
            /// AddFindOption(4) gives 5.
            /// </summary>
            public void AddFindOption(uint findOption)
            {
                this.findOption |= findOption;
            }

            /// <summary>
            /// Clears only the given bits; for example, a mask of 5 after RemoveFindOption(1)
            /// leaves 4.
            /// </summary>
            public void RemoveFindOption(uint findOption)
            {
                this.findOption &= ~findOption;
            }

            /// <summary>
            /// True only when every bit of the argument is set. With a mask of 5, IsFindOption(4)
            /// is true, but IsFindOption(6) is false because 5 &amp; 6 is 4. An argument of 0
            /// always returns true.
            /// </summary>
            public bool IsFindOption(uint findOption)
            {
                return (this.findOption & findOption) == findOption;
            }

            private bool highlight;

            private uint direction;

            private uint findOption;
        }

        #endregion

        #region Public enum

        /// <summary>
        /// The numeric values double as item keys in Set. The ToString names of IDC_FindString and
        /// IDC_ReplaceString are also the widget ids looked up in InitComponent.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_FindString = 0,

            IDC_ReplaceString = 1,

            IDC_SearchDirection = 2,

            IDC_SearchPosition = 3,

            IDC_FindOption = 4,

            IDC_FindRange = 5,

            IDC_ReplaceMode = 6,

            ID_FindFontSet = 7,

            ID_FindParagraphSet = 8,

            ID_FindTabSet = 9,

            ID_FindHighlightFormat = 10,

            ID_ReplaceFontSet = 11,

            ID_ReplaceParagraphSet = 12,

            ID_ReplaceTabSet = 13,

            ID_ReplaceHighlightFormat = 14,
        }

        public enum SetId
        {
            Main,
        }

        #endregion

        #region Private enum

        /// <summary>
        /// These values equal the searchDirection selector's item indexes.
        /// SearchDirection_Commanding stores the selected index as the direction, and InitControl
        /// writes it back as the index.
        /// </summary>
        private enum HwordFindDirection
        {
            HWORD_FIND_DIRECTION_FORWARD = 0,

            HWORD_FIND_DIRECTION_BACKWARD = 1,

            HWORD_FIND_DIRECTION_ENTIRE = 2,
        }

        /// <summary>
        /// Single-bit flags, so OnCheckFindOption can OR any mix of them into the mask kept in
        /// FindReplace.
        /// </summary>
        private enum HwordFindOption
        {
            HWORD_FIND_OPTION_NONE = 0,

            HWORD_FIND_OPTION_CASESENSITIVE = 1,

            HWORD_FIND_OPTION_WHOLEWORDONLY = 2,

            HWORD_FIND_OPTION_USE_WILDCARDS = 4,

            HWORD_FIND_OPTION_MATCH_PREFIX = 8,

            HWORD_FIND_OPTION_MATCH_SUFFIX = 16,

            HWORD_FIND_OPTION_HALFFULLWIDTHFORM = 32,

            HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK = 64,

            HWORD_FIND_OPTION_IGORE_WHITESPACE = 128,
        }

        /// <summary>
        /// These numbers serve as the Tag of each searchPosition entry. NONE (7) is the fixed first
        /// entry, and the others appear only when the frame's GetFindRange list contains them.
        /// </summary>
        private enum HwordFindRange
        {
            HWORD_FIND_RANGE_SELECTION = 0,

            HWORD_FIND_RANGE_BODY = 1,

            HWORD_FIND_RANGE_HEADERFOOTER = 2,

            HWORD_FIND_RANGE_FOOTNOTE = 3,

            HWORD_FIND_RANGE_ENDNOTE = 4,

            HWORD_FIND_RANGE_TEXTBOX_IN_BODY = 5,

            HWORD_FIND_RANGE_TEXTBOX_IN_HEADERFOOTER = 6,

            HWORD_FIND_RANGE_NONE = 7,
        }

        #endregion

        /// <summary>
        /// Set by whoever opens the dialog; this class only clears it, during Dispose.
        /// </summary>
        public IActor EventHandlerOwner { get; set; }

        /// <summary>
        /// Raised by Find_Commanding with null event args, after the search text and option mask
        /// have been written to Set.
        /// </summary>
        public event RoutedEventHandler ExecuteFind;

        /// <summary>
        /// Subscribers report success by setting Handled on the args, which is the value
        /// OnExecuteReplace returns.
        /// </summary>
        public event RoutedEventHandler ExecuteReplace;

        /// <summary>
        /// Raised by ReplaceAll_Commanding. The message shown afterwards comes from the frame's
        /// replace count, not from Handled.
        /// </summary>
        public event RoutedEventHandler ExecuteReplaceAll;

        /// <summary>
        /// Maps each special-code button id to the text that button appends; filled once in
        /// InitComponent.
        /// </summary>
        private Dictionary<string, string> specialCodeMap = new Dictionary<string, string>();

        private Button findButton;

        private Button replaceButton;

        private Button replaceAllButton;

        private Button replaceModeButton;

        /// <summary>
        /// Editable combo for the search text; its drop-down list is rebuilt from the recent find
        /// strings each time it opens.
        /// </summary>
        private Combo findString;

        /// <summary>
        /// Shows whether the find side has format items, switching between the format-exist and
        /// no-formatting strings.
        /// </summary>
        private Label findFormat;

        private Combo replaceString;

        private Label replaceFormat;

        /// <summary>
        /// Option checkboxes. Each one's Commanding event recomputes the whole mask in
        /// OnCheckFindOption rather than toggling a single bit.
        /// </summary>
        private ITalretecCheckable matchCase;

        private ITalretecCheckable matchPrefix;

        private ITalretecCheckable ignoreSpacing;

        private ITalretecCheckable matchCharacterWidth;

        private ITalretecCheckable wholeWordsOnly;

        private ITalretecCheckable matchSuffix;

        private ITalretecCheckable wildeCards;

        private ITalretecCheckable ignorePunctuationMark;

        /// <summary>
        /// Its selected index is the search direction value stored in FindReplace.
        /// </summary>
        private ITalretecSelectEditable searchDirection;

        /// <summary>
        /// Index 0 means highlight found areas; any other index means no highlight.
        /// </summary>
        private ITalretecSelectEditable readingHighlight;

        /// <summary>
        /// Its entries carry HwordFindRange values as Tag, and the chosen Tag is written to Set as
        /// the search target.
        /// </summary>
        private ITalretecSelectEditable searchPosition;

        /// <summary>
        /// Enabled only while the side that last had focus has at least one format item in Set.
        /// </summary>
        private Button withoutFormatButton;

        /// <summary>
        /// True when the find combo last had edit focus and false after the replace combo did. It
        /// starts true, so the format buttons act on the find side before any focus change.
        /// </summary>
        private bool isEditFindString = true;

        /// <summary>
        /// True when the find side has format items; it lets Find, Replace and Replace All stay
        /// enabled even when the search string is empty.
        /// </summary>
        private bool isFindFormat = false;

        private bool disposed;

        /// <summary>
        /// Static, so every dialog instance in the process reads and writes the same direction,
        /// highlight and option state.
        /// </summary>
        private static FindReplace findReplace = new FindReplace();

        /// <summary>
        /// Registered under the name FindComplete with FindReplace as the owner type. Each
        /// ExecuteReplace or ExecuteReplaceAll raise gets fresh RoutedEventArgs for this event.
        /// </summary>
        public static readonly RoutedEvent FindReplaceResultEvent = EventManager.RegisterRoutedEvent(
            "FindComplete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FindReplace));

        /// <summary>
        /// Only passes the layout name to the base; no widget fields are assigned until
        /// OnInitDialog runs.
        /// </summary>
        public FindDlg_Hword(Engine engine)
            : base(engine, "common_find_dlg_hword.xml")
        {
        }

        /// <summary>
        /// The disposed flag makes a second call return at once. Event cleanup runs only when
        /// disposing is true, and the base is disposed before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Drops all subscriber delegates so the dialog no longer holds references to their
                // targets.
                UnregisterEvent();

                EventHandlerOwner = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            ExecuteFind = null;
            ExecuteReplace = null;
            ExecuteReplaceAll = null;
        }

        /// <summary>
        /// Returns the shared static state, the same object for every dialog instance.
        /// </summary>
        public FindReplace GetFindReplace()
        {
            return findReplace;
        }

        /// <summary>
        /// InitComponent has to run first because InitControl, OnCheckFindOption and
        /// EnableDialogButton all read the widget fields it assigns; calling them earlier would
        /// dereference null fields.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();

            // Restores the widgets from the shared FindReplace state before OnCheckFindOption
            // re-derives the mask from them. This keeps mask and checkboxes in agreement and
            // applies the wildcard lockout to the restored state.
            InitControl(Set);

            OnCheckFindOption();
            // Sets the initial enabled states from the search text preloaded by InitComponent.
            EnableDialogButton();

            // Shows or hides the replace widgets according to the IDC_ReplaceMode value already
            // present in Set when the dialog opens.
            ResetReplaceMode();
        }

        /// <summary>
        /// Empty override: nothing runs on activation, and the base implementation is not called.
        /// </summary>
        protected override void OnActivated()
        {
        }


        protected override void OnClosed()
        {
            base.OnClosed();
            // On close, find-area drawing in the left-bottom view is turned off whatever the
            // highlight selector held; if that view is missing, this step is skipped.
            HwordAppView appView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.LeftBottom);
            if (appView != null)
            {
                appView.ViewHost.ViewProxy.SetDrawFindArea(false);
            }
           
        }

        /// <summary>
        /// Keeps only letters, digits, symbols, separators and punctuation, then trims, so control
        /// and format characters are dropped; for example, "a\tb " becomes "ab". It filters the
        /// preloaded selection and the recent-find entry, while Set receives the combo text as
        /// typed.
        /// </summary>
        private string GetVisualText(string text)
        {
            // 글자중에 변환되어 보이지 않는 글자가 있어(검색에는 사용됨) 비주얼 검사 후 보이는 글자만 남겨둔다.
            return string.Join("", text.Where(c => char.IsLetter(c) || char.IsNumber(c) || char.IsSymbol(c) || char.IsSeparator(c) || char.IsPunctuation(c))).Trim();
        }

        private void InitComponent()
        {
            findString = Find(ItemId.IDC_FindString.ToString(), true) as Combo;
            if (findString != null)
            {
                // Preloads the search box with the active frame's selected text after filtering.
                // For example, with a MaxLength of 10, a 14-character filtered selection keeps
                // only its first 10 characters.
                string findText = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker.GetSelectedText();
                findText = GetVisualText(findText);
                if (findText.Length > findString.MaxLength)
                {
                    findText = findText.Substring(0, findString.MaxLength);
                }
                
                findString.Text = findText;
                // The handlers are attached after Text is set, so the preload does not fire
                // FindString_TextChanged; OnInitDialog calls EnableDialogButton itself afterwards.
                findString.TextChanged += FindString_TextChanged;
                findString.DropDownOpened += FindString_DropDownOpened;
                // Both combos share one focus handler, which tells them apart by comparing the
                // sender with findString.
                findString.EditGotFocused += FindReplaceString_EditGotFocused;
            }

            findFormat = Find("IDC_FindFormatDisplay", true) as Label;
            if (findFormat != null)
            {
                // Both format labels show their caption, which the focus and format handlers later
                // switch between the two format strings.
                findFormat.CaptionVisibility = true;
            }

            replaceString = Find(ItemId.IDC_ReplaceString.ToString(), true) as Combo;
            if (replaceString != null)
            {
                replaceString.DropDownOpened += ReplaceString_DropDownOpened;
                replaceString.EditGotFocused += FindReplaceString_EditGotFocused;
            }

            replaceFormat = Find("IDC_ReplaceFormatDisplay", true) as Label;
            if (replaceFormat != null)
            {
                replaceFormat.CaptionVisibility = true;
            }

            replaceButton = Find("IDC_Replace", true) as Button;
            replaceButton.Commanding += Replace_Commanding;
            
            findButton = Find("IDC_Find", true) as Button;
            if (findButton != null)
            {
                findButton.Commanding += Find_Commanding;
            }

            replaceAllButton = Find("IDC_ReplaceAll", true) as Button;
            if (replaceAllButton != null)
            {
                replaceAllButton.Commanding += ReplaceAll_Commanding;
            }

            replaceModeButton = Find("IDC_ReplaceMode", true) as Button;
            if (replaceModeButton != null)
            {
                replaceModeButton.Commanding += ReplaceMode_Commanding;
            }

            matchCase = Find("IDC_MatchCase", true) as ITalretecCheckable;
            if (matchCase != null)
            {
                matchCase.Commanding += FindOption_Commanding;
            }

            matchPrefix = Find("IDC_MatchPrefix", true) as ITalretecCheckable;
            if (matchPrefix != null)
            {
                matchPrefix.Commanding += FindOption_Commanding;
            }

            ignoreSpacing = Find("IDC_IgnoreSpacing", true) as ITalretecCheckable;
            if (ignoreSpacing != null)
            {
                ignoreSpacing.Commanding += FindOption_Commanding;
            }

            matchCharacterWidth = Find("IDC_MatchCharacterWidth", true) as ITalretecCheckable;
            if (matchCharacterWidth != null)
            {
                matchCharacterWidth.Commanding += FindOption_Commanding;
            }

            wholeWordsOnly = Find("IDC_WholeWordsOnly", true) as ITalretecCheckable;
            if (wholeWordsOnly != null)
            {
                wholeWordsOnly.Commanding += FindOption_Commanding;
            }

            matchSuffix = Find("IDC_MatchSuffix", true) as ITalretecCheckable;
            if (matchSuffix != null)
            {
                matchSuffix.Commanding += FindOption_Commanding;
            }

            wildeCards = Find("IDC_WildeCards", true) as ITalretecCheckable;
            if (wildeCards != null)
            {
                wildeCards.Commanding += FindOption_Commanding;
            }

            ignorePunctuationMark = Find("IDC_IgnorePunctuationMark", true) as ITalretecCheckable;
            if (ignorePunctuationMark != null)
            {
                ignorePunctuationMark.Commanding += FindOption_Commanding;
            }

            searchDirection = Find("IDC_SearchDirection", true) as ITalretecSelectEditable;
            if (searchDirection != null)
            {
                searchDirection.Commanding += SearchDirection_Commanding;

                // The direction selector is bound to the IDC_SearchDirection item of Set through
                // Binder, in addition to being handled in SearchDirection_Commanding.
                Binder.BindSelect(searchDirection, Set, (int)ItemId.IDC_SearchDirection, 6);
            }

            readingHighlight = Find("IDC_ReadingHighlight", true) as ITalretecSelectEditable;
            if (readingHighlight != null)
            {
                readingHighlight.Commanding += ReadingHighlight_Commanding;
            }

            searchPosition = Find("IDC_SearchPosition", true) as ITalretecSelectEditable;
            if (searchPosition != null)
            {
                searchPosition.Commanding += SearchPosition_Commanding;
                (searchPosition as Combo).DropDownOpened += SearchPosition_DropDownOpened;
                // Starts with a single NONE entry (Tag 7), selected; the real ranges are added
                // when the list first drops down.
                Data data = new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_NONE"), null, (int)HwordFindRange.HWORD_FIND_RANGE_NONE);
                (searchPosition as Combo).Add(data);
                (searchPosition as Combo).SelectedIndex = 0;
            }

            // The character, paragraph, tab and emphasis buttons all act on whichever side
            // isEditFindString points to when clicked.
            Button fontButton = Find("IDC_Char", true) as Button;
            fontButton.Commanding += FormatChar_Commanding;

            Button paragraphButton = Find("IDC_Paragraph", true) as Button;
            paragraphButton.Commanding += FormatParagraph_Commanding;

            Button tabButton = Find("IDC_Tab", true) as Button;
            tabButton.Commanding += FormatTab_Commanding;

            Button emphasisButton = Find("IDC_Emhpasis", true) as Button;
            emphasisButton.Commanding += FormatEmphasis_Commanding;

            withoutFormatButton = Find("IDC_WithoutFormat", true) as Button;
            withoutFormatButton.Commanding += WithoutFormat_Commanding;
            // Starts disabled; FindReplaceString_EditGotFocused or a format dialog enables it once
            // the active side has format items.
            withoutFormatButton.IsEnabled = false;

            // Dictionary.Add throws on a repeated key, so this block may run only once per dialog
            // instance.
            specialCodeMap.Add("IDC_Find_Specialcode_01", "^p");
            specialCodeMap.Add("IDC_Find_Specialcode_02", "^t");
            specialCodeMap.Add("IDC_Find_Specialcode_03", "^?");
            specialCodeMap.Add("IDC_Find_Specialcode_04", "^#");
            specialCodeMap.Add("IDC_Find_Specialcode_05", "^$");
            specialCodeMap.Add("IDC_Find_Specialcode_06", "^^");
            specialCodeMap.Add("IDC_Find_Specialcode_07", "^%");
            specialCodeMap.Add("IDC_Find_Specialcode_08", "^v");
            specialCodeMap.Add("IDC_Find_Specialcode_09", "^n");
            specialCodeMap.Add("IDC_Find_Specialcode_10", "^i");
            specialCodeMap.Add("IDC_Find_Specialcode_11", "^j");
            specialCodeMap.Add("IDC_Find_Specialcode_12", "^+");
            specialCodeMap.Add("IDC_Find_Specialcode_13", "^q");
            specialCodeMap.Add("IDC_Find_Specialcode_14", "^=");
            specialCodeMap.Add("IDC_Find_Specialcode_15", "^x");
            specialCodeMap.Add("IDC_Find_Specialcode_16", "^z");
            specialCodeMap.Add("IDC_Find_Specialcode_17", "^e");
            specialCodeMap.Add("IDC_Find_Specialcode_18", "^d");
            specialCodeMap.Add("IDC_Find_Specialcode_19", "^f");
            specialCodeMap.Add("IDC_Find_Specialcode_20", "^g");
            specialCodeMap.Add("IDC_Find_Specialcode_21", "^l");
            specialCodeMap.Add("IDC_Find_Specialcode_22", "^m");
            specialCodeMap.Add("IDC_Find_Specialcode_23", "^~");
            specialCodeMap.Add("IDC_Find_Specialcode_24", "^s");
            specialCodeMap.Add("IDC_Find_Specialcode_25", "^-");
            specialCodeMap.Add("IDC_Find_Specialcode_26", "^b");
            specialCodeMap.Add("IDC_Find_Specialcode_27", "^w");
            specialCodeMap.Add("IDC_Find_Specialcode_28", "^r");
            specialCodeMap.Add("IDC_Find_Specialcode_29", "^h");
            specialCodeMap.Add("IDC_Find_Specialcode_30", "^y");
            specialCodeMap.Add("IDC_Find_Specialcode_31", "^o");

            #region 버튼 이벤트 등록 최적화
            // The loop builds ids 01 through 31 with a two-digit number; for example, i = 7 gives
            // IDC_Find_Specialcode_07. These match the keys added above, so every button hooked up
            // here has a map entry for SpecialCodeButton_Commanding. Ids not found in the layout
            // are skipped.
            string code = "IDC_Find_Specialcode_";
            for (int i = 1; i <= 31; ++i)
            {
                string num = string.Format("{0:00}", i);
                string fullCode = code + num;
               
                var btn = Find(fullCode, true) as Button;
                if (btn != null)
                {
                    btn.Commanding += SpecialCodeButton_Commanding;
                }              
            }
            #endregion
        }

        private void EnableDialogButton()
        {
            // Counts both the committed text and the text still being edited, so typing enables
            // the buttons before the edit is committed.
            bool check = (findString.Text.Length > 0 || findString.EditingText.Length > 0);

            // Find, Replace and Replace All are enabled by non-empty text or by find-side
            // formatting; for example, an empty search string with a find font set still enables
            // all three.
            findButton.IsEnabled = check || isFindFormat;
            replaceButton.IsEnabled = check || isFindFormat;
            replaceAllButton.IsEnabled = check || isFindFormat;

            // Replace mode is blocked only when the active document's protection set has the open
            // item equal to 1. Any other value, or a missing item, leaves the switch button
            // enabled.
            TalretecParameterSet set = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker.GetDocumentProtection();
            bool bDocProtected = false;
            if (set.ItemExist((int)Item.ID_DOCUMENT_PROTECTION_OPEN))
            {
                int iOpen = set.GetInt((int)Item.ID_DOCUMENT_PROTECTION_OPEN);
                bDocProtected = (iOpen == 1) ? true : false;
            }
            replaceModeButton.IsEnabled = !bDocProtected;
        }

        private void FindString_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableDialogButton();
        }

        /// <summary>
        /// Clears and reloads the list on every open, so it reflects the recent-find list at that
        /// moment; a null or empty list leaves the combo with no entries.
        /// </summary>
        private void FindString_DropDownOpened(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            if (0 < combo.Count)
            {
                combo.Clear();
            }
            
            List<string> findStringList = (Engine.RecentManager as OfficeRecentManager).GetFindStringList(Engine.PathManager.AppName);
            if (findStringList != null && 0 < findStringList.Count)
            {
                foreach (string text in findStringList)
                {
                    combo.Add(new Data(text));
                }
            }
        }

        /// <summary>
        /// Same flow as the find list, but the entries come from the recent replace strings.
        /// </summary>
        private void ReplaceString_DropDownOpened(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            if (0 < combo.Count)
            {
                combo.Clear();
            }

            List<string> replaceStringList = (Engine.RecentManager as OfficeRecentManager).GetReplaceStringList(Engine.PathManager.AppName);
            if (replaceStringList != null && 0 < replaceStringList.Count)
            {
                foreach (string text in replaceStringList)
                {
                    combo.Add(new Data(text));
                }
            }
        }

        /// <summary>
        /// Records which combo is active, retitles the option group for that side, and refreshes
        /// that side's format caption and the Without Format button from its Set items.
        /// </summary>
        private void FindReplaceString_EditGotFocused(object sender, RoutedEventArgs e)
        {
            GroupBox groupBox = Find("IDC_FindOption", true) as GroupBox;
            if (sender == findString)
            {
                isEditFindString = true;

                if (groupBox != null)
                {
                    groupBox.Caption = HwordApp.StringManager.GetString("IDS_Find");
                }

                // Any one of the four find format items counts as formatting, and isFindFormat
                // follows the result, so EnableDialogButton sees it later.
                if (Set.ItemExist((int)Item.ID_FIND_FONTSET) ||
                    Set.ItemExist((int)Item.ID_FIND_PARASET) ||
                    Set.ItemExist((int)Item.ID_FIND_TABSET) ||
                    Set.ItemExist((int)Item.ID_FIND_HIGHLIGHT))
                {
                    withoutFormatButton.IsEnabled = true;
                    isFindFormat = true;
                    findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }
                else
                {
                    withoutFormatButton.IsEnabled = false;
                    isFindFormat = false;
                    findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_NO_FORMATTING");
                }
            }
            else
            {
                // Any sender other than findString takes this branch. FormatEmphasis_Commanding
                // relies on that when it passes replaceString to refresh the replace side.
                isEditFindString = false;

                if (groupBox != null)
                {
                    groupBox.Caption = HwordApp.StringManager.GetString("IDS_Replace");
                }

                // The replace side never touches isFindFormat, so replace format items alone do
                // not enable the action buttons.
                if (Set.ItemExist((int)Item.ID_REPLACE_FONTSET) ||
                    Set.ItemExist((int)Item.ID_REPLACE_PARASET) ||
                    Set.ItemExist((int)Item.ID_REPLACE_TABSET) ||
                    Set.ItemExist((int)Item.ID_REPLACE_HIGHLIGHT))
                {
                    withoutFormatButton.IsEnabled = true;
                    replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }
                else
                {
                    withoutFormatButton.IsEnabled = false;
                    replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_NO_FORMATTING");
                }
            }
        }

        protected override void OnCancel()
        {
            base.OnCancel();
        }

        /// <summary>
        /// Saves the replace text to the recent list when it is non-empty, then writes find text,
        /// replace text and option mask to Set. Next it asks the frame about wrap-around, and
        /// finally raises ExecuteReplace. Here the find text is not added to the recent list, and
        /// the replace text is stored without GetVisualText filtering.
        /// </summary>
        private void Replace_Commanding(object sender, EventArgs e)
        {
            string text = replaceString.Text;
            if (text != null && text.Length > 0)
            {
                (Engine.RecentManager as OfficeRecentManager).AddReplaceString(Engine.PathManager.AppName, text);
            }

            Set.SetString((int)ItemId.IDC_FindString, findString.Text);
            Set.SetString((int)ItemId.IDC_ReplaceString, replaceString.Text);
            Set.SetUInt((int)ItemId.IDC_FindOption, (int)Item.ID_DOC_OBJSET_COMMON_FINDOPTION, (int)findReplace.GetFindOption());

            bool allVisited = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                .FrameProxy
                .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                .IsAllFindItemVisited();
            // When every match has been visited the user is told so, but the replace still runs
            // afterwards.
            if(allVisited)
            {
                string caption = HwordApp.StringManager.GetString("IDS_Replace");
                string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_ALLVISITED");
                HwordApp.Framework.InfoMessage(message, caption);
            }
            else
            {
                // A forward search at the last match asks whether to continue from the document
                // start, and a backward search at the first match asks about the end. Any answer
                // other than yes returns without raising the event. Direction ENTIRE (2) skips
                // both prompts.
                if (findReplace.GetDirection() == (uint)HwordFindDirection.HWORD_FIND_DIRECTION_FORWARD)
                {
                    bool lastFindItem = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                        .FrameProxy
                        .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                        .IsInLastFindItem();
                    if (lastFindItem)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_Replace");
                        string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_BEGIN");
                        int result = HwordApp.Framework.InfoMessage(message, caption, Talretec.Controls.Framework.MB_YESNO);
                        if (result != Talretec.Controls.Framework.IDYES)
                        {
                            return;
                        }
                    }
                }
                else if (findReplace.GetDirection() == (uint)HwordFindDirection.HWORD_FIND_DIRECTION_BACKWARD)
                {
                    bool firstFindItem = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                        .FrameProxy
                        .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                        .IsInFirstFindItem();
                    if (firstFindItem)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_Replace");
                        string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_END");
                        int result = HwordApp.Framework.InfoMessage(message, caption, Talretec.Controls.Framework.MB_YESNO);
                        if (result != Talretec.Controls.Framework.IDYES)
                        {
                            return;
                        }
                    }
                }
            }

            // A false result, from no subscriber or from no subscriber setting Handled, is
            // reported as the end of the search.
            bool ret = OnExecuteReplace();
            if (ret == false)
            {
                string caption = HwordApp.StringManager.GetString("IDS_Replace");
                string message = HwordApp.StringManager.GetString("IDS_FNR_FINDEND");
                HwordApp.Framework.WarningMessage(message, caption);
            }
        }

        /// <summary>
        /// Returns false when there are no subscribers; otherwise it returns whatever Handled holds
        /// after all subscribers ran.
        /// </summary>
        private bool OnExecuteReplace()
        {
            bool result = false;

            RoutedEventHandler handler = ExecuteReplace;
            if (handler != null)
            {
                RoutedEventArgs args = new RoutedEventArgs(FindReplaceResultEvent);
                handler(this, args);

                result = args.Handled;
            }

            return result;
        }

        /// <summary>
        /// Follows the same sequence as Replace_Commanding: recent list, Set, wrap-around prompt,
        /// then ExecuteFind. Afterwards it reapplies the highlight and asks the frame whether
        /// anything was found.
        /// </summary>
        private void Find_Commanding(object sender, EventArgs e)
        {
            // The local findString shadows the field, which is why the combo is reached through
            // this.findString. The filtered text goes to the recent list only.
            string findString = GetVisualText(this.findString.Text);
            if (findString != null && findString.Length > 0)
            {
                (Engine.RecentManager as OfficeRecentManager).AddFindString(Engine.PathManager.AppName, findString);
            }

            Set.SetString((int)ItemId.IDC_FindString, this.findString.Text);
            Set.SetUInt((int)ItemId.IDC_FindOption, (int)Item.ID_DOC_OBJSET_COMMON_FINDOPTION, (int)findReplace.GetFindOption());

            bool allVisited = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                .FrameProxy
                .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                .IsAllFindItemVisited();
            if(allVisited)
            {
                string caption = HwordApp.StringManager.GetString("IDS_Find");
                string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_ALLVISITED");
                HwordApp.Framework.InfoMessage(message, caption);
            }
            else
            {
                // The prompts mirror Replace_Commanding: forward at the last match or backward at
                // the first match asks before wrapping, and declining returns without searching.
                if (findReplace.GetDirection() == (uint)HwordFindDirection.HWORD_FIND_DIRECTION_FORWARD)
                {
                    bool lastFindItem = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                        .FrameProxy
                        .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                        .IsInLastFindItem();
                    if (lastFindItem)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_Find");
                        string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_BEGIN");
                        int result = HwordApp.Framework.InfoMessage(message, caption, Talretec.Controls.Framework.MB_YESNO);
                        if (result != Talretec.Controls.Framework.IDYES)
                        {
                            return;
                        }
                    }
                }
                else if (findReplace.GetDirection() == (uint)HwordFindDirection.HWORD_FIND_DIRECTION_BACKWARD)
                {
                    bool firstFindItem = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                        .FrameProxy
                        .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                        .IsInFirstFindItem();
                    if (firstFindItem)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_Find");
                        string message = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_END");
                        int result = HwordApp.Framework.InfoMessage(message, caption, Talretec.Controls.Framework.MB_YESNO);
                        if (result != Talretec.Controls.Framework.IDYES)
                        {
                            return;
                        }
                    }
                }
            }

            OnExecuteFind();

            // Reapplied after each find so the view's find-area drawing matches the selector for
            // the new result.
            ReadingHighlight();

            // 검색되는 항목이 없을 경우 경고 메시지 출력
            bool ret = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                .FrameProxy
                .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                .IsFindItem();
            // IsFindItem is read after the event because OnExecuteFind passes null args and cannot
            // return a result.
            if (ret == false)
            {
                string caption = HwordApp.StringManager.GetString("IDS_Find");
                string message = HwordApp.StringManager.GetString("IDS_FNR_FINDEND");
                HwordApp.Framework.WarningMessage(message, caption);
            }
        }

        /// <summary>
        /// Passes null args, so subscribers have no args object to report through.
        /// </summary>
        private void OnExecuteFind()
        {
            RoutedEventHandler handler = ExecuteFind;
            if (handler != null)
            {
                handler(this, null);
            }
        }

        /// <summary>
        /// No recent-list update and no wrap-around prompt: the request goes straight to
        /// ExecuteReplaceAll, and the message depends on the frame's replace count.
        /// </summary>
        private void ReplaceAll_Commanding(object sender, EventArgs e)
        {
            Set.SetString((int)ItemId.IDC_FindString, findString.Text);
            Set.SetString((int)ItemId.IDC_ReplaceString, replaceString.Text);
            Set.SetUInt((int)ItemId.IDC_FindOption, (int)Item.ID_DOC_OBJSET_COMMON_FINDOPTION, (int)findReplace.GetFindOption());

            OnExecuteReplaceAll();

            // 발견 항목과 바꿀 항목의수가 0인 경우 경고 메시지 출력
            if (0 == HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                .FrameProxy
                .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                .GetReplaceCount())
            {
                string caption = HwordApp.StringManager.GetString("IDS_Replace");
                string message = HwordApp.StringManager.GetString("IDS_FNR_FINDEND");
                HwordApp.Framework.WarningMessage(message, caption);
            }
            else 
            {
                string caption = HwordApp.StringManager.GetString("IDS_Replace");
                string messageFormat = HwordApp.StringManager.GetString("IDS_FIND_MSG_TOTALCOUNT");
                // Turns a printf-style placeholder into a .NET one. A format "%d replaced" becomes
                // "{0} replaced" and then, with a count of 12, "12 replaced". Only %d is
                // converted.
                messageFormat = messageFormat.Replace("%d", "{0}");
                string message = string.Format(messageFormat, HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                    .FrameProxy
                    .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                    .GetReplaceCount());
                HwordApp.Framework.WarningMessage(message, caption);
            }
        }

        private bool OnExecuteReplaceAll()
        {
            bool result = false;

            RoutedEventHandler handler = ExecuteReplaceAll;
            if (handler != null)
            {
                RoutedEventArgs args = new RoutedEventArgs(FindReplaceResultEvent);
                handler(this, args);

                result = args.Handled;
            }

            return result;
        }

        /// <summary>
        /// Switches the open dialog to replace mode by writing 1 to IDC_ReplaceMode, then calls
        /// ResetReplaceMode to lay out the widgets again.
        /// </summary>
        private void ReplaceMode_Commanding(object sender, EventArgs e)
        {
            Set.SetUInt((int)ItemId.IDC_ReplaceMode, (int)Item.ID_DOC_OBJSET_COMMON_FINDSWITCH, 1);

            ResetReplaceMode();
        }

        private void FindOption_Commanding(object sender, EventArgs e)
        {
            OnCheckFindOption();
        }

        /// <summary>
        /// Rebuilds the whole option mask from the checkboxes each time, applying the rule that
        /// wildcards exclude the five matching options.
        /// </summary>
        private void OnCheckFindOption()
        {
            uint findOpton = (uint)HwordFindOption.HWORD_FIND_OPTION_NONE;

            // Wildcards must be handled first because this branch unchecks and disables five
            // boxes, so the checks below read false for them and add no bits. Ignore spacing and
            // ignore punctuation stay usable; for example, wildcards plus ignore spacing gives 4 |
            // 128 = 132.
            if (wildeCards.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_USE_WILDCARDS;

                matchCase.IsChecked = false;
                wholeWordsOnly.IsChecked = false;
                matchPrefix.IsChecked = false;
                matchSuffix.IsChecked = false;
                matchCharacterWidth.IsChecked = false;

                matchCase.IsEnabled = false;
                wholeWordsOnly.IsEnabled = false;
                matchPrefix.IsEnabled = false;
                matchSuffix.IsEnabled = false;
                matchCharacterWidth.IsEnabled = false;
            }
            else
            {
                // Re-enables the boxes but leaves them unchecked, so turning wildcards off does
                // not bring back earlier choices.
                matchCase.IsEnabled = true;
                wholeWordsOnly.IsEnabled = true;
                matchPrefix.IsEnabled = true;
                matchSuffix.IsEnabled = true;
                matchCharacterWidth.IsEnabled = true;
            }

            if (matchCase.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_CASESENSITIVE;
            }

            if (matchPrefix.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_MATCH_PREFIX;
            }

            if (ignoreSpacing.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_IGORE_WHITESPACE;
            }

            if (matchCharacterWidth.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_HALFFULLWIDTHFORM;
            }

            if (wholeWordsOnly.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_WHOLEWORDONLY;
            }

            if (matchSuffix.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_MATCH_SUFFIX;
            }

            if (ignorePunctuationMark.IsChecked == true)
            {
                findOpton |= (uint)HwordFindOption.HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK;
            }

            // Replaces the whole mask rather than adding to it, so a box that was cleared drops
            // its bit.
            findReplace.SetFindOption(findOpton);
        }

        private void SearchDirection_Commanding(object sender, EventArgs e)
        {
            // The selected index is stored as the direction; for example, index 1 means backward.
            // An index of -1 (no selection) leaves the old direction in place.
            int index = searchDirection.SelectedIndex;
            if (index != -1)
            {
                findReplace.SetDirection((uint)index);
            }
        }

        private void ReadingHighlight_Commanding(object sender, EventArgs e)
        {
            ReadingHighlight();
        }

        /// <summary>
        /// Index 0 turns highlighting on in both FindReplace and the left-bottom view; any other
        /// index, including -1, turns it off in both.
        /// </summary>
        private void ReadingHighlight()
        {
            int index = readingHighlight.SelectedIndex;
            HwordAppView appView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.LeftBottom);
            if (0 == index)
            {
                findReplace.SetHighlight(true);
                appView.ViewHost.ViewProxy.SetDrawFindArea(true);
            }
            else
            {
                findReplace.SetHighlight(false);
                appView.ViewHost.ViewProxy.SetDrawFindArea(false);
            }
        }

        private void SearchPosition_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            // Stores the Tag of the chosen entry, a HwordFindRange value such as 7 for NONE, under
            // the IDC_SearchPosition item of Set.
            Set.SetInt((int)ItemId.IDC_SearchPosition, (int)Item.ID_DOC_OBJSET_COMMON_FINDTARGET, (int)combo.GetItemAt(combo.SelectedIndex).Tag);
        }

        /// <summary>
        /// Syncs the entries after the fixed NONE entry with the frame's current GetFindRange list
        /// and rebuilds them only when they differ.
        /// </summary>
        private void SearchPosition_DropDownOpened(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            List<int> findRange = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame
                .FrameProxy
                .GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker)
                .GetFindRange();
            if (findRange != null && 0 < findRange.Count)
            {
                bool bUpdate = false;

                // Compares entries from index 1 on with findRange, in order. For example, a combo
                // holding [NONE, BODY, HEADERFOOTER] and a findRange of [1, 2] match, so the
                // method returns early and keeps the current selection.
                if ((combo.Count - 1) == findRange.Count)
                {
                    int index = 1;
                    foreach (int range in findRange)
                    {
                        ITalretecData data = combo.GetItemAt(index++);
                        if ((int)data.Tag != range)
                        {
                            bUpdate = true;
                            break;
                        }
                    }
                }
                else
                {
                    bUpdate = true;
                }

                if (!bUpdate)
                {
                    return;
                }

                // Rebuilds from scratch with NONE first. A range value with no case below is left
                // out, so the combo then has fewer entries than findRange and the next open
                // rebuilds again.
                combo.Clear();

                Data noneData = new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_NONE"), null, (int)HwordFindRange.HWORD_FIND_RANGE_NONE);
                combo.Add(noneData);

                foreach (int range in findRange)
                {
                    switch (range)
                    {
                        case (int)HwordFindRange.HWORD_FIND_RANGE_SELECTION:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_SELECTION"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_BODY:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_BODY"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_HEADERFOOTER:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_HEADERFOOTER"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_FOOTNOTE:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_FOOTNOTE"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_ENDNOTE:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_ENDNOTE"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_TEXTBOX_IN_BODY:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_TEXTBOX_IN_BODY"), null, range));
                            break;

                        case (int)HwordFindRange.HWORD_FIND_RANGE_TEXTBOX_IN_HEADERFOOTER:
                            combo.Add(new Data(HwordApp.StringManager.GetString("IDS_FINDRANGE_TEXTBOX_IN_HDFT"), null, range));
                            break;
                    }
                }
            }

            // Reached after a rebuild, or when findRange is null or empty, and resets the choice
            // to NONE; the early return above skips this.
            combo.SelectedIndex = 0;
        }

        private void FormatChar_Commanding(object sender, EventArgs e)
        {
            // Passes the dialog's own Set, so the font set chosen in ShowFontDialog is stored
            // straight into the request.
            TalretecParameterSet dlgSet = Set;
            bool result = ShowFontDialog(ref dlgSet);
        }

        /// <summary>
        /// Opens the FontDlg command seeded with the active side's existing font set, or with a
        /// fresh character-format set when that side has none. A null result means the dialog was
        /// dismissed and leaves Set unchanged. Otherwise the result is stored under the find or
        /// replace font item, captions and buttons are refreshed, and true is returned.
        /// </summary>
        private bool ShowFontDialog(ref TalretecParameterSet dlgSet)
        {

            HwordCommand command = HwordApp.CommandManager.GetCommand("FontDlg") as HwordCommand;

            TalretecParameterSet set;
            if (isEditFindString && dlgSet.ItemExist((int)Item.ID_FIND_FONTSET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_FIND_FONTSET);
            }
            else if (!isEditFindString && dlgSet.ItemExist((int)Item.ID_REPLACE_FONTSET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_REPLACE_FONTSET);
            }
            else
            {
                set = new TalretecParameterSet((int)Item.ID_DOC_OBJSET_CHARFORMAT); 
            }

            TalretecParameterSet newSet = HwordParameterSetUtil.ShowDialog(command, set);
            if (newSet != null)
            {
                if (isEditFindString)
                {
                    dlgSet.SetItemSet((int)Item.ID_FIND_FONTSET, newSet);
                    // Only the find side sets isFindFormat, which EnableDialogButton then uses to
                    // enable the action buttons.
                    isFindFormat = true;
                    findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }
                else
                {
                    dlgSet.SetItemSet((int)Item.ID_REPLACE_FONTSET, newSet);
                    replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }

                // The active side now has a format item, so Without Format can clear it.
                withoutFormatButton.IsEnabled = true;
                EnableDialogButton();

                newSet.Dispose();
                newSet = null;

                return true;
            }

            return false;
        }
       

        private void FormatParagraph_Commanding(object sender, EventArgs e)
        {
           TalretecParameterSet dlgSet = Set;
           bool result = ShowParagraphDialog(ref dlgSet);
        }

        /// <summary>
        /// Same flow as ShowFontDialog, with the ParaDlg command and the paragraph items of each
        /// side.
        /// </summary>
        private bool ShowParagraphDialog(ref TalretecParameterSet dlgSet)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand("ParaDlg") as HwordCommand;

            TalretecParameterSet set;
            if (isEditFindString && dlgSet.ItemExist((int)Item.ID_FIND_PARASET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_FIND_PARASET);
            }
            else if (!isEditFindString && dlgSet.ItemExist((int)Item.ID_REPLACE_PARASET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_REPLACE_PARASET);
            }
            else
            {
                set = new TalretecParameterSet((int)Item.ID_DOC_OBJSET_PARAFORMAT);
            }
            // Writes 1 to the FNR paragraph-dialog item of the set before it is shown, whether the
            // set was reused from Set or newly created.
            set.SetInt((int)Item.ID_DOC_OBJSET_FNR, (int)Item.ID_DOC_OBJSET_FNR_PARADLG_SHOWTABTAB , 1);

            TalretecParameterSet newSet = HwordParameterSetUtil.ShowDialog(command, set);
            if (newSet != null)
            {
                if (isEditFindString)
                {
                    dlgSet.SetItemSet((int)Item.ID_FIND_PARASET, newSet);
                    isFindFormat = true;
                    findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }
                else
                {
                    dlgSet.SetItemSet((int)Item.ID_REPLACE_PARASET, newSet);
                    replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }

                withoutFormatButton.IsEnabled = true;
                EnableDialogButton();

                newSet.Dispose();
                newSet = null;

                return true;
            }

            return false;         
        }

        private void FormatTab_Commanding(object sender, EventArgs e)
        {
            TalretecParameterSet dlgSet = Set;
            bool result = ShowTabDialog(ref dlgSet);
        }

        /// <summary>
        /// Same flow as ShowFontDialog, with the TabConfigDlg command and the tab items of each
        /// side.
        /// </summary>
        private bool ShowTabDialog(ref TalretecParameterSet dlgSet)
        {
            HwordCommand command = HwordApp.CommandManager.GetCommand("TabConfigDlg") as HwordCommand;

            TalretecParameterSet set;
            if (isEditFindString && dlgSet.ItemExist((int)Item.ID_FIND_TABSET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_FIND_TABSET);
            }
            else if (!isEditFindString && dlgSet.ItemExist((int)Item.ID_REPLACE_TABSET))
            {
                set = dlgSet.GetItemSet((int)Item.ID_REPLACE_TABSET);
            }
            else
            {
                set = new TalretecParameterSet((int)Item.ID_DOC_OBJSET_TABDEF);
            }
            // Removes the init-type item, when present, so a set reused from Set reaches the tab
            // dialog without it.
            if (set.ItemExist((int)Item.ID_TABDEF_INITTYPE)) set.RemoveItem((int)Item.ID_TABDEF_INITTYPE);
            TalretecParameterSet newSet = HwordParameterSetUtil.ShowDialog(command, set);
            if (newSet != null)
            {
                if (isEditFindString)
                {
                    dlgSet.SetItemSet((int)Item.ID_FIND_TABSET, newSet);
                    isFindFormat = true;
                    findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }
                else
                {
                    dlgSet.SetItemSet((int)Item.ID_REPLACE_TABSET, newSet);
                    replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_FORMAT_EXIST");
                }

                withoutFormatButton.IsEnabled = true;
                EnableDialogButton();

                newSet.Dispose();
                newSet = null;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Toggles the highlight item of the active side: if present it is removed, and if absent
        /// it becomes a boolean item set to 1. The focus handler is then called directly with null
        /// args to refresh the caption, isFindFormat and the Without Format button.
        /// </summary>
        private void FormatEmphasis_Commanding(object sender, EventArgs e)
        {
            if (isEditFindString)
            {
                if (Set.ItemExist((int)Item.ID_FIND_HIGHLIGHT))
                {
                    Set.RemoveItem((int)Item.ID_FIND_HIGHLIGHT);
                }
                else
                {
                    Set.SetInt((int)Item.ID_FIND_HIGHLIGHT, (int)Item.ID_TYPE_BOOLEAN, 1);
                }

                FindReplaceString_EditGotFocused(findString, null);
            }
            else
            {
                if (Set.ItemExist((int)Item.ID_REPLACE_HIGHLIGHT))
                {
                    Set.RemoveItem((int)Item.ID_REPLACE_HIGHLIGHT);
                }
                else
                {
                    Set.SetInt((int)Item.ID_REPLACE_HIGHLIGHT, (int)Item.ID_TYPE_BOOLEAN, 1);
                }

                FindReplaceString_EditGotFocused(replaceString, null);
            }
        }

        /// <summary>
        /// Removes all four format items of the active side, then resets that side's caption and
        /// re-evaluates the buttons. Clearing the find side can disable Find when the search text
        /// is empty.
        /// </summary>
        private void WithoutFormat_Commanding(object sender, EventArgs e)
        {
            if (isEditFindString)
            {
                Set.RemoveItem((int)Item.ID_FIND_FONTSET);
                Set.RemoveItem((int)Item.ID_FIND_PARASET);
                Set.RemoveItem((int)Item.ID_FIND_TABSET);
                Set.RemoveItem((int)Item.ID_FIND_HIGHLIGHT);
                isFindFormat = false;
                findFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_NO_FORMATTING");
            }
            else
            {
                Set.RemoveItem((int)Item.ID_REPLACE_FONTSET);
                Set.RemoveItem((int)Item.ID_REPLACE_PARASET);
                Set.RemoveItem((int)Item.ID_REPLACE_TABSET);
                Set.RemoveItem((int)Item.ID_REPLACE_HIGHLIGHT);
                replaceFormat.Caption = HwordApp.StringManager.GetString("IDS_FIND_NO_FORMATTING");
            }

            withoutFormatButton.IsEnabled = false;
            EnableDialogButton();
        }

        private void SpecialCodeButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // Every button registered in InitComponent has an id present in the map, so this
            // lookup finds its code.
            string specialCode = specialCodeMap[button.Id];

            // Appends the code to the combo that last had focus and calls Select with the new text
            // length for both arguments, putting the selection at the end. EnableDialogButton then
            // picks up a search text that was empty before.
            if (isEditFindString)
            {
                findString.Text += specialCode;
                findString.Select(findString.Text.Length, findString.Text.Length);
            }
            else
            {
                replaceString.Text += specialCode;
                replaceString.Select(replaceString.Text.Length, replaceString.Text.Length);
            }

            EnableDialogButton();
        }

        /// <summary>
        /// Copies the shared FindReplace state into the widgets: direction becomes the selector
        /// index, highlight becomes index 0 (on) or 1 (off), and each option bit sets one checkbox.
        /// For example, a saved mask of 129 checks match case and ignore spacing.
        /// </summary>
        private void InitControl(TalretecParameterSet dlgSet)
        {
            searchDirection.SelectedIndex = (int)findReplace.GetDirection();
            if (findReplace.GetHighlight())
            {
                readingHighlight.SelectedIndex = 0;
            }
            else
            {
                readingHighlight.SelectedIndex = 1;
            }

            wildeCards.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_USE_WILDCARDS);
            matchCase.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_CASESENSITIVE);
            matchPrefix.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_MATCH_PREFIX);
            ignoreSpacing.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_IGORE_WHITESPACE);
            matchCharacterWidth.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_HALFFULLWIDTHFORM);
            wholeWordsOnly.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_WHOLEWORDONLY);
            matchSuffix.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_MATCH_SUFFIX);
            ignorePunctuationMark.IsChecked = findReplace.IsFindOption((uint)HwordFindOption.HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK);
        }

        /// <summary>
        /// Lays out the dialog for the IDC_ReplaceMode value in Set. Mode 1 shows the replace row,
        /// Replace and Replace All, makes Replace the default button and collapses the reading
        /// highlight and search position controls. Any other value gives the find-only layout. Does
        /// nothing before the dialog is initialised.
        /// </summary>
        public void ResetReplaceMode()
        {
            if (!IsInit)
            {
                return;
            }

            // Read from Set every time, so a caller can change IDC_ReplaceMode and call this
            // public method again to switch an open dialog.
            if (Set.GetUInt((int)ItemId.IDC_ReplaceMode) == 1)
            {
                Caption = Engine.StringManager.GetString("IDS_FindReplaceDlg");
                replaceButton.Visibility = AttrType.Visibility.Show;
                replaceModeButton.Visibility = AttrType.Visibility.Hide;
                replaceAllButton.Visibility = AttrType.Visibility.Show;
                ((Find("IDC_ReplaceStringLabel", true) as Widget)).Visibility = AttrType.Visibility.Show;
                ((Find("IDC_ReplaceString", true) as Widget)).Visibility = AttrType.Visibility.Show;
                ((Find("IDC_ReplaceFormat", true) as Widget)).Visibility = AttrType.Visibility.Show;
                ((Find("IDC_ReplaceFormatDisplay", true) as Widget)).Visibility = AttrType.Visibility.Show;
                (Find("IDC_Replace", true) as DialogButton).IsDefault = true;
                (Find("IDC_Find", true) as DialogButton).IsDefault = false;
                (Find("IDC_FindString", true) as Combo).Focus();
                // The help page follows the mode, so help opened from replace mode shows the
                // replace topic.
                Help = "/edit/replace_with.htm";

                (Find("IDC_ReadingHighlight", true) as Widget).Visibility = AttrType.Visibility.Collapse;
                (Find("IDC_ReadingHighlightDisplay", true) as Widget).Visibility = AttrType.Visibility.Collapse;
                (Find("IDC_SearchPosition", true) as Widget).Visibility = AttrType.Visibility.Collapse;
                (Find("IDC_SearchPositionDisplay", true) as Widget).Visibility = AttrType.Visibility.Collapse;
            }
            else
            {
                Caption = Engine.StringManager.GetString("IDS_Find");
                replaceButton.Visibility = AttrType.Visibility.Hide;
                replaceModeButton.Visibility = AttrType.Visibility.Show;
                replaceAllButton.Visibility = AttrType.Visibility.Hide;
                ((Find("IDC_ReplaceStringLabel", true) as Widget)).Visibility = AttrType.Visibility.Collapse;
                ((Find("IDC_ReplaceString", true) as Widget)).Visibility = AttrType.Visibility.Collapse;
                ((Find("IDC_ReplaceFormat", true) as Widget)).Visibility = AttrType.Visibility.Collapse;
                ((Find("IDC_ReplaceFormatDisplay", true) as Widget)).Visibility = AttrType.Visibility.Collapse;
                (Find("IDC_Replace", true) as DialogButton).IsDefault = false;
                (Find("IDC_Find", true) as DialogButton).IsDefault = true;
                // Mode 2 keeps the dialog find-only by also hiding the button that would switch it
                // to replace mode.
                if (Set.GetUInt((int)ItemId.IDC_ReplaceMode) == 2)
                {
                    replaceModeButton.Visibility = AttrType.Visibility.Hide;
                }
                // The find-only layout gets the find help topic and shows the reading highlight
                // and search position controls again.
                Help = "/edit/find/find.htm";
                (Find("IDC_ReadingHighlight", true) as Widget).Visibility = AttrType.Visibility.Show;
                (Find("IDC_ReadingHighlightDisplay", true) as Widget).Visibility = AttrType.Visibility.Show;
                (Find("IDC_SearchPosition", true) as Widget).Visibility = AttrType.Visibility.Show;
                (Find("IDC_SearchPositionDisplay", true) as Widget).Visibility = AttrType.Visibility.Show;
            }
        }
    }
}
