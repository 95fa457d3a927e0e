/*
 * Defines the viewer's shared numeric vocabulary: integer constants for view styles, presenter
 * views, zoom modes, frame layouts, rulers and scroll-bar codes, and nested enums for frame
 * properties, file and registry path ids, chart parts, context menus, locales, slide-show tools,
 * translation states and text alignment. There are no methods, and every member is a compile-time
 * value except HTEXTEDIT_MINLINEGAP, a static float assigned when the type initialises.
 * HslViewStyle, HslViewStyleConst and HslShowInkType take their numbers from other members here,
 * so renumbering those sources renumbers them too. Many enums count their members implicitly, so
 * inserting a member mid-list shifts every later value.
 */
namespace Hsl.Define
{
    /// <summary>
    /// Const fields and enum members are compiled into each caller as literal numbers, so a caller
    /// built against an older value keeps that value until it is rebuilt.
    /// </summary>
    public static class HslDef
    {
        /// <summary>
        /// View styles run 0 to 11 with no gap, and eViewStyleNull equals 0, the value an
        /// unassigned int field holds. HslViewStyle and HslViewStyleConst near the end reuse these
        /// numbers; for instance HslViewStyle.eViewStyleOutline is eViewStyleSlideOutline, 9.
        /// </summary>
        public const int eViewStyleNull = 0;
        public const int eViewStyleSlide = 1;
        public const int eViewStyleSlideSorter = 2;
        public const int eViewStyleSlideNote = 3;
        public const int eViewStyleSlideMaster = 4;
        public const int eViewStyleHandoutMaster = 5;
        public const int eViewStyleSlideNoteMaster = 6;
        public const int eViewStyleNoteText = 7;
        public const int eViewStylePrintPreview = 8;
        public const int eViewStyleSlideOutline = 9;
        public const int eViewStyleSlideThumbnail = 10;
        public const int eViewStyleMasterThumbnail = 11;

        public const int ePresenterViewStyleNull = 0;
        public const int ePresenterViewStyleMain = 1;
        public const int ePresenterViewStyleThumbnail = 2;
        public const int ePresenterViewStyleNote = 3;

        /// <summary>
        /// Modes 0 to 4 are contiguous, and eZoomModeUserSet stands apart at 255, so a range test
        /// such as mode &lt;= eZoomModeCustom is false for it.
        /// </summary>
        public const int eZoomModeRatio = 0;
        public const int eZoomModeFit = 1;
        public const int eZoomModeForms = 2;
        public const int eZoomModePrevious = 3;
        public const int eZoomModeCustom = 4;
        public const int eZoomModeUserSet = 255;

        /// <summary>
        /// Layouts have their own numbering, not the view-style one: eFrameLayoutPrintPreview is 7
        /// while eViewStylePrintPreview is 8, and eFrameLayoutOutline is 8 while
        /// eViewStyleSlideOutline is 9. Only values 2 to 6 carry matching names in both sets, so
        /// above 6 a layout number read as a view style names a different view.
        /// </summary>
        public const int eFrameLayoutNull = 0;
        public const int eFrameLayoutNormal = 1;
        public const int eFrameLayoutSlideSorter = 2;
        public const int eFrameLayoutSlideNote = 3;
        public const int eFrameLayoutSlideMaster = 4;
        public const int eFrameLayoutHandoutMaster = 5;
        public const int eFrameLayoutSlideNoteMaster = 6;
        public const int eFrameLayoutPrintPreview = 7;
        public const int eFrameLayoutOutline = 8;

        public const int eRulerStyleHorz = 0;
        public const int eRulerStyleVert = 1;
        public const int eRulerStyleCenter = 2;

        /// <summary>
        /// These mirror the Win32 scroll-bar codes: the bar selectors SB_HORZ and SB_VERT, then the
        /// request codes, where each vertical name shares its value with a horizontal one (LINEUP
        /// and LINELEFT are both 0, TOP and LEFT both 6). Because of the shared values, a switch
        /// cannot list both names of a pair as case labels; the compiler rejects the duplicate.
        /// </summary>
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;
        public const int SB_LINEUP = 0;
        public const int SB_LINELEFT = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_PAGERIGHT = 3;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_TOP = 6;
        public const int SB_LEFT = 6;
        public const int SB_BOTTOM = 7;
        public const int SB_RIGHT = 7;
        public const int SB_ENDSCROLL = 8;

        public const int SKINID_OFFICEFRAME_9 = 17;

        /// <summary>
        /// Unlike the members around it, this is a static field, not a const: it is read at run
        /// time, any code may assign it, and an assignment is seen by every reader in the process.
        /// </summary>
        public static float HTEXTEDIT_MINLINEGAP = -100.0f;
        public enum CreateMovieQuality
        {
            CreateMovieQualityHigh = 80,
            CreateMovieQualityMedium = 50,
            CreateMovieQualityLow = 30,
        };

        /// <summary>
        /// Implicitly numbered 0 to 3, so None is the zero default of an unset field, and
        /// NormalNoLauncher is 3.
        /// </summary>
        public enum FrameModeFlag
        {
            None,
            Normal,
            Ole,
            NormalNoLauncher,
        }

        public enum FrameErrorType
        {
            No = 0,
            TooManyWindow = 1,
        }

        /// <summary>
        /// The type values 0, 16, 32 and 48 use only bits 4 and 5, and BulletTypeHideMask is bit
        /// 15, 0x8000, so the two parts do not overlap: BulletTypeNormal combined with the mask is
        /// 0x8010, and clearing bit 15 gives 16 back. There is no [Flags] attribute, so ToString on
        /// such a combined value prints the number, not member names.
        /// </summary>
        public enum BulletType
        {
            BulletTypeOff = 0,
            BulletTypeNormal = 16,
            BulletTypeEnumerative = 32,
            BulletTypeImage = 48,
            BulletTypeHideMask = 0x8000,
        }


        public enum HyperlinkType
        {
            HyperlinkType_NoAction = 0,
            HyperlinkType_ShowJump = 1,
            HyperlinkType_SlideJump = 2,
            HyperlinkType_CustomShow = 3,
            HyperlinkType_Pres = 4,
            HyperlinkType_File = 5,
            HyperlinkType_Program = 6,
            HyperlinkType_UrlOrEmail = 7,
            HyperlinkType_Macro = 8,
            HyperlinkType_Ole = 9,
            HyperlinkType_Media = 10,
        }

        public enum ShowJumpType
        {
            ShowJumpType_FirstSlide = 0,
            ShowJumpType_LastSlide = 1,
            ShowJumpType_NextSlide = 2,
            ShowJumpType_PreviousSlide = 3,
            ShowJumpType_LastSlideViewed = 4,
            ShowJumpType_EndShow = 5,
        }

        public enum HslFrameCloseMode
        {
            CloseFrame,
            CloseFrameNewDocLastFrame,
            CloseFrameNewDoc,
            CloseFrameExit,
        }

