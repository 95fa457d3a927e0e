/*
 * Edits one bibliography source held in the inherited parameter set Set, and shows only the fields
 * that the chosen source type uses. OnInitDialog hides every optional field and, for a new source,
 * restores the last type from the current user's registry. It then picks the language from the
 * culture name and either loads the stored values through PrepareModify or suggests an unused tag
 * through RecommendTagName. Type changes rerun SelectHidden, and each name button edits one slot
 * of the FullName array through AddBibliographyNameDlg. When the dialog is accepted, OnClosing
 * writes the type, language, fields, Guid and Action back into Set, so InitMode must run before
 * the dialog initialises.
 */
using System;
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Microsoft.Win32;

namespace Hwp.Dlg
{
    //bibliography dialog
    internal sealed class AddBibliographyDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Selects between insert and modify. It decides the Action value, tag suggestion and
        /// whether the type can be changed.
        /// </summary>
        enum BibActionMode
        {
            /// <summary>
            /// The default set by the constructor. In this mode OnInitDialog restores the saved
            /// type and suggests a tag, RecommendTagName is allowed to run, and OnClosing writes
            /// Action 1 and saves the type index to the registry.
            /// </summary>
            INSERT_ACTION = 0,
            /// <summary>
            /// Chosen by InitMode(true). OnInitDialog then changes the caption, locks the type
            /// combo, enables OK at once and calls PrepareModify, while OnClosing writes Action 2
            /// and leaves the registry alone.
            /// </summary>
            MODIFY_ACTION = 1
        }

        /// <summary>
        /// The values are the indexes of the language combo.
        /// </summary>
        private enum BibLangType
        {
            /// <summary>
            /// Index 0 of the language combo. A person is shown as SurName, a space and MiddleName,
            /// then a comma and SortName, with people joined by "; ", and OnClosing stores this
            /// choice as "1033".
            /// </summary>
            ENGLISH = 0,
            /// <summary>
            /// Index 1 of the language combo. SortName, MiddleName and SurName are run together
            /// with no spaces, people are joined by ", ", and OnClosing stores this choice as
            /// "1042".
            /// </summary>
            KOREAN = 1,
        }

        /// <summary>
        /// The member order must match the items of the type combo, because the combo index is cast
        /// to and from these values and saved to the registry.
        /// </summary>
        enum BibTypeString
        {
            /// <summary>
            /// Member 0, so it is the type selected first on insert and the value FindBibType
            /// returns for any string it does not know. SelectHidden shows 8 optional fields for
            /// it.
            /// </summary>
            ConferenceProceedings, 
            /// <summary>
            /// Index 1, stored as "Book". SelectHidden shows 12 optional fields for it.
            /// </summary>
            Book, 
            /// <summary>
            /// Index 2, stored as "BookSection". It has 15 optional fields, the most of any type
            /// after Interview, ElectronicSource and Misc.
            /// </summary>
            BookSection, 
            /// <summary>
            /// Index 3, stored as "Report". It has 8 optional fields.
            /// </summary>
            Report, 
            /// <summary>
            /// Index 4, stored as "Patent". It has 8 optional fields and hides Author.
            /// </summary>
            Patent, 
            /// <summary>
            /// Index 5, stored as "Case". It is the only type whose SelectHidden branch changes a
            /// caption: it relabels the City field, and SelectHidden restores the label for every
            /// other type.
            /// </summary>
            Case, 
            /// <summary>
            /// Index 6, stored as "DocumentFromInternetSite". It has 9 optional fields, the same
            /// set as InternetSite.
            /// </summary>
            DocumentFromInternetSite,
            /// <summary>
            /// Index 7, stored as "InternetSite". It has 9 optional fields.
            /// </summary>
            InternetSite, 
            /// <summary>
            /// Index 8, stored as "JournalArticle". It has 11 optional fields.
            /// </summary>
            JournalArticle, 
            /// <summary>
            /// Index 9, stored as "ArticleInAPeriodical". It has 12 optional fields.
            /// </summary>
            ArticleInAPeriodical,
            /// <summary>
            /// Index 10, stored as "Interview". It has 16 optional fields and hides Author.
            /// </summary>
            Interview, 
            /// <summary>
            /// Index 11, stored as "ElectronicSource". It has 16 optional fields.
            /// </summary>
            ElectronicSource, 
            /// <summary>
            /// Index 12, stored as "Film". It has 8 optional fields and hides Author.
            /// </summary>
            Film, 
            /// <summary>
            /// Index 13, stored as "Performance". It has 12 optional fields and hides Author.
            /// </summary>
            Performance,
            /// <summary>
            /// Index 14, stored as "Art". It has 8 optional fields and hides Author.
            /// </summary>
            Art, 
            /// <summary>
            /// Index 15, stored as "SoundRecording". It has 12 optional fields and hides Author.
            /// </summary>
            SoundRecording,
            /// <summary>
            /// Index 16, the last of 17 members, stored as "Misc", with 16 optional fields.
            /// OnInitDialog bounds the restored registry index by bibType.Count, not by this enum,
            /// so the casts only agree while the combo holds these 17 items in this order.
            /// </summary>
            Misc
        }

        // parameter set item ids of a bibliography source
        private enum HWPBibParaSetID
        {
            /// <summary>
            /// Not an item of Set. It is the id given to each new TalretecParameterSet that
            /// NameBtn_Commanding creates for one person.
            /// </summary>
            NameSet = 776,
            /// <summary>
            /// Holds the type as a name string such as "Book". OnClosing writes it from the combo
            /// index, and FindBibType turns it back into an index.
            /// </summary>
            BibType = 16387,
            /// <summary>
            /// An array item whose entries are name sets, one per person and role. SetNameEditCtrl
            /// reads it to build the name boxes, and NameBtn_Commanding adds or reuses a slot in
            /// it.
            /// </summary>
            FullName = 16388,
            /// <summary>
            /// A braced GUID string that identifies the source. OnClosing keeps a non-empty one,
            /// creates one otherwise, and copies the result to NewGuid.
            /// </summary>
            Guid = 16389,
            /// <summary>
            /// Written by OnClosing with SetUInt after all other items: 1 in insert mode and 2 in
            /// modify mode.
            /// </summary>
            Action = 16390,
            /// <summary>
            /// An array of the tag strings already in use. OnInitDialog reads it only in insert
            /// mode, into PreTagName, for the uniqueness checks.
            /// </summary>
            PreTagNames = 16392,
            /// <summary>
            /// The tag typed or suggested in the tag box. An accepted tag is non-empty and, when
            /// PreTagName is known, differs from every entry in it.
            /// </summary>
            Tag = 16393,
            /// <summary>
            /// Each item from Year to PatentType is a plain string, tied to one edit box by the
            /// pairs in PrepareModify and OnClosing. Several box ids differ from the item name,
            /// such as IDC_BIB_PAPER for PaperSize.
            /// </summary>
            Year = 16394,
            /// <summary>
            /// Title, like Year, ShortTitle, MediumName, DOI, URL, Comments and the accessed date,
            /// has a box that no code here ever hides, so it is present for every type.
            /// </summary>
            Title = 16395,
            ShortTitle = 16396,
            MediumName = 16397,
            DOI = 16398,
            URL = 16399,
            Comments = 16400,
            AccessedYear = 16401,
            AccessedMonth = 16402,
            AccessedDay = 16403,
            /// <summary>
            /// IDC_BIB_MONTH is shown for 10 types: ArticleInAPeriodical, Case,
            /// DocumentFromInternetSite, ElectronicSource, InternetSite, Interview, JournalArticle,
            /// Misc, Patent and Performance. Day below is shown for the same 10.
            /// </summary>
            Month = 16404,
            Day = 16405,
            /// <summary>
            /// Its box is shown only for ArticleInAPeriodical.
            /// </summary>
            PeriodicalTitle = 16406,
            /// <summary>
            /// Shown only for DocumentFromInternetSite and InternetSite.
            /// </summary>
            InternetSiteTitle = 16407,
            /// <summary>
            /// Shown only for SoundRecording.
            /// </summary>
            AlbumTitle = 16408,
            /// <summary>
            /// Shown for 7 types: ArticleInAPeriodical, Book, BookSection, ConferenceProceedings,
            /// ElectronicSource, JournalArticle and Misc.
            /// </summary>
            Volume = 16409,
            /// <summary>
            /// Shown only for ArticleInAPeriodical, JournalArticle and Misc.
            /// </summary>
            Issue = 16410,
            /// <summary>
            /// Shown for ArticleInAPeriodical, Book, BookSection, ElectronicSource and Misc.
            /// </summary>
            Edition = 16411,
            /// <summary>
            /// Shown only for DocumentFromInternetSite and InternetSite, together with
            /// InternetSiteTitle.
            /// </summary>
            Version = 16412,
            PaperSize = 16413,
            /// <summary>
            /// Paired with IDC_BIB_PAGE, which is shown for 9 types: Art, ArticleInAPeriodical,
            /// Book, BookSection, ConferenceProceedings, Interview, JournalArticle, Misc and
            /// Report.
            /// </summary>
            Pages = 16414,
            /// <summary>
            /// Shown for every type except Art, Case and Patent.
            /// </summary>
            StandardNumber = 16415,
            /// <summary>
            /// Shown only for SoundRecording.
            /// </summary>
            RecordingNumber = 16416,
            /// <summary>
            /// CaseNumber, AbbreviatedCaseNumber, Reporter and Court are shown only for Case.
            /// </summary>
            CaseNumber = 16417,
            /// <summary>
            /// Shown only for BookSection.
            /// </summary>
            ChapterNumber = 16418,
            /// <summary>
            /// Paired with IDC_BIB_NUMBERVOLUMES, which is shown only for Book and BookSection.
            /// </summary>
            NumberOfVolumes = 16419,
            AbbreviatedCaseNumber = 16420,
            Reporter = 16421,
            Court = 16422,
            /// <summary>
            /// Shown for DocumentFromInternetSite, ElectronicSource, Film, InternetSite,
            /// Performance and SoundRecording.
            /// </summary>
            Production = 16423,
            /// <summary>
            /// ThesisType and Department are shown only for Report.
            /// </summary>
            ThesisType = 16424,
            /// <summary>
            /// Shown only for ConferenceProceedings.
            /// </summary>
            ConferenceName = 16425,
            Department = 16426,
            /// <summary>
            /// Shown only for Art and Report.
            /// </summary>
            Institution = 16427,
            /// <summary>
            /// Shown only for Art, ElectronicSource and Misc.
            /// </summary>
            PublicationTitle = 16428,
            /// <summary>
            /// Shown only for BookSection.
            /// </summary>
            BookTitle = 16429,
            /// <summary>
            /// Shown for every type except DocumentFromInternetSite, Film, InternetSite and Patent.
            /// Its label takes a different caption while Case is selected.
            /// </summary>
            City = 16430,
            /// <summary>
            /// Shown for Art, Book, BookSection, ElectronicSource, Interview, Misc, Performance and
            /// SoundRecording.
            /// </summary>
            StateProvince = 16431,
            /// <summary>
            /// Shown for 10 types: Art, Book, BookSection, ElectronicSource, Film, Interview, Misc,
            /// Patent, Performance and SoundRecording.
            /// </summary>
            Region = 16432,
            /// <summary>
            /// Shown for 10 types: Art, ArticleInAPeriodical, Book, BookSection,
            /// ConferenceProceedings, ElectronicSource, Interview, JournalArticle, Misc and Report.
            /// </summary>
            Publisher = 16433,
            /// <summary>
            /// Shown only for Film.
            /// </summary>
            Distributor = 16434,
            /// <summary>
            /// BroadcastTitle, Broadcaster and Station are shown only for Interview.
            /// </summary>
            BroadcastTitle = 16435,
            Broadcaster = 16436,
            Station = 16437,
            /// <summary>
            /// Shown only for JournalArticle.
            /// </summary>
            JournalName = 16438,
            /// <summary>
            /// PatentNumber and PatentType are shown only for Patent.
            /// </summary>
            PatentNumber = 16439,
            /// <summary>
            /// Shown only for Performance.
            /// </summary>
            Theater = 16440,
            PatentType = 16442,
            /// <summary>
            /// Read from each name set, not from Set. It names the role, such as "Author", and
            /// SetNameEditCtrl compares it with the role string ignoring case.
            /// </summary>
            NameType = 16445,
            /// <summary>
            /// SortName, SurName and MiddleName are items of one person's name set. SetNameEditCtrl
            /// orders them differently for each language, and NameBtn_Commanding treats a set
            /// holding none of them as empty.
            /// </summary>
            SortName = 16446,
            SurName = 16447,
            MiddleName = 16448,
            /// <summary>
            /// The language as a code string, read by PrepareModify and written by OnClosing.
            /// </summary>
            BibLang = 16450
        }