        public enum FolderStyle
        {
            Default,            
            User,               
            Current
        }
        

        /// <summary>
        /// Explicit and contiguous from 0 to 25, so there are 26 ids, and HSLFILEPATH_ICON_COMMON
        /// is the largest.
        /// </summary>
        public enum HslFilePathID
        {
            HSLFILEPATH_TEMP = 0,
            HSLFILEPATH_FRAME_CODEMAP = 1,
            HSLFILEPATH_APP = 2,
            HSLFILEPATH_USER_DATA = 3,
            HSLFILEPATH_SHARED_DATA = 4,
            HSLFILEPATH_APPDATA_USER = 5,
            HSLFILEPATH_APPDATA_USER_SHARED = 6,
            HSLFILEPATH_HTML_EXPORT_RES = 7,
            HSLFILEPATH_ICON = 8,
            HSLFILEPATH_USER_FILL_OVERLAY = 9,
            HSLFILEPATH_RECENT_FILE = 10,
            HSLFILEPATH_SOUND_TEMPLATE = 11,
            HSLFILEPATH_DESIGN_TEMPLATE = 12,
            HSLFILEPATH_DESIGN_STYLE_TEMPLATE = 13,
            HSLFILEPATH_STAMP_TEMPLATE = 14,
            HSLFILEPATH_THEME_THUMBNAIL = 15,
            HSLFILEPATH_DOCTHEME = 16,
            HSLFILEPATH_USER_DOCTHEME = 17,
            HSLFILEPATH_CDPACKAGE_RES = 18,
            HSLFILEPATH_CREATE_MOVIE_PROFILE = 19,
            HSLFILEPATH_PDF_DRIVER = 20,
            HSLFILEPATH_FONT = 21,
            HSLFILEPATH_AUTOSAVE = 22,
            HSLFILEPATH_AUTOSAVE_RECOVER = 23,
            HSLFILEPATH_ICON_PLACEHOLDER = 24,
            HSLFILEPATH_ICON_COMMON = 25,
        }

        /// <summary>
        /// HSL_PROPERTY_NONE is -1, and the count restarts at 0 with HSLSKIN_COLOR_APPWORKSPACE;
        /// every later member takes the previous value plus one. Tracing it gives HSLSKIN_TYPE 9,
        /// HSLSKIN_MAGNIFICATION_VALUE 17 and HSL_PROPERTY_SHAPE_COLOR 18. All of these are
        /// implicit, so inserting or deleting a line shifts every member below it.
        /// </summary>
        public enum HslFrameProperty
        {
            HSL_PROPERTY_NONE = -1,
            HSLSKIN_COLOR_APPWORKSPACE = 0,
            HSLSKIN_COLOR_SPLIT_SCREEN_HOVER,
            HSLSKIN_COLOR_DOCUMENT_BORDER,
            HSLSKIN_FONT_DEFAULT,
            HSLSKIN_FONT_DIALOG,
            HSLSKIN_FONT_CAPTION,
            HSLSKIN_FONT_CAPTION_BOLD,
            HSLSKIN_SYSMETRIC_CXVSCROLL,
            HSLSKIN_SYSMETRIC_CYVSCROLL,
            HSLSKIN_TYPE,
            HSLSKIN_COLOR_WINDOWFRAME,
            HSLSKIN_COLOR_JS2011_THUMBNAILVIEW_BACKGROUND,
            HSLSKIN_COLOR_JS2011_OUTLINEVIEW_BACKGROUND,
            HSLSKIN_COLOR_JS2011_OUTLINEVIEW_BORDER,
            HSLSKIN_COLOR_JSACTIVEBAR_THUMBNAILVIEW_BACKGROUND,
            HSLSKIN_COLOR_JSACTIVEBAR_OUTLINEVIEW_BACKGROUND,
            HSLSKIN_COLOR_JSACTIVEBAR_OUTLINEVIEW_BORDER,
            HSLSKIN_MAGNIFICATION_VALUE,
            HSL_PROPERTY_SHAPE_COLOR,
            HSL_PROPERTY_OUTLINE_COLOR,
            HSL_PROPERTY_TABLE_OUTLINE_COLOR,
            HSL_PROPERTY_TEXT_COLOR,
            HSL_PROPERTY_TABLE_BORDER_STYLE,
            HSL_PROPERTY_ALIGN_MODE,
            HSL_PROPERTY_RECENT_SYMBOL_STRING,
            HSL_PROPERTY_AUTO_UPDATE_DATETIME,
            HSL_PROPERTY_INSERT_TEXT_BOX_MODE,
            /// <summary>
            /// DEFAULT_DATETIME_KOR, JPN and ENU are 27, 28 and 29. The other DATETIME locales lie
            /// further down in two separate runs, ARA to FAR at 49 to 56 and ITA to FRCA at 60 to
            /// 69, so they do not form one contiguous block.
            /// </summary>
            HSL_PROPERTY_DEFAULT_DATETIME_KOR,
            HSL_PROPERTY_DEFAULT_DATETIME_JPN,
            HSL_PROPERTY_DEFAULT_DATETIME_ENU,
            HSL_PROPERTY_RECENT_WEB_LIST,
            HSL_PROPERTY_RECENT_EMAIL_LIST,
            HSL_PROPERTY_RECENT_PROGRAM_LIST,
            HSL_PROPERTY_CLIPART_KEYWORD_LIST,
            HSL_PROPERTY_DESIGN_KEYWORD_LIST,
            HSL_PROPERTY_PREVIEW_TRANSITION,
            HSL_PROPERTY_PREVIEW_ANIMATION,
            HSL_PROPERTY_INIT_SEARCH_KEYWORD,
            HSL_PROPERTY_USER_DESIGN_FILE_TYPE,
            HSL_PROPERTY_BRAILLE,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_TABLE,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_PICTURE,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_WORDSHOP,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_MULTIMEDIA,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_ANIMATION,
            HSL_PROPERTY_AUTOSHOW_TOOLBAR_CHART,
            HSL_PROPERTY_MANY_WINDOW,
            HSL_PROPERTY_TEXT_OUTLINE_COLOR,
            HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC,
            HSL_PROPERTY_DEFAULT_DATETIME_ARA,
            HSL_PROPERTY_DEFAULT_DATETIME_CHS,
            HSL_PROPERTY_DEFAULT_DATETIME_CHT,
            HSL_PROPERTY_DEFAULT_DATETIME_DEU,
            HSL_PROPERTY_DEFAULT_DATETIME_PTB,
            HSL_PROPERTY_DEFAULT_DATETIME_RUS,
            HSL_PROPERTY_DEFAULT_DATETIME_SPA,
            HSL_PROPERTY_DEFAULT_DATETIME_FAR,
            HSL_PROPERTY_CONFIG_DLG_LAST_TAB,
            HSL_PROPERTY_RECENT_FILE_LIST,
            HSL_PROPERTY_DEFAULT_WATERMARK,
            HSL_PROPERTY_DEFAULT_DATETIME_ITA,
            HSL_PROPERTY_DEFAULT_DATETIME_POL,
            HSL_PROPERTY_DEFAULT_DATETIME_ENG,
            HSL_PROPERTY_DEFAULT_DATETIME_NLD,
            HSL_PROPERTY_DEFAULT_DATETIME_FRA,
            HSL_PROPERTY_DEFAULT_DATETIME_VIE,
            HSL_PROPERTY_DEFAULT_DATETIME_THA,
            HSL_PROPERTY_DEFAULT_DATETIME_BUR,
            HSL_PROPERTY_DEFAULT_DATETIME_LAO,
            HSL_PROPERTY_DEFAULT_DATETIME_FRCA,
            /// <summary>
            /// These last three are 70, 71 and 72; a member appended after
            /// HSL_PROPERTY_TEXT_HIGHLIGHT leaves every earlier value unchanged.
            /// </summary>
            HSL_PROPERTY_CREATE_MOVIE,
            HSL_PROPERTY_STATUSBAR_STATE,
            HSL_PROPERTY_TEXT_HIGHLIGHT,
        }