        /// <summary>
        /// Type combo. Its SelectedIndex is cast to and from BibTypeString everywhere, and its Text
        /// is the stem of suggested tags.
        /// </summary>
        private Combo       bibType;
        /// <summary>
        /// Language combo. Its index is compared with BibLangType to choose the name order and
        /// separator in SetNameEditCtrl.
        /// </summary>
        private Combo       langType;
        /// <summary>
        /// Tag edit box. Every change of its text, whether typed or set by code, reruns the OK
        /// check.
        /// </summary>
        private Edit        Tag;
        /// <summary>
        /// OK button. It is enabled by UpdateOkBtn_TextChanged, by RecommendTagName after a
        /// suggestion, and at once in modify mode.
        /// </summary>
        private DialogButton okBtn;

        // 기존의 Tag name들을 배열로 갖고있는다.
        private string[] PreTagName;
        /// <summary>
        /// Becomes true on the first tag text change, after which no more tags are suggested.
        /// </summary>
        private bool userEditTagName;
        /// <summary>
        /// Set from the source's Guid when the dialog is accepted, for the caller to read
        /// afterwards.
        /// </summary>
        public string NewGuid { get; set; }
        /// <summary>
        /// Separator between people in English display, such as "A; B".
        /// </summary>
        private string separate_eng = "; ";
        /// <summary>
        /// Separator between people in Korean display, such as "A, B".
        /// </summary>
        private string separate_kor = ", ";

        /// <summary>
        /// Set to insert by the constructor and changed only by InitMode. OnInitDialog, OnClosing
        /// and RecommendTagName read it.
        /// </summary>
        private BibActionMode ActionMode;

        /// <summary>
        /// The base class gets the engine and the layout file name. Controls from that layout are
        /// looked up with Find once OnInitDialog runs.
        /// </summary>
        public AddBibliographyDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_add_bibliography_dlg.xml")
        {
            // A later InitMode call, made before the dialog initialises, replaces this value.
            ActionMode = BibActionMode.INSERT_ACTION;
        }

        /// <summary>
        /// on init dialog
        /// </summary>
        protected override void OnInitDialog()
        {
            // The base setup runs before any control lookup, event wiring or Set access in this
            // method.
            base.OnInitDialog();

            // Every optional field is hidden first, so that only the fields SelectHidden shows for
            // the chosen type end up visible.
            DefualtHidden();
            // SelectHidden and RecommendTagName both read this combo, so it is found before either
            // of them runs.
            bibType = Find("IDC_BIB_TYPE", true) as Combo;
            // Changing the type both re-filters the fields and, when inserting, suggests a new
            // tag.
            bibType.Commanding += Hidden_Commanding;
            // With editing off, the text is always one of the combo's items. This matters because
            // RecommendTagName uses that text as the tag stem.
            bibType.IsEditable = false;

            // The tag box is found before the registry and language steps, so the OK check is
            // wired before any tag is written.
            Tag = Find("IDC_BIB_TAG", true) as Edit;
            // The handler is attached before RecommendTagName and PrepareModify write the tag, so
            // those writes also run the OK check and set userEditTagName.
            Tag.TextChanged += UpdateOkBtn_TextChanged;

            okBtn = Find("IDC_Ok", true) as DialogButton;
            // OK stays off until the tag is non-empty and not already used, as checked by
            // UpdateOkBtn_TextChanged and RecommendTagName.
            okBtn.IsEnabled = false;

            // In insert mode the type starts at index 0, then at the index saved by the last
            // accepted insert. A value outside the combo's range is ignored.
            if (ActionMode == BibActionMode.INSERT_ACTION)
            {
                // Index 0 is ConferenceProceedings. It stays selected when there is no saved key
                // or the saved index is out of range.
                bibType.SelectedIndex = 0;
                // Read from the current user's hive. OnClosing creates the same path with nested
                // CreateSubKey calls, and registry key names ignore case, so "SOFTWARE" and
                // "Software" reach the same key.
                string keyStr = "SOFTWARE\\TALRETEC\\Bibliography";
                // Opened for writing but only read here. A missing key gives null rather than an
                // exception, and the using block disposes the key.
                using (RegistryKey rk1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyStr, true))
                {
                    // Without the key nothing is read, and index 0 stays selected.
                    if (rk1 != null)
                    {
                        // The default of 0 covers a key that exists but has no value yet. The cast
                        // assumes the value was written as a DWORD, as OnClosing does.
                        int idx = (int)rk1.GetValue("SelectedIndex", 0);
                        // For example, if the combo holds 17 items, a stored 16 selects Misc,
                        // while 17 or -1 leaves index 0.
                        if (idx > -1 && idx < bibType.Count)
                            bibType.SelectedIndex = idx;
                    }
                }
            }

            langType = Find("IDC_LANG_TYPE", true) as Combo;
            // The engine's culture name, such as "ko-KR", decides the starting language for the
            // source.
            string cultName = Engine.PathManager.CultureName;
            // With no culture name the method ends here. The language handler, the name buttons,
            // the Closing handler and the mode-specific setup below are then not wired.
            if (String.IsNullOrEmpty(cultName))
                return;
            // After a language change, langType_Commanding rebuilds the name boxes from Set
            // whenever a FullName array exists. Text typed straight into a name box is then
            // replaced by the stored names.
            langType.Commanding += langType_Commanding; ;
            // Only "ko-KR" and "en-US" select a language here. Other cultures keep the combo's own
            // default.
            if (cultName == "ko-KR")
                langType.SelectedIndex = (int)BibLangType.KOREAN;
            else if (cultName == "en-US")
                langType.SelectedIndex = (int)BibLangType.ENGLISH;

            // Runs after the type index is chosen, so the visible fields match the restored or
            // default type.
            SelectHidden();

            // The mode must be set through InitMode before the dialog is shown. The constructor
            // defaults it to insert.
            if (ActionMode == BibActionMode.MODIFY_ACTION)
            { //when modifying, each bibfield has value

                // Only modify mode changes the title. Insert keeps the caption from the layout.
                Caption = Engine.StringManager.GetString("IDS_EditBibliography", false);

                // bibType cannot be changed when Bibliography exist
                bibType.IsEnabled = false;
                // The stored tag is taken as valid, so OK is enabled without the uniqueness check.
                okBtn.IsEnabled = true;

                // Runs after the general SelectHidden call above. PrepareModify selects the stored
                // type and calls SelectHidden again before it fills any box.
                this.PrepareModify();
            }
            else
            {
                // PreTagNames holds the tags already in use. They are copied once so that the OK
                // check and tag suggestion can compare against them.
                if (Set.ItemExist((int)HWPBibParaSetID.PreTagNames))
                {
                    // If Set has no PreTagNames item, PreTagName keeps what SetPreTagName stored
                    // earlier or stays null. Only an empty tag then blocks OK.
                    TalretecParameterArray array = Set.GetItemArray((int)HWPBibParaSetID.PreTagNames);
                    int count = array.GetCount();

                    // Replaces any list given through SetPreTagName. An empty PreTagNames array
                    // gives a zero-length list that matches no tag.
                    PreTagName = new string[count];
                    for (int i = 0; i < count; i++)
                        PreTagName[i] = array.GetString(i);
                }
                // Runs after PreTagName is filled, so the suggestion avoids existing tags.
                RecommendTagName();
            }

            ((Button)Find("IDC_BIB_AUTHOR_BTN", true)).Commanding += NameBtn_Commanding;// authors
            ((Button)Find("IDC_BIB_BOOKAUTHOR_BTN", true)).Commanding += NameBtn_Commanding;// bookauthors
            ((Button)Find("IDC_BIB_EDITOR_BTN", true)).Commanding += NameBtn_Commanding;// editors
            ((Button)Find("IDC_BIB_TRANSLATOR_BTN", true)).Commanding += NameBtn_Commanding;// translators
            ((Button)Find("IDC_BIB_COMPOSER_BTN", true)).Commanding += NameBtn_Commanding;// composer
            ((Button)Find("IDC_BIB_PRODUCERNAME_BTN", true)).Commanding += NameBtn_Commanding;// producerName
            ((Button)Find("IDC_BIB_DIRECTOR_BTN", true)).Commanding += NameBtn_Commanding;// director
            ((Button)Find("IDC_BIB_PERFORMER_BTN", true)).Commanding += NameBtn_Commanding;// performer
            ((Button)Find("IDC_BIB_WRITER_BTN", true)).Commanding += NameBtn_Commanding;// writer
            ((Button)Find("IDC_BIB_COMPILER_BTN", true)).Commanding += NameBtn_Commanding;// compiler
            ((Button)Find("IDC_BIB_CONDUCTOR_BTN", true)).Commanding += NameBtn_Commanding;// conductor
            ((Button)Find("IDC_BIB_COUNSEL_BTN", true)).Commanding += NameBtn_Commanding;// counsel
            ((Button)Find("IDC_BIB_ARTIST_BTN", true)).Commanding += NameBtn_Commanding;// artist
            ((Button)Find("IDC_BIB_INVENTOR_BTN", true)).Commanding += NameBtn_Commanding;// inventor
            ((Button)Find("IDC_BIB_INTERVIEWEE_BTN", true)).Commanding += NameBtn_Commanding;// interviewee
            ((Button)Find("IDC_BIB_INTERVIEWER_BTN", true)).Commanding += NameBtn_Commanding;// interviewer

            // Values are written back when the dialog closes, not while fields change.
            Closing += OnClosing;
        }

        /// <summary>
        /// set stuff in the case of modifying.
        /// </summary>
        private void PrepareModify()
        {
            // set bib type
            if (Set == null || !Set.ItemExist((int)HWPBibParaSetID.BibType))
                return;
            else
            {
                // An unknown type string falls back to index 0. SelectHidden then shows that
                // type's fields.
                bibType.SelectedIndex = FindBibType(Set.GetString((int)HWPBibParaSetID.BibType));
                // Called directly so that visibility matches the stored type before the name boxes
                // are filled below, since SetNameEditCtrl only fills visible boxes.
                SelectHidden();
            }

            if (Set == null)
                return;
            else if (Set.ItemExist((int)HWPBibParaSetID.BibLang))
            {
                // The language is set before the names are loaded below, because SetNameEditCtrl
                // formats by langType.
                langType = Find("IDC_LANG_TYPE", true) as Combo;
                // For example, "1042" selects Korean, while "1033" or any other non-empty text
                // such as "x" selects English. An empty string selects Korean.
                string strLang = Set.GetString((int)HWPBibParaSetID.BibLang);
                if (strLang.Equals("1042"))
                    langType.SelectedIndex = (int)BibLangType.KOREAN;
                else if (strLang.Equals("1033"))
                    langType.SelectedIndex = (int)BibLangType.ENGLISH;
                else if (strLang.Length > 0)
                    langType.SelectedIndex = (int)BibLangType.ENGLISH;
                else
                    langType.SelectedIndex = (int)BibLangType.KOREAN;
            }

            // Plain fields are loaded first. The name boxes are filled last, after SelectHidden
            // has set visibility, because SetNameEditCtrl skips hidden boxes.
            SetEditCtrl("IDC_BIB_TAG", (int)HWPBibParaSetID.Tag);
            // Each call pairs a box id with its item, and OnClosing repeats the same pairs. A new
            // field needs a pair in both places, a HideItem in DefualtHidden and a place in every
            // SelectHidden case.
            SetEditCtrl("IDC_BIB_TITLE", (int)HWPBibParaSetID.Title);
            SetEditCtrl("IDC_BIB_YEAR", (int)HWPBibParaSetID.Year);
            SetEditCtrl("IDC_BIB_SHORTTITLE", (int)HWPBibParaSetID.ShortTitle);
            // The box id says MEDIUM while the item is MediumName. The pairing comes from these
            // arguments, not from matching names.
            SetEditCtrl("IDC_BIB_MEDIUM", (int)HWPBibParaSetID.MediumName);
            SetEditCtrl("IDC_BIB_DOI", (int)HWPBibParaSetID.DOI);
            SetEditCtrl("IDC_BIB_URL", (int)HWPBibParaSetID.URL);
            SetEditCtrl("IDC_BIB_COMMENTS", (int)HWPBibParaSetID.Comments);
            SetEditCtrl("IDC_BIB_ACCESSEDYEAR", (int)HWPBibParaSetID.AccessedYear);
            SetEditCtrl("IDC_BIB_ACCESSEDMONTH", (int)HWPBibParaSetID.AccessedMonth);
            SetEditCtrl("IDC_BIB_ACCESSEDDAY", (int)HWPBibParaSetID.AccessedDay);
            SetEditCtrl("IDC_BIB_MONTH", (int)HWPBibParaSetID.Month);
            SetEditCtrl("IDC_BIB_DAY", (int)HWPBibParaSetID.Day);
            SetEditCtrl("IDC_BIB_PERIODICALTITLE", (int)HWPBibParaSetID.PeriodicalTitle);
            SetEditCtrl("IDC_BIB_INTERNETSITETITLE", (int)HWPBibParaSetID.InternetSiteTitle);
            SetEditCtrl("IDC_BIB_ALBUMTITLE", (int)HWPBibParaSetID.AlbumTitle);
            SetEditCtrl("IDC_BIB_VOLUME", (int)HWPBibParaSetID.Volume);
            SetEditCtrl("IDC_BIB_ISSUE", (int)HWPBibParaSetID.Issue);
            SetEditCtrl("IDC_BIB_EDITION", (int)HWPBibParaSetID.Edition);
            SetEditCtrl("IDC_BIB_VERSION", (int)HWPBibParaSetID.Version);
            // IDC_BIB_PAPER feeds PaperSize and IDC_BIB_PAGE below feeds Pages, so the two ids
            // must not be swapped.
            SetEditCtrl("IDC_BIB_PAPER", (int)HWPBibParaSetID.PaperSize);
            SetEditCtrl("IDC_BIB_PAGE", (int)HWPBibParaSetID.Pages);
            SetEditCtrl("IDC_BIB_STANDARDNUMBER", (int)HWPBibParaSetID.StandardNumber);
            SetEditCtrl("IDC_BIB_RECORDINGNUMBER", (int)HWPBibParaSetID.RecordingNumber);
            SetEditCtrl("IDC_BIB_CASENUMBER", (int)HWPBibParaSetID.CaseNumber);
            SetEditCtrl("IDC_BIB_CHAPTERNUMBER", (int)HWPBibParaSetID.ChapterNumber);
            // IDC_BIB_NUMBERVOLUMES maps to NumberOfVolumes, and the same pair appears in
            // OnClosing.
            SetEditCtrl("IDC_BIB_NUMBERVOLUMES", (int)HWPBibParaSetID.NumberOfVolumes);
            SetEditCtrl("IDC_BIB_ABBREVIATEDCASENUMBER", (int)HWPBibParaSetID.AbbreviatedCaseNumber);
            SetEditCtrl("IDC_BIB_REPORTER", (int)HWPBibParaSetID.Reporter);
            SetEditCtrl("IDC_BIB_COURT", (int)HWPBibParaSetID.Court);
            SetEditCtrl("IDC_BIB_PRODUCTION", (int)HWPBibParaSetID.Production);
            SetEditCtrl("IDC_BIB_THESISTYPE", (int)HWPBibParaSetID.ThesisType);
            SetEditCtrl("IDC_BIB_CONFERENCENAME", (int)HWPBibParaSetID.ConferenceName);
            SetEditCtrl("IDC_BIB_DEPARTMENT", (int)HWPBibParaSetID.Department);
            SetEditCtrl("IDC_BIB_INSTITUTION", (int)HWPBibParaSetID.Institution);
            SetEditCtrl("IDC_BIB_PUBLICATIONTITLE", (int)HWPBibParaSetID.PublicationTitle);
            SetEditCtrl("IDC_BIB_BOOKTITLE", (int)HWPBibParaSetID.BookTitle);
            SetEditCtrl("IDC_BIB_CITY", (int)HWPBibParaSetID.City);
            SetEditCtrl("IDC_BIB_STATEPROVINCE", (int)HWPBibParaSetID.StateProvince);
            SetEditCtrl("IDC_BIB_REGION", (int)HWPBibParaSetID.Region);
            SetEditCtrl("IDC_BIB_PUBLISHER", (int)HWPBibParaSetID.Publisher);
            SetEditCtrl("IDC_BIB_DISTRIBUTOR", (int)HWPBibParaSetID.Distributor);
            SetEditCtrl("IDC_BIB_BROADCASTTITLE", (int)HWPBibParaSetID.BroadcastTitle);
            SetEditCtrl("IDC_BIB_BROADCASTER", (int)HWPBibParaSetID.Broadcaster);
            SetEditCtrl("IDC_BIB_STATION", (int)HWPBibParaSetID.Station);
            SetEditCtrl("IDC_BIB_JOURNALNAME", (int)HWPBibParaSetID.JournalName);
            SetEditCtrl("IDC_BIB_PATENTNUMBER", (int)HWPBibParaSetID.PatentNumber);
            SetEditCtrl("IDC_BIB_THEATER", (int)HWPBibParaSetID.Theater);
            SetEditCtrl("IDC_BIB_PATENTTYPE", (int)HWPBibParaSetID.PatentType);
            // semi-names
            SetNameEditCtrl("IDC_BIB_AUTHOR", "Author");
            // Each role string equals the NameType that NameBtn_Commanding derives from the button
            // id, such as "BookAuthor" from IDC_BIB_BOOKAUTHOR_BTN. The Author box above is shown
            // for 11 types and BookAuthor only for BookSection, so only those boxes get names
            // here.
            SetNameEditCtrl("IDC_BIB_BOOKAUTHOR", "BookAuthor");
            // The Editor box is shown for 11 types: ArticleInAPeriodical, Book, BookSection,
            // ConferenceProceedings, DocumentFromInternetSite, ElectronicSource, InternetSite,
            // Interview, JournalArticle, Misc and Patent.
            SetNameEditCtrl("IDC_BIB_EDITOR", "Editor");
            // Shown for Book, BookSection, ElectronicSource, Interview, Misc and Patent.
            SetNameEditCtrl("IDC_BIB_TRANSLATOR", "Translator");
            // Shown only for SoundRecording.
            SetNameEditCtrl("IDC_BIB_COMPOSER", "Composer");
            // Shown for DocumentFromInternetSite, ElectronicSource, Film, InternetSite,
            // Performance and SoundRecording.
            SetNameEditCtrl("IDC_BIB_PRODUCERNAME", "ProducerName");
            // Director and Writer are shown only for Film and Performance.
            SetNameEditCtrl("IDC_BIB_DIRECTOR", "Director");
            // Shown for Film, Performance and SoundRecording.
            SetNameEditCtrl("IDC_BIB_PERFORMER", "Performer");
            SetNameEditCtrl("IDC_BIB_WRITER", "Writer");
            // Shown for ElectronicSource, Interview and Misc.
            SetNameEditCtrl("IDC_BIB_COMPILER", "Compiler");
            // Shown only for SoundRecording.
            SetNameEditCtrl("IDC_BIB_CONDUCTOR", "Conductor");
            // Shown only for Case.
            SetNameEditCtrl("IDC_BIB_COUNSEL", "Counsel");
            // Shown only for Art and SoundRecording.
            SetNameEditCtrl("IDC_BIB_ARTIST", "Artist");
            // Shown only for Patent.
            SetNameEditCtrl("IDC_BIB_INVENTOR", "Inventor");
            // Interviewee and Interviewer are shown only for Interview.
            SetNameEditCtrl("IDC_BIB_INTERVIEWEE", "Interviewee");
            SetNameEditCtrl("IDC_BIB_INTERVIEWER", "Interviewer");
        }

        /// <summary>
        /// refine SemiName(TranslatedName, ShortenedName) between keystring and edit control
        /// </summary>
        private void SetNameEditCtrl(string editid, string nameType)
        {
            // With no Set there is nothing to show, and the box keeps its current text.
            if (Set == null)
                return;
            // The separator is chosen later from the language. strFullName starts empty, so a
            // visible box with no matching entry ends up blank.
            string strFullName = "", separate = "";
            // Without a FullName array the edit box keeps its current text.
            if (!Set.ItemExist((int)HWPBibParaSetID.FullName))
                return;
            // The FullName array holds every role, so each call walks all entries and keeps only
            // those of one role.
            TalretecParameterArray fNames = Set.GetItemArray((int)HWPBibParaSetID.FullName);
            // For example, editid "IDC_BIB_AUTHOR" finds the author box, which shows the "Author"
            // entries.
            Edit ctrl = Find(editid, true) as Edit;

            // Hidden edit boxes are skipped, because the role does not apply to the current source
            // type. Their text is still set to the empty string at the end.
            if (fNames != null && ctrl != null && ctrl.Visibility == AttrType.Visibility.Show)
            {
                // The count is read once. The loop only reads entries and never adds or removes
                // them.
                int fNCount = fNames.GetCount();
                // English joins people with "; " and Korean with ", ".
                if (langType.SelectedIndex == (int)BibLangType.ENGLISH)
                    separate = separate_eng;
                else
                    separate = separate_kor;
                // Every entry whose NameType equals nameType is appended, ignoring case. Entries
                // of other roles are skipped.
                for (int j = 0; j < fNCount; j++)
                {
                    // One person's name set, holding NameType and any of SurName, MiddleName and
                    // SortName.
                    TalretecParameterSet fName = fNames.GetItemSet(j);
                    // An entry that is null or lacks NameType is skipped and adds nothing, not
                    // even a separator.
                    if (fName != null && fName.ItemExist((int)HWPBibParaSetID.NameType))
                    {
                        String strNameType = fName.GetString((int)HWPBibParaSetID.NameType);
                        // the case FullName is given.
                        if (strNameType.Equals(nameType, StringComparison.OrdinalIgnoreCase))
                        {   // to make string to show
                            // The separator is added only between people. The EndsWith check stops
                            // it from being doubled when an entry contributed nothing.
                            if (strFullName.Length > 0 && !strFullName.EndsWith(separate))
                                strFullName += separate;

                            // surname
                            if (langType.SelectedIndex == (int)BibLangType.ENGLISH)
                            {
                                // Worked English example with two Author entries, {SurName
                                // "Smith", SortName "John"} and {SurName "Lee", MiddleName "K",
                                // SortName "Ann"}. The first gives "Smith, John". The second adds
                                // "; ", "Lee", " K" and ", Ann", giving "Smith, John; Lee K, Ann".
                                if (fName.ItemExist((int)HWPBibParaSetID.SurName))
                                    strFullName += fName.GetString((int)HWPBibParaSetID.SurName);
                            }
                            else
                            {
                                // Worked Korean example with the same two entries. SortName comes
                                // first and nothing is inserted within a person, so the first
                                // gives "JohnSmith", the second adds ", AnnKLee", and the box
                                // shows "JohnSmith, AnnKLee".
                                if (fName.ItemExist((int)HWPBibParaSetID.SortName))
                                    strFullName += fName.GetString((int)HWPBibParaSetID.SortName);
                            }

                            // middlename
                            if (fName.ItemExist((int)HWPBibParaSetID.MiddleName))
                            {
                                // In English the space before the middle name is left out when
                                // nothing precedes it in this person's part, such as at the start
                                // or right after a separator.
                                if (langType.SelectedIndex == (int)BibLangType.ENGLISH && 
                                    strFullName.Length > 0 && !strFullName.EndsWith(separate))
                                    strFullName += " ";

                                // The middle name follows the first part in both languages. Korean
                                // adds no space before it.
                                strFullName += fName.GetString((int)HWPBibParaSetID.MiddleName);
                            }

                            // 앞에 해당
                            if (langType.SelectedIndex == (int)BibLangType.ENGLISH)
                            {
                                // In English the SortName comes last, after the surname and the
                                // middle name.
                                if (fName.ItemExist((int)HWPBibParaSetID.SortName))
                                {
                                    // The ", " before the English SortName is left out when the
                                    // person has no SurName or MiddleName.
                                    if (strFullName.Length > 0 && !strFullName.EndsWith(separate))
                                        strFullName += ", ";

                                    // For an English person with only SortName "Ann" right after a
                                    // separator, no comma is added, giving "...; Ann".
                                    strFullName += fName.GetString((int)HWPBibParaSetID.SortName);
                                }
                            }
                            else
                            {
                                // In Korean the SurName closes the person's part, directly after
                                // any middle name.
                                if (fName.ItemExist((int)HWPBibParaSetID.SurName))
                                    strFullName += fName.GetString((int)HWPBibParaSetID.SurName);
                            }
                        }
                    }
                }
            }

            // The display text is built again from the array on every call. It is never parsed
            // back. The stored names live only in the FullName array.
            ctrl.Text = strFullName;
        }

        /// <summary>
        /// Set Edit Control to show given ParameterSet value
        /// </summary>
        private void SetEditCtrl(string editid, int setid)
        {
            // An id of length zero or a missing Set leaves the box unchanged. A missing item also
            // leaves the box as it is.
            if (editid.Length <= 0 || Set == null)
                return;

            // A box id missing from the layout gives null, and the item is then not shown
            // anywhere.
            Edit editCtrl = Find(editid, true) as Edit;
            // Both conditions must hold. An item stored with empty text clears the box, while a
            // missing item leaves the layout's text in place.
            if (Set.ItemExist(setid) && editCtrl != null)
                editCtrl.Text = Set.GetString(setid);
        }

        /// <summary>
        /// put data to ParameterSet from Controls on closing
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Values are copied into Set only when the dialog is accepted. Cancel leaves the
            // parameter set as it was.
            if (DialogResult != true)
                return;

            // The combo index maps back to the stored type string. This depends on BibTypeString
            // listing the types in the same order as the combo items.
            switch (bibType.SelectedIndex)
            {
                // The cases are listed alphabetically, not in enum order, and only the enum values
                // matter. An index with no case, such as -1, leaves the BibType item as it was.
                case (int)BibTypeString.Art:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Art");           // 회화 작품(예술 작품 등)
                    break;
                case (int)BibTypeString.ArticleInAPeriodical:
                    Set.SetString((int)HWPBibParaSetID.BibType, "ArticleInAPeriodical");     // 정기 간행물의 기사
                    break;
                case (int)BibTypeString.Book:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Book");                     // 전체적으로 단행본으로 출판된 문학 및 학술 작품(사전, 교과서 등)
                    break;
                case (int)BibTypeString.BookSection:
                    Set.SetString((int)HWPBibParaSetID.BibType, "BookSection");              // 단행본으로 발행된 문학 및 학술 작품의 일부
                    break;
                case (int)BibTypeString.Case:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Case");                    // 법정 판결
                    break;
                // Index 0, the type first selected on insert.
                case (int)BibTypeString.ConferenceProceedings:
                    Set.SetString((int)HWPBibParaSetID.BibType, "ConferenceProceedings");      // 컨퍼런스(대회, 회의 등)의 진행 과정을 담은 기록(학회 기록 등)
                    break;
                case (int)BibTypeString.DocumentFromInternetSite:
                    Set.SetString((int)HWPBibParaSetID.BibType, "DocumentFromInternetSite");      // 인터넷사이트로부터 얻은 무한정의 문서
                    break;
                case (int)BibTypeString.ElectronicSource:
                    Set.SetString((int)HWPBibParaSetID.BibType, "ElectronicSource");         // 전자적 속성을 갖는 출처(CD-ROM, 온라인 자원, 온라인 데이터베이스, 비디오 녹화, DVD 등)
                    break;
                case (int)BibTypeString.Film:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Film");                   // 영화(영사기 필름 또는 디지털 형태)
                    break;
                case (int)BibTypeString.InternetSite:
                    Set.SetString((int)HWPBibParaSetID.BibType, "InternetSite");             // 인터넷사이트
                    break;
                case (int)BibTypeString.Interview:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Interview");                // 인터뷰
                    break;
                case (int)BibTypeString.JournalArticle:
                    Set.SetString((int)HWPBibParaSetID.BibType, "JournalArticle");            // 저널 기사
                    break;
                // Misc is the last combo item, index 16.
                case (int)BibTypeString.Misc:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Misc");                      // 명시된 다른 카테고리에 속하지 않는 출처
                    break;
                case (int)BibTypeString.Patent:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Patent");                    // 특허
                    break;
                case (int)BibTypeString.Performance:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Performance");              // 공연
                    break;
                case (int)BibTypeString.Report:
                    Set.SetString((int)HWPBibParaSetID.BibType, "Report");                    // 보고서
                    break;
                case (int)BibTypeString.SoundRecording:
                    Set.SetString((int)HWPBibParaSetID.BibType, "SoundRecording");            // 녹음 내용(디스크, 테이프, CD 등)
                    break;
            }
            // The language is stored as a code string. PrepareModify reads "1042" as Korean and
            // any other non-empty value as English.
            switch(langType.SelectedIndex)
            {
                // An index outside both cases, such as -1, leaves BibLang unchanged.
                case (int)BibLangType.ENGLISH:
                    Set.SetString((int)HWPBibParaSetID.BibLang, "1033");        // English 
                    break;
                case (int)BibLangType.KOREAN:
                    Set.SetString((int)HWPBibParaSetID.BibLang, "1042");        // Korean
                    break;
            }

            // Fields are written after the type and language. SetItemFromEdit writes or removes
            // each item based on whether its box is enabled, not whether it is visible.
            SetItemFromEdit("IDC_BIB_TAG", (int)HWPBibParaSetID.Tag);
            // OK is disabled whenever the tag text becomes empty, so an accepted dialog normally
            // has a tag to store when it gets here.
            SetItemFromEdit("IDC_BIB_YEAR", (int)HWPBibParaSetID.Year);
            SetItemFromEdit("IDC_BIB_TITLE", (int)HWPBibParaSetID.Title);
            SetItemFromEdit("IDC_BIB_SHORTTITLE", (int)HWPBibParaSetID.ShortTitle);
            SetItemFromEdit("IDC_BIB_MEDIUM", (int)HWPBibParaSetID.MediumName);
            SetItemFromEdit("IDC_BIB_DOI", (int)HWPBibParaSetID.DOI);
            SetItemFromEdit("IDC_BIB_URL", (int)HWPBibParaSetID.URL);
            SetItemFromEdit("IDC_BIB_COMMENTS", (int)HWPBibParaSetID.Comments);
            SetItemFromEdit("IDC_BIB_ACCESSEDYEAR", (int)HWPBibParaSetID.AccessedYear);
            SetItemFromEdit("IDC_BIB_ACCESSEDMONTH", (int)HWPBibParaSetID.AccessedMonth);
            SetItemFromEdit("IDC_BIB_ACCESSEDDAY", (int)HWPBibParaSetID.AccessedDay);
            SetItemFromEdit("IDC_BIB_MONTH", (int)HWPBibParaSetID.Month);
            SetItemFromEdit("IDC_BIB_DAY", (int)HWPBibParaSetID.Day);
            SetItemFromEdit("IDC_BIB_PERIODICALTITLE", (int)HWPBibParaSetID.PeriodicalTitle);
            SetItemFromEdit("IDC_BIB_INTERNETSITETITLE", (int)HWPBibParaSetID.InternetSiteTitle);
            SetItemFromEdit("IDC_BIB_ALBUMTITLE", (int)HWPBibParaSetID.AlbumTitle);
            SetItemFromEdit("IDC_BIB_VOLUME", (int)HWPBibParaSetID.Volume);
            SetItemFromEdit("IDC_BIB_ISSUE", (int)HWPBibParaSetID.Issue);
            SetItemFromEdit("IDC_BIB_EDITION", (int)HWPBibParaSetID.Edition);
            SetItemFromEdit("IDC_BIB_VERSION", (int)HWPBibParaSetID.Version);
            SetItemFromEdit("IDC_BIB_PAPER", (int)HWPBibParaSetID.PaperSize);
            SetItemFromEdit("IDC_BIB_PAGE", (int)HWPBibParaSetID.Pages);
            SetItemFromEdit("IDC_BIB_STANDARDNUMBER", (int)HWPBibParaSetID.StandardNumber);
            SetItemFromEdit("IDC_BIB_RECORDINGNUMBER", (int)HWPBibParaSetID.RecordingNumber);
            SetItemFromEdit("IDC_BIB_CASENUMBER", (int)HWPBibParaSetID.CaseNumber);
            SetItemFromEdit("IDC_BIB_CHAPTERNUMBER", (int)HWPBibParaSetID.ChapterNumber);
            SetItemFromEdit("IDC_BIB_NUMBERVOLUMES", (int)HWPBibParaSetID.NumberOfVolumes);
            SetItemFromEdit("IDC_BIB_ABBREVIATEDCASENUMBER", (int)HWPBibParaSetID.AbbreviatedCaseNumber);
            SetItemFromEdit("IDC_BIB_REPORTER", (int)HWPBibParaSetID.Reporter);
            SetItemFromEdit("IDC_BIB_COURT", (int)HWPBibParaSetID.Court);
            SetItemFromEdit("IDC_BIB_PRODUCTION", (int)HWPBibParaSetID.Production);
            SetItemFromEdit("IDC_BIB_THESISTYPE", (int)HWPBibParaSetID.ThesisType);
            SetItemFromEdit("IDC_BIB_CONFERENCENAME", (int)HWPBibParaSetID.ConferenceName);
            SetItemFromEdit("IDC_BIB_DEPARTMENT", (int)HWPBibParaSetID.Department);
            SetItemFromEdit("IDC_BIB_INSTITUTION", (int)HWPBibParaSetID.Institution);
            SetItemFromEdit("IDC_BIB_PUBLICATIONTITLE", (int)HWPBibParaSetID.PublicationTitle);
            SetItemFromEdit("IDC_BIB_BOOKTITLE", (int)HWPBibParaSetID.BookTitle);
            SetItemFromEdit("IDC_BIB_CITY", (int)HWPBibParaSetID.City);
            SetItemFromEdit("IDC_BIB_STATEPROVINCE", (int)HWPBibParaSetID.StateProvince);
            SetItemFromEdit("IDC_BIB_REGION", (int)HWPBibParaSetID.Region);
            SetItemFromEdit("IDC_BIB_PUBLISHER", (int)HWPBibParaSetID.Publisher);
            SetItemFromEdit("IDC_BIB_DISTRIBUTOR", (int)HWPBibParaSetID.Distributor);
            SetItemFromEdit("IDC_BIB_BROADCASTTITLE", (int)HWPBibParaSetID.BroadcastTitle);
            SetItemFromEdit("IDC_BIB_BROADCASTER", (int)HWPBibParaSetID.Broadcaster);
            SetItemFromEdit("IDC_BIB_STATION", (int)HWPBibParaSetID.Station);
            SetItemFromEdit("IDC_BIB_JOURNALNAME", (int)HWPBibParaSetID.JournalName);
            SetItemFromEdit("IDC_BIB_PATENTNUMBER", (int)HWPBibParaSetID.PatentNumber);
            SetItemFromEdit("IDC_BIB_THEATER", (int)HWPBibParaSetID.Theater);
            // This list must stay in step with the SetEditCtrl list in PrepareModify, so that
            // every field loaded for editing is written back.
            SetItemFromEdit("IDC_BIB_PATENTTYPE", (int)HWPBibParaSetID.PatentType);

            // Stays null when Set has no Guid item, which sends control to the branch that creates
            // one.
            string strTemp = null;
            // An existing Guid is kept so that editing a source does not change its identity.
            // NewGuid exposes it to the caller either way.
            if (this.Set.ItemExist((int)HWPBibParaSetID.Guid))
            {
                // The stored Guid string is read as it is, braces included.
                strTemp = this.Set.GetString((int)HWPBibParaSetID.Guid);
                // Set before the emptiness test. When the stored Guid is empty, NewGuid is first
                // set to "" and then replaced below.
                NewGuid = strTemp;          
            }

            // A missing or empty Guid gets a new braced GUID, such as
            // "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}".
            if (strTemp == null || strTemp.Length == 0)
            { //guid empty
                // Guid.ToString() gives the 36-character hyphenated form, so the braced string is
                // 38 characters long.
                string guid = "{" + System.Guid.NewGuid().ToString() + "}";
                // Written back so the caller finds the same value in Set and in NewGuid.
                Set.SetString((int)HWPBibParaSetID.Guid, guid);
                NewGuid = guid;
            }

            // Action tells the caller how to apply the set: 1 for insert, 2 for modify.
            if (ActionMode == BibActionMode.INSERT_ACTION)
                Set.SetUInt((int)HWPBibParaSetID.Action, 8, 1);
            else
                Set.SetUInt((int)HWPBibParaSetID.Action, 8, 2);

            // remember the selected type for the next insert
            if (ActionMode == BibActionMode.INSERT_ACTION)
            {
                // CreateSubKey opens the key or creates it. It is the same path that OnInitDialog
                // opens to restore the index.
                RegistryKey rk1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Bibliography");
                // The index is stored as a DWORD to match the int cast in OnInitDialog; choosing
                // Book, for example, stores 1. The switch above writes BibType for every listed
                // index, so this test fails only for an unlisted index on a Set that had no
                // BibType.
                if (Set.ItemExist((int)HWPBibParaSetID.BibType))
                    rk1.SetValue("SelectedIndex", bibType.SelectedIndex, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// set val between control and control or set to set
        /// </summary>
        public void SetItemFromEdit(string editid, int setid)
        {
            // Public, so it can be called outside OnClosing, and it reads the box at the time of
            // the call. A box id missing from the layout gives null, and nothing changes.
            Edit ctrl1 = Find(editid, true) as Edit;
            // Disabled boxes are neither written nor cleared, so their existing items in Set stay
            // untouched.
            if (ctrl1 != null && ctrl1.IsEnabled == true)
            {
                // An empty box removes the item rather than storing "", so the item is absent
                // rather than empty when the field is cleared.
                if (ctrl1.Text.Length > 0)
                {
                    // ToString on the Text string returns the same text.
                    Set.SetString(setid, ctrl1.Text.ToString());
                }
                else
                {
                    // RemoveItem runs only after ItemExist confirms the item, so clearing a field
                    // that was never stored does nothing.
                    if (Set.ItemExist(setid))
                        Set.RemoveItem(setid);
                }
            }
        }

        /// <summary>
        /// for mutual process of academy API and UI
        /// </summary>
        public void InitMode(bool isModify)
        {
            // Must be called before the dialog initialises. OnInitDialog and OnClosing both branch
            // on this mode.
            if (isModify)
            {
                // Modify makes OnInitDialog load the stored values and OnClosing write Action 2.
                ActionMode = BibActionMode.MODIFY_ACTION;
            }
            else
            {
                // Insert is also the constructor's default, so InitMode(false) only matters after
                // an earlier InitMode(true).
                ActionMode = BibActionMode.INSERT_ACTION;
            }
        }

        /// <summary>
        /// OnInitDialog attaches this handler only when the culture name is non-empty. After that,
        /// every language change runs it.
        /// </summary>
        private void langType_Commanding(object sender, EventArgs e)
        {
            // A language change reformats every name box from the stored entries. Only the
            // separators and name order change, not the data.
            SetNameEditCtrl("IDC_BIB_AUTHOR", "Author");
            // SetNameEditCtrl empties hidden boxes, so a language change also clears the text of
            // roles the current type does not show. Their entries stay in the FullName array.
            SetNameEditCtrl("IDC_BIB_BOOKAUTHOR", "BookAuthor");
            SetNameEditCtrl("IDC_BIB_EDITOR", "Editor");
            SetNameEditCtrl("IDC_BIB_TRANSLATOR", "Translator");
            SetNameEditCtrl("IDC_BIB_COMPOSER", "Composer");
            SetNameEditCtrl("IDC_BIB_PRODUCERNAME", "ProducerName");
            SetNameEditCtrl("IDC_BIB_DIRECTOR", "Director");
            SetNameEditCtrl("IDC_BIB_PERFORMER", "Performer");
            SetNameEditCtrl("IDC_BIB_WRITER", "Writer");
            SetNameEditCtrl("IDC_BIB_COMPILER", "Compiler");
            SetNameEditCtrl("IDC_BIB_CONDUCTOR", "Conductor");
            SetNameEditCtrl("IDC_BIB_COUNSEL", "Counsel");
            SetNameEditCtrl("IDC_BIB_ARTIST", "Artist");
            SetNameEditCtrl("IDC_BIB_INVENTOR", "Inventor");
            SetNameEditCtrl("IDC_BIB_INTERVIEWEE", "Interviewee");
            SetNameEditCtrl("IDC_BIB_INTERVIEWER", "Interviewer");
        }

        /// <summary>
        /// Shared by the 16 name buttons. It picks an array slot for one new person, lets
        /// AddBibliographyNameDlg fill it, then rebuilds the edit box that belongs to the button.
        /// </summary>
        private void NameBtn_Commanding(object sender, EventArgs e)
        {
            // Every sender of this handler is one of the name buttons wired up in OnInitDialog.
            // Its Id must follow the "IDC_BIB_<ROLE>_BTN" pattern used below.
            Button btnCtrl = sender as Button;
            // The FullName array from Set, or a new one attached to Set.
            TalretecParameterArray fNames;
            // The name set handed to the dialog: either a new one or a reused empty entry at the
            // end.
            TalretecParameterSet fName;
            // The slot index the name dialog will see. After the branches below it is either the
            // count or the count minus one.
            int iNames = 0;

            // get button ID to make IDC corresponding edit ctrl.
            string btnId = btnCtrl.Id.ToString();

            // Three cases follow: there is no array, the array is empty, or the array's last entry
            // may be reused.
            if (Set.ItemExist((int)HWPBibParaSetID.FullName))
            {
                fNames = Set.GetItemArray((int)HWPBibParaSetID.FullName);
                // For example, two existing entries give iNames 2, so a new entry would go to
                // index 2.
                iNames = fNames.GetCount();
                // An existing but empty FullName array gets a fresh name set at index 0.
                if (iNames == 0)
                    // the case of none item in parameterset
                    fName = new TalretecParameterSet((int)HWPBibParaSetID.NameSet);
                else
                {
                    // reuse a trailing empty item instead of inserting another one
                    TalretecParameterSet hf;
                    // Only the last entry is checked. Empty entries earlier in the array stay as
                    // they are.
                    hf = fNames.GetItemSet(iNames - 1);
                    // manually validating
                    if (hf.ItemExist((int)HWPBibParaSetID.SurName) ||
                        hf.ItemExist((int)HWPBibParaSetID.SortName) ||
                        hf.ItemExist((int)HWPBibParaSetID.MiddleName))
                        fName = new TalretecParameterSet((int)HWPBibParaSetID.NameSet);
                    else
                    {
                        // An entry at the end with no SurName, SortName or MiddleName is reused,
                        // such as the slot left behind when the name dialog was cancelled.
                        fName = hf;
                        // With three entries and an empty third, iNames drops from 3 to 2 and slot
                        // 2 is overwritten. With a filled third, a new set goes into slot 3.
                        iNames = iNames - 1;
                    }
                }
            }
            else
            {
                // First name ever: the array is created and attached to Set before it is filled,
                // so the name dialog and SetNameEditCtrl read the same array through Set.
                fNames = new TalretecParameterArray(1);
                // The new array is attached to Set at once, before it holds any entry.
                Set.SetItemArray((int)HWPBibParaSetID.FullName, fNames);
                // A fresh name set for the first person.
                fName = new TalretecParameterSet((int)HWPBibParaSetID.NameSet);
            }

            // The chosen slot is written before the name dialog opens. When the slot is the reused
            // trailing item, iNames was decreased so the same index is overwritten. Otherwise the
            // new empty set goes in at the end.
            fNames.SetItemSet(iNames, fName);

            // to make up Author by converting id
            string IDCName = btnId.Replace("IDC_BIB_", "");
            IDCName = IDCName.Replace("_BTN", "");
            // Worked example for IDC_BIB_PRODUCERNAME_BTN: the two Replace calls give
            // "PRODUCERNAME", and Remove(1) keeps "P". The lower-cased rest adds "roducername",
            // giving "Producername" before the fix below.
            string type = IDCName.Remove(1);
            // For IDC_BIB_AUTHOR_BTN the same steps give "Author", which already matches the role
            // string SetNameEditCtrl uses.
            type += IDCName.ToLower().Remove(0, 1);

            // The lower-casing loses the inner capital of two-word types, so these are restored to
            // match the NameType strings used by SetNameEditCtrl.
            if (type.Equals("Producername"))
                type = "ProducerName";
            else if (type.Equals("Bookauthor"))
                type = "BookAuthor";

            // The name dialog receives the whole array and the role string. Afterwards only the
            // array's count and its last entry are checked.
            AddBibliographyNameDlg dlg = new AddBibliographyNameDlg(Engine);
            dlg.SettingArray(fNames, type);
            // ShowDialog returns a nullable bool. False or null skips the update, and the slot
            // written above stays in the array.
            bool? dlgRes = dlg.ShowDialog();
            if (dlgRes == true)
            {
                // If the array is no shorter than iNames + 1, the slot written above is still
                // there. A shorter array means the name dialog removed entries, and the edit box
                // is left unchanged.
                if (iNames + 1 > fNames.GetCount())
                    return;

                // The last entry is read because the slot handed to the dialog is at the end of
                // the array.
                iNames = fNames.GetCount() - 1;
                if (iNames < 0)
                    return;

                TalretecParameterSet fname = fNames.GetItemSet(iNames);

                // A null entry leaves the edit box untouched.
                if (fname != null)
                {
                    //prepare string for setting to a bibfield
                    if (fname.ItemExist((int)HWPBibParaSetID.NameType))
                    {
                        // The NameType written by the name dialog is passed on as the filter. The
                        // edit box is then rebuilt from every entry of that type, not just the new
                        // one.
                        String FullName = fname.GetString((int)HWPBibParaSetID.NameType);
                        // convert id.
                        btnId = btnId.Replace("_BTN", "");
                        // For example, IDC_BIB_EDITOR_BTN becomes IDC_BIB_EDITOR. That box is
                        // rebuilt from every entry whose NameType matches, in the current
                        // language.
                        SetNameEditCtrl(btnId, FullName);
                    }
                    else
                    {
                        // convert id.
                        btnId = btnId.Replace("_BTN", "");
                        // With no NameType on the last entry, the box for this button is emptied.
                        // Earlier entries of that role are then not shown until the box is
                        // rebuilt.
                        Edit editCtrl = Find(btnId, true) as Edit;
                        if (editCtrl != null)
                            editCtrl.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Maps a stored type string back to a combo index. PrepareModify uses it to select the
        /// stored type.
        /// </summary>
        private int FindBibType(string type)
        {
            // The strings must match those written in OnClosing exactly, including case, for a
            // stored type to round-trip.
            if (type.Equals("Art"))
                return (int)BibTypeString.Art;
            else if (type.Equals("ArticleInAPeriodical"))
                return (int)BibTypeString.ArticleInAPeriodical;
            else if (type.Equals("Book"))
                return (int)BibTypeString.Book;
            else if (type.Equals("BookSection"))
                return (int)BibTypeString.BookSection;
            else if (type.Equals("Case"))
                return (int)BibTypeString.Case;
            else if (type.Equals("ConferenceProceedings"))
                return (int)BibTypeString.ConferenceProceedings;
            else if (type.Equals("DocumentFromInternetSite"))
                return (int)BibTypeString.DocumentFromInternetSite;
            else if (type.Equals("ElectronicSource"))
                return (int)BibTypeString.ElectronicSource;
            else if (type.Equals("Film"))
                return (int)BibTypeString.Film;
            else if (type.Equals("InternetSite"))
                return (int)BibTypeString.InternetSite;
            else if (type.Equals("Interview"))
                return (int)BibTypeString.Interview;
            else if (type.Equals("JournalArticle"))
                return (int)BibTypeString.JournalArticle;
            else if (type.Equals("Misc"))
                return (int)BibTypeString.Misc;
            else if (type.Equals("Patent"))
                return (int)BibTypeString.Patent;
            else if (type.Equals("Performance"))
                return (int)BibTypeString.Performance;
            else if (type.Equals("Report"))
                return (int)BibTypeString.Report;
            else if (type.Equals("SoundRecording"))
                return (int)BibTypeString.SoundRecording;

            // Unknown or unlisted strings map to ConferenceProceedings, which is index 0 in the
            // enum.
            return (int)BibTypeString.ConferenceProceedings;
        }

        /// <summary>
        /// Hides one field: its label, its edit box and, when idcBtn is not empty, its name button.
        /// </summary>
        private void HideItem(string idcLabel, string idcEdit, string idcBtn)
        {
            Label lab1 = Find(idcLabel, true) as Label;
            // The label is the gate: if the label is not found, the edit and button are left as
            // they are. Pass "" for fields with no name button.
            if (lab1 != null)
            {
                // Only Visibility changes; the text and the enabled state stay. A hidden box that
                // still holds text is therefore written into Set by OnClosing when the dialog is
                // accepted.
                lab1.Visibility = AttrType.Visibility.Hide;

                Edit edit = Find(idcEdit, true) as Edit;
                if (edit != null)
                    edit.Visibility = AttrType.Visibility.Hide;

                // Plain fields pass "", so no button lookup is made for them.
                if (!idcBtn.Equals(""))
                {
                    Button btn = Find(idcBtn, true) as Button;
                    if (btn != null)
                        btn.Visibility = AttrType.Visibility.Hide;
                }
            }
        }

        /// <summary>
        /// Shows one field, with the same three parts as HideItem. SelectHidden calls it after its
        /// hides.
        /// </summary>
        private void ShowItem(string idcLabel, string idcEdit, string idcBtn)
        {
            Label lab1 = Find(idcLabel, true) as Label;
            // Same gate as HideItem. Without its label, a field is never shown.
            if (lab1 != null)
            {
                // As with HideItem, the text is left alone, so a value typed under an earlier type
                // reappears when the field is shown again.
                lab1.Visibility = AttrType.Visibility.Show;

                Edit edit = Find(idcEdit, true) as Edit;
                if (edit != null)
                    edit.Visibility = AttrType.Visibility.Show;

                if (!idcBtn.Equals(""))
                {
                    Button btn = Find(idcBtn, true) as Button;
                    if (btn != null)
                        btn.Visibility = AttrType.Visibility.Show;
                }
            }
        }

        /// <summary>
        /// Attached to the tag box in OnInitDialog. It decides the OK state from the tag alone.
        /// </summary>
        private void UpdateOkBtn_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            bool result = false;
            if (Tag != null)
            {
                // OK needs a non-empty tag that does not equal any existing tag (ordinal,
                // case-sensitive). With no PreTagName, any non-empty tag is accepted.
                result = Tag.Text.Length > 0 ? true : false;
                if (result && PreTagName != null)
                {
                    foreach (string str in PreTagName)
                    {
                        if (str.Equals(Tag.Text))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            // Applied on every change. In modify mode the check runs again when the stored tag is
            // loaded or edited, so an empty tag disables OK even after OnInitDialog enabled it.
            okBtn.IsEnabled = result;
            // Any change to the tag text, including a suggested tag, marks it as set, so
            // RecommendTagName stops replacing it.
            this.userEditTagName = true;
        }

        /// <summary>
        /// Hides all 16 name roles and 38 other optional fields. Tag, Title, Year, ShortTitle,
        /// Medium, DOI, URL, Comments and the accessed date are never passed to HideItem, so they
        /// stay as the layout shows them for every type.
        /// </summary>
        private void DefualtHidden()
        {
            HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
            HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
            HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
            HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
            HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
            HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
            HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
            HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
            HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
            HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
            HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
            HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
            HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
            HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
            HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
            HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
            HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
            HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
            HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
            HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
            HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
            HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
            HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
            HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
            HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
            HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
            HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
            HideItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
            HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
            HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
            HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
            HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
            HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
            HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
            HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
            HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
            HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
            HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
            HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
            HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
            HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
            HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
            HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
            HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
            HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
            HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
            HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
            HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
            HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
            HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
            HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
            HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
            HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
            HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");
        }

        /// <summary>
        /// Every listed case sets each of the 54 fields that DefualtHidden hides, either hidden or
        /// shown. The visible set therefore depends only on the current index, not on the type
        /// shown before.
        /// </summary>
        private void SelectHidden()
        {
            // The Case type renames the City label. When switching away from Case, the label is
            // reset to the normal caption, but only if it still shows the Case caption.
            Label cityLabel = Find("IDC_BIB_CITY_LAB", true) as Label;
            // For example, when going from Case to Book, the label still shows the Case caption,
            // so it gets the normal caption back before the Book branch shows City.
            if (cityLabel != null)
                if (bibType.SelectedIndex != (int)BibTypeString.Case && cityLabel.Caption.Equals(Engine.StringManager.GetString("IDS_BibCityByCase", false)))
                    cityLabel.Caption = Engine.StringManager.GetString("IDS_BibCity", false);

            // Each case hides the fields that do not apply and then shows the ones that do. The
            // shows come after the hides, so a field in both lists ends up visible.
            switch (bibType.SelectedIndex)
            {
                // Art
                case (int)BibTypeString.Art:
                    // Art shows 8 optional fields: Artist, Institution, PublicationTitle, City,
                    // StateProvince, Region, Publisher and Pages. Artist is shown only for Art and
                    // SoundRecording.
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    // City is hidden here and shown again below. The show comes last, so City ends
                    // up visible.
                    HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Artist
                    ShowItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    // Institution
                    ShowItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    // PublicationTitle
                    ShowItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // Pages
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    break;
                // Article In A Periodical
                case (int)BibTypeString.ArticleInAPeriodical:
                    // ArticleInAPeriodical shows 12 optional fields: Author, Editor, Month, Day,
                    // PeriodicalTitle, Pages, Issue, Edition, Volume, City, Publisher and
                    // StandardNumber. It is the only type that shows PeriodicalTitle.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    // PeriodicalTitle here, and Pages further down, are hidden and then shown
                    // again below, so both end up visible.
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // PeriodicalTitle
                    ShowItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    // Pages
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    // Issue
                    ShowItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    // Edition
                    ShowItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    // Volume
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    break;
                // Book
                case (int)BibTypeString.Book:
                    // Book shows 12 optional fields: Author, Editor, Translator, StateProvince,
                    // Region, City, Publisher, Volume, NumberVolumes, StandardNumber, Pages and
                    // Edition. Unlike BookSection, it hides BookAuthor, BookTitle and
                    // ChapterNumber.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Translator
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // Volume
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    // NumberVolumes
                    ShowItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    // Pages
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    // Edition
                    ShowItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    break;
                // Book Section
                case (int)BibTypeString.BookSection:
                    // BookSection shows 15 optional fields: Book's 12 plus BookAuthor, BookTitle
                    // and ChapterNumber. It is the only type that never hides BookAuthor, and the
                    // only one that shows BookTitle or ChapterNumber.
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // BookAuthor
                    ShowItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Translator
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // BookTitle
                    ShowItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // Volume
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    // NumberVolumes
                    ShowItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    // ChapterNumver
                    ShowItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    // Pages
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    // Edition
                    ShowItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    break;
                // Case
                case (int)BibTypeString.Case:
                    // Case shows 9 optional fields: Author, Counsel, Month, Day, CaseNumber,
                    // Court, AbbreviatedCaseNumber, Reporter and City. Counsel, CaseNumber, Court,
                    // AbbreviatedCaseNumber and Reporter are shown for no other type.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Counsel
                    ShowItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // CaseNumber
                    ShowItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    // Court
                    ShowItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    // AbbreviatedCaseNumber
                    ShowItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    // Reporter
                    ShowItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // For Case, the City field is reused with a different caption. The check at
                    // the top restores it for other types.
                    if (cityLabel != null)
                        cityLabel.Caption = Engine.StringManager.GetString("IDS_BibCityByCase", false);
                    break;
                case (int)BibTypeString.ConferenceProceedings:
                    // ConferenceProceedings, index 0, shows 8 optional fields: Author, Editor,
                    // Pages, City, Publisher, ConferenceName, Volume and StandardNumber. It is the
                    // only type that shows ConferenceName.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Pages
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // ConferenceName
                    ShowItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    // Volume
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    break;
                case (int)BibTypeString.DocumentFromInternetSite:
                    // DocumentFromInternetSite shows 9 optional fields: Author, Editor, Month,
                    // Day, InternetSiteTitle, Version, StandardNumber, Production and
                    // ProducerName. This is the same set as InternetSite.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    // ProducerName is hidden here and shown again at the end of this case, so it
                    // ends up visible.
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // InternetSiteTitle
                    ShowItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    // Version
                    ShowItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // Producer
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    break;
                case (int)BibTypeString.ElectronicSource:
                    // ElectronicSource shows 16 optional fields: Author, Editor, Translator,
                    // Compiler, ProducerName, Month, Day, City, PublicationTitle, StateProvince,
                    // Region, Production, Volume, Publisher, Edition and StandardNumber.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // Translator
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    // Compiler
                    ShowItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    // ProducerName
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // PublicationTitle
                    ShowItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // Volume
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    // Publisher
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    // Edition
                    ShowItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    break;
                case (int)BibTypeString.Film:
                    // Film shows 8 optional fields: ProducerName, Director, Performer, Writer,
                    // Region, Production, Distributor and StandardNumber. It hides Author and is
                    // the only type that shows Distributor.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Producer
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    // Director
                    ShowItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    // Performer
                    ShowItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    // Writer
                    ShowItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // Distributor
                    ShowItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    break;
                case (int)BibTypeString.InternetSite:
                    // InternetSite shows the same 9 optional fields as DocumentFromInternetSite,
                    // but here ProducerName is never hidden first.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Author
                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    // Editor
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    // ProducerName
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // InternetSiteTitle
                    ShowItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // Version
                    ShowItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    break;
                case (int)BibTypeString.Interview:
                    // Interview shows 16 optional fields: Editor, Translator, Interviewee,
                    // Interviewer, Compiler, Month, Day, Publisher, City, StateProvince, Region,
                    // Pages, StandardNumber, BroadcastTitle, Broadcaster and Station. It hides
                    // Author and is the only type that shows Interviewee, Interviewer or the three
                    // broadcast fields.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Editor is not in the hide list above, so this call is the only one that
                    // touches it for Interview.
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    ShowItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    ShowItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    ShowItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    ShowItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    ShowItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    ShowItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    break;
                case (int)BibTypeString.JournalArticle:
                    // JournalArticle shows 11 optional fields: Author, Editor, Pages, City,
                    // Publisher, Month, Day, Volume, Issue, StandardNumber and JournalName. It is
                    // the only type that shows JournalName.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    ShowItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    ShowItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    break;
                case (int)BibTypeString.Misc:
                    // Misc shows 16 optional fields: Author, Editor, Compiler, Translator,
                    // PublicationTitle, Month, Day, StateProvince, Region, City, Publisher, Pages,
                    // StandardNumber, Volume, Issue and Edition.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    ShowItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    ShowItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    ShowItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    ShowItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    ShowItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    break;
                case (int)BibTypeString.Patent:
                    // Patent shows 8 optional fields: Inventor, Editor, Translator, Month, Day,
                    // Region, PatentNumber and PatentType. It hides Author and is the only type
                    // that shows Inventor, PatentNumber or PatentType.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");

                    // Editor and Translator are not hidden above, so these shows are the only
                    // calls that touch them in this case.
                    ShowItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    ShowItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    ShowItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    ShowItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    ShowItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");
                    break;
                case (int)BibTypeString.Performance:
                    // Performance shows 12 optional fields: ProducerName, Director, Performer,
                    // Writer, Production, City, StateProvince, Region, StandardNumber, Month, Day
                    // and Theater. It shares its four name roles with Film and is the only type
                    // that shows Theater.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    // Theater is hidden here and shown again at the end of this case, so it ends
                    // up visible.
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Producer
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    // Director
                    ShowItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    // Performer
                    ShowItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    // Writer
                    ShowItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    // Month
                    ShowItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    // Day
                    ShowItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    // Theater
                    ShowItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    break;
                case (int)BibTypeString.Report:
                    // Report shows 8 optional fields: Author, Pages, City, Publisher, Institution,
                    // StandardNumber, ThesisType and Department. It is the only type that shows
                    // ThesisType or Department.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    HideItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    HideItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    ShowItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    ShowItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    ShowItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    ShowItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    ShowItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    ShowItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    break;
                case (int)BibTypeString.SoundRecording:
                    // SoundRecording shows 12 optional fields: Composer, ProducerName, Performer,
                    // Conductor, Artist, City, Production, StateProvince, Region, RecordingNumber,
                    // StandardNumber and AlbumTitle. It is the only type that shows Composer,
                    // Conductor, RecordingNumber or AlbumTitle.
                    HideItem("IDC_BIB_BOOKAUTHOR_LAB", "IDC_BIB_BOOKAUTHOR", "IDC_BIB_BOOKAUTHOR_BTN");
                    HideItem("IDC_BIB_AUTHOR_LAB", "IDC_BIB_AUTHOR", "IDC_BIB_AUTHOR_BTN");
                    HideItem("IDC_BIB_EDITOR_LAB", "IDC_BIB_EDITOR", "IDC_BIB_EDITOR_BTN");
                    HideItem("IDC_BIB_TRANSLATOR_LAB", "IDC_BIB_TRANSLATOR", "IDC_BIB_TRANSLATOR_BTN");
                    HideItem("IDC_BIB_DIRECTOR_LAB", "IDC_BIB_DIRECTOR", "IDC_BIB_DIRECTOR_BTN");
                    HideItem("IDC_BIB_WRITER_LAB", "IDC_BIB_WRITER", "IDC_BIB_WRITER_BTN");
                    HideItem("IDC_BIB_COMPILER_LAB", "IDC_BIB_COMPILER", "IDC_BIB_COMPILER_BTN");
                    HideItem("IDC_BIB_COUNSEL_LAB", "IDC_BIB_COUNSEL", "IDC_BIB_COUNSEL_BTN");
                    HideItem("IDC_BIB_INVENTOR_LAB", "IDC_BIB_INVENTOR", "IDC_BIB_INVENTOR_BTN");
                    HideItem("IDC_BIB_INTERVIEWEE_LAB", "IDC_BIB_INTERVIEWEE", "IDC_BIB_INTERVIEWEE_BTN");
                    HideItem("IDC_BIB_INTERVIEWER_LAB", "IDC_BIB_INTERVIEWER", "IDC_BIB_INTERVIEWER_BTN");
                    HideItem("IDC_BIB_MONTH_LAB", "IDC_BIB_MONTH", "");
                    HideItem("IDC_BIB_DAY_LAB", "IDC_BIB_DAY", "");
                    HideItem("IDC_BIB_PERIODICALTITLE_LAB", "IDC_BIB_PERIODICALTITLE", "");
                    HideItem("IDC_BIB_INTERNETSITETITLE_LAB", "IDC_BIB_INTERNETSITETITLE", "");
                    HideItem("IDC_BIB_VOLUME_LAB", "IDC_BIB_VOLUME", "");
                    HideItem("IDC_BIB_ISSUE_LAB", "IDC_BIB_ISSUE", "");
                    HideItem("IDC_BIB_EDITION_LAB", "IDC_BIB_EDITION", "");
                    HideItem("IDC_BIB_VERSION_LAB", "IDC_BIB_VERSION", "");
                    HideItem("IDC_BIB_PAPER_LAB", "IDC_BIB_PAPER", "");
                    HideItem("IDC_BIB_PAGE_LAB", "IDC_BIB_PAGE", "");
                    HideItem("IDC_BIB_CASENUMBER_LAB", "IDC_BIB_CASENUMBER", "");
                    HideItem("IDC_BIB_CHAPTERNUMBER_LAB", "IDC_BIB_CHAPTERNUMBER", "");
                    HideItem("IDC_BIB_NUMBERVOLUMES_LAB", "IDC_BIB_NUMBERVOLUMES", "");
                    HideItem("IDC_BIB_ABBREVIATEDCASENUMBER_LAB", "IDC_BIB_ABBREVIATEDCASENUMBER", "");
                    HideItem("IDC_BIB_REPORTER_LAB", "IDC_BIB_REPORTER", "");
                    HideItem("IDC_BIB_COURT_LAB", "IDC_BIB_COURT", "");
                    HideItem("IDC_BIB_THESISTYPE_LAB", "IDC_BIB_THESISTYPE", "");
                    HideItem("IDC_BIB_CONFERENCENAME_LAB", "IDC_BIB_CONFERENCENAME", "");
                    HideItem("IDC_BIB_DEPARTMENT_LAB", "IDC_BIB_DEPARTMENT", "");
                    HideItem("IDC_BIB_INSTITUTION_LAB", "IDC_BIB_INSTITUTION", "");
                    HideItem("IDC_BIB_PUBLICATIONTITLE_LAB", "IDC_BIB_PUBLICATIONTITLE", "");
                    HideItem("IDC_BIB_BOOKTITLE_LAB", "IDC_BIB_BOOKTITLE", "");
                    HideItem("IDC_BIB_PUBLISHER_LAB", "IDC_BIB_PUBLISHER", "");
                    HideItem("IDC_BIB_DISTRIBUTOR_LAB", "IDC_BIB_DISTRIBUTOR", "");
                    HideItem("IDC_BIB_BROADCASTTITLE_LAB", "IDC_BIB_BROADCASTTITLE", "");
                    HideItem("IDC_BIB_BROADCASTER_LAB", "IDC_BIB_BROADCASTER", "");
                    HideItem("IDC_BIB_STATION_LAB", "IDC_BIB_STATION", "");
                    HideItem("IDC_BIB_JOURNALNAME_LAB", "IDC_BIB_JOURNALNAME", "");
                    HideItem("IDC_BIB_PATENTNUMBER_LAB", "IDC_BIB_PATENTNUMBER", "");
                    HideItem("IDC_BIB_THEATER_LAB", "IDC_BIB_THEATER", "");
                    HideItem("IDC_BIB_PATENTTYPE_LAB", "IDC_BIB_PATENTTYPE", "");

                    // Composer
                    ShowItem("IDC_BIB_COMPOSER_LAB", "IDC_BIB_COMPOSER", "IDC_BIB_COMPOSER_BTN");
                    // Producer
                    ShowItem("IDC_BIB_PRODUCERNAME_LAB", "IDC_BIB_PRODUCERNAME", "IDC_BIB_PRODUCERNAME_BTN");
                    // Performer
                    ShowItem("IDC_BIB_PERFORMER_LAB", "IDC_BIB_PERFORMER", "IDC_BIB_PERFORMER_BTN");
                    // Conductor
                    ShowItem("IDC_BIB_CONDUCTOR_LAB", "IDC_BIB_CONDUCTOR", "IDC_BIB_CONDUCTOR_BTN");
                    // Artist
                    ShowItem("IDC_BIB_ARTIST_LAB", "IDC_BIB_ARTIST", "IDC_BIB_ARTIST_BTN");
                    // City
                    ShowItem("IDC_BIB_CITY_LAB", "IDC_BIB_CITY", "");
                    // Production
                    ShowItem("IDC_BIB_PRODUCTION_LAB", "IDC_BIB_PRODUCTION", "");
                    // StateProvince
                    ShowItem("IDC_BIB_STATEPROVINCE_LAB", "IDC_BIB_STATEPROVINCE", "");
                    // Region
                    ShowItem("IDC_BIB_REGION_LAB", "IDC_BIB_REGION", "");
                    // RecordingNumber
                    ShowItem("IDC_BIB_RECORDINGNUMBER_LAB", "IDC_BIB_RECORDINGNUMBER", "");
                    // StandardNumber
                    ShowItem("IDC_BIB_STANDARDNUMBER_LAB", "IDC_BIB_STANDARDNUMBER", "");
                    // AlbumTitle
                    ShowItem("IDC_BIB_ALBUMTITLE_LAB", "IDC_BIB_ALBUMTITLE", "");
                    break;
                // An index outside the listed types hides every optional field.
                default:
                    // called by academy API outside
                    DefualtHidden();
                    break;
            }
        }

        /// <summary>
        /// Attached to the type combo in OnInitDialog before any early return, so it runs on type
        /// changes in both modes.
        /// </summary>
        private void Hidden_Commanding(object sender, EventArgs e)
        {
            // Visibility is updated before the tag suggestion, which reads the type text from the
            // combo.
            SelectHidden();
            // Once a tag has been written, UpdateOkBtn_TextChanged has set userEditTagName. This
            // call then leaves the tag as it is, and the stem keeps the first type's text.
            RecommendTagName();
        }

        /// <summary>
        /// Public, so a caller can pass in the tags already in use. In insert mode OnInitDialog
        /// replaces this list when Set has a PreTagNames item.
        /// </summary>
        public void SetPreTagName(string[] names)
        {
            // A null or empty list leaves any earlier PreTagName in place. The names are copied,
            // so later changes to the caller's array have no effect.
            if (names != null && names.Length != 0)
            {
                // For example, names {"A", "B"} gives a new two-entry PreTagName.
                PreTagName = new string[names.Length];
                for (int i = 0; i < names.Length; i++)
                    PreTagName[i] = names[i];
            }
        }

        /// <summary>
        /// Returns whether check equals any entry, using ordinal, case-sensitive string Equals.
        /// </summary>
        private bool FindName(string[] names, string check)
        {
            // A null list never matches, so every candidate counts as free.
            if (names != null)
            {
                foreach (string str in names)
                {
                    // Equals is called on check, so a null entry in names compares unequal rather
                    // than throwing.
                    if (check.Equals(str))
                        return true;
                }
            }

            // Also reached for an empty list.
            return false;
        }

        private void RecommendTagName()
        {
            // Tags are only suggested for a new source. When editing, the stored tag is loaded by
            // PrepareModify and kept.
            if (ActionMode == BibActionMode.INSERT_ACTION)
            {
                // No suggestion is made once the tag box has raised TextChanged, so text typed by
                // the user is not overwritten when the type changes.
                if (!this.userEditTagName)
                {
                    // The stem is the combo's displayed text. It comes from the layout's item
                    // captions and may differ from the BibTypeString names.
                    string str = this.bibType.Text;
                    // A new Random is created on each call, with the default seed.
                    Random rnd = new Random();
                    int i = 0;
                    while (rnd != null)
                    {
                        // Every num from 1 to 34 falls into one of the two branches below, so the
                        // '0' is always replaced.
                        char HEX = '0';
                        // The suggested tag is the type's display text plus one random character,
                        // and the loop retries until the tag is not in PreTagName. num falls in
                        // 1..34. Values 1..9 add 48 and give '1'..'9'. Values 10..34 add 87 and
                        // give 'a'..'y'. For example, 5 becomes '5', 10 becomes 'a' and 34 becomes
                        // 'y'. '0' and 'z' are never produced.
                        int num = rnd.Next(1, 35);
                        if (num < 10)
                        {//num = 1~9
                            // For num 3, 3 + 48 = 51, the code of '3'.
                            HEX = (char)(num += 48); // for ascii char value on integet
                        }
                        else if (num >= 10)
                        {//num = 10~34
                            // For num 20, 20 + 87 = 107, the code of 'k'.
                            HEX = (char)(num += 87); // for ascii char value on integet
                        }
                        // Matching is ordinal and case-sensitive, as in UpdateOkBtn_TextChanged,
                        // so "Booka" and "BookA" count as different tags.
                        if (!FindName(this.PreTagName, str + HEX.ToString()))
                        {
                            // Setting Text raises TextChanged, which runs UpdateOkBtn_TextChanged
                            // and sets userEditTagName to true.
                            this.Tag.Text = str + HEX.ToString();
                            // The loop ends as soon as an unused tag has been written.
                            break;
                        }
                        // i is never reset, so after the stem grows once, ten more failures pass
                        // before it grows again. Once the stem has grown, the old one-character
                        // candidates are no longer tried.
                        i = i + 1;
                        // When i reaches 5, 15, 25 and so on, the last tried character is kept as
                        // part of the stem, so the tag grows by one character. This keeps the loop
                        // going once every single-character suffix is taken. With a "Book" stem
                        // and all of "Book1".."Booky" in use, the fifth failed try might turn the
                        // stem into "Book7", and later candidates look like "Book7a".
                        if (i % 10 == 5)
                        {
                            str = str + HEX.ToString();
                            continue;
                        }
                    }
                    // The loop exits only after a tag not in PreTagName was written, so OK can be
                    // enabled here.
                    okBtn.IsEnabled = true;
                }
            }
        }
    }
}