        public enum HslFramSaveOption
        {
            AskSaveAll = 0,
            DontSaveAll,
            SaveAll,
            CancelSaveAll
        }

        /// <summary>
        /// Values are explicit and listed out of numeric order: show is 1, pptx 4, ppt 5. No member
        /// has 0, 2 or 3, so the zero default of an unset field names no member.
        /// </summary>
        public enum SaveFilterIndex
        {
            pptx = 4,
            ppt = 5,
            show = 1,
        }

        public enum ShowExecuteID
        {
            ShowNormal = 0,
            ShowRehersal = 1,
            ShowCustom = 2,
        }

        public enum PasteOption
        {
            ClipboardDataPasteOptionOriginal = 0,
            ClipboardDataPasteOptionCurrenTheme = 1,
            ClipboardDataPasteOptionOnlyText = 2,
            ClipboardDataPasteOptionPasteImage = 3,
        }

        public enum ST_SlideSizeType
        {
            ST_SlideSizeType_screen4x3 = 0,
            ST_SlideSizeType_letter = 1,
            ST_SlideSizeType_A4 = 2,
            ST_SlideSizeType_35mm = 3,
            ST_SlideSizeType_overhead = 4,
            ST_SlideSizeType_banner = 5,
            ST_SlideSizeType_custom = 6,
            ST_SlideSizeType_ledger = 7,
            ST_SlideSizeType_A3 = 8,
            ST_SlideSizeType_B4ISO = 9,
            ST_SlideSizeType_B5ISO = 10,
            ST_SlideSizeType_B4JIS = 11,
            ST_SlideSizeType_B5JIS = 12,
            ST_SlideSizeType_hagakiCard = 13,
            ST_SlideSizeType_screen16x9 = 14,
            ST_SlideSizeType_screen16x10 = 15,
        }

        /// <summary>
        /// eTitle to eSeriesAxisMinorGridLine are numbered 0 to 29 without gaps. Every value in
        /// this enum is explicit, so moving a line leaves all numbers as they are.
        /// </summary>
        public enum ChartFormIndex
        {
            eTitle = 0,
            eLegend = 1,
            eArea = 2,
            ePanel = 3,
            eTable = 4,
            eFloor = 5,
            eSideWall = 6,
            eBackWall = 7,
            eWalls = 8,
            ePrimaryCateogryAxis = 9,
            ePrimaryCateogryAxisTitle = 10,
            ePrimaryCateogryAxisMajorGridLine = 11,
            ePrimaryCateogryAxisMinorGridLine = 12,
            ePrimaryValueAxis = 13,
            ePrimaryValueAxisTitle = 14,
            ePrimaryValueAxisMajorGridLine = 15,
            ePrimaryValueAxisMinorGridLine = 16,
            ePrimaryValueAxisDisplayUnit = 17,
            eSecondaryCategoryAxis = 18,
            eSecondaryCategoryAxisTitle = 19,
            eSecondaryCategoryAxisMajorGridLine = 20,
            eSecondaryCategoryAxisMinorGridLine = 21,
            eSecondaryValueAxis = 22,
            eSecondaryValueAxisTitle = 23,
            eSecondaryValueAxisMajorGridLine = 24,
            eSecondaryValueAxisMinorGridLine = 25,
            eSecondaryValueAxisDisplayUnit = 26,
            eSeriesAxis = 27,
            eSeriesAxisMajorGridLine = 28,
            eSeriesAxisMinorGridLine = 29,
            /// <summary>
            /// Here the numbering jumps. eSeries is 100, 71 above the previous member, and
            /// eSeriesLine is 360, 260 further on. eUpBar, eDownBar, eDropLine and eHiLowLine then
            /// follow at steps of 40, up to 520.
            /// </summary>
            eSeries = 100,
            eSeriesLine = 360,
            eUpBar =400,
            eDownBar = 440,
            eDropLine = 480,
            eHiLowLine = 520,

            /// <summary>
            /// The widest gaps follow: 1000, 10000, 36000, 36260 and 40000, ending at
            /// eLastFormIndex, 75700, the largest value in the enum. The two error-bar members
            /// differ by 260, the same width as between eSeries and eSeriesLine.
            /// </summary>
            eSeriesDataLabel = 1000,
            eSeriesTrendline = 10000,
            eSeriesErrorBarYdir = 36000,
            eSeriesErrorBarXdir = 36260,
            eSeriesTrendlineLabel = 40000,
            eLastFormIndex = 75700,
        }

        public enum PanelType
        {
            AreaPanelType = 0,
            BarPanelType = 1,
            BubblePanelType = 2,
            DoughnutPanelType = 3,
            OfPiePanelType = 4,
            LinePanelType = 5,
            PiePanelType = 6,
            RadarPanelType = 7,
            ScatterPanelType = 8,
            StockPanelType = 9,
            SurfacePanelType = 10,
            Area3DPanelType = 11,
            Bar3DPanelType = 12,
            Line3DPanelType = 13,
            Pie3DPanelType = 14,
            Surface3DPanelType = 15,
        }

        /// <summary>
        /// HSLCTX_NONE is 0 and the explicit numbers resume at 2, so no member has the value 1;
        /// casting 1 to this enum gives an unnamed value that ToString prints as 1.
        /// </summary>
        public enum ContextMenuType
        {
            HSLCTX_NONE = 0,
            HSLCTX_SHOW_POPUP_MENU_PREVIEW_HANDLER = 2,
            HSLCTX_SHOW_POPUP_MENU_VIEWER = 3,
            HSLCTX_SHOW_SLIDE_POPUP_MENU_VIEWER = 4,
            HSLCTX_SHOW_POINTER_POPUP_MENU = 5,
            HSLCTX_SHOW_INK_POPUP_MENU = 6,
            HSLCTX_SLIDE_PAGE_EDIT_MENU = 7,
            HSLCTX_SLIDE_NOTE_EDIT_MENU = 8,
            HSLCTX_OUTLINE_MENU = 9,
            HSLCTX_SLIDE_PAGE_THUMNAIL_MENU = 10,
            HSLCTX_SLIDE_PAGE_THUMNAIL_DEFAULT_MENU = 11,
            HSLCTX_SLIDE_PAGE_THUMNAIL_SDLIEZONE_MENU = 12,
            HSLCTX_SORTER_VIEW_MENU = 13,
            HSLCTX_DEFAULT_SORTER_VIEW_MENU = 14,
            HSLCTX_SLIDE_MASTER_EDIT_MENU = 15,
            HSLCTX_SLIDE_MASTER_THUMNAIL_MENU = 16,
            HSLCTX_SLIDE_LAYOUT_THUMNAIL_MENU = 17,
            HSLCTX_SLIDE_MASTER_VIEW_THUMNAIL_DEFAULT_MENU = 18,
            HSLCTX_SLIDE_NOTE_VIEW_MENU = 19,
            HSLCTX_SLIDE_NOTE_MASTER_VIEW_MENU = 20,
            HSLCTX_HANDOUT_MASTER_VIEW_MENU = 21,
            HSLCTX_SHAPE_MENU = 22,
            HSLCTX_SEGMENT_LINE_MENU = 23,
            HSLCTX_SEGMENT_POINT_MENU = 24,
            HSLCTX_GROUP_MENU = 25,
            HSLCTX_MULTI_SELECT_MENU = 26,
            HSLCTX_TEXT_OBJECT_MENU = 27,
            HSLCTX_MULTI_TEXT_OBJECT_MENU = 28,
            HSLCTX_TEXT_EDIT_MENU = 29,
            HSLCTX_PICTURE_MENU = 30,
            HSLCTX_AUDIO_MENU = 31,
            HSLCTX_VIDEO_MENU = 32,
            HSLCTX_TABLE_OBJECT_MENU = 33,
            HSLCTX_TABLE_CELL_MENU = 34,
            HSLCTX_LINE_MENU = 35,
            HSLCTX_WORDSHOP_MENU = 36,
            HSLCTX_OLE_MENU = 37,
            HSLCTX_VTCHART_MENU = 38,
            HSLCTX_COMMENT_MENU = 39,
            HSLCTX_OBJECT_PLACEHOLDER_MENU = 40,
            HSLCTX_SHOW_POPUP_MENU = 41,
            HSLCTX_SHOW_POPUP_MENU_MULTIDOCUMENT = 42,
            HSLCTX_SHOW_POPUP_MENU_SUBTITLE = 43,
            HSLCTX_SHOW_COMMENT_MENU = 44,
            HSLCTX_SHOW_SLIDE_POPUP_MENU = 45,
            HSLCTX_SHOW_SLIDE_POPUP_MENU_MULTIDOCUMENT = 46,
            HSLCTX_SHOW_TOUCHFRAME_SLIDE_POPUP_MENU = 47,
            HSLCTX_SHOW_TOUCHFRAME_SLIDE_POPUP_MENU_MULTIDOCUMENT = 48,


            HSLCTX_INK_MENU = 49,
            HSLCTX_ACTIVEX_MENU = 50,


            HSLCTX_ANIMATION_ADDON_MENU = 51,
            HSLCTX_DIAGRAM_MENU_OBJECT = 52,
            HSLCTX_DIAGRAM_SUB_SHAPE_OBJECT_MENU = 53,
            HSLCTX_USER_CATALOG_MENU = 54,
            /// <summary>
            /// From here the members are implicit, each one above the previous: this one is 55, and
            /// HSLCTX_CHART_MENU_OBJECT_HORIZ_TITLE lands on 79. The run ends just below the
            /// explicit 80 that follows, so adding a member inside it pushes HORIZ_TITLE to 80, and
            /// C# accepts two names sharing one value without error.
            /// </summary>
            HSLCTX_CHART_MENU_OBJECT,
            HSLCTX_CHART_MENU_OBJECT_TITLE,
            HSLCTX_CHART_MENU_OBJECT_AXISTITLE,
            HSLCTX_CHART_MENU_OBJECT_SERIES,
            HSLCTX_CHART_MENU_OBJECT_LEGEND,
            HSLCTX_CHART_MENU_OBJECT_AXIS,
            HSLCTX_CHART_MENU_OBJECT_DATALABEL,
            HSLCTX_CHART_MENU_OBJECT_GRIDLINES,
            HSLCTX_CHART_MENU_OBJECT_CHARTLINES,
            HSLCTX_CHART_MENU_OBJECT_LEGENDENTRY,
            HSLCTX_CHART_MENU_OBJECT_PANEL,
            HSLCTX_CHART_MENU_OBJECT_FLOOR,
            HSLCTX_CHART_MENU_OBJECT_SIDEWALL,
            HSLCTX_CHART_MENU_OBJECT_BACKWALL,
            HSLCTX_CHART_MENU_OBJECT_WALL,
            HSLCTX_CHART_OBJECT_TRENDLINE,
            HSLCTX_CHART_OBJECT_TRENDLINE_LABEL,
            HSLCTX_CHART_OBJECT_UPBAR,
            HSLCTX_CHART_OBJECT_DOWNBAR,
            HSLCTX_CHART_OBJECT_DROPLINE,
            HSLCTX_CHART_OBJECT_HILOWLINE,
            HSLCTX_CHART_OBJECT_SERIESLINE,
            HSLCTX_CHART_OBJECT_ERRORBAR,
            HSLCTX_CHART_MENU_OBJECT_VERT_TITLE,
            HSLCTX_CHART_MENU_OBJECT_HORIZ_TITLE,
            /// <summary>
            /// The last five are explicit again, 80 to 84, so they keep their numbers whatever
            /// happens to the implicit chart run above.
            /// </summary>
            HSLCTX_TEXT_EDIT_BLOCK_MENU = 80,
            HSLCTX_CELL_TEXT_EDIT_BLOCK_MENU = 81,
            HSLCTX_NULL_ITEM = 82,
            HSLCTX_NEW_OUTLINE_MENU = 83,
            HSLCTX_THUMBNAIL_LAYOUT_MENU = 84,
        }

        /// <summary>
        /// Implicit 0 to 4: eScreenTypeSplitNull is 0, the zero default, and eScreenTypeSplitNone
        /// is a distinct 1, so an unset field and an explicit no-split are told apart.
        /// </summary>
        public enum HslSplitScreenType
        {
            eScreenTypeSplitNull,
            eScreenTypeSplitNone,
            eScreenTypeSplitHoriz,
            eScreenTypeSplitVert,
            eScreenTypeSplitAll
        }

        public enum SplitterDragState
        {
            Start = 0,
            Dragging = 1,
            Complete = 2,
        }

        /// <summary>
        /// Values are distinct powers of two, 1, 2 and 4, so they can be combined with | into one
        /// number: FREE with EXPERT is 5, and (v &amp; 4) != 0 tests for EXPERT. There is no
        /// [Flags] attribute and no zero member, so ToString prints a combined or zero value as a
        /// bare number.
        /// </summary>
        public enum TranslateServiceFlag
        {
            TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_FREE = 1
            , TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT = 2
            , TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_EXPERT = 4
        };

        public enum TranslateErrorFlag
        {
            TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT = 211
            , TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT = 212
            , TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN = 213
        }

        /// <summary>
        /// Counted implicitly from 0, so TRANSLATE_STATE_DOING is 3, TRANSLATE_STATE_COMPLETE 5 and
        /// TRANSLATE_STATE_TRANSLATE_ERROR 7; a member inserted mid-list moves every state after
        /// it.
        /// </summary>
        public enum TranslateProgressState
        {
            TRANSLATE_STATE_NONE = 0
            , TRANSLATE_STATE_LANG_ERROR
            , TRANSLATE_STATE_READY
            , TRANSLATE_STATE_DOING
            , TRANSLATE_STATE_STOP
            , TRANSLATE_STATE_COMPLETE
            , TRANSLATE_STATE_RESET
            , TRANSLATE_STATE_TRANSLATE_ERROR
        };

        public enum TranslateType
        {
            TRANSLATE_TYPE_NONE = 0
            , TRANSLATE_TYPE_SELECTED_TEXT
            , TRANSLATE_TYPE_SHAPE
            , TRANSLATE_TYPE_SLIDE
        };

        public enum ThemeType
        {
            AllTheme,
            CurrentTheme,
            UserTheme,
            DefaultTheme,
        }

        /// <summary>
        /// None is -1, and the rest count implicitly from KOR at 0 to FRCA at 19, twenty locales in
        /// list order. These numbers are unrelated to Locale below: KOR is 0 here but 0x0412 there,
        /// and None is -1 here but 0 there, so the two convert by member name, not by cast. Locale
        /// also has ESP and FAR, which have no index here.
        /// </summary>
        public enum LocaleSelectedIndex
        {
            None = -1,
            KOR,
            ENU,
            JPN,
            CHS,
            CHT,
            ARA,
            DEU,
            PTB,
            SPA,
            RUS,
            NLD,
            FRA,
            ENG,
            ITA,
            POL,
            VIE,
            THA,
            BUR,
            LAO,
            FRCA,
        }

        /// <summary>
        /// Every member is explicit, and None is 0, the zero default. The order differs from
        /// LocaleSelectedIndex, with ESP after SPA and FAR after RUS, so a position in one list
        /// does not give the position in the other.
        /// </summary>
        public enum Locale
        {
            None = 0,
            KOR = 0x0412,
            ENU = 0x0409,
            JPN = 0x0411,
            CHS = 0x0804,
            CHT = 0x0404,
            ARA = 0x0401,
            DEU = 0x0407,
            PTB = 0x0416,
            SPA = 0x0C0A,
            ESP = 0x040A,
            RUS = 0x0419,
            FAR = 0x0429,
            NLD = 0x0413,
            FRA = 0x040C,
            ENG = 0x0809,
            ITA = 0x0410,
            POL = 0x0415,
            VIE = 0x042A,
            THA = 0x041E,
            BUR = 0x0455,
            LAO = 0x0054,
            FRCA = 0x0C0C,
        }

        /// <summary>
        /// The numbering differs from HslPagesType below: HslSlideNote is 4 while
        /// ePagesTypeNotesSlide is 3, and slide layout and slide master are 2 and 3 here, while the
        /// pages enum has one member, ePagesTypeSlideMasterLayout, at 2.
        /// </summary>
        public enum HslSlideType
        {
            HslSlideType_UnKnown = 0,
            HslSlidePage = 1,
            HslSlideLayout = 2,
            HslSlideMaster = 3,
            HslSlideNote = 4,
            HslNoteMaster = 5,
            HslHandoutMaster = 6,
        }

        /// <summary>
        /// A value cast from HslSlideType lands on a different member here; for example,
        /// HslSlideNote, 4, becomes ePagesTypeNotesMaster.
        /// </summary>
        public enum HslPagesType
        {
            ePagesTypeNull = 0,
            ePagesTypeSlidePage = 1,
            ePagesTypeSlideMasterLayout = 2,
            ePagesTypeNotesSlide = 3,
            ePagesTypeNotesMaster = 4,
            ePagesTypeHandoutMaster = 5,
        }

        public enum TextAnimationUnit
        {
            textAnimationUnitAll = 0,
            textAnimationUnitWord,
            textAnimationUnitChar
        }

        public enum HslLimitedTextSize
        {
            Default = 0,
            Minimize,
            Maximize,
            Decrease,
            Increase,
        }

        public enum HslAlignMode
        {
            HslAlignModeObject = 0,
            HslAlignModePage = 1,
        }

        /// <summary>
        /// ST_PlaceholderType_none is -1, and title restarts the count at 0, so the zero default of
        /// an unset field reads as title, not none. The implicit run then reaches pic at 15, with
        /// obj at 8 and tbl at 10.
        /// </summary>
        public enum ST_PlaceholderType
        {
            ST_PlaceholderType_none = -1,
            ST_PlaceholderType_title = 0,
            ST_PlaceholderType_body,
            ST_PlaceholderType_ctrTitle,
            ST_PlaceholderType_subTitle,
            ST_PlaceholderType_dt,
            ST_PlaceholderType_sldNum,
            ST_PlaceholderType_ftr,
            ST_PlaceholderType_hdr,
            ST_PlaceholderType_obj,
            ST_PlaceholderType_chart,
            ST_PlaceholderType_tbl,
            ST_PlaceholderType_clipArt,
            ST_PlaceholderType_dgm,
            ST_PlaceholderType_media,
            ST_PlaceholderType_sldImg,
            ST_PlaceholderType_pic,
        }

        public enum HslRegPathID
        {
            HSLREGPATH_VROOT = 0,
            HSLREGPATH_FRAME_BASE = 1,
            HSLREGPATH_FRAME_BASE_LOCAL_MACHINE = 2,			// HKEY_LOCAL_MACHINE
            HSLREGPATH_RECENT_FILELIST = 3,
            HSLREGPATH_HIM = 4,
            HSLREGPATH_FILEDIALOG = 5,
            HSLREGPATH_FILEDIALOG_SETTINGS = 6,
            HSLREGPATH_FILEDIALOG_SETTINGS_PATHMRU = 7,
            HSLREGPATH_FILEDIALOG_SETTINGS_FILEMRU = 8,
            HSLREGPATH_FINDREPLACE_FIND = 9,
            HSLREGPATH_PRINT_DEFAULT = 10,
            HSLREGPATH_PRINT_WATERMARK = 11,
            HSLREGPATH_SPELLER = 12,
            HSLREGPATH_SAVE_AS_DOCUMENT = 13,
            HSLREGPATH_FINDREPLACE = 14,
            HSLREGPATH_FIND_KEYWORD = 15,
            HSLREGPATH_FIND_HYPERLINK = 16,
            HSLREGPATH_SEARCH_RECORD = 17,
            HSLREGPATH_POLICY_FRAME_BASE = 18,
            HSLREGPATH_POLICY_FRAME_APPSTATE = 19,
            HSLREGPATH_POLICY_PROGRAM = 20,
            HSLREGPATH_APP_PROGRAM = 21,
            HSLREGPATH_APP_FRAME_APPSTATE = 22,
            HSLREGPATH_APP_FRAME_APPSTATE_LOCAL_MACHINE = 23,
            HSLREGPATH_CD_PACKAGE_PATHMRU = 24,
            HSLREGPATH_RECENT_FONT = 25,
            /// <summary>
            /// From here the ids are implicit, continuing from 25: HSLREGPATH_SEARCHPRIVATEINFO is
            /// 26, HSLREGPATH_JS_VERSION 34 and HSLREGPATH_INSTALL_INFO 40. Inserting a line among
            /// these shifts every id after it, while the explicit ids above keep their numbers.
            /// </summary>
            HSLREGPATH_SEARCHPRIVATEINFO,
            HSLREGPATH_SEARCHPRIVATEINFO_USA,
            HSLREGPATH_PDF_SAVE_OPTION,
            HSLREGPATH_EXPLORER_SHELL_FOLDERS,
            HSLREGPATH_APP_PARAMETERS,
            HSLREGPATH_WINDOWS_CURRENT_VERSION,
            HSLREGPATH_JS_IMAGETOOL,
            HSLREGPATH_JS_PRIVATEFONT,
            HSLREGPATH_JS_VERSION,
            HSLREGPATH_JS_INSTALL_INFO,
            HSLREGPATH_JS_ONLINE_UPDATE,
            HSLREGPATH_FRAME_AUTOMATION_CLIENT,  
            HSLREGPATH_USERWORKSPACE_PATH,  
            HSLREGPATH_JS_GUIDEMENU_PATH,
            HSLREGPATH_INSTALL_INFO,
        }

        /// <summary>
        /// All ids are implicit from 0, ending at 58, so inserting one shifts every id after it.
        /// Most smart-tag ids and every placeholder come in runs of three, plain, hover and select:
        /// HSLICONFILEPATH_TABLE_PLACEHOLDER is 19, its hover 20 and its select 21.
        /// </summary>
        public enum HslIconFilePathID
        {
            HSLICONFILEPATH_AUDIO_OBJECT = 0,
            HSLICONFILEPATH_PAGE_TRANSITION,
            HSLICONFILEPATH_HIDE_PAGE,
            HSLICONFILEPATH_PRESERVE_SLIDEMASTER,
            HSLICONFILEPATH_OUTLINE_VIEW_CURRENT,
            HSLICONFILEPATH_SMARTTAG_ORIGINAL,
            HSLICONFILEPATH_SMARTTAG_ORIGINAL_HOVER,
            HSLICONFILEPATH_SMARTTAG_ORIGINAL_SELECT,
            HSLICONFILEPATH_SMARTTAG_CURRENT,
            HSLICONFILEPATH_SMARTTAG_CURRENT_HOVER,
            HSLICONFILEPATH_SMARTTAG_CURRENT_SELECT,
            HSLICONFILEPATH_SMARTTAG_TEXT,
            HSLICONFILEPATH_SMARTTAG_TEXT_HOVER,
            HSLICONFILEPATH_SMARTTAG_TEXT_SELECT,
            HSLICONFILEPATH_SMARTTAG_FRAME,
            HSLICONFILEPATH_SMARTTAG_TEXT_FRAME,
            HSLICONFILEPATH_OBJ_PLACEHOLDER, 
            HSLICONFILEPATH_OBJ_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_OBJ_PLACEHOLDER_SELECT,
            HSLICONFILEPATH_TABLE_PLACEHOLDER,
            HSLICONFILEPATH_TABLE_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_TABLE_PLACEHOLDER_SELECT,
            HSLICONFILEPATH_PIC_PLACEHOLDER,
            HSLICONFILEPATH_PIC_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_PIC_PLACEHOLDER_SELECT,
            HSLICONFILEPATH_CLIPART_PLACEHOLDER,
            HSLICONFILEPATH_CLIPART_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_CLIPART_PLACEHOLDER_SELECT,
            HSLICONFILEPATH_MEDIA_PLACEHOLDER,
            HSLICONFILEPATH_MEDIA_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_MEDIA_PLACEHOLDER_SELECT,
            HSLICONFILEPATH_CHART_PLACEHOLDER,
            HSLICONFILEPATH_CHART_PLACEHOLDER_HOVER,
            HSLICONFILEPATH_CHART_PLACEHOLDER_SELECT,

            /// <summary>
            /// The eight cursor images from 34 to 41 follow the order of HslSlideShowCursorType
            /// from CursorAimingPoint, 1, to CursorLaserYellow, 8, a fixed offset of 33.
            /// HSLICONFILEPATH_IMAGE_CURSOR_PENPOINTER at 42 does not keep that offset, since
            /// CursorPenPointer is 19.
            /// </summary>
            HSLICONFILEPATH_IMAGE_CURSOR_AIMING_POINT,
            HSLICONFILEPATH_IMAGE_CURSOR_TRIPLE_CHEVRONS_ARROW,
            HSLICONFILEPATH_IMAGE_CURSOR_RED_ARROW,
            HSLICONFILEPATH_IMAGE_CURSOR_BATON,
            HSLICONFILEPATH_IMAGE_CURSOR_LASER_RED,
            HSLICONFILEPATH_IMAGE_CURSOR_LASER_BLUE,
            HSLICONFILEPATH_IMAGE_CURSOR_LASER_GREEN,
            HSLICONFILEPATH_IMAGE_CURSOR_LASER_YELLOW,
            HSLICONFILEPATH_IMAGE_CURSOR_PENPOINTER,
            /// <summary>
            /// The ten stamp images, 43 to 52, follow HslSlideShowStampType from eShowStampYes, 0,
            /// to eShowStampGoodSmall, 9, in the same order, an offset of 43. eShowStampCustom and
            /// eShowStampNone have no image here.
            /// </summary>
            HSLICONFILEPATH_STAMP_YES,
            HSLICONFILEPATH_STAMP_YES_SMALL,
            HSLICONFILEPATH_STAMP_NO,
            HSLICONFILEPATH_STAMP_NO_SMALL,
            HSLICONFILEPATH_STAMP_UP,
            HSLICONFILEPATH_STAMP_UP_SMALL,
            HSLICONFILEPATH_STAMP_DOWN,
            HSLICONFILEPATH_STAMP_DOWN_SMALL,
            HSLICONFILEPATH_STAMP_GOOD,
            HSLICONFILEPATH_STAMP_GOOD_SMALL,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_THUMBNAL_HOVER,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_THUMBNAL_NORMAL,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_THUMBNAL_SELECTED,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_HIDE_THUMBNAL_HOVER,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_HIDE_THUMBNAL_NORMAL,
            HSLICONFILEPATH_OUTLINEVIEW_SLIDE_HIDE_THUMBNAL_SELECTED,
        }

        public enum HslExternalAddinType
        {
            LayoutDesigner = 0,
            ImageAnalyzer = 1,
            SpeechToText = 2
        }

        /// <summary>
        /// HslPropertyChangeTypeAll is 0, and the specific kinds follow implicitly from
        /// ThumbnailImage, 1, to ScrollSize, 14. They are consecutive numbers, not bits, so OR-ing
        /// two gives a third member: 1 | 2 is 3, HslPropertyChangeTypeSlideName.
        /// </summary>
        public enum HslPropertyChangeType
        {
            HslPropertyChangeTypeAll = 0,
            HslPropertyChangeTypeThumbnailImage,
            HslPropertyChangeTypeFirstSlideNumber,
            HslPropertyChangeTypeSlideName,
            HslPropertyChangeTypeInsertSlideLayout,
            HslPropertyChangeTypeRemoveSlideLayout,
            HslPropertyChangeTypeRTLView,
            HslPropertyChangeTypeColorMode,
            HslPropertyChangeTypeTheme,
            HslPropertyChangeTypeComment,
            HslPropertyChangeTypeTimeline,
            HslPropertyChangeTypeBackground,
            HslPropertyChangeTypeShowEvtLst,
            HslPropertyChangeTypeSlideDirty,
            HslPropertyChangeTypeScrollSize,
        }

        public enum HslObjectType
        {
            HslObjectTypeNone = 0,
            HslObjectTypeConnection = 1,
            HslObjectTypeShape = 2,
            HslObjectTypeTextBox = 3,
            HslObjectTypePicture = 4,
            HslObjectTypeGroup = 5,
            HslObjectTypeTable = 6,
            HslObjectTypeChart = 7,
            HslObjectTypeNewChart = 8,
            HslObjectTypeDiagram = 9,
            HslObjectTypeOle = 10,
            HslObjectTypePlaceholder = 11,
            HslObjectTypeVideo = 12,
            HslObjectTypeSound = 13,
            HslObjectTypeFlash = 14,
            HslObjectTypeWordshop = 15,
            HslObjectTypeInk = 16,
            HslObjectTypeAnimationAddOn = 17,
            HslObjectTypeEquation = 18,
            HslObjectTypeActiveXCtrl = 19,
            HslObjectTypeWebVideo = 20,
            HslObjectTypeFreeShape = 21,
        }

        /// <summary>
        /// Implicit from RecorderStateRecording at 0, so the zero default reads as recording, not
        /// as RecorderStateInit, which is 3.
        /// </summary>
        public enum HslRecorderState
        {
            RecorderStateRecording = 0,
            RecorderStateStop,
            RecorderStatePause,
            RecorderStateInit,
            RecorderStateEnd,
            RecorderStateReady,
        }

        /// <summary>
        /// CursorNone is 0, and the rest count on from the explicit 1: the laser pointers are 5 to
        /// 8 and CursorStamp is 9. The screen states ScreenStateBlack and ScreenStateWhite share
        /// this numbering at 17 and 18, and CursorPenPointer, last, is 19.
        /// </summary>
        public enum HslSlideShowCursorType
        {
            CursorNone = 0,
            CursorAimingPoint = 1,
            CursorTripleChevronsArrow,
            CursorRedArrow,
            CursorBaton,
            CursorLaserRed,

            CursorLaserBlue,
            CursorLaserGreen,
            CursorLaserYellow,
            CursorStamp,
            CursorPen,

            /// <summary>
            /// CursorPen to CursorEraser, 10 to 14, keep the order of HslSlideShowPenType from
            /// eShowPenPen to eShowPenEraser, 1 to 5, an offset of 9. CursorRecentPen at 15 has no
            /// pen type.
            /// </summary>
            CursorSignPen,
            CursorMarkerSignPen,
            CursorMarkerPen,
            CursorEraser,
            CursorRecentPen,

            CursorSpotlight,
            ScreenStateBlack,
            ScreenStateWhite,
            CursorPenPointer,
        }

        public enum HslShowSubtitleDisplayPos
        {
            OverlayBottom,
            OverlayTop,
            SlideBottom,
            SlideTop
        }

        public enum HslSlideShowPenType
        {
            eShowPenNone,
            eShowPenPen,
            eShowPenSignPen,
            eShowPenMarkerSignPen,
            eShowPenMarkerPen,
            eShowPenEraser,
        }

        /// <summary>
        /// eShowStampNone is -1, and eShowStampYes restarts at 0, so the zero default reads as the
        /// Yes stamp, not as none. Each stamp is followed by its small form, from Yes 0 and
        /// YesSmall 1 to Good 8 and GoodSmall 9, with eShowStampCustom at 10.
        /// </summary>
        public enum HslSlideShowStampType
        {
            eShowStampNone = -1,
            eShowStampYes = 0,
            eShowStampYesSmall,
            eShowStampNo,
            eShowStampNoSmall,
            eShowStampUp,
            eShowStampUpSmall,
            eShowStampDown,
            eShowStampDownSmall,
            eShowStampGood,
            eShowStampGoodSmall,
            eShowStampCustom,
        }

        public enum HslShowStateEditorMode
        {
            eShowStateEditorModeNull,
            eShowStateEditorModeDefault,
            eShowStateEditorModeArrow,
            eShowStateEditorModePen,
            eShowStateEditorModeBreak,
            eShowStateEditorModeSpotlight,
            eShowStateEditorModeStamp,
        }

        public enum HslRunShowMode
        {
            eRunShowModeNormal,
            eRunShowModeCurrentPage,
            eRunShowModeRecord,
            eRunShowModeRecordCurrentPage,
            eRunShowModeCustom,
            eRunShowModeMulti,
            eRunShowModeTheme,
            eRunShowModeCreateMovie

        }

        public enum HslNarrationType
        {
            NarrationCameraMic,
            NarrationMic,
            NarrationDisableAll
        }

        /// <summary>
        /// The name HSL_PROPERTY_NONE and its value -1 are the same as in HslFrameProperty, but the
        /// counts after it differ: HSL_TIMELINE_SCROLL_POSITION is 0 here, while 0 in
        /// HslFrameProperty is HSLSKIN_COLOR_APPWORKSPACE.
        /// </summary>
        public enum HslWorkspaceProperty
        {
            HSL_PROPERTY_NONE = -1,
            HSL_TIMELINE_SCROLL_POSITION,
            HSL_TIMELINE_SECONDS_UNITSIZE
        }

        public enum ST_Direction
        {
            ST_Direction_horz,
            ST_Direction_vert,
        }

        /// <summary>
        /// Explicit 1 to 4 with no zero member, so default(NetfficeProtCvtRetCode) matches no
        /// result, and only 1 names success.
        /// </summary>
        public enum NetfficeProtCvtRetCode
        {
            NETFFICE_PROTOCOL_CONVERTING_SUCCESS = 1
            , NETFFICE_PROTOCOL_ACCOUNT_NOT_MATCH = 2
            , NETFFICE_PROTOCOL_CONVERTING_USER_CANCEL = 3
            , NETFFICE_PROTOCOL_CONVERTING_FAIL = 4
        }

        /// <summary>
        /// Horizontal values are single bits, 1, 2, 4, 256 and 512, and TextVAlignment below uses
        /// 8, 16 and 32, so no bit is shared. One horizontal and one vertical value OR together
        /// without loss: TextAlignHCenter with TextAlignVCenter is 36, and 36 &amp; 0x307 gives 4
        /// back.
        /// </summary>
        public enum TextHAlignment
        {
            TextAlignLeft = 1,
            TextAlignRight = 2,
            TextAlignHCenter = 4,
            TextAlignShare = 256,
            TextAlignEven = 512,
        }
        
        /// <summary>
        /// The vertical bits add up to 0x38, so v &amp; 0x38 isolates the vertical part of a
        /// combined value; this enum has no zero member either.
        /// </summary>
        public enum TextVAlignment
        {
            TextAlignTop = 8,
            TextAlignBottom = 16,
            TextAlignVCenter = 32,
        }

        public enum TextVerticalType
        {
            TextVerticalType_Horiz = 0,
            TextVerticalType_EaVert = 1,
            TextVerticalType_Vert = 2,
            TextVerticalType_Vert270 = 3,
            TextVerticalType_WordArtVert = 4,
            TextVerticalType_WordArtVertRtl = 5,
        }

        /// <summary>
        /// Starts explicitly at 25 and counts on, JPN at 26 and ENU at 27. HslFrameProperty uses
        /// the same three names at 27, 28 and 29, and its 25 is HSL_PROPERTY_AUTO_UPDATE_DATETIME,
        /// so a value cast from one enum to the other names a different member.
        /// </summary>
        public enum HeaderFooterProperty
        {
            HSL_PROPERTY_DEFAULT_DATETIME_KOR = 25,
            HSL_PROPERTY_DEFAULT_DATETIME_JPN,
            HSL_PROPERTY_DEFAULT_DATETIME_ENU,
        }

        public enum TextTypeSize
        {
            TextTypeSize_Point = 0,
            TextTypeSize_Percent = 1,
        }
    
        /// <summary>
        /// The command a command line asks for, as HslCommandParser.HslShellCommand holds it: the
        /// framework parser's values up to 16 (FileNew 0, FileOpen 1, print 2 and 3, register 5,
        /// unregister 6, embedding 7, automation 8, template open "-to" 13), then the parser's own
        /// (exit "/x" 18, "/slideshow" 20, the export and import switches 21 to 26).
        /// </summary>
        public enum HslShellCommandType
        {
            /// <summary>
            /// No member holds 4, 9 to 12, 14 to 17 or 19; casting one of those numbers to this
            /// enum yields an unnamed value, which C# does not reject.
            /// </summary>
            FileNew = 0,
            FileOpen = 1,
            ViewerPrint = 2,
            ViewerPrintTo = 3,
            ViewerRegisterButTestApp = 5,
            ViewerUnregister = 6,
            ViewerEmbedding = 7,
            ViewerAutomation = 8,
            ViewerBeginShow = 13,
            ViewerExit = 18,
            ViewerShow = 20,
            DocExportJsonWithOption = 21,
            DocImportJsonWithOption = 22,
            DocExportHtmlWithOption = 23,
            DocExportImageWithOption = 24,
            DocExportTextWithOption = 25,
            DocExportPdfWithOption = 26,
        }

        /// <summary>
        /// State of a stored colour property: a parameter set is held, or it was cleared.
        /// </summary>
        public enum HslColorValueState
        {
            /// <summary>
            /// A field left at its zero default reads as ErrorNone, so the cleared state has to be
            /// assigned as -1.
            /// </summary>
            ErrorNull = -1,
            ErrorNone = 0,
        }

        /// <summary>
        /// The active view style the frame reports, in the eViewStyle* numbering above.
        /// </summary>
        public enum HslViewStyle
        {
            eViewStyleSlide = HslDef.eViewStyleSlide,
            /// <summary>
            /// Maps to eViewStyleNoteText, 7, not to eViewStyleSlideNote, 3, which
            /// HslViewStyleConst.eViewStyleSlideNote uses; the notes members of the two sets
            /// therefore hold different numbers.
            /// </summary>
            eViewStyleNotes = HslDef.eViewStyleNoteText,
            eViewStyleOutline = HslDef.eViewStyleSlideOutline,
            eViewStyleThumbnail = HslDef.eViewStyleSlideThumbnail,
        }

        /// <summary>
        /// The view styles a layout hands out its views by.
        /// </summary>
        public static class HslViewStyleConst
        {
            /// <summary>
            /// Holds eViewStyleSlide, 1, the same number as HslViewStyle.eViewStyleSlide, but as an
            /// int const it needs no cast where an int is expected.
            /// </summary>
            public const int eViewStyleEditor = HslDef.eViewStyleSlide;
            public const int eViewStyleSlideSorter = HslDef.eViewStyleSlideSorter;
            public const int eViewStyleSlideNote = HslDef.eViewStyleSlideNote;
            public const int eViewStyleOutline = HslDef.eViewStyleSlideOutline;
        }

        /// <summary>
        /// What an actor's Modify returns: the dialog was accepted, or cancelled.
        /// </summary>
        public enum HslActorResult
        {
            /// <summary>
            /// ACT_CANCEL is 0, so the zero default of this enum reads as cancelled, and only 1
            /// means accepted.
            /// </summary>
            ACT_CANCEL = 0,
            ACT_OK = 1,
        }

        /// <summary>
        /// Engine actions the frame asks about by id outside the command table.
        /// </summary>
        public enum FrameActionID
        {
            SetShowInkColor = 34476,
        }

        /// <summary>
        /// The slide-show ink in use, numbered as HslSlideShowPenType.
        /// </summary>
        public enum HslShowInkType
        {
            /// <summary>
            /// Each member is its pen type cast to int, so
            /// (HslShowInkType)HslSlideShowPenType.eShowPenMarkerPen is TypeMarkerPenInk, 4, and
            /// renumbering HslSlideShowPenType renumbers these with it.
            /// </summary>
            TypeNoneInk = (int)HslSlideShowPenType.eShowPenNone,
            TypePenInk = (int)HslSlideShowPenType.eShowPenPen,
            TypeSignPenInk = (int)HslSlideShowPenType.eShowPenSignPen,
            TypeMarkerSignPenInk = (int)HslSlideShowPenType.eShowPenMarkerSignPen,
            TypeMarkerPenInk = (int)HslSlideShowPenType.eShowPenMarkerPen,
            TypeEraserInk = (int)HslSlideShowPenType.eShowPenEraser,
        }
    }
    
}
