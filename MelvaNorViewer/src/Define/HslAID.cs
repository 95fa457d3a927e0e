/*
 * Numeric identifiers for commands, strings and UI elements, held as public constants in a static
 * class with no methods or state. Values fall into bands: frame-level IDs at 0x5A00 to 0x5FFF,
 * application actions from 0x8000, common IDs at 0xA000 to 0xBFFF and frame actions at 0xD000 to
 * 0xD9FF. BEGIN and END pairs bound the bands, but some ENDs are the last member and others are
 * one past it, so read each pair against its neighbours. Many names share a value and act as
 * aliases. C# copies constant values into every assembly compiled against them, so a changed value
 * reaches callers only after they are rebuilt.
 */
namespace Hsl.Define
{
    /// <summary>
    /// So show aID
    /// </summary>
    public static class HslAID
    {
        /// <summary>
        /// First of six back-to-back bands that together cover 0x8000 through 0xDFFF, which is
        /// 24,576 values. Each later band starts one past the previous END, so these ENDs are
        /// inclusive: 0xC7FF + 1 = 0xC800, the preview start. This band alone holds 0xC7FF - 0x8000
        /// + 1 = 18,432 values. It contains the COMMON and COMMONAPP sub-bands, the shape-engine
        /// sub-band and every HSLAID action from 0x8001 upward.
        /// </summary>
        public const int HNCAID_BASE = 0x8000;

        /// <summary>
        /// Inclusive upper bound. A test written as id &gt;= HNCAID_BASE &amp;&amp; id &lt;=
        /// HNCAID_BASE_END accepts 0xC7FF and rejects 0xC800, the first preview value.
        /// HSLAID_CTRL_LEFT through HSLAID_SHIFT_TAB (0xC000 to 0xC005) still fall inside this
        /// band, just above HNCAID_COMMONAPP_END.
        /// </summary>
        public const int HNCAID_BASE_END = 0xC7FF;

        /// <summary>
        /// Preview band, 0xC800 to 0xCFFF inclusive, which is 2,048 values. No named action in this
        /// class has a value inside it. The print-preview actions such as HSLAID_PREVIEW_ZOOM are
        /// at 0xD1B3, in the frame band instead.
        /// </summary>
        public const int HNCAID_PREVIEW = 0xC800;

        public const int HNCAID_PREVIEW_END = 0xCFFF;

        /// <summary>
        /// Frame band, 0xD000 to 0xD9FF inclusive, which is 2,560 values. HSLAID_FRAME_ACTION_BEGIN
        /// repeats this start value. The frame-level HSLAID IDs run from HSLAID_ANIMATION (0xD001)
        /// to HSLAID_STT_SERVICE_STARTSTOP (0xD905), so all of them stay below HNCAID_FRAME_END.
        /// </summary>
        public const int HNCAID_FRAME = 0xD000;

        public const int HNCAID_FRAME_END = 0xD9FF;

        /// <summary>
        /// Two 256-value bands follow the frame band: user actions at 0xDA00 to 0xDAFF and add-ons
        /// at 0xDB00 to 0xDBFF. Three pairs name the add-on bounds with the same numbers:
        /// HNCAID_ADDON_START/END, HNCAID_ADDONDLL_START/END and HSLAID_ADDON_START/END. Any of the
        /// three therefore bounds the same 256 IDs.
        /// </summary>
        public const int HNCAID_USERACTION_START = 0xDA00;

        public const int HNCAID_USERACTION_END = 0xDAFF;

        public const int HNCAID_ADDON_START = 0xDB00;

        public const int HNCAID_ADDON_END = 0xDBFF;

        /// <summary>
        /// Last band, 0xDC00 to 0xDFFF inclusive, which is 1,024 values. Its end equals HNCAID_END,
        /// so any value above 0xDFFF lies outside every band that starts at HNCAID_BASE.
        /// </summary>
        public const int HNCAID_DYNAMIC = 0xDC00;

        public const int HNCAID_DYNAMIC_END = 0xDFFF;

        /// <summary>
        /// Upper bound of the whole 0x8000-based scheme. The 0x5Axx to 0x5Fxx frame and workspace
        /// IDs declared below lie under HNCAID_BASE, so they fail a HNCAID_BASE..HNCAID_END test.
        /// HNCAID_HNCFRMAE_BEGIN/END bound them instead.
        /// </summary>
        public const int HNCAID_END = 0xDFFF;


        #region WSTABWND Command ID
        /// <summary>
        /// 0x5DB0 is also the value of HSLAID_REMOVE_RECENT_FILE_LIST, and 0x5DB1 that of
        /// HSLAID_RECENTFILE_NOTEXIST_DEL. When IDs are compared by number, the HNCAID and HSLAID
        /// names therefore select the same command. Both values lie in the 0x5A00 to 0x5FFF frame
        /// band.
        /// </summary>
        public const int HNCAID_RECENTFILE_EMPTY = 0x5DB0;

        public const int HNCAID_RECENTFILE_NOTEXIST_DEL = 0x5DB1;
        // 보조프레임용 아이디
        public const int HNCAID_WORKSPACE_LIST = 0x5E20;

        /// <summary>
        /// The workspace IDs run from 0x5E20 to 0x5E29 without gaps. The numbers after them go to
        /// the string IDs and fold buttons declared lower down: 0x5E2A and 0x5E2B are
        /// IDS_HIDE/IDS_SHOW_ALL_WORKSPACE, and 0x5E2C, 0x5E2D and 0x5E2F are fold buttons. Command
        /// and string IDs thus share one numbering, and only 0x5E2E is unnamed before the customize
        /// block starts at 0x5E30.
        /// </summary>
        public const int HNCAID_SHOW_FLOAT_TABFRAME = 0x5E21;

        public const int HNCAID_WORKSPACE_SET_VIEW = 0x5E22;

        /// <summary>
        /// The four side-specific SHOW IDs run in the order top, left, bottom, right, from 0x5E23
        /// to 0x5E26. The show-all ID comes three values later, at 0x5E29, after the two
        /// FRAME_CUSTOMIZE IDs.
        /// </summary>
        public const int HNCAID_SHOW_TOP_WORKSPACE = 0x5E23;

        public const int HNCAID_SHOW_LEFT_WORKSPACE = 0x5E24;

        public const int HNCAID_SHOW_BOTTOM_WORKSPACE = 0x5E25;

        public const int HNCAID_SHOW_RIGHT_WORKSPACE = 0x5E26;

        public const int HNCAID_FRAME_CUSTOMIZE_TOOLBAR = 0x5E27;

        public const int HNCAID_FRAME_CUSTOMIZE_THEME = 0x5E28;

        /// <summary>
        /// Pairs with the strings IDS_HIDE_ALL_WORKSPACE (0x5E2A) and IDS_SHOW_ALL_WORKSPACE
        /// (0x5E2B), the next two numbers. The one command ID is one value lower than both of its
        /// strings.
        /// </summary>
        public const int HNCAID_SHOW_ALL_WORKSPACE = 0x5E29;

        // 다시 표시
        public const int HNCAID_CUST_ACTION_BEGIN = 0x5E30;

        /// <summary>
        /// Shares 0x5E30 with HNCAID_CUST_ACTION_BEGIN. A range test that starts at the BEGIN name
        /// therefore already includes the restore command, and a switch can list only one of the
        /// two names as a case label.
        /// </summary>
        public const int HNCAID_CUST_RESTORE_BUTTON = 0x5E30;
        // 이름 변경
        public const int HNCAID_CUST_RENAME_BUTTON = 0x5E31;
        // 보기방식 - 이름
        public const int HNCAID_CUST_VIEW_NAME = 0x5E32;
        // 보기방식 - 아이콘
        public const int HNCAID_CUST_VIEW_ICON = 0x5E33;
        // 보기방식 - 아이콘으로 설명보기
        public const int HNCAID_CUST_VIEW_ICON_NAME = 0x5E34;
        // 구분선 삽입
        public const int HNCAID_CUST_INSERT_SEPERATOR = 0x5E35;
        // 단추 이미지 & 텍스트 - 복사하기
        public const int HNCAID_CUST_BUTTON_COPY = 0x5E36;
        // 단추 이미지 & 텍스트 - 잘라내기
        public const int HNCAID_CUST_BUTTON_CUT = 0x5E37;
        // 단추 이미지 & 텍스트 - 지우기
        public const int HNCAID_CUST_BUTTON_ERASE = 0x5E38;
        // 단추 이미지 & 텍스트 - 붙이기
        public const int HNCAID_CUST_BUTTON_PASTE = 0x5E39;

        /// <summary>
        /// Equal to HNCAID_CUST_BUTTON_PASTE, so this END is inclusive. The customize range holds
        /// 0x5E39 - 0x5E30 + 1 = 10 IDs, from restore through paste. A test written with &lt;
        /// instead of &lt;= would leave out the paste ID.
        /// </summary>
        public const int HNCAID_CUST_ACTION_END = 0x5E39;

        /// <summary>
        /// 0x5E3A is one past HNCAID_CUST_ACTION_END, so the window-list ID falls outside the
        /// customize range even though it is numbered straight after it.
        /// </summary>
        public const int HNCAID_FRAME_WINDOW_LIST = 0x5E3A;

        /// <summary>
        /// A HNCNOTIFY name and the two IDR_ names after it take 0x5E3B to 0x5E3D in the same run
        /// as the HNCAID command IDs. A new entry in this block must avoid all three values as
        /// well.
        /// </summary>
        public const int HNCNOTIFY_TOOLBAR_SHOW = 0x5E3B;

        public const int IDR_CUST_CONTEXT = 0x5E3C;

        public const int IDR_CONTEXT_MENU = 0x5E3D;

        /// <summary>
        /// 0x5E3E is the last value of this run. No constant in this class uses 0x5E3F, and the
        /// next value, 0x5E40, is claimed twice.
        /// </summary>
        public const int HNCAID_DOCKING_ALL_FLOAT_WORKSPACE = 0x5E3E;

        /// <summary>
        /// Same value as HNCAID_IMAGE_TILE_IMAGE_TILE_ITEM in the next region. Anything that maps
        /// 0x5E40 back to a name cannot tell these two apart, and a switch can carry only one of
        /// them as a case label.
        /// </summary>
        public const int HNCAID_CUST_QUICK_ADD = 0x5E40;
        #endregion

        #region TOOLBOX에서 발생하는 명령어 추가

        public const int HNCAID_IMAGE_TILE_IMAGE_TILE_ITEM = 0x5E40;

        /// <summary>
        /// The scroll block starts at the scroll-up button, so HNCAID_IMAGE_TILE_SCROLL_BEGIN and
        /// HNCAID_IMAGE_TILE_SCROLL_UP_BTN are both 0x5E41. Scroll-down is 0x5E42, and the
        /// drop-down button is 0x5E43.
        /// </summary>
        public const int HNCAID_IMAGE_TILE_SCROLL_BEGIN = 0x5E41;

        public const int HNCAID_IMAGE_TILE_SCROLL_UP_BTN = 0x5E41;

        public const int HNCAID_IMAGE_TILE_SCROLL_DOWN_BTN = 0x5E42;

        public const int HNCAID_IMAGE_TILE_DROP_DOWN_BUTTON = 0x5E43;

        // 툴박스가 초기화 되었을 때 불리는 ID 를 지정함.
        public const int HNCAID_TOOLBOX_INIT = 0x5E44;

        // 한글 부가 기능 관리자 호출하는 Command ID 지정함.
        public const int HNCAID_FRAME_HNCADDONMANAGER = 0x5E45;

        // 툴박스 펼쳐기/접기 버튼
        public const int HNCAID_FRAME_TOOLBOX_FOLDBTN = 0x5E46;

        // 툴박스 닫기 버튼
        public const int HNCAID_FRAME_TOOLBOX_CLOSEBTN = 0x5E47;

        /// <summary>
        /// The toolbar button IDs jump from 0x5E47 to 0x5E80. This leaves the 56 values from 0x5E48
        /// to 0x5E7F without a name in this class. The run 0x5E80 to 0x5E85 is contiguous.
        /// </summary>
        public const int HNCAID_TBGRIP_BTN_ID = 0x5E80;

        public const int HNCAID_TBEXT_BTN_ID = 0x5E81;

        public const int HNCAID_TBMENUTRANSFORM_BTN_ID = 0x5E82;

        /// <summary>
        /// A help-list ID sits between the toolbar button IDs at 0x5E83. It is a separate number
        /// from HNCAID_TOOLBOXTAB_HELP (0x5B31) and HSLAID_TBOXTAB_HELP (0x5A31).
        /// </summary>
        public const int HNCAID_TOOLBOXTAB_HELP_LIST = 0x5E83;

        public const int HNCAID_TBMENURESIZEXY_BTN_ID = 0x5E84;

        public const int HNCAID_TBMENURESIZEY_BTN_ID = 0x5E85;

        #endregion

        /////////////////////////////////////////////////////////////////////////////
        // STRING

        public const int IDS_HIDE_ALL_WORKSPACE = 0x5E2A;

        /// <summary>
        /// The two workspace strings follow HNCAID_SHOW_ALL_WORKSPACE (0x5E29) numerically. String
        /// and command IDs here come from one shared sequence, so they are not separate namespaces.
        /// </summary>
        public const int IDS_SHOW_ALL_WORKSPACE = 0x5E2B;
        //////////////////////////////////////////////////////////////////////////////

        #region Dynamic ToolBar, Buffonn CommandID

        public const int HNCAID_WORKSPACE_FOLDBTN = 0x5E2C;

        /// <summary>
        /// The fold buttons take 0x5E2C, 0x5E2D and 0x5E2F, and 0x5E2E stays unnamed.
        /// HNCAID_FRAME_TOOLBOX_FOLDBTN (0x5E46) has a similar name but a different value, so the
        /// two are not interchangeable.
        /// </summary>
        public const int HNCAID_TOOLBOX_FOLDBTN = 0x5E2D;

        public const int HNCAID_TOOLBOX_UNFOLDBTN = 0x5E2F;
        #endregion

        #region Recent File
        /// <summary>
        /// 0x5B30 starts a short run: 0x5B31 belongs to two names, and 0x5B32 to 0x5B35 hold the
        /// window-arrange IDs.
        /// </summary>
        public const int HNCAID_RECENT_GROUP_ITEM = 0x5B30;
        #endregion

        #region ToolBoxTab 제 3의 Frame ID

        /// <summary>
        /// 0x5B31 is also HNCAID_BUILD_OPTION_DIALOG, so the two names cannot be told apart by
        /// value. It differs from HSLAID_TBOXTAB_HELP (0x5A31) by exactly 0x100.
        /// </summary>
        public const int HNCAID_TOOLBOXTAB_HELP = 0x5B31;
        #endregion

        /////////////////////////////////////////////////////////////////////////////
        // STRING

        #region ThemeSet Command ID

        public const int IDS_THEMESET_HOFFICE8 = 0x5BA0;

        /// <summary>
        /// The theme-set string IDs run from 0x5BA0 to 0x5BA7 without gaps, eight values. A ninth
        /// entry would take 0x5BA8 without colliding with anything named in this class.
        /// </summary>
        public const int IDS_THEMESET_HOFFICE8_USA = 0x5BA1;

        public const int IDS_THEMESET_MSO2010 = 0x5BA2;

        public const int IDS_THEMESET_MSO2010_USA = 0x5BA3;

        public const int IDS_THEMESET_HOFFICE7 = 0x5BA4;

        public const int IDS_THEMESET_MSO2003 = 0x5BA5;

        public const int IDS_THEMESET_MSO2003_USA = 0x5BA6;

        public const int IDS_THEMESET_HOFFICE9 = 0x5BA7;
        #endregion


        //////////////////////////////////////////////////////////////////////////////
        // Command ID
        public const int HNCAID_COMMON_START = 0xA000;

        /// <summary>
        /// The compiler folds 0xB000 - 1 to 0xAFFF at compile time. Writing it against the next
        /// start keeps the COMMON band adjacent to COMMONAPP (0xAFFF + 1 = 0xB000) and makes the
        /// END inclusive. The band holds 4,096 values.
        /// </summary>
        public const int HNCAID_COMMON_END = 0xB000 - 1;

        /// <summary>
        /// COMMON (0xA000 to 0xAFFF) and COMMONAPP (0xB000 to 0xBFFF) both lie inside the
        /// HNCAID_BASE band. The named common IDs in this class use only 0xA000 to 0xA021 and the
        /// add-on workspace range 0xAC00 to 0xACFF. No constant here has a value from 0xB000 to
        /// 0xBFFF.
        /// </summary>
        public const int HNCAID_COMMONAPP_START = 0xB000;

        /// <summary>
        /// Same folding as HNCAID_COMMON_END: 0xC000 - 1 = 0xBFFF. The first value above it is
        /// 0xC000, which is HSLAID_CTRL_LEFT, so the control-key IDs sit just outside COMMONAPP.
        /// </summary>
        public const int HNCAID_COMMONAPP_END = 0xC000 - 1;
        //////////////////////////////////////////////////////////////////////////////
        // STRING

        #region Help

        public const int HNCAID_HELP_CONTENTS = 0xA000; // STRING || HELP_CONTENTS

        #endregion

        #region Intellimouse
        /// <summary>
        /// The common IDs start at HNCAID_COMMON_START itself. HNCAID_HELP_CONTENTS takes 0xA000,
        /// and HSLAID_HELP reuses the same value, so help requests under either name compare equal.
        /// </summary>
        public const int HNCAID_SEARCHADDRESS = 0xA001; // STRING || SEARCHADDRESS
        #endregion

        #region CHANGEROME, GETROSTRING
        /// <summary>
        /// 0xA002 to 0xA006 form one unbroken run across two regions, so the query IDs continue
        /// straight after the string-exchange IDs with no gap.
        /// </summary>
        public const int HNCAID_CHANGEROME = 0xA002; // STRING , INT || CHANGEROME  + STARTPAGE

        public const int HNCAID_GETROME_STRING = 0xA003; // STRING || GET_ROME_STRING

        public const int HNCAID_CHANGEROME_STRING = 0xA004; // STRING || CHANGE_ROME_STRING
        #endregion

        #region 쿼리명령 아이디 정의
        // 업데이트 중인지 쿼리
        public const int HNCAID_CHANGEROMEUSER = 0xA005; // sID

        /// <summary>
        /// Last of the run that began at 0xA002. The insert-property dialogs continue at 0xA007.
        /// </summary>
        public const int HNCAID_CHANGEROMEUSER_INSERT = 0xA006; // bInsertOpen

        #endregion

        #region InsertProperyDialog

        /// <summary>
        /// The three insert-property dialog IDs, 0xA007 to 0xA009, are repeated under
        /// HSLAID_INSERT_*_PROPERTY_DLG names with the same values. HSLAID_PICTURE_PROPERTY_DLG
        /// (0x81ED) is a different number and does not compare equal to any of them.
        /// </summary>
        public const int HNCAID_INSERT_PICTURE_PROPERTY_DLG = 0xA007;

        public const int HNCAID_INSERT_CLIPART_PROPERTY_DLG = 0xA008;

        public const int HNCAID_INSERT_CLIPBOARD_PROPERTY_DLG = 0xA009;

        #endregion

        #region CHangTwitter

        /// <summary>
        /// After 0xA00D the values jump to 0xA010, leaving 0xA00E and 0xA00F unnamed. The six SNS
        /// IDs then fill 0xA010 to 0xA015 without gaps.
        /// </summary>
        public const int HNCAID_TWITTER_UPLOAD = 0xA00A; // HRESULT || TWITTER_UPLOAD

        public const int HNCAID_TWITTER_ACCOUNT_MANAGE = 0xA00B; // || TWITTER_ACCOUNT_MANAGE

        /// <summary>
        /// HSLAID_INSERT_SCREENTSHOT_IMAGE repeats 0xA00C under the same spelling, so the two names
        /// are aliases.
        /// </summary>
        public const int HNCAID_INSERT_SCREENTSHOT_IMAGE = 0xA00C; // || INSERT_SCREENSHOT_IMAGE
        public const int HNCAID_INSERT_SCAN_IMAGE = 0xA00D; // || INSERT_SCAN_IMAGE

        public const int HNCAID_SNS_MENUEX = 0xA010; // || SNS_MENUEX

        public const int HNCAID_SNS_MANAGE_ACCOUNT = 0xA011; // || SNS_SET_ACCOUNT

        public const int HNCAID_SNS_UPLOAD_TWITTER = 0xA012; // || SNS_UPLOAD_TWITTER

        public const int HNCAID_SNS_UPLOAD_FACEBOOK = 0xA013; // || SNS_UPLOAD_FACEBOOK

        public const int HNCAID_SNS_UPLOAD_ME2DAY = 0xA014; // || SNS_UPLOAD_ME2DAY

        public const int HNCAID_SNS_MENUEX_POPUP = 0xA015; // || SNS_MENUEX_POPUP 
        #endregion

        #region Netffice
        public const int HNCAID_NETFFICE_MANAGE_ACCOUNT = 0xA020;

        /// <summary>
        /// HSLAID_CHANGE_GLOBAL_SETTING is 0xD07C, not 0xA021. Code that compares an incoming ID
        /// with one of the two names will not match the other.
        /// </summary>
        public const int HNCAID_CHANGE_GLOBAL_SETTING = 0xA021;   // || CHANGE_GLOBAL_SETTING
        #endregion

        #region Window Arrange Command ID
        /// <summary>
        /// The four arrange IDs are 0x5B32 to 0x5B35. Three have HSLAID twins:
        /// HSLAID_WINDOW_TILE_HORZ is 0x5B32 and HSLAID_WINDOW_CASCADE is 0x5B34. No HSLAID name in
        /// this class carries the vertical value 0x5B33.
        /// </summary>
        public const int HNCAID_WINDOW_ARRANGE_HORZ = 0x5B32;
        public const int HNCAID_WINDOW_ARRANGE_VERT = 0x5B33;
        public const int HNCAID_WINDOW_ARRANGE_CASCADE = 0x5B34;
        /// <summary>
        /// HSLAID_WINDOW_ARRANGE has this same value, 0x5B35, so the HSLAID arrange command and the
        /// HNCAID icon-arrange command are one number.
        /// </summary>
        public const int HNCAID_WINDOW_ARRANGE_ICON = 0x5B35;
        #endregion
        //////////////////////////////////////////////////////////////////////////////
        // Dll 단위의 Inter Action을 수행하기 위해 제정한 호환성 있는 Command ID
        public const int HNCAID_ADDONDLL_WORKSPACE_START = 0xAC00;
        /// <summary>
        /// The add-on workspace range, 0xAC00 to 0xACFF, holds 256 values inclusive and lies wholly
        /// inside HNCAID_COMMON_START..HNCAID_COMMON_END. A value in it therefore passes both
        /// tests.
        /// </summary>
        public const int HNCAID_ADDONDLL_WORKSPACE_END = 0xACFF;
        /// <summary>
        /// Identical to HNCAID_ADDON_START/END and HSLAID_ADDON_START/END above and below. All
        /// three pairs name 0xDB00 to 0xDBFF.
        /// </summary>
        public const int HNCAID_ADDONDLL_START = 0xDB00;
        public const int HNCAID_ADDONDLL_END = 0xDBFF;
        /// <summary>
        /// The frame band runs 0x5A00 to 0x5FFF inclusive, 0x600 = 1,536 values. It holds the
        /// toolbox-tab IDs (0x5A20 to 0x5AFF), the tab-frame buttons (0x5B00 to 0x5B08), the 0x5B3x
        /// and 0x5BAx IDs, the recent-file IDs (0x5DB0 and 0x5DB1) and the workspace and customize
        /// IDs (0x5E20 to 0x5E85).
        /// </summary>
        public const int HNCAID_HNCFRMAE_BEGIN = 0x5A00;
        public const int HNCAID_HNCFRMAE_END = 0x5FFF;
        
        #region HOM 관련 이벤트
        /// <summary>
        /// Same number as HNCAID_TOOLBOXTAB_HELP, 0x5B31.
        /// </summary>
        public const int HNCAID_BUILD_OPTION_DIALOG = 0x5B31; // option 창 
        #endregion
        #region Frame에서 Command 보낼 때 ID 지정
        /// <summary>
        /// The tab-frame button IDs 0x5B00 to 0x5B05 are repeated one for one by
        /// HSLAID_LEFT/RIGHT_TABFRAME_* further down. Each side's pin, tab-pin and fold button
        /// therefore has two names with one value.
        /// </summary>
        public const int HNCAID_LEFT_TABFRAME_WSPUSHPINBTN = 0x5B00;

        public const int HNCAID_LEFT_TABFRAME_TABPUSHPINBTN = 0x5B01;

        public const int HNCAID_LEFT_TABFRAME_FOLDBTN = 0x5B02;

        public const int HNCAID_RIGHT_TABFRAME_WSPUSHPINBTN = 0x5B03;

        public const int HNCAID_RIGHT_TABFRAME_TABPUSHPINBTN = 0x5B04;

        public const int HNCAID_RIGHT_TABFRAME_FOLDBTN = 0x5B05;

        /// <summary>
        /// 0x5B06 has no name in this class, and the format-toolbar fold button takes 0x5B07. Tab
        /// close at 0x5B08 also has the alias HSLAID_TAB_CLOSE.
        /// </summary>
        public const int HNCAID_FORMAT_TOOLBAR_FOLDBTN = 0x5B07;

        public const int HNCAID_TAB_CLOSE = 0x5B08;

        #endregion

        #region CommandID For HslAppModule
        /// <summary>
        /// Equal to HNCAID_FRAME, and HSLAID_ACTION_BEGIN is equal to HNCAID_BASE. The HSLAID
        /// actions therefore form two families: frame actions counting up from 0xD001 and document
        /// actions counting up from 0x8001.
        /// </summary>
        public const int HSLAID_FRAME_ACTION_BEGIN = 0xD000;
        public const int HSLAID_ACTION_BEGIN = 0x8000;

        /// <summary>
        /// The first four frame actions, 0xD001 to 0xD004, are each exactly 9 below their WS_VIEW
        /// counterparts; for example, 0xD001 + 9 = 0xD00A for animation. HSLAID_DIC (0xD005) does
        /// not follow this spacing, because HSLAID_WS_VIEW_DIC is 0xD01C.
        /// </summary>
        public const int HSLAID_ANIMATION = 0xD001;

        public const int HSLAID_LAYOUT = 0xD002;

        public const int HSLAID_TRANSITION = 0xD003;

        public const int HSLAID_DESIGN = 0xD004;

        public const int HSLAID_DIC = 0xD005;


        public const int HSLAID_WS_VIEW_ANIMATION = 0xD00A;

        public const int HSLAID_WS_VIEW_LAYOUT = 0xD00B;

        public const int HSLAID_WS_VIEW_TRANSITION = 0xD00C;

        public const int HSLAID_WS_VIEW_DESIGN = 0xD00D;

        /// <summary>
        /// The clipboard view ID takes 0xD010, leaving 0xD00E and 0xD00F unnamed after the design
        /// view at 0xD00D.
        /// </summary>
        public const int HSLAID_WS_VIEW_CLIPBOARD = 0xD010;

        public const int HSLAID_CALL_WS_ANIMATION = 0xD011;

        /// <summary>
        /// Each side has a menu button and a close ID in 0xD012 to 0xD019, but their order
        /// alternates. Left and right put the menu first (0xD012/0xD013 and 0xD016/0xD017), while
        /// top and bottom put close first (0xD014/0xD015 and 0xD018/0xD019).
        /// </summary>
        public const int HSLAID_LEFT_TABFRAME_MENUBTN = 0xD012;

        public const int HSLAID_LEFT_TABFRAME_CLOSE = 0xD013;

        public const int HSLAID_TOP_TABFRAME_CLOSE = 0xD014;

        public const int HSLAID_TOP_TABFRAME_MENUBTN = 0xD015;

        public const int HSLAID_RIGHT_TABFRAME_MENUBTN = 0xD016;

        public const int HSLAID_RIGHT_TABFRAME_CLOSE = 0xD017;

        public const int HSLAID_BOTTOM_TABFRAME_CLOSE = 0xD018;

        public const int HSLAID_BOTTOM_TABFRAME_MENUBTN = 0xD019;

        /// <summary>
        /// HNCAID_WORKSPACE_LIST is 0x5E20, so the HSLAID workspace list (0xD01A) is a separate ID
        /// with no alias.
        /// </summary>
        public const int HSLAID_WORKSPACE_LIST = 0xD01A;

        public const int HSLAID_WORKSPACE_TOGGLE = 0xD01B;

        public const int HSLAID_WS_VIEW_DIC = 0xD01C;

        public const int HSLAID_WS_VIEW_SELECTION = 0xD01D;

        /// <summary>
        /// 0xD01E is skipped, so the focus ID sits at 0xD01F. The views continue at 0xD020.
        /// </summary>
        public const int HSLAID_ANIMATION_WORKSPACE_SETFOCUS = 0xD01F;

        public const int HSLAID_WS_VIEW_USERCATALOG = 0xD020;

        public const int HSLAID_WS_TEXT_TRANSLATE = 0xD021;

        public const int  HSLAID_WS_PLUGIN = 0xD022;

        public const int HSLAID_WS_COMMENT = 0xD023;
        //////////////////////////////////////////////////////////////////////////////
        // Frame에서 Command 보낼 때 ID 지정
        public const int HSLAID_LEFT_TABFRAME_WSPUSHPINBTN = 0x5B00;

        /// <summary>
        /// These six repeat HNCAID_LEFT/RIGHT_TABFRAME_* value for value, 0x5B00 to 0x5B05. No
        /// HSLAID name in this class carries 0x5B07, the format-toolbar fold button.
        /// </summary>
        public const int HSLAID_LEFT_TABFRAME_TABPUSHPINBTN = 0x5B01;

        public const int HSLAID_LEFT_TABFRAME_FOLDBTN = 0x5B02;

        public const int HSLAID_RIGHT_TABFRAME_WSPUSHPINBTN = 0x5B03;

        public const int HSLAID_RIGHT_TABFRAME_TABPUSHPINBTN = 0x5B04;

        public const int HSLAID_RIGHT_TABFRAME_FOLDBTN = 0x5B05;

        /// <summary>
        /// The masters take 0xD040 to 0xD042 and the views 0xD043 to 0xD045. Close-master follows
        /// at 0xD046, so the six mode IDs form one contiguous block.
        /// </summary>
        public const int HSLAID_MAIN_MASTER = 0xD040;

        public const int HSLAID_HANDOUT_MASTER = 0xD041;

        public const int HSLAID_NOTE_MASTER = 0xD042;

        public const int HSLAID_NORMAL_VIEW = 0xD043;

        public const int HSLAID_SORTER_VIEW = 0xD044;

        public const int HSLAID_SLIDENOTE_VIEW = 0xD045;

        public const int HSLAID_CLOSE_MASTER = 0xD046;

        /// <summary>
        /// HSLAID_PREVIEW is 0xD047, inside the frame band. It is not HNCAID_PREVIEW (0xC800),
        /// which only marks the start of the preview band.
        /// </summary>
        public const int HSLAID_PREVIEW = 0xD047;

        /// <summary>
        /// The colour-type selector at 0xD048 is followed by three toolbox variants, 0xD049 to
        /// 0xD04B. The preview colour types HSLAID_COLORTYPE_AUTO/GRAYSCALE/BW take separate
        /// values, 0xD1B8 to 0xD1BA.
        /// </summary>
        public const int HSLAID_COLORTYPE_SELECT = 0xD048;

        public const int HSLAID_TBOX_COLORTYPE_AUTO = 0xD049;

        public const int HSLAID_TBOX_COLORTYPE_GRAYSCALE = 0xD04A;

        public const int HSLAID_TBOX_COLORTYPE_BW = 0xD04B;

        /// <summary>
        /// Zoom, zoom combo, zoom in and zoom out fill 0xD04C to 0xD04F. HSLAID_MAINVIEW_ZOOM
        /// (0xD057), HSLAID_PANE_ZOOM (0xD0A7) and HSLAID_PREVIEW_ZOOM (0xD1B3) are all distinct
        /// numbers.
        /// </summary>
        public const int HSLAID_ZOOM = 0xD04C;

        public const int HSLAID_ZOOM_COMBO = 0xD04D;

        public const int HSLAID_ZOOM_IN = 0xD04E;

        public const int HSLAID_ZOOM_OUT = 0xD04F;

        public const int HSLAID_GRID_DLG = 0xD050;

        /// <summary>
        /// 0xD051 and 0xD052 have no name, so the toggles start at 0xD053. The toggle and the plain
        /// ruler ID (0xD055 and 0xD056) are separate values.
        /// </summary>
        public const int HSLAID_TOGGLE_TIP = 0xD053;

        public const int HSLAID_TOGGLE_GUIDELINE = 0xD054;

        public const int HSLAID_TOGGLE_VISIBLE_RULER = 0xD055;

        public const int HSLAID_VISIBLE_RULER = 0xD056;

        public const int HSLAID_MAINVIEW_ZOOM = 0xD057;

        public const int HSLAID_NEXT_PANE = 0xD058;

        public const int HSLAID_PREV_PANE = 0xD059;

        public const int HSLAID_OUTLINETAB_CHANGE = 0xD05A;

        public const int HSLAID_TBOX_WINDOW_CHANGE = 0xD05B;

        public const int HSLAID_TBOX_WINDOW_CATALOG = 0xD05C;

        /// <summary>
        /// A 0x5Bxx value placed among the 0xD0xx frame actions: it equals
        /// HNCAID_WINDOW_ARRANGE_CASCADE. Range checks on the frame band treat it as a frame-band
        /// (0x5A00 to 0x5FFF) ID, not as a 0xD000-band one.
        /// </summary>
        public const int HSLAID_WINDOW_CASCADE = 0x5B34;

        public const int HSLAID_WINDOW_TILE_HORZ = 0x5B32;

        /// <summary>
        /// Carries 0x5B35, the value of HNCAID_WINDOW_ARRANGE_ICON, not of a general arrange ID.
        /// </summary>
        public const int HSLAID_WINDOW_ARRANGE = 0x5B35;

        /// <summary>
        /// HNCAID_FRAME_WINDOW_LIST is 0x5E3A, so neither window-list ID here (0xD060, 0xD061)
        /// matches it.
        /// </summary>
        public const int HSLAID_WINDOWLIST = 0xD060;

        public const int HSLAID_OPENWINDOW_LIST = 0xD061;

        public const int HSLAID_NORMAL_VIEW_RESTORE = 0xD062;

        public const int HSLAID_FIT_ZOOM = 0xD063;

        public const int HSLAID_TEN_PERCENT_ZOOM = 0xD064;

        public const int HSLAID_OUTLINE_VIEW = 0xD065;

        public const int HSLAID_STATUSBAR_NORMAL_VIEW = 0xD066;

        public const int HSLAID_STATUSBAR_SORTER_VIEW = 0xD067;

        public const int HSLAID_COLOR_TYPE_GROUP_BUTTON_GROUP = 0xD068;	 

        public const int HSLAID_VIEW_DIRECTION_BUTTON_GROUP = 0xD069;

        public const int HSLAID_SLIDENOTETEXT_VIEW = 0xD06A;

        public const int HSLAID_TOOLBAR = 0xD070;

        /// <summary>
        /// HNCAID_FRAME_CUSTOMIZE_THEME is 0x5E28, so the two theme-customize names are different
        /// numbers.
        /// </summary>
        public const int HSLAID_FRAME_CUSTOMIZE_THEME = 0xD071;

        public const int HSLAID_KEYBOARD_CATALOG = 0xD072;

        public const int HSLAID_KEYBOARD_CHANGE = 0xD073;

        public const int HSLAID_KEYBOARD_VIEW = 0xD074;

        public const int HSLAID_KEYBOARD_MAKE = 0xD075;

        public const int HSLAID_KEYBOARD_CONFIG = 0xD076;

        public const int HSLAID_AUTO_CORRECT = 0xD077;

        public const int HSLAID_CUSTOMIZE = 0xD078;

        /// <summary>
        /// Equal to HNCAID_FRAME_HNCADDONMANAGER, 0x5E45. It is a frame-band value listed among the
        /// 0xD07x IDs.
        /// </summary>
        public const int HSLAID_HNCADDONMANAGER = 0x5E45;

        public const int HSLAID_HNCDIC = 0xD079;

        public const int HSLAID_LINK_MS_FILE_HANSHOW = 0xD07A;

        public const int HSLAID_LINK_MS_FILE_PPT = 0xD07B;

        /// <summary>
        /// Differs from HNCAID_CHANGE_GLOBAL_SETTING (0xA021). The two names do not compare equal.
        /// </summary>
        public const int HSLAID_CHANGE_GLOBAL_SETTING = 0xD07C;

        public const int HSLAID_TEXTTO3D = 0xD07D;

        public const int HSLAID_HIM_KEYBOARD_BUTTON_GROUP = 0xD07E;

        public const int HSLAID_USER_CONFIG_DLG = 0xD07F;

        public const int HSLAID_DRAMEZA_ASSET_DLG = 0xD080;

        public const int HSLAID_SMART_TOOLS = 0xD081;

        /// <summary>
        /// After 0xD081 the values skip to 0xD090, leaving 14 values, 0xD082 to 0xD08F, unnamed.
        /// The fax IDs then take 0xD090 to 0xD092.
        /// </summary>
        public const int HSLAID_INTERNET_FAX_CATALOG = 0xD090;

        public const int HSLAID_SEND_FAX = 0xD091;

        public const int HSLAID_RESULT_FAX = 0xD092;

        public const int HSLAID_DOWNLOAD_DOCTEMPLATE = 0xD093;

        public const int HSLAID_MELLEVAN_DRIVE = 0xD094;

        public const int HSLAID_ONLINE_OPTION_MELLEVAN_SHARE = 0xD095;

        public const int HSLAID_TFDRIVE_LOGINOUT = 0xD096;

        public const int HSLAID_TFDRIVE_ADD_SERVICE = 0xD097;

        /// <summary>
        /// Equal to HNCAID_NETFFICE_MANAGE_ACCOUNT (0xA020), inside the COMMON band. It is not one
        /// of the 0xD0xx frame actions around it.
        /// </summary>
        public const int HSLAID_NETFFICE_MANAGE_ACCOUNT = 0xA020;

        /// <summary>
        /// The status-pane IDs fill 0xD0A0 to 0xD0AA contiguously, eleven values.
        /// </summary>
        public const int HSLAID_PANE_VIEWMODE = 0xD0A0;

        public const int HSLAID_PANE_VIEWMODECTRL = 0xD0A1;

        public const int HSLAID_PANE_PAGEINFO = 0xD0A2;

        public const int HSLAID_PANE_MASTERNAME = 0xD0A3;

        public const int HSLAID_PANE_POSINFO = 0xD0A4;

        public const int HSLAID_PANE_DESC = 0xD0A5;

        public const int HSLAID_PANE_OBJINFO = 0xD0A6;

        public const int HSLAID_PANE_ZOOM = 0xD0A7;

        public const int HSLAID_PANE_ZOOM_FIT_PAGE = 0xD0A8;

        public const int HSLAID_PANE_ZOOM_INC = 0xD0A9;

        public const int HSLAID_PANE_ZOOM_DEC = 0xD0AA;

        /// <summary>
        /// The show-run IDs start at 0xD0C0. 0xD0C5 and 0xD0C6 are unnamed before the theme-show
        /// IDs at 0xD0C7.
        /// </summary>
        public const int HSLAID_PLAY_SHOW = 0xD0C0;

        public const int HSLAID_PREVIEW_TRANSITION_SHOW = 0xD0C1;

        public const int HSLAID_PREVIEW_SHAPE_ANIMATION_SHOW = 0xD0C2;

        public const int HSLAID_RUN_SHOW = 0xD0C3;

        public const int HSLAID_RUN_SHOWS = 0xD0C4;

        public const int HSLAID_THEME_SHOW_GROUP_UI = 0xD0C7;

        public const int HSLAID_THEME_SHOW = 0xD0C8;

        public const int HSLAID_STAMP1_GROUP_UI = 0xD0C9;

        public const int HSLAID_STAMP2_GROUP_UI = 0xD0CA;

        public const int HSLAID_SHOW_MONITOR_COMBO = 0xD0CB;

        public const int HSLAID_TBOX_SHOWCUSTOM_CATALOG = 0xD0CC;

        /// <summary>
        /// The rehearsal IDs take 0xD0CD to 0xD0D1. 0xD0D2 has no name, and show configuration
        /// follows at 0xD0D3.
        /// </summary>
        public const int HSLAID_REHEARSAL_GO = 0xD0CD;

        public const int HSLAID_REHEARSAL_PAUSE = 0xD0CE;

        public const int HSLAID_REHEARSAL_REPEAT = 0xD0CF;

        public const int HSLAID_REHEARSAL_TIME = 0xD0D0;

        public const int HSLAID_REHEARSAL_TOTAL_TIME = 0xD0D1;

        public const int HSLAID_SHOWS_ADD_CONFIG_ITEM = 0xD0D3;

        public const int HSLAID_SHOW_MEDIA_CTRLS = 0xD0D4;

        public const int HSLAID_TBOX_RECORD_SHOW = 0xD0D5;

        public const int HSLAID_RECORD_SHOW = 0xD0D6;

        public const int HSLAID_RECORD_SHOW_CREATEMOVIE = 0xD0D7;

        public const int HSLAID_RECORD_SHOW_CURRENT_PAGE = 0xD0D8;

        public const int HSLAID_REMOVE_RECORD_TIME_CURRENT_PAGE = 0xD0D9;

        public const int HSLAID_REMOVE_RECORD_TIME = 0xD0DA;

        public const int HSLAID_REMOVE_RECORD_NARRATION_CURRENT_PAGE = 0xD0DB;

        public const int HSLAID_REMOVE_RECORD_NARRATION = 0xD0DC;

        public const int HSLAID_SHOW_SLIDE_LIST_DLG = 0xD0DD;

        public const int HSLAID_PREVIEW_STOP_SHAPE_ANIMATION_SHOW = 0xD0DE;

        public const int HSLAID_STAMP_GROUP_UI_CATALOG = 0xD0DF;

        public const int HSLAID_STATUSBAR_CURRENT_SHOW = 0xD0E0;

        public const int HSLAID_THEME_SHOW_BUTTON_GROUP = 0xD0E1;

        public const int HSLAID_RECORD_SHOW_BUTTON_GROUP = 0xD0E2;

        public const int HSLAID_REMOVE_RECORD_SHOW_BUTTON_GROUP = 0xD0E3;

        public const int HSLAID_STAMP_BUTTON_GROUP = 0xD0E4;

        public const int HSLAID_STAMP1_GROUP = 0xD0E5;

        public const int HSLAID_STAMP2_GROUP = 0xD0E6;

        public const int HSLAID_REMOVE_RECORD_NARRATION_BY_SHOW = 0xD0E7;

        /// <summary>
        /// The record-show controls take 0xD0E8 to 0xD0EE, seven values, and setup follows at
        /// 0xD0EF. That closes the 0xD0C0 to 0xD0EF show block.
        /// </summary>
        public const int HSLAID_RECORDSHOW_RECORD = 0xD0E8;

        public const int HSLAID_RECORDSHOW_STOP = 0xD0E9;

        public const int HSLAID_RECORDSHOW_PAUSE = 0xD0EA;

        public const int HSLAID_RECORDSHOW_RESUME = 0xD0EB;

        public const int HSLAID_RECORDSHOW_ONOFF_CAMERA = 0xD0EC;

        public const int HSLAID_RECORDSHOW_ONOFF_MIC = 0xD0ED;

        public const int HSLAID_RECORDSHOW_ONOFF_PREVIEW_CAMERA = 0xD0EE;

        public const int HSLAID_SETUP_RECORD_SHOW = 0xD0EF;

        /// <summary>
        /// Not a frame-band value: 0xA000 equals HNCAID_HELP_CONTENTS and HNCAID_COMMON_START. The
        /// other help IDs are 0xD0F1 to 0xD0FA, with 0xD0F0 and 0xD0F7 unnamed.
        /// </summary>
        public const int HSLAID_HELP = 0xA000;

        public const int HSLAID_HELP_INDEX = 0xD0F1;

        public const int HSLAID_ONLINE_SUPPORT = 0xD0F2;

        public const int HSLAID_HOMEPAGE = 0xD0F3;

        public const int HSLAID_TELVENIA = 0xD0F4;

        public const int HSLAID_REGISTER = 0xD0F5;

        public const int HSLAID_ABOUT = 0xD0F6;

        public const int HSLAID_APP_UPDATE = 0xD0F8;

        public const int HSLAID_HELP_DRAMEZA = 0xD0F9;

        public const int HSLAID_BETA_SUPPORT = 0xD0FA;

        /// <summary>
        /// The OLE-link and macro IDs are 0xD160 to 0xD165, and the font-goto IDs follow at 0xD190
        /// and 0xD191. Neither group is adjacent to the help block.
        /// </summary>
        public const int HSLAID_LINK_OLE = 0xD160;

        public const int HSLAID_MACRO_RUNNER_DLG = 0xD161;

        public const int HSLAID_MACRO_EDIT = 0xD162;

        public const int HSLAID_MACRO_DELETE = 0xD163;

        public const int HSLAID_VBA_EDITOR_DLG = 0xD164;

        public const int HSLAID_MACRO_SECURITY_DLG = 0xD165;

        public const int HSLAID_GOTO_FONT_NAME = 0xD190;

        public const int HSLAID_GOTO_FONT_SIZE = 0xD191;

        /// <summary>
        /// The print-preview block runs from 0xD1B0 to 0xD1DC without gaps, 45 values.
        /// </summary>
        public const int HSLAID_GOTO_PREV_PAGE = 0xD1B0;

        public const int HSLAID_GOTO_NEXT_PAGE = 0xD1B1;

        public const int HSLAID_PREVIEW_TARGET = 0xD1B2;

        public const int HSLAID_PREVIEW_ZOOM = 0xD1B3;

        public const int HSLAID_PREVIEW_ZOOMIN = 0xD1B4;

        public const int HSLAID_PREVIEW_ZOOMOUT = 0xD1B5;

        public const int HSLAID_LANDSCAPE = 0xD1B6;

        public const int HSLAID_PORTRAIT = 0xD1B7;

        public const int HSLAID_COLORTYPE_AUTO = 0xD1B8;

        public const int HSLAID_COLORTYPE_GRAYSCALE = 0xD1B9;

        public const int HSLAID_COLORTYPE_BW = 0xD1BA;

        public const int HSLAID_FIT_PAGE = 0xD1BB;

        public const int HSLAID_PREVIEW_ADJUSTPAPER = 0xD1BC;

        public const int HSLAID_PRINT_BORDER = 0xD1BD;

        public const int HSLAID_PREVIEW_SLIDEOUTLINE = 0xD1BE;

        public const int HSLAID_PRINT_HIDDEN = 0xD1BF;

        public const int HSLAID_PREVIEW_HIDEPRINT = 0xD1C0;

        public const int HSLAID_PRINT_HORZ = 0xD1C1;

        public const int HSLAID_PRINT_VERT = 0xD1C2;

        public const int HSLAID_NOTELINE = 0xD1C3;

        public const int HSLAID_CLOSE_PREVIEW = 0xD1C4;

        public const int HSLAID_TBOX_PREVIEW_WATERMARK = 0xD1C5;

        public const int HSLAID_GOTO_FIRST_PAGE = 0xD1C6;

        public const int HSLAID_GOTO_LAST_PAGE = 0xD1C7;

        public const int HSLAID_PREVIEW_ZOOMIN_SHOTCUT = 0xD1C8;

        public const int HSLAID_PREVIEW_ZOOMOUT_SHOTCUT = 0xD1C9;

        public const int HSLAID_PRINT_MEMO = 0xD1CA;

        public const int HSLAID_PREVIEW_MEMOPRINT = 0xD1CB;

        public const int HSLAID_PRINT_ORDER_CATALOG = 0xD1CC;

        public const int HSLAID_PRINT_INK = 0xD1CD;

        public const int HSLAID_PREVIEW_INKPRINT = 0xD1CE;

        /// <summary>
        /// The handout targets HANDOUT_1, 2, 3, 4, 6 and 9 take the consecutive values 0xD1D0 to
        /// 0xD1D5. The count in a name is not an offset: 0xD1D4 - 0xD1CF = 5 for HANDOUT_6, not 6.
        /// </summary>
        public const int HSLAID_PREVIEW_TARGET_SLIDE = 0xD1CF;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_1 = 0xD1D0;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_2 = 0xD1D1;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_3 = 0xD1D2;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_4 = 0xD1D3;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_6 = 0xD1D4;

        public const int HSLAID_PREVIEW_TARGET_HANDOUT_9 = 0xD1D5;

        public const int HSLAID_PREVIEW_TARGET_SLIDE_NOTE = 0xD1D6;

        public const int HSLAID_PREVIEW_TARGET_OUTLINE = 0xD1D7;

        public const int HSLAID_PREVIEW_TARGET_BUTTON_GROUP = 0xD1D8;

        public const int HSLAID_PRINT_ORDER_BUTTON_GROUP = 0xD1D9;

        public const int HSLAID_EDIT_CURRENT_PAGE = 0xD1DA;

        public const int HSLAID_PREVIEW_HANDOUT_REMOVE_INTERVAL = 0xD1DB;

        public const int HSLAID_PREVIEW_OUTER_MARGIN_BORDER = 0xD1DC;

        /// <summary>
        /// The document-level file IDs start at 0xD200 and run to 0xD247. Small unnamed gaps sit at
        /// 0xD20D, 0xD211, 0xD218 and 0xD220.
        /// </summary>
        public const int HSLAID_NEW_DOCUMENT = 0xD200;

        public const int HSLAID_OPEN_DOCUMENT = 0xD201;

        public const int HSLAID_OPEN_DOCUMENT_EX = 0xD202;

        public const int HSLAID_CLOSE_DOCUMENT = 0xD203;

        public const int HSLAID_CLOSE_DOCUMENT_MENU = 0xD204;

        public const int HSLAID_CLOSE_EXIT_DOCUMENT = 0xD205;

        public const int HSLAID_SAVE_DOCUMENT = 0xD206;

        public const int HSLAID_SAVE_AS_DOCUMENT = 0xD207;

        public const int HSLAID_SAVE_HTML = 0xD208;

        public const int HSLAID_SAVE_HTML_OPTION = 0xD209;

        public const int HSLAID_SAVE_HTML_TITLE = 0xD20A;

        public const int HSLAID_SAVE_HTML_SAVE = 0xD20B;

        public const int HSLAID_DOCUMENT_FINDER = 0xD20C;

        public const int HSLAID_CD_PACKAGE = 0xD20E;

        public const int HSLAID_CD_PACKAGE_OPTION = 0xD20F;

        public const int HSLAID_SEND_MAIL = 0xD210;

        public const int HSLAID_PRINT_TO_PDF = 0xD212;

        public const int HSLAID_PRINT_TO_PDF_BY_OPTION = 0xD213;

        public const int HSLAID_PDF_SETTING = 0xD214;

        public const int HSLAID_LOBBY = 0xD215;

        public const int HSLAID_AUTO_SAVE_DOCUMENT = 0xD216;

        public const int HSLAID_OPEN_AUTO_SAVE_DOCUMENT = 0xD217;

        public const int HSLAID_SELECT_THEME_LOBBY = 0xD219;

        public const int HSLAID_EXECUTE_HANGUL = 0xD21A;

        public const int HSLAID_EXECUTE_NEXEL = 0xD21B;

        public const int HSLAID_NEW_DOCUMENT_EX = 0xD21C;

        public const int HSLAID_RECENT_FILE = 0xD21D;

        public const int HSLAID_RECENT_FILELIST = 0xD21E;

        public const int HSLAID_EXIT_APP = 0xD21F;

        public const int HSLAID_SAVE_MOBILE = 0xD221;

        public const int HSLAID_SAVE_DOCUMENT_EX = 0xD222;

        public const int HSLAID_CONVERT_BRAILLE = 0xD223;

        public const int HSLAID_CONVERT_BRAILLE_OPTION = 0xD224;

        public const int HSLAID_CONVERT_BRAILLE_SELECT = 0xD225;

        public const int HSLAID_CREATE_MOVIE = 0xD226;

        public const int HSLAID_EXECUTE_HWORD = 0xD227;

        public const int HSLAID_FILE_SAVE_AS_TEMP = 0xD228;

        public const int HSLAID_SLIDES_TO_PICTURE = 0xD229;

        /// <summary>
        /// After 0xD229 the values jump to 0xD230, so 0xD22A to 0xD22F are unnamed.
        /// </summary>
        public const int HSLAID_OPEN_DOCUMENT_MELLEVAN = 0xD230;

        public const int HSLAID_SAVE_AS_DOCUMENT_MELLEVAN = 0xD231;

        public const int HSLAID_TOOL_CONFIG_ACCOUNT = 0xD232;

        public const int HSLAID_AUTO_SAVE_HANCOMSPACE = 0xD233;

        public const int HSLAID_ADD_CD_PACKAGE_ITEM = 0xD240;

        public const int HSLAID_SAVE_IMAGE_DOCUMENT = 0xD241;

        public const int HSLAID_CHANGE_FRAME_THEME = 0xD242;

        /// <summary>
        /// Three aliases placed among the 0xD2xx file IDs: TAB_CLOSE equals HNCAID_TAB_CLOSE
        /// (0x5B08), and the next two equal HNCAID_RECENTFILE_EMPTY (0x5DB0) and
        /// HNCAID_RECENTFILE_NOTEXIST_DEL (0x5DB1).
        /// </summary>
        public const int HSLAID_TAB_CLOSE = 0x5B08;

        public const int HSLAID_REMOVE_RECENT_FILE_LIST = 0x5DB0;

        public const int HSLAID_RECENTFILE_NOTEXIST_DEL = 0x5DB1;

        /// <summary>
        /// The file IDs resume at 0xD243, one past HSLAID_CHANGE_FRAME_THEME (0xD242). The aliases
        /// declared in between do not take values from this sequence.
        /// </summary>
        public const int HSLAID_PRINT_DIALOG = 0xD243;

        public const int HSLAID_PDFCONVERTER_MENU = 0xD244;

        public const int HSLAID_CONVERT_BRAILLE_GROUP = 0xD245;

        public const int HSLAID_SEND_TO_TALKAFE = 0xD246;

        public const int HSLAID_CREATE_MOVIE_SETUP = 0xD247;

        /// <summary>
        /// Each pop-up group is a pair in which the plain ID is even and the _EP ID is the next odd
        /// value, for example 0xD300 and 0xD301. This holds for the seven pairs from 0xD300 to
        /// 0xD30D.
        /// </summary>
        public const int HSLAID_VIEW_GROUP_POP_UP = 0xD300;

        public const int HSLAID_VIEW_GROUP_POP_UP_EP = 0xD301;

        public const int HSLAID_SHOW_SET_GROUP_POP_UP = 0xD302;

        public const int HSLAID_SHOW_SET_GROUP_POP_UP_EP = 0xD303;

        public const int HSLAID_MONITOR_GROUP_POP_UP = 0xD304;

        public const int HSLAID_MONITOR_GROUP_POP_UP_EP = 0xD305;

        public const int HSLAID_EFFECT_GROUP_POP_UP = 0xD306;

        public const int HSLAID_EFFECT_GROUP_POP_UP_EP = 0xD307;

        public const int HSLAID_HANDOUT_OBJECT_GROUP_POP_UP = 0xD308;

        public const int HSLAID_HANDOUT_OBJECT_GROUP_POP_UP_EP = 0xD309;

        public const int HSLAID_NOTES_OBJECT_GROUP_POP_UP = 0xD30A;

        public const int HSLAID_NOTES_OBJECT_GROUP_POP_UP_EP = 0xD30B;

        public const int HSLAID_PREVIEW_SET_GROUP_POP_UP = 0xD30C;

        public const int HSLAID_PREVIEW_SET_GROUP_POP_UP_EP = 0xD30D;

        /// <summary>
        /// HSLAID_TBOX_TABLEOPTION_CATALOG is 0x81A1, so this _EP ID is not one more than its plain
        /// counterpart, unlike the pop-up pairs above. The media _EP at 0xD30F has no plain
        /// counterpart in this class, and 0xD310 is unnamed.
        /// </summary>
        public const int HSLAID_TBOX_TABLEOPTION_CATALOG_EP = 0xD30E;

        public const int HSLAID_MEDIA_PLAY_TYPE_GROUP_POP_UP_EP = 0xD30F;

        public const int HSLAID_TBOX_TEXT_TRANSLATE_MENUEX = 0xD311;

        public const int HSLAID_RUN_EZPHOTOLITE = 0xD400;

        public const int HSLAID_RUN_ALBUMMAKER_TO_EZPHOTOLITE = 0xD401;

        public const int HSLAID_TOOLS_DOC_AUTH_REGISTER_DLG = 0xD402;

        public const int HSLAID_TOOLS_DOC_AUTH_UPDATE_DLG = 0xD403;

        public const int HSLAID_TOOLS_DOC_AUTH_HISTORY_DLG = 0xD404;

        public const int HSLAID_PDF_SECURITY_DLG = 0xD405;

        public const int HSLAID_RUN_HCM_SET_UI = 0xD406;

        /// <summary>
        /// The base test ID is 0xD700. HSLAID_TESTACTION_BEGIN equals TESTACTION_1, and END equals
        /// TESTACTION_9, so BEGIN..END inclusive holds nine IDs. The base ID lies outside that
        /// range.
        /// </summary>
        public const int  HSLAID_TESTACTION = 0xD700;

        public const int HSLAID_TESTACTION_BEGIN = 0xD701;

        public const int HSLAID_TESTACTION_1 = 0xD701;

        public const int HSLAID_TESTACTION_2 = 0xD702;

        public const int HSLAID_TESTACTION_3 = 0xD703;

        public const int HSLAID_TESTACTION_4 = 0xD704;

        public const int HSLAID_TESTACTION_5 = 0xD705;

        public const int HSLAID_TESTACTION_6 = 0xD706;

        public const int HSLAID_TESTACTION_7 = 0xD707;

        public const int HSLAID_TESTACTION_8 = 0xD708;

        public const int HSLAID_TESTACTION_9 = 0xD709;

        public const int HSLAID_TESTACTION_END = 0xD709;

        /// <summary>
        /// The STT block starts at its enable ID, 0xD900, and runs to 0xD905. These are the highest
        /// frame actions in this class and stay below HNCAID_FRAME_END (0xD9FF).
        /// </summary>
        public const int HSLAID_STT_BEGIN = 0xD900;

        public const int HSLAID_STT_ENABLE = 0xD900;

        public const int HSLAID_STT_VISIBLE = 0xD901;

        public const int HSLAID_STT_SAVECONTENTS = 0xD902;

        public const int HSLAID_STT_DISPLAY_POSITION = 0xD903;

        public const int HSLAID_STT_DISPLAY_TEXTSIZE = 0xD904;

        public const int HSLAID_STT_SERVICE_STARTSTOP = 0xD905;

        /// <summary>
        /// First document action above HSLAID_ACTION_BEGIN (0x8000). The page-setup and password
        /// IDs continue to 0x800E, and 0x800F is unnamed.
        /// </summary>
        public const int HSLAID_CCL_INSERT = 0x8001;

        public const int HSLAID_SETUP_PAGE = 0x8002;

        public const int HSLAID_DOCUMENT_INFO = 0x8003;

        public const int HSLAID_PASSWORD = 0x8004;

        public const int HSLAID_OPEN_PASSWORD = 0x8005;

        public const int HSLAID_SETUP_PAGE_DIALOG = 0x8006;

        public const int HSLAID_CD_PACKAGE_PASSWORD = 0x8007;

        public const int HSLAID_RWPASSWORD = 0x8008;

        public const int HSLAID_OPEN_READ_PASSWORD = 0x8009;

        public const int HSLAID_OPEN_WRITE_PASSWORD = 0x800A;

        public const int HSLAID_PASSWORD_DIALOG = 0x800B;

        public const int HSLAID_REMOTE_FILE_COPY = 0x800C;

        public const int HSLAID_FILE_LOG = 0x800D;

        public const int HSLAID_DOCUMENT_SECURITY = 0x800E;

        public const int HSLAID_PRINT = 0x8010;

        public const int HSLAID_PRINT_DOCUMENT = 0x8011;

        public const int HSLAID_PRINT_PDF = 0x8012;

        public const int HSLAID_PRINT_TO_FILE = 0x8013;

        /// <summary>
        /// The slide-size IDs take 0x8014 to 0x8017. The digits in their names (43, 169) are aspect
        /// labels, not parts of the values.
        /// </summary>
        public const int HSLAID_SLIDE_SIZE_UI = 0x8014;

        public const int HSLAID_SLIDE_SIZE_43_UI = 0x8015;

        public const int HSLAID_SLIDE_SIZE_169_UI = 0x8016;

        public const int HSLAID_SLIDE_SIZE_WIDE_169_UI = 0x8017;

        public const int HSLAID_PRINT_SELECT_SLIDES = 0x8018;

        /// <summary>
        /// 0x8020 is followed by HSLAID_UTIL_XML_EDITOR (0x8021) and HSLAID_UTIL_XML_SAVE_EXSHOW
        /// (0x8022), which are declared far below. Adding a constant here must step over both.
        /// </summary>
        public const int HSLAID_KOGL_INSERT = 0x8020;

        /// <summary>
        /// The editing block starts at 0x80A0. No constant in this class has a value from 0x8023 to
        /// 0x809F.
        /// </summary>
        public const int  HSLAID_FIND = 0x80A0;

        public const int HSLAID_REPLACE = 0x80A1;

        public const int HSLAID_REMOVE_MASTER = 0x80A2;

        public const int HSLAID_EDIT_REPEAT_LAST_FIND = 0x80A3;

        public const int HSLAID_EDIT_EXEC_REPLACE = 0x80A4;

        public const int HSLAID_EDIT_ALL_REPLACE = 0x80A5;

        public const int HSLAID_UNDO = 0x80A6;

        public const int HSLAID_REDO = 0x80A7;

        public const int HSLAID_CUT = 0x80A8;

        public const int HSLAID_COPY = 0x80A9;

        public const int HSLAID_PASTE = 0x80AA;

        public const int HSLAID_TBOX_PASTE_CATALOG = 0x80AB;

        public const int HSLAID_PASTE_SPECIAL = 0x80AC;

        public const int HSLAID_DELETE = 0x80AD;

        public const int HSLAID_SELECT_ALL = 0x80AE;

        public const int HSLAID_DUPLICATE = 0x80AF;

        public const int HSLAID_COPY_PROPERTY = 0x80B0;

        public const int HSLAID_EDIT_EASYFIND = 0x80B1;

        public const int HSLAID_TBOX_BACKWARDFIND = 0x80B2;

        public const int HSLAID_TBOX_FORWARDFIND = 0x80B3;

        public const int HSLAID_SMARTTAG_ORIGINAL = 0x80B4;

        public const int HSLAID_SMARTTAG_CURRENT_THEME = 0x80B5;

        public const int HSLAID_SMARTTAG_ONLY_TEXT = 0x80B6;

        public const int HSLAID_SELECT_NEXT_PLACEHOLDER = 0x80B7;

        public const int HSLAID_EDIT_TEXT_TITLEPLACEHOLDER = 0x80B8;

        public const int HSLAID_TBOX_FINDCATALOG = 0x80B9;

        public const int HSLAID_TBOX_FINDGOING = 0x80BA;

        /// <summary>
        /// The private-info search and replace IDs fill 0x80BB to 0x80BF. Their catalog is further
        /// on at 0x80CA, not next to them.
        /// </summary>
        public const int HSLAID_REPLACE_PRIVATE_INFO = 0x80BB;

        public const int HSLAID_SEARCH_PRIVATE_INFO = 0x80BC;

        public const int HSLAID_FIND_PRIVATE_INFO = 0x80BD;

        public const int HSLAID_REPLACE_EDIT_PRIVATE_INFO = 0x80BE;

        public const int HSLAID_ALL_REPLACE_EDIT_PRIVATE_INFO = 0x80BF;

        public const int HSLAID_TBOX_COPY_PROPERTY_CATALOG = 0x80C0;

        public const int HSLAID_SETUP_COPY_PROPERTY = 0x80C1;

        public const int  HSLAID_COPY_PROPERTY_MULTI = 0x80C2;

        public const int HSLAID_PASTE_WORKSPACE = 0x80C3;

        public const int HSLAID_UNSELECT = 0x80C4;

        public const int HSLAID_SELECT_WORD = 0x80C5;

        public const int HSLAID_COPY_SHAPE_STYLE = 0x80C6;

        public const int HSLAID_PASTE_SHAPE_STYLE = 0x80C7;

        public const int HSLAID_LAST_WORK_EXCUTE = 0x80C8;

        public const int HSLAID_TBOX_PASTE_CATALOG_2013 = 0x80C9;

        public const int HSLAID_PRIVATE_INFO_CATALOG = 0x80CA;

        public const int HSLAID_DELETE_SHAPE = 0x80CB;

        public const int HSLAID_PASTE_TO_IMAGE = 0x80CC;

        public const int HSLAID_TBOX_COPY_CATALOG = 0x80CD;

        public const int HSLAID_EDIT_FIND_ALL = 0x80CE;

        public const int HSLAID_EDIT_QUICKFIND = 0x80CF;

        public const int HSLAID_INSERT_FILE = 0x80D0;

        public const int HSLAID_START_SMART_SEARCH_PEN = 0x80D1;

        public const int HSLAID_SMART_SEARCH = 0x80D2;

        public const int HSLAID_CANCEL_SEARCH_PEN = 0x80D3;

        public const int HSLAID_INSERT_NOTE_STRING = 0x80D4;

        public const int HSLAID_SMARTTAG_PASTE_IMAGE = 0x80D5;

        public const int HSLAID_LOCK_SHAPE_OBJECT = 0x80D6;

        public const int HSLAID_UNLOCK_SHAPE_OBJECT = 0x80D7;

        public const int HSLAID_LOCK_SHAPE_OBJECT_ALL = 0x80D8;

        public const int HSLAID_UNLOCK_SHAPE_OBJECT_ALL = 0x80D9;

        public const int HSLAID_COPY_PROPERTY_SINGLE = 0x80DA;

        /// <summary>
        /// The view block runs from 0x8100 to 0x8121.
        /// </summary>
        public const int HSLAID_VISIBLE_INK = 0x8100;

        public const int HSLAID_TBOX_VISIBLE_INK = 0x8101;

        public const int HSLAID_OUTLINE_ALL_FOLD = 0x8102;

        public const int HSLAID_OUTLINE_ALL_EXPEND = 0x8103;

        public const int HSLAID_OUTLINE_FOLD = 0x8104;

        public const int HSLAID_OUTLINE_EXPEND = 0x8105;

        public const int HSLAID_PARAGRAPH_UP = 0x8106;

        public const int HSLAID_PARAGRAPH_DOWN = 0x8107;

        /// <summary>
        /// The direction views are 0x8108 and 0x8109, and the catalog follows at 0x8110, so 0x810A
        /// to 0x810F are unnamed. A range drawn from 0x8108 to 0x8110 would include six unused
        /// values.
        /// </summary>
        public const int HSLAID_LTR_VIEW = 0x8108;

        public const int HSLAID_RTL_VIEW = 0x8109;

        public const int HSLAID_TBOX_VIEW_DIRECTION_CATALOG = 0x8110;

        public const int HSLAID_SETUP_SLIDE_SIZE = 0x8111;

        public const int HSLAID_SLIDE_DIRECTION_BUTTON_GROUP = 0x8112;

        public const int HSLAID_SLIDE_SIZE_BUTTON_GROUP = 0x8113;

        public const int HSLAID_SPLIT_SCREEN = 0x8114;

        public const int HSLAID_OUTLINE_SHOW_TEXT_FORMAT = 0x8120;

        public const int HSLAID_OUTLINE_REMOVE_SLIDE = 0x8121;

        /// <summary>
        /// The text-direction IDs take 0x8143 to 0x8149. The RTL vertical variant then jumps to
        /// 0x8150, leaving 0x814A to 0x814F unnamed.
        /// </summary>
        public const int HSLAID_TEXTBOX_DIRECTION = 0x8143; 

        public const int HSLAID_TBOX_TEXTDIR_HORIZON = 0x8144;

        public const int HSLAID_TBOX_TEXTDIR_VERTICAL = 0x8145;

        public const int HSLAID_TBOX_TEXTDIR_90 = 0x8146;

        public const int HSLAID_TBOX_TEXTDIR_270 = 0x8147;

        public const int HSLAID_TBOX_TEXTDIR_SERO = 0x8148;

        public const int HSLAID_SET_TEXT_DIRECTION = 0x8149;

        public const int HSLAID_TBOX_TEXTDIR_SERO_RTL = 0x8150;

        /// <summary>
        /// The table block runs from 0x8160 to 0x81DA. 0x8162 is unnamed between the add-table UI
        /// and the draw-table UI.
        /// </summary>
        public const int HSLAID_ADD_TABLE_DLG = 0x8160;

        public const int HSLAID_ADD_TABLE_UI = 0x8161;

        public const int HSLAID_DRAW_TABLE_UI = 0x8163;

        public const int HSLAID_ERASE_TABLE_UI = 0x8164;

        public const int HSLAID_TABLE_BRUSH_COLOR_UI = 0x8165;

        public const int HSLAID_TABLE_BACKGROUND_BRUSH_COLOR_UI = 0x8166;

        public const int HSLAID_FILL_TABLE_BACKGROUND_EMPTY = 0x8167;

        public const int HSLAID_FILL_TABLE_BACKGROUND_COLOR = 0x8168;

        public const int HSLAID_FILL_TABLE_BACKGROUND_IMAGE = 0x8169;

        public const int HSLAID_TABLE_PEN_COLOR_UI = 0x816A;

        public const int HSLAID_TABLE_PEN_THICKNESS_UI = 0x816B;

        public const int HSLAID_TABLE_DASH_STYLE_UI = 0x816C;

		/// <summary>
		/// Separate from HSLAID_SET_OUTLINE_CELL (0x81B3) and HSLAID_OUTLINE_CELL_EX (0x81D4). Each
		/// of the three outline-cell names is its own number.
		/// </summary>
		public const  int HSLAID_OUTLINE_CELL = 0x816D;

        public const int HSLAID_TABLE_STYLE_TILE_UI = 0x816E;

        public const int HSLAID_TABLE_STYLE_GROUP_UI = 0x816F;

        public const int HSLAID_REMOVE_TABLE_STYLE = 0x8170;

        public const int HSLAID_MERGE_CELL = 0x8171;

        public const int HSLAID_SPLIT_CELL = 0x8172;

        public const int HSLAID_CELL_WIDTH_UI = 0x8173;

        public const int HSLAID_CELL_HEIGHT_UI = 0x8174;

        public const int HSLAID_SET_CELL_WIDTH = 0x8175;

        public const int HSLAID_SET_CELL_HEIGHT = 0x8176;

        public const int HSLAID_INSERT_LEFT_COL = 0x8177;

        public const int HSLAID_INSERT_RIGHT_COL = 0x8178;

        public const int HSLAID_INSERT_UP_ROW = 0x8179;

        public const int HSLAID_INSERT_DOWN_ROW = 0x817A;

        public const int HSLAID_REMOVE_COL = 0x817B;

        public const int HSLAID_REMOVE_ROW = 0x817C;

        public const int HSLAID_EQUALIZE_ROW_HEIGHT = 0x817D;

        public const int HSLAID_EQUALIZE_COL_WIDTH = 0x817E;

        public const int HSLAID_TABLE_EFFECT_UI = 0x817F;

        public const int HSLAID_INSERT_TABLE_PLACEHOLDER = 0x8180;

        public const int HSLAID_SET_TABLE_STYLE = 0x8181;

        public const int HSLAID_TABLE_STYLE_KEEP_USER = 0x8182;

        public const int HSLAID_SET_DEFAULT_TABLE_STYLE = 0x8183;

        /// <summary>
        /// The plain resize IDs go decrease width, decrease height, increase width, increase height
        /// at 0x8184 to 0x8187. The FORCED_ versions keep the same order four values higher, so
        /// each forced ID is its plain ID + 4 (0x8184 + 4 = 0x8188).
        /// </summary>
        public const int HSLAID_RESIZE_DEC_WIDTH = 0x8184;

        public const int HSLAID_RESIZE_DEC_HEIGHT = 0x8185;

        public const int HSLAID_RESIZE_INC_WIDTH = 0x8186;

        public const int HSLAID_RESIZE_INC_HEIGHT = 0x8187;

		public const int HSLAID_FORCED_RESIZE_DEC_WIDTH = 0x8188;

        public const int HSLAID_FORCED_RESIZE_DEC_HEIGHT = 0x8189;

        public const int HSLAID_FORCED_RESIZE_INC_WIDTH = 0x818A;

        public const int HSLAID_FORCED_RESIZE_INC_HEIGHT = 0x818B;

        /// <summary>
        /// Single-cell moves run left, top, right, bottom at 0x818C to 0x818F. The block moves at
        /// 0x819B to 0x819E run left, right, up, down, so the same offset from each start gives
        /// different directions.
        /// </summary>
        public const int HSLAID_MOVE_CELL_LEFT = 0x818C;

        public const int HSLAID_MOVE_CELL_TOP = 0x818D;

        public const int HSLAID_MOVE_CELL_RIGHT = 0x818E;

        public const int HSLAID_MOVE_CELL_BOTTOM = 0x818F;

        public const int HSLAID_VISIBLE_TABLE_TOOL = 0x8190;


        public const int HSLAID_MOVE_NEXT_CELL = 0x8191;

        public const int HSLAID_MOVE_PREVIOUS_CELL = 0x8192;

        public const int HSLAID_SELECT_FIRST_CELL = 0x8193;

        public const int HSLAID_SELECT_ALL_COL_CELL = 0x8194;

        public const int HSLAID_SELECT_ALL_ROW_CELL = 0x8195;

        /// <summary>
        /// 0x8196 and 0x8197 are adjacent: the block-extend selection and the row/column removal
        /// UI.
        /// </summary>
        public const int HSLAID_SELECT_CELL_BLOCK_EXT = 0x8196;
        public const int HSLAID_REMOVE_ROWCOL_ENU_UI = 0x8197;

        public const int HSLAID_CURRENT_CELL_EDIT = 0x8198;

        public const int HSLAID_TABLE_INSERTLINE = 0x8199;

        public const int HSLAID_TABLE_DELETELINE = 0x819A;

		public const int HSLAID_MOVE_CELL_BLOCK_LEFT = 0x819B;

        public const int HSLAID_MOVE_CELL_BLOCK_RIGHT = 0x819C;

        public const int HSLAID_MOVE_CELL_BLOCK_UP = 0x819D;

        public const int HSLAID_MOVE_CELL_BLOCK_DOWN = 0x819E;

        /// <summary>
        /// 0x81A0 is unnamed. The table-option catalog takes 0x81A1, and its six options follow at
        /// 0x81A2 to 0x81A7.
        /// </summary>
        public const int HSLAID_SELECT_ALL_CELL = 0x819F;
        public const int HSLAID_TBOX_TABLEOPTION_CATALOG = 0x81A1;

        public const int HSLAID_TBOX_TABLEOPTION_HEADERROW = 0x81A2;

        public const int HSLAID_TBOX_TABLEOPTION_HEADERCOL = 0x81A3;

        public const int HSLAID_TBOX_TABLEOPTION_LASTROW = 0x81A4;

        public const int HSLAID_TBOX_TABLEOPTION_LASTCOL = 0x81A5;

        public const int HSLAID_TBOX_TABLEOPTION_LINEROW = 0x81A6;

        public const int HSLAID_TBOX_TABLEOPTION_LINECOL = 0x81A7;

        /// <summary>
        /// The cell-margin catalog at 0x81A8 is followed by five margin choices at 0x81A9 to
        /// 0x81AD. 0x81AE is unnamed, and the guideline toggle is 0x81AF.
        /// </summary>
        public const int HSLAID_TBOX_CELLMARGIN_CATALOG = 0x81A8;

        public const int HSLAID_TBOX_CELLMARGIN_NORMAL = 0x81A9;

        public const int HSLAID_TBOX_CELLMARGIN_WIDE = 0x81AA;

        public const int HSLAID_TBOX_CELLMARGIN_NARROW = 0x81AB;

        public const int HSLAID_TBOX_CELLMARGIN_NOT = 0x81AC;

        public const int HSLAID_TBOX_CELLMARGIN_ETC = 0x81AD;

        public const int HSLAID_TBOX_TABLE_VIEW_GUIDELINE = 0x81AF;

        public const int HSLAID_DIRECTION_SIGN = 0x81B0;

        public const int HSLAID_TABLE_BORDER_OPTION_UI = 0x81B1;

        public const int HSLAID_SELECT_TABLE = 0x81B2;

        public const int HSLAID_SET_OUTLINE_CELL = 0x81B3;

        /// <summary>
        /// The four arithmetic operations and the average fill 0x81B4 to 0x81B8. The operation UI
        /// at 0x81B9 is the last value of this run.
        /// </summary>
        public const int HSLAID_TABLE_ADD = 0x81B4;

        public const int HSLAID_TABLE_SUB = 0x81B5;

        public const int HSLAID_TABLE_MUL = 0x81B6;

        public const int HSLAID_TABLE_DIV = 0x81B7;

        public const int HSLAID_TABLE_AVG = 0x81B8;

        public const int HSLAID_TABLE_OPERATION_UI = 0x81B9;

        public const int HSLAID_TABLE_AUTO_FILL = 0x81BA;

        public const int HSLAID_TABLE_AUTO_FILL_DLG = 0x81BB;

        /// <summary>
        /// The auto-fill list ID is 0x81BC, 0x81BD to 0x81BF are unnamed, and the list range starts
        /// at 0x81C0.
        /// </summary>
        public const int HSLAID_AUTO_FILL_LIST = 0x81BC;

        public const int HSLAID_AUTO_FILL_LIST_BEGIN = 0x81C0;

        /// <summary>
        /// Inclusive END: 0x81C0 to 0x81CF is 16 values, and the next ID,
        /// HSLAID_TABLE_AUTO_FILL_UI, is 0x81D0. Both &lt;= END and &lt; END + 1 cover all 16
        /// entries.
        /// </summary>
        public const int HSLAID_AUTO_FILL_LIST_END = 0x81CF;

        public const int HSLAID_TABLE_AUTO_FILL_UI = 0x81D0;

        public const int HSLAID_TABLE_STYLE_DLG = 0x81D1;

        public const int HSLAID_TABLE_LINE_CATALOG = 0x81D2;


        public const int HSLAID_TABLE_STYLE_GROUP_UI_2013 = 0x81D3;

        public const int HSLAID_OUTLINE_CELL_EX = 0x81D4;

        public const int HSLAID_TEXT_ALIGN_CATALOG_TABLE_UI = 0x81D5;

        public const int HSLAID_TEXTBOX_DIRECTION_TABLE_UI = 0x81D6;

        public const int HSLAID_TABLE_BORDER_COLOR = 0x81D7;

        public const int HSLAID_TABLE_BORDER_EMPTY = 0x81D8;

        public const int HSLAID_TABLE_DASH_STYLE = 0x81D9;

        public const int HSLAID_TABLE_PEN_WIDTH_STYLE = 0x81DA;


        /// <summary>
        /// The picture IDs start at 0x81E5 after the table block ends at 0x81DA, leaving ten
        /// values, 0x81DB to 0x81E4, unnamed.
        /// </summary>
        public const int HSLAID_INSERT_PICTURE_PLACEHOLDER = 0x81E5;

        public const int HSLAID_INSERT_CLIPART_PLACEHOLDER = 0x81E6;

        public const int HSLAID_INSERT_PICTURE_OBJECT_PLACEHOLDER = 0x81E7;

        public const int HSLAID_INSERT_MULTI_IMAGE_DLG = 0x81E8;

        public const int HSLAID_INC_CONTRAST = 0x81E9;

        public const int HSLAID_DEC_CONTRAST = 0x81EA;

        public const int HSLAID_INC_BRIGHT = 0x81EB;

        public const int HSLAID_DEC_BRIGHT = 0x81EC;

        /// <summary>
        /// 0x81EE and 0x81EF are unnamed, and the picture catalogs resume at 0x81F0.
        /// </summary>
        public const int HSLAID_PICTURE_PROPERTY_DLG = 0x81ED;

        public const int HSLAID_TBOX_PICTURE_ANTIWAR = 0x81F0;

        public const int HSLAID_TBOX_PICTURE_REPAINT = 0x81F1;

        public const int HSLAID_INSERT_CLIPART_ITEM = 0x81F2;

        public const int HSLAID_RUN_ALBUMMAKER = 0x81F3;

        public const int HSLAID_RUN_PICTURESTYLER = 0x81F4;

        public const int HSLAID_RUN_VIDEOEDITOR = 0x81F5;

        public const int HSLAID_INSERT_ALBUM = 0x81F6;

        public const int HSLAID_INSERT_STYLEDPICTURE = 0x81F7;

        public const int HSLAID_INSERT_EDITEDVIDEO = 0x81F8;

        public const int HSLAID_TBOX_PICTURE_CATALOG = 0x81F9;

        /// <summary>
        /// These four repeat the 0xA007 to 0xA009 and 0xA00C COMMON IDs under HSLAID names. They
        /// sit in the COMMON band, not among the 0x81xx picture IDs.
        /// </summary>
        public const int HSLAID_INSERT_PICTURE_PROPERTY_DLG = 0xA007;

        public const int HSLAID_INSERT_CLIPART_PROPERTY_DLG = 0xA008;

        public const int HSLAID_INSERT_CLIPBOARD_PROPERTY_DLG = 0xA009;

        public const int HSLAID_INSERT_SCREENTSHOT_IMAGE = 0xA00C;


        /// <summary>
        /// The word-art IDs run from 0x8200 to 0x8215 without gaps. The equation IDs continue the
        /// same run at 0x8216 and 0x8217.
        /// </summary>
        public const int HSLAID_INSERT_WORDSHOP = 0x8200;

        public const int HSLAID_WORDSHOP_FACE_NAME = 0x8201;

        public const int HSLAID_WORDSHOP_FONT_SIZE = 0x8202;

        public const int HSLAID_WORDSHOP_FONT_BOLD = 0x8203;

        public const int HSLAID_WORDSHOP_FONT_ITALIC = 0x8204;

        public const int HSLAID_TEXTEDIT_WORDSHOP = 0x8205;

        public const int HSLAID_TEMPLATE_WORDSHOP = 0x8206;

        public const int HSLAID_FORM_WORDSHOP = 0x8207;

        public const int HSLAID_SHAPE_WORDSHOP = 0x8208;

        public const int HSLAID_CHANGE_WORDSHOP_STYLE = 0x8209;

        public const int HSLAID_TBOX_WORDSHOP_FILLTEXT = 0x820A;

        public const int HSLAID_TBOX_WORDSHOP_TEXTOUTLINE = 0x820B;

        public const int HSLAID_TBOX_WORDSHOP_OUTLINETYPE = 0x820C;

        public const int HSLAID_TBOX_WORDSHOP_OUTLINEWIDTH = 0x820D;

        public const int HSLAID_TBOX_WORDSHOP_FORMS = 0x820E;

        public const int HSLAID_WORDSHOPSTYLE_IMAGE_GROUP_UI = 0x820F;

        public const int  HSLAID_TBOX_WORDSHOPFORM_IMAGE_GROUP = 0x8210;

        public const int HSLAID_CHANGE_WORDSHOPSTYLE_GROUP_UI = 0x8211;

        public const int HSLAID_WORDSHOP_STYLE_DLG = 0x8212;

        public const int HSLAID_INSERT_WORDSHOPSTYLE = 0x8213;

        public const int HSLAID_TBOX_NEW_INSERT_WORDSHOPSTYLE = 0x8214;

        public const int HSLAID_INSERT_NEW_WORDSHOPSTYLE = 0x8215;

        public const int HSLAID_INSERT_EQUATION = 0x8216;

        public const int HSLAID_INSERT_EQUATION_EDITOR = 0x8217;

        /// <summary>
        /// The media block runs from 0x8260 to 0x829F. 0x8265 and 0x826F are unnamed inside its
        /// first part.
        /// </summary>
        public const int HSLAID_TBOX_INSERTVIDEO = 0x8260;

        public const int HSLAID_TBOX_INSERTAUDIO = 0x8261;

        public const int HSLAID_INSERT_MULTIMEDIA = 0x8262;

        public const int HSLAID_TBOX_PREVIEW_MEDIA = 0x8263;

        public const int HSLAID_INSERT_MEDIA_PLACEHOLDER = 0x8264;

        public const int HSLAID_MEDIA_REPEAT_PLAY = 0x8266;

        public const int HSLAID_MEDIA_AUTOPLAY = 0x8267;

        public const int HSLAID_MEDIA_CLICKPLAY = 0x8268;

        public const int HSLAID_TBOX_MEDIA_ALLSLIDEPLAY = 0x8269;

        public const int HSLAID_TBOX_MEDIA_VOLUME_LOW = 0x826A;

        public const int HSLAID_TBOX_MEDIA_VOLUME_MID = 0x826B;

        public const int HSLAID_TBOX_MEDIA_VOLUME_HIGH = 0x826C;

        public const int HSLAID_TBOX_MEDIA_VOLUME_NOT = 0x826D;

        public const int HSLAID_TBOX_MEDIA_VOLUME_CATALOG = 0x826E;

        public const int HSLAID_TBOX_MEDIA_FULLSC_PLAY = 0x8270;

        public const int HSLAID_MEDIA_PLAY_TYPE = 0x8271;

        public const int HSLAID_MEDIA_PLAY_TYPE_COMBO = 0x8272;

        public const int HSLAID_TBOX_AUDIO_CATALOG = 0x8278;

        public const int HSLAID_INSERT_AUDIO_RECORDER = 0x8279;

        public const int HSLAID_INSERT_NARRATION = 0x827A;

        public const int HSLAID_TBOX_VIDEO_CATALOG = 0x827B;

        public const int HSLAID_TB_MEDIA_OPTION_MENU = 0x827C;

        public const int HSLAID_MEDIA_PLAY_PROPERTY = 0x827D;

        public const int HSLAID_TBOX_MEDIA_HIDE_OBJECT = 0x827E;

        public const int HSLAID_TBOX_AUDIO_HIDE_OBJECT = 0x827F;

        public const int HSLAID_TOOLBAR_MEDIA_HIDE_OBJECT = 0x8280;

        public const int HSLAID_INSERT_WEB_VIDEO = 0x8281;

        public const int HSLAID_PREVIEW_OPEN_MEDIA = 0x8282;

        public const int HSLAID_MEDIA_VOLUME = 0x8283;

        public const int HSLAID_MEDIA_VOLUME_MUTE = 0x8284;

        public const int HSLAID_TBOX_MEDIA_PLAY_UI = 0x8285;

        public const int HSLAID_MEDIA_PLAY = 0x8286;

        public const int HSLAID_MEDIA_PAUSE = 0x8287;

        public const int HSLAID_OPEN_MEDIA_SHOW = 0x8288;

        /// <summary>
        /// MEDIA_NEXT is 0x8289 and MEDIA_PREV is 0x8290, so 0x828A to 0x828F are unnamed between
        /// them. The run continues from 0x8290 to 0x8298.
        /// </summary>
        public const int HSLAID_MEDIA_NEXT = 0x8289;

        public const int HSLAID_MEDIA_PREV = 0x8290;

        public const int HSLAID_MEDIA_MUTE = 0x8291;

        public const int HSLAID_MEDIA_PLAY_ALL_SLIDE = 0x8292;

        public const int HSLAID_MEDIA_REWIND_AFTER_PLAYING = 0x8293;

        public const int HSLAID_MEDIA_PLAY_BY_DEFAULT = 0x8294;

        public const int HSLAID_MEDIA_PLAY_IN_BACKGROUND = 0x8295;

        public const int HSLAID_MEDIA_PLAY_SETTING = 0x8296;

        public const int HSLAID_MODIFY_VIDEOPATH = 0x8297;

        public const int HSLAID_MODIFY_AUDIOPATH = 0x8298;

        /// <summary>
        /// 0x8299 is unnamed. The group and trim/fade IDs take 0x829A to 0x829F, which ends the
        /// media block.
        /// </summary>
        public const int HSLAID_INSERT_MULTIMEDIA_BUTTON_GROUP = 0x829A;

        public const int HSLAID_TRIM_VIDEO = 0x829B;

        public const int HSLAID_SAVEAS_MEDIA = 0x829C;

        public const int HSLAID_MEDIA_FADE_IN = 0x829D;

        public const int HSLAID_MEDIA_FADE_OUT = 0x829E;

        public const int HSLAID_TRIM_AUDIO = 0x829F;

        /// <summary>
        /// The OLE IDs take 0x82A0 to 0x82A2. The next named value is 0x82D0, which starts the
        /// comment block.
        /// </summary>
        public const int HSLAID_INSERT_OLE = 0x82A0;

        public const int HSLAID_OLE_VERB = 0x82A1;

        public const int HSLAID_ACTIVEX_PROPERTY_DLG = 0x82A2;

        /// <summary>
        /// The comment block runs from 0x82D0 to 0x82E5 without gaps, 22 values.
        /// </summary>
        public const int HSLAID_INSERT_COMMENT = 0x82D0;

        public const int HSLAID_VISIBLE_COMMENT = 0x82D1;

        public const int HSLAID_PREV_COMMENT = 0x82D2;

        public const int HSLAID_NEXT_COMMENT = 0x82D3;

        public const int HSLAID_EDIT_COMMENT = 0x82D4;

        public const int HSLAID_REMOVE_COMMENT = 0x82D5;

        public const int HSLAID_CLEAR_COMMENT = 0x82D6;

        public const int HSLAID_COPY_COMMENT = 0x82D7;

        public const int HSLAID_COPY_ALL_COMMENT = 0x82D8;

        public const int HSLAID_SAVE_COMMENT = 0x82D9;

        public const int HSLAID_REMOVE_COMMENT_MAIN = 0x82DA;

        public const int HSLAID_COMMENT_CLIP_CATALOG = 0x82DB;

        public const int HSLAID_TBOX_COMMENT_STYLE = 0x82DC;

        public const int HSLAID_COMMENT_COLOR_GROUP_UI = 0x82DD;

        public const int HSLAID_COMMENT_ALPHA_GROUP_UI = 0x82DE;

        public const int HSLAID_CLEAR_ALL_COMMENT = 0x82DF;

        public const int HSLAID_FIRST_COMMENT = 0x82E0;

        public const int HSLAID_LAST_COMMENT = 0x82E1;

        public const int HSLAID_COMMENT_COLOR = 0x82E2;

        public const int HSLAID_COMMENT_ALPHA = 0x82E3;

        public const int HSLAID_DELETE_MEMO_BUTTON_GROUP = 0x82E4;

        public const int HSLAID_MEMO_STYLE_BUTTON_GROUP = 0x82E5;

        /// <summary>
        /// The chart-type lists take 0x8300 to 0x8305. 0x830A is unnamed between the style tile
        /// (0x8309) and the style type (0x830B).
        /// </summary>
        public const int HSLAID_HORZBARTYPE_CHART_LIST = 0x8300;

        public const int HSLAID_VERTBARTYPE_CHART_LIST = 0x8301;

        public const int HSLAID_RANGETYPE_CHART_LIST = 0x8302;

        public const int HSLAID_CIRCLETYPE_CHART_LIST = 0x8303;

        public const int HSLAID_SCATTERTYPE_CHART_LIST = 0x8304;

        public const int HSLAID_ETCTYPE_CHART_LIST = 0x8305;

        public const int HSLAID_CHANGE_DATA_CHART = 0x8306;

        public const int HSLAID_CHART_ROW = 0x8307;

        public const int HSLAID_CHART_COL = 0x8308;

        public const int HSLAID_CHART_STYLE_TILE_UI = 0x8309;

        public const int HSLAID_CHART_STYLE_TYPE_UI = 0x830B;

        public const int HSLAID_CHART_COLORSET_LIST_UI = 0x830C;

        public const int HSLAID_CHART_PROP_FORM = 0x830D;

        public const int HSLAID_CHART_PROP_BACKGROUND = 0x830E;

        public const int HSLAID_CHART_PROP_SYSTEM_CATALOG = 0x830F;

        public const int HSLAID_CHART_PROP_PIVOT_CATALOG = 0x8310;

        public const int HSLAID_CHART_PROP_REMARK_CATALOG = 0x8311;

        public const int HSLAID_CHART_PROP_TITLE_CATALOG = 0x8312;

        public const int HSLAID_CHART_PROP_SYSTEM_SYSTEM = 0x8313;

        public const int HSLAID_CHART_PROP_SYSTEM_SYSTEMNAME = 0x8314;

        public const int HSLAID_CHART_PROP_SYSTEM_DATA = 0x8315;

        public const int HSLAID_CHART_PROP_SYSTEM_DATANAME = 0x8316;

        public const int HSLAID_CHART_PROP_PIVOT_PIVOT = 0x8317;

        public const int HSLAID_CHART_PROP_PIVOT_NAME = 0x8318;

        public const int HSLAID_CHART_PROP_PIVOT_TITLE = 0x8319;

        /// <summary>
        /// Remark and title positions share one order: top, bottom, left-centre, right-centre, not
        /// used. Title values are remark values + 6 (0x831A + 6 = 0x8320), because REMARK_FORM
        /// takes 0x831F between them.
        /// </summary>
        public const int HSLAID_CHART_PROP_REMARK_TOP = 0x831A;

        public const int HSLAID_CHART_PROP_REMARK_BOTTOM = 0x831B;

        public const int HSLAID_CHART_PROP_REMARK_LEFTCENTER = 0x831C;

        public const int HSLAID_CHART_PROP_REMARK_RIGHTCENTER = 0x831D;

        public const int HSLAID_CHART_PROP_REMARK_NOTUSED = 0x831E;

        public const int HSLAID_CHART_PROP_REMARK_FORM = 0x831F;

        public const int HSLAID_CHART_PROP_TITLE_TOP = 0x8320;

        public const int HSLAID_CHART_PROP_TITLE_BOTTOM = 0x8321;

        public const int HSLAID_CHART_PROP_TITLE_LEFTCENTER = 0x8322;

        public const int HSLAID_CHART_PROP_TITLE_RIGHTCENTER = 0x8323;

        public const int HSLAID_CHART_PROP_TITLE_NOTUSED = 0x8324;

        public const int HSLAID_CHART_PROP_TITLE_EDIT = 0x8325;

        public const int HSLAID_CHART_STYLE_ALL_BG_TYPE_UI = 0x8326;

        public const int HSLAID_CHART_ALL_BACKGROUND_NONE = 0x8327;

        public const int HSLAID_CHART_ALL_BACKGROUND_CONFIG = 0x8328;

        public const int HSLAID_CHART_STYLE_FIELD_BG_TYPE_UI = 0x8329;

        public const int HSLAID_CHART_FIELD_BACKGROUND_NONE = 0x832A;

        public const int HSLAID_CHART_FIELD_BACKGROUND_CONFIG = 0x832B;

        public const int HSLAID_INSERT_CHART = 0x832C;

        public const int HSLAID_CHART_PROPERTY = 0x832D;

        public const int HSLAID_CHART_TEXT_PROPERTY_TOOLBAR = 0x832E;

        public const int HSLAID_SET_DATA_NEW_CHART = 0x832F;

        public const int HSLAID_INSERT_CHART_PLACEHOLDER = 0x8330;

        /// <summary>
        /// The width UIs for table, media and word art take 0x8360 to 0x8362, and the height UIs
        /// use the same order three values later. Each height ID equals its width ID + 3.
        /// </summary>
        public const int HSLAID_TABLE_WIDTH_UI = 0x8360;

        public const int HSLAID_MEDIA_WIDTH_UI = 0x8361;

        public const int HSLAID_WORDSHOP_WIDTH_UI = 0x8362;

        public const int HSLAID_TABLE_HEIGHT_UI = 0x8363;

        public const int HSLAID_MEDIA_HEIGHT_UI = 0x8364;

        public const int HSLAID_WORDSHOP_HEIGHT_UI = 0x8365;

        public const int HSLAID_OBJECT_ALIGN_MODE = 0x8366;

        public const int HSLAID_PAGE_ALIGN_MODE = 0x8367;

        public const int HSLAID_SET_ALIGN_MODE = 0x8368;

        public const int HSLAID_SHAPE_DEFAULT_PROPERTY = 0x8369;

        public const int HSLAID_LINE_DEFAULT_PROPERTY = 0x836A;

        public const int HSLAID_TEXTBOX_DEFAULT_PROPERTY = 0x836B;

        public const int HSLAID_EXECUTE_BUTTON_UI = 0x836C;

        public const int HSLAID_SHAPE_DEFAULT_PROPERTY_UI = 0x836D;

        public const int HSLAID_LINE_DEFAULT_PROPERTY_UI = 0x836E;

        public const int HSLAID_DRAW_AND_RESIZE = 0x836F;

        public const int HSLAID_SHAPE_WIDTH_INCREASE = 0x8370;

        public const int HSLAID_SHAPE_WIDTH_DECREASE = 0x8371;

        public const int HSLAID_SHAPE_HEIGHT_INCREASE = 0x8372;

        public const int HSLAID_SHAPE_HEIGHT_DECREASE = 0x8373;

        public const int HSLAID_FIILOVERLAY_FILE_REMOVE = 0x8374;

        public const int HSLAID_TBOX_SHAPE_LINE_STYLE = 0x8375;

        public const int HSLAID_TBOX_LINE_STYLE_NO_ARROW = 0x8376;

        public const int HSLAID_TBOX_LINE_STYLE = 0x8377;

        public const int HSLAID_TBOX_GROUPING_CATALOG = 0x8378;

        public const int HSLAID_SHAPE_PROPERTY_DLG = 0x8379;

        public const int HSLAID_TBOX_SHAPE_EFFECT_CATALOG = 0x837A;

        public const int HSLAID_TBOX_TEXT_OUTLINE_STYLE = 0x837B;

        public const int HSLAID_INSERT_ELLIPSE_SHAPE = 0x837C;

        public const int HSLAID_INSERT_POLYGON_SHAPE = 0x837D;

        public const int HSLAID_INSERT_LINE_SHAPE = 0x837E;

        public const int HSLAID_ADD_SHAPE = 0x837F;

        public const int HSLAID_TBOX_TEXT_OUTLINE_STYLE_NO_SEPARATOR = 0x8380;

        public const int HSLAID_TBOX_LINE_STYLE_NO_SEPARATOR = 0x8381;

        public const int HSLAID_SHAPE_ALIGN_WIDTH = 0x8382;

        public const int HSLAID_SHAPE_ALIGN_HEIGHT = 0x8383;

        public const int HSLAID_SHAPE_ALIGN_SIZE = 0x8384;

        public const int HSLAID_EXECUTE_BUTTON_SHAPE_BUTTON_GROUP = 0x8385;

        /// <summary>
        /// The combine operations take 0x83F0 to 0x83F4. 0x83F5 and 0x83FB are unnamed in the run
        /// that ends at 0x83FD.
        /// </summary>
        public const int HSLAID_COMBINE_AND = 0x83F0;

        public const int HSLAID_COMBINE_OR = 0x83F1;

        public const int HSLAID_COMBINE_XOR = 0x83F2;

        public const int HSLAID_COMBINE_SUBTRACE = 0x83F3;

        public const int HSLAID_COMBINE_BREAKAPART = 0x83F4;

        public const int HSLAID_ORDER_CATALOG = 0x83F6;

        public const int HSLAID_MOVE_CATALOG = 0x83F7;

        public const int HSLAID_ALIGN_CATALOG = 0x83F8;

        public const int  HSLAID_ROTATION_CATALOG = 0x83F9;

        public const int  HSLAID_MOVE = 0x83FA;

        public const int HSLAID_SIZE = 0x83FC;

        public const int HSLAID_TBOX_POSITION_CATALOG = 0x83FD;

        /// <summary>
        /// The text block runs from 0x8400 to 0x849C.
        /// </summary>
        public const int HSLAID_EDIT_TEXT = 0x8400;

        public const int HSLAID_ADD_TEXT = 0x8401;

        public const int HSLAID_INSERT_SYMBOL = 0x8402;

        public const int HSLAID_INSERT_RECENT_SYMBOL = 0x8403;

        public const int HSLAID_FONT = 0x8404;

        public const int HSLAID_BULLET = 0x8405;

        /// <summary>
        /// Horizontal alignments come first (left, centre, right, share, even at 0x8406 to 0x840A).
        /// The vertical ones (top, middle, bottom) follow at 0x840B to 0x840D.
        /// </summary>
        public const int HSLAID_ALIGN_TEXT_LEFT = 0x8406;

        public const int HSLAID_ALIGN_TEXT_CENTER = 0x8407;

        public const int HSLAID_ALIGN_TEXT_RIGHT = 0x8408;

        public const int HSLAID_ALIGN_TEXT_SHARE = 0x8409;

        public const int HSLAID_ALIGN_TEXT_EVEN = 0x840A;

        public const int HSLAID_ALIGN_TEXT_TOP = 0x840B;

        public const int HSLAID_ALIGN_TEXT_MIDDLE = 0x840C;

        public const int HSLAID_ALIGN_TEXT_BOTTOM = 0x840D;

        public const int HSLAID_PARA_LINEGAP = 0x840E;

        public const int HSLAID_REPLACE_TYPEFACE = 0x840F;

        public const int HSLAID_FACE_NAME = 0x8410;

        public const int HSLAID_FONT_SIZE = 0x8411;

        public const int HSLAID_SMALL_FONT = 0x8412;

        public const int HSLAID_LARGE_FONT = 0x8413;

        public const int HSLAID_SMALL_FONT_1 = 0x8414;

        public const int HSLAID_LARGE_FONT_1 = 0x8415;

        public const int HSLAID_FONT_BOLD = 0x8416;

        public const int HSLAID_FONT_ITALIC = 0x8417;

        public const int HSLAID_FONT_UNDERLINE = 0x8418;

        public const int HSLAID_FONT_SHADOW = 0x8419;

        public const int HSLAID_FONT_STRIKE = 0x841A;

        public const int HSLAID_FONT_EMBOSSED = 0x841B;

        public const int HSLAID_TEXT_COLOR = 0x841C;

        public const int HSLAID_LETTER_SPACE_INC = 0x841D;

        public const int HSLAID_LETTER_SPACE_DEC = 0x841E;

        public const int HSLAID_INDENT_INCREASE = 0x841F;

        public const int HSLAID_INDENT_DECREASE = 0x8420;

        public const int HSLAID_WIDE_SPACE = 0x8421;

        public const int HSLAID_NARROW_SPACE = 0x8422;

        public const int HSLAID_CHECK_SPELL = 0x8423;

        public const int HSLAID_INSERT_HANJA = 0x8424;

        public const int HSLAID_CHANGECHAR_HANGUL = 0x8425;

        /// <summary>
        /// 0x8426 and 0x8428 are unnamed on either side of the exit-edit ID.
        /// </summary>
        public const int HSLAID_EXIT_TEXT_EDIT = 0x8427;

        public const int HSLAID_DOWN_FONT = 0x8429;

        public const int HSLAID_UP_FONT = 0x842A;

        public const int HSLAID_NUMBER_BULLET = 0x842B;

        public const int HSLAID_CHARACTER_BULLET = 0x842C;

        public const int HSLAID_REMOVE_UPDOWN_FONT = 0x842D;

        public const int HSLAID_NORMAL_FONT = 0x842E;

        public const int HSLAID_TBOX_CHANGECHAR_ALLUPCHAR = 0x842F;

        public const int HSLAID_TBOX_CHANGECHAR_ALLDOWNCHAR = 0x8430;

        public const int HSLAID_TBOX_CHANGECHAR_UPDOWN = 0x8431;

        public const int HSLAID_TBOX_CHANGECHAR_FIRSTUP = 0x8432;

        public const int HSLAID_CHARACTER_BULLET_GROUP_UI = 0x8434;

        public const int HSLAID_NUMBER_BULLET_GROUP_UI = 0x8435;

        /// <summary>
        /// The multi-paragraph catalog at 0x8436 is followed by its _1, _2 and _3 variants at
        /// 0x8437 to 0x8439 and OVER at 0x843A. Each numbered variant is the catalog ID + its
        /// number.
        /// </summary>
        public const int HSLAID_TBOX_MULTIPARA = 0x8436;

        public const int HSLAID_TBOX_MULTIPARA_1 = 0x8437;

        public const int HSLAID_TBOX_MULTIPARA_2 = 0x8438;

        public const int HSLAID_TBOX_MULTIPARA_3 = 0x8439;

        public const int HSLAID_TBOX_MULTIPARA_OVER = 0x843A;

        public const int HSLAID_TBOX_CHANGECHAR_FIRSTWORDUP = 0x843B;

        public const int HSLAID_TBOX_CHANGECHAR_FIRSTCHARUP = 0x843C;

        public const int HSLAID_TBOX_CHANGECHAR_CATALOG = 0x843D;

        public const int HSLAID_TBOX_LINESPACE_COMBO = 0x843E;

        public const int HSLAID_PARA = 0x843F;

        public const int HSLAID_UP_DOWN_FONT = 0x8440;

        public const int HSLAID_FONT_DIALOG = 0x8441;

        public const int HSLAID_PARA_DIALOG = 0x8442;

        public const int HSLAID_DELETE_NEXT = 0x8443;

        public const int HSLAID_DELETE_PREV = 0x8444;

        public const int HSLAID_ALIGN_TEXT_ENU_UI = 0x8445;

        public const int HSLAID_REPLACE_ENU_UI = 0x8446;

        public const int HSLAID_REPLACE_FONT_TYPEFACE = 0x8447;

        public const int HSLAID_TEXT_ALIGN_HORZ = 0x8448;

        public const int HSLAID_TEXT_ALIGN_VERT = 0x8449;

        public const int HSLAID_TEXT_LINESPACE = 0x844A;

        public const int HSLAID_SET_TEXT_FACE_NAME = 0x844B;

        public const int HSLAID_SET_TEXT_FONT_SIZE = 0x844C;

        public const int HSLAID_SET_NUMBER_BULLET = 0x844D;

        public const int HSLAID_SET_CHARACTER_BULLET = 0x844E;

        public const int HSLAID_DELETE_FONT_PROPERTY = 0x844F;

        public const int HSLAID_SWITCH_HANYONG = 0x8450;

        public const int HSLAID_CHANGECHAR_CATALOG = 0x8451;

        public const int HSLAID_TEXT_ALIGN_CATALOG = 0x8452;

        public const int HSLAID_INPUT_SPECIAL_LETTER = 0x8453;

        public const int HSLAID_FILL_TEXT_HIGHLIGHT = 0x8454;

        public const int HSLAID_EMPTY_TEXT_HIGHLIGHT = 0x8455;

        public const int HSLAID_CHANGE_TEXT_HIGHLIGHT_MODE = 0x8456;

        public const int HSLAID_CHANGE_TEXT_HIGHLIGHT_SECOND_MODE = 0x8457;

        public const int HSLAID_CANCEL_TEXT_HIGHLIGHT_MODE = 0x8458;

        /// <summary>
        /// After 0x8458 the values skip to 0x8470, so 0x8459 to 0x846F have no name in this class.
        /// </summary>
        public const int HSLAID_FONT_STYLE = 0x8470;

        public const int HSLAID_CHARACTER_BULLET_DLG = 0x8471;

        public const int HSLAID_NUMBER_BULLET_DLG = 0x8472;

        public const int HSLAID_TEXT_UNDERLINE_COLOR = 0x8473;

        public const int HSLAID_FONT_UNDERLINE_TYPE = 0x8474;

        public const int HSLAID_TBOX_LINEBREAK = 0x8475;

        public const int HSLAID_TBOX_EASTASIAN_LINEBREAK = 0x8476;

        public const int HSLAID_TBOX_HANGING_PUNCTUATION = 0x8477;

        public const int HSLAID_TBOX_TEXT_KUMIMOJI = 0x8478;

        /// <summary>
        /// PARA_LTR is 0x8479 and PARA_RTL is 0x8480. The six values 0x847A to 0x847F between them
        /// are unnamed.
        /// </summary>
        public const int HSLAID_TBOX_TEXT_PARA_LTR = 0x8479;

        public const int HSLAID_TBOX_TEXT_PARA_RTL = 0x8480;

        public const int HSLAID_FONT_DBLSTRIKE = 0x8481;

        public const int HSLAID_PICTURE_BULLET_GROUP_UI = 0x8482;

        public const int HSLAID_TEXT_COLOR_UI = 0x8483;

        public const int HSLAID_TEXT_TRANSLATE_APPLY = 0x8484;

        public const int HSLAID_TEXT_TRANSLATE = 0x8485;

        public const int HSLAID_INSERT_RECENT_SYMBOL_UI = 0x8486;

        /// <summary>
        /// The case-change IDs take 0x8487 to 0x848E, and 0x848F is unnamed. The inset margins
        /// follow as 0x8490 plus left, top, right and bottom at 0x8491 to 0x8494.
        /// </summary>
        public const int HSLAID_TEXT_CHANGE_CASE = 0x8487;

        public const int HSLAID_TEXT_SENTENCE_CASE = 0x8488;

        public const int  HSLAID_TEXT_LOWER_CASE = 0x8489;

        public const int HSLAID_TEXT_UPPER_CASE = 0x848A;

        public const int HSLAID_TEXT_CAPITALIZE_EACH_WORD = 0x848B;

        public const int HSLAID_TEXT_TOGGLE_CASE = 0x848C;

        public const int HSLAID_TEXT_CHANGE_CASE_DLG = 0x848D;

        public const int HSLAID_TEXT_SENTENCE_CASE_ONLY = 0x848E;

        public const int HSLAID_TEXT_INSET_MARGIN = 0x8490;

        public const int HSLAID_TEXT_INSET_MARGIN_LEFT = 0x8491;

        public const int HSLAID_TEXT_INSET_MARGIN_TOP = 0x8492;

        public const int HSLAID_TEXT_INSET_MARGIN_RIGHT = 0x8493;

        public const int HSLAID_TEXT_INSET_MARGIN_BOTTOM = 0x8494;

        public const int HSLAID_TEXT_IN_OBJECT_SIZE = 0x8495;

        public const int HSLAID_TEXT_AUTO_FIT = 0x8496;

        public const int HSLAID_SLIDE_TRANSLATE_APPLY = 0x8497;

        public const int HSLAID_TRANSLATE_INSERT = 0x8498;

        public const int HSLAID_TRANSLATE_INSERT_ALL = 0x8499;

        public const int HSLAID_TRANSLATE_COPY = 0x849A;

        public const int HSLAID_INSERT_HANJA_PERSONS_NAME = 0x849B;

        public const int HSLAID_FIT_TO_TEXT_BOX = 0x849C;

        /// <summary>
        /// The APPLY_DESIGN names are split over three places: select and all at 0x84A0 and 0x84A1,
        /// agree at 0x84D1, and slide-master and specified at 0x8527, 0x8528 and 0x8530. They do
        /// not form one range.
        /// </summary>
        public const int HSLAID_APPLY_DESIGN_SELECT_SLIDE = 0x84A0;

        public const int HSLAID_APPLY_DESIGN_ALL_SLIDE = 0x84A1;

        public const int HSLAID_DESIGN_EFFECT_GROUP_UI = 0x84A2;

        public const int HSLAID_DESIGN_FONT_GROUP_UI = 0x84A3;

        /// <summary>
        /// The FONT scope IDs repeat the EFFECT scope order eight values higher, from all pages at
        /// 0x84A4 and 0x84AC to handout master at 0x84AA and 0x84B2. Delete breaks this spacing:
        /// EFFECT_DELETE is 0x84AB but FONT_DELETE is 0x84B4, because FONT_EDIT takes 0x84B3.
        /// </summary>
        public const int HSLAID_DESIGN_EFFECT_ALL_PAGE = 0x84A4;

        public const int HSLAID_DESIGN_EFFECT_AGREE_PAGE = 0x84A5;

        public const int HSLAID_DESIGN_EFFECT_MASTER = 0x84A6;

        public const int HSLAID_DESIGN_EFFECT_ALL_MASTER = 0x84A7;

        public const int HSLAID_DESIGN_EFFECT_ALL_NOTES = 0x84A8;

        public const int HSLAID_DESIGN_EFFECT_NOTES_MASTER = 0x84A9;

        public const int HSLAID_DESIGN_EFFECT_HANDOUT_MASTER = 0x84AA;

        public const int HSLAID_DESIGN_EFFECT_DELETE = 0x84AB;

        public const int HSLAID_DESIGN_FONT_ALL_PAGE = 0x84AC;

        public const int HSLAID_DESIGN_FONT_AGREE_PAGE = 0x84AD;

        public const int HSLAID_DESIGN_FONT_MASTER = 0x84AE;

        public const int HSLAID_DESIGN_FONT_ALL_MASTER = 0x84AF;

        public const int HSLAID_DESIGN_FONT_ALL_NOTES = 0x84B0;

        public const int HSLAID_DESIGN_FONT_NOTES_MASTER = 0x84B1;

        public const int HSLAID_DESIGN_FONT_HANDOUT_MASTER = 0x84B2;

        public const int HSLAID_DESIGN_FONT_EDIT = 0x84B3;

        public const int HSLAID_DESIGN_FONT_DELETE = 0x84B4;

        public const int HSLAID_DESIGN_FONT_NEW = 0x84B5;

        public const int HSLAID_THEME_GROUP_UI = 0x84B6;

        public const int HSLAID_THEME_GALLERY = 0x84B7;

        public const int HSLAID_THEME_SELECT_SLIDE_MASTER = 0x84B8;

        public const int HSLAID_THEME_NEW_SLIDE_MASTER = 0x84B9;

        public const int HSLAID_THEME_AGREE_SLIDE_PAGE = 0x84BA;

        public const int HSLAID_THEME_ALL_SLIDE_PAGE = 0x84BB;

        public const int HSLAID_THEME_SELECT_SLIDE_PAGE = 0x84BC;

        public const int HSLAID_SET_DEFAULT_THEME = 0x84BD;

        public const int HSLAID_DELETE_THEME = 0x84BE;

        public const int HSLAID_FIND_THEME = 0x84BF;

        public const int HSLAID_SAVE_CURRENT_THEME = 0x84C0;

        /// <summary>
        /// The colour-set IDs fill 0x84C1 to 0x84CF. 0x84D0 is unnamed before 0x84D1.
        /// </summary>
        public const int HSLAID_COLORSET_LIST_UI = 0x84C1;

        public const int HSLAID_COLORSET_LIST_NEW = 0x84C2;

        public const int HSLAID_COLORSET_LIST_REDO = 0x84C3;

        public const int HSLAID_COLORSET_ALL_PAGE = 0x84C4;

        public const int HSLAID_COLORSET_AGREE_PAGE = 0x84C5;

        public const int HSLAID_COLORSET_SELECT_PAGE = 0x84C6;

        public const int HSLAID_COLORSET_MASTER = 0x84C7;

        public const int HSLAID_COLORSET_ALL_MASTER = 0x84C8;

        public const int HSLAID_COLORSET_SELECT_LAYOUT = 0x84C9;

        public const int HSLAID_COLORSET_ALL_NOTES = 0x84CA;

        public const int HSLAID_COLORSET_NOTE = 0x84CB;

        public const int HSLAID_COLORSET_NOTES_MASTER = 0x84CC;

        public const int HSLAID_COLORSET_HANDOUT_MASTER = 0x84CD;

        public const int HSLAID_COLORSET_EDIT = 0x84CE;

        public const int HSLAID_COLORSET_DELETE = 0x84CF;

        public const int HSLAID_APPLY_DESIGN_AGREE_SLIDE = 0x84D1;

        public const int HSLAID_THEME_SPECIFIED_PAGES = 0x84D2;

        /// <summary>
        /// The master and layout block runs from 0x8500 to 0x855A, with gaps at 0x852A, 0x852C,
        /// 0x853A to 0x853F and 0x854A to 0x854F.
        /// </summary>
        public const int HSLAID_INSERT_MASTER = 0x8500;

        public const int HSLAID_INSERT_LAYOUT_GROUP_UI = 0x8501;

        public const int HSLAID_INSERT_SLIDE_LAYOUT = 0x8502;

        public const int HSLAID_CHANGE_MASTER_NAME = 0x8503;

        public const int HSLAID_DELETE_MASTER = 0x8504;

        public const int HSLAID_KEEP_MASTER = 0x8505;

        public const int HSLAID_MASTER_LAYOUT = 0x8506;

        public const int HSLAID_INSERT_LAYOUT_OBJECT = 0x8507;

        public const int HSLAID_HEADER_TITLE = 0x8508;

        public const int HSLAID_FOOTER_BOTTOM = 0x8509;

        public const int  HSLAID_INSERT_OBJECT_LAYOUT = 0x850A;

        public const int  HSLAID_INSERT_VERTICAL_OBJECT_LAYOUT = 0x850B;

        public const int HSLAID_INSERT_TEXT_LAYOUT = 0x850C;

        public const int HSLAID_INSERT_VERTICAL_TEXT_LAYOUT = 0x850D;

        public const int HSLAID_INSERT_TABLE_LAYOUT = 0x850E;

        public const int HSLAID_INSERT_PICTURE_LAYOUT = 0x850F;

        public const int HSLAID_INSERT_MEDIA_LAYOUT = 0x8510;

        public const int HSLAID_INSERT_CLIPART_LAYOUT = 0x8511;

        public const int HSLAID_OTHER_LAYOUT = 0x8512;

        public const int HSLAID_COPY_SELECTED_SLIDE = 0x8513;

        public const int HSLAID_SLIDE_DIR_CATALOG = 0x8514;

        public const int HSLAID_SLIDE_WIDE = 0x8515;

        public const int HSLAID_SLIDE_SLIM = 0x8516;

        public const int HSLAID_BACKGROUND_STYLE_UI = 0x8517;

        public const int HSLAID_BACKGROUND_PROPERTY_UI = 0x8518;

        public const int HSLAID_BACKGROUND_PROPERTY = 0x8519;

        public const int HSLAID_SHOW_BACKGROUND = 0x851A;

        public const int HSLAID_ORIGINAL_SLIDE_PAGE = 0x851B;

        public const int HSLAID_BACKGROUND_STYLE_ALL_PAGE = 0x851C;

        public const int HSLAID_BACKGROUND_STYLE_ALL_MASTER = 0x851D;

        public const int HSLAID_BACKGROUND_STYLE_ALL_LAYOUT = 0x851E;

        public const int HSLAID_BACKGROUND_STYLE_SELECT_PAGE = 0x851F;

        public const int HSLAID_BACKGROUND_STYLE_AGREE_PAGE = 0x8520;

        public const int HSLAID_BACKGROUND_STYLE_SELECT_MASTER = 0x8521;

        public const int HSLAID_BACKGROUND_STYLE_SELECT_LAYOUT = 0x8522;

        public const int HSLAID_ORIGINAL_BG_STYLE = 0x8523;
        /// <summary>
        /// These five declarations are consecutive in value, 0x8524 to 0x8528, directly after the
        /// original-background-style ID at 0x8523.
        /// </summary>
        public const int HSLAID_MOVE_SLIDE_MASTER = 0x8524;
        public const int HSLAID_MOVE_SLIDE_LAYOUT = 0x8525;      
        public const int HSLAID_SET_SLIDE_LAYOUT_TYPE = 0x8526;
        public const int HSLAID_APPLY_DESIGN_SELECT_SLIDEMASTER = 0x8527;
        public const int HSLAID_APPLY_DESIGN_INSERT_NEW_SLIDEMASTER = 0x8528;

        public const int HSLAID_BACKGROUND_STYLE_ENU_UI = 0x8529;

        public const int HSLAID_INSERT_PLACEHOLDER_OBJECT = 0x852B;

        public const int HSLAID_CLEAN_SLIDE_MASTER = 0x852D;

        public const int HSLAID_DELETE_SPECIFIED_MASTER = 0x852E;

        public const int HSLAID_BACKGROUND_STYLE_SPECIFIED_PAGE = 0x852F;

        public const int HSLAID_APPLY_DESIGN_SPECIFIED_SLIDE = 0x8530;

        public const int HSLAID_SLIDE_DIR_CATALOG_2013 = 0x8531;

        public const int HSLAID_CLEAN_SLIDE_MASTER_AT_SAVE = 0x8532;

        /// <summary>
        /// The gradient and hatch IDs run from 0x8533 to 0x8539 and then jump to 0x8540. The values
        /// 0x853A to 0x853F between them are unnamed.
        /// </summary>
        public const int HSLAID_BACKGROUND_GRADIENT_PRESET = 0x8533;

        public const int HSLAID_BACKGROUND_GRADIENT_DIRECTION = 0x8534;

        public const int HSLAID_BACKGROUND_GRADIENT_ANGLE = 0x8535;

        public const int HSLAID_BACKGROUND_GRADIENT_STOP = 0x8536;

        public const int HSLAID_BACKGROUND_HATCH_PRESET = 0x8537;

        public const int HSLAID_BACKGROUND_HATCH_FOREGROUND_COLOR = 0x8538;

        public const int HSLAID_BACKGROUND_HATCH_FOREGROUND_ALPHA = 0x8539;

        public const int HSLAID_BACKGROUND_HATCH_BACKGROUND_COLOR = 0x8540;

        public const int HSLAID_BACKGROUND_HATCH_BACKGROUND_ALPHA = 0x8541;

        public const int HSLAID_BACKGROUND_TEXTURE_PRESET = 0x8542;
        
        public const int  HSLAID_BACKGROUND_IMAGE = 0x8543;
        
        public const int HSLAID_BACKGROUND_INSERT_CLIPART = 0x8544;

        public const int HSLAID_BACKGROUND_INSERT_CLIPBOARD = 0x8545;

        public const int  HSLAID_BACKGROUND_IMAGE_TRANSPARENCY = 0x8546;

        public const int  HSLAID_BACKGROUND_IMAGE_TILE = 0x8547;

        public const int  HSLAID_BACKGROUND_IMAGE_STRETCH = 0x8548;

        /// <summary>
        /// The colour-effect ID is 0x8549 and duotone is 0x8550, so 0x854A to 0x854F are unnamed
        /// inside the background-image run.
        /// </summary>
        public const int  HSLAID_BACKGROUND_COLOR_EFFECT = 0x8549;

        public const int  HSLAID_BACKGROUND_DUOTONE = 0x8550;

        public const int  HSLAID_BACKGROUND_BRIGHTNESS = 0x8551;

        public const int HSLAID_BACKGROUND_CONTRAST = 0x8552;

        public const int HSLAID_BACKGROUND_WATERMARK = 0x8553;

        public const int HSLAID_BACKGROUND_COLOR_AUTO = 0x8554;

        /// <summary>
        /// The chart layout ID sits among the background IDs at 0x8555, away from the other
        /// INSERT_*_LAYOUT values (0x850A to 0x8511). The diagram layout is at 0x855A.
        /// </summary>
        public const int HSLAID_INSERT_CHART_LAYOUT = 0x8555;

        public const int HSLAID_BACKGROUND_COLOR_TEMPERATURE = 0x8556;

        public const int HSLAID_BACKGROUND_SHARPEN_SOFTEN = 0x8557;

        public const int HSLAID_BACKGROUND_COLOR_SATURATION = 0x8558;

        public const int HSLAID_BACKGROUND_REPAINT_PRESET = 0x8559;

        public const int HSLAID_INSERT_DIAGRAM_LAYOUT = 0x855A;

        /// <summary>
        /// The slide-insert block starts at 0x8560. It ends at 0x858B, with the section IDs inside
        /// it.
        /// </summary>
        public const int HSLAID_INSERT_NEWSLIDE_GROUP_UI = 0x8560;

        public const int HSLAID_INSERT_NEWSLIDE = 0x8561;

        public const int HSLAID_INSERT_SLIDE = 0x8562;

        public const int HSLAID_INSERT_SLIDE_TOOLBAR = 0x8563;

        public const int HSLAID_INSERT_TITLEMASTER = 0x8564;

        public const int HSLAID_DUPLICATE_SLIDE = 0x8565;

        public const int HSLAID_INSERT_DEFAULT_SLIDE_PAGE = 0x8566;

        public const int HSLAID_INSERT_SLIDE_THEME_DESIGN_UI = 0x8567;

        public const int HSLAID_INSERT_ALL_SLIDE_THEME_DESIGN = 0x8568;

        public const int HSLAID_CHANGE_LAYOUT_GROUP_UI = 0x8569;

        public const int HSLAID_APPLY_LAYOUT_WS_UI = 0x856A;

        public const int HSLAID_CHANGE_LAYOUT_WS = 0x856B;

        public const int HSLAID_INSERT_SLIDE_LAYOUT_WS = 0x856C;

        public const int HSLAID_TBOX_REMOVE_SLIDE = 0x856D;

        public const int HSLAID_REMOVE_SLIDE = 0x856E;

        public const int HSLAID_HEADER_FOOTER = 0x856F;

        public const int HSLAID_TBOX_INSERTDATE = 0x8570;

        public const int HSLAID_TBOX_INSERTSLIDENUM = 0x8571;

        public const int HSLAID_INSERT_DATE_TIME = 0x8572;

        public const int HSLAID_INSERT_PAGE_NUMBER = 0x8573;

        public const int HSLAID_INSERT_DATETIME_TEXT = 0x8574;

        public const int HSLAID_INSERT_SLIDE_NUMBER_TEXT = 0x8575;

        public const int HSLAID_MOVE_PREV_PAGE = 0x8576;

        public const int  HSLAID_MOVE_NEXT_PAGE = 0x8577;

        public const int HSLAID_MOVE_FIRST_PAGE = 0x8578;

        public const int HSLAID_MOVE_LAST_PAGE = 0x8579;

        public const int HSLAID_MOVE_SLIDE_PAGE = 0x857A;

        public const int HSLAID_HEADER_FOOTER_PRINT = 0x857B;

        public const int HSLAID_INSERT_SLIDE_THEME_DESIGN = 0x857C;

        public const int  HSLAID_CHANGE_SLIDE_LAYOUT = 0x857D;

        public const int HSLAID_INSERT_SLIDE_PAGE = 0x857E;

        public const int HSLAID_TBOX_SLIDE_SECTION_UI = 0x857F;

        public const int HSLAID_CHANGE_PAGE_NAME = 0x8580;

		/// <summary>
		/// HNCAID-prefixed names inside the HSLAID slide sequence take 0x8581 to 0x858A, directly
		/// after the page-name ID (0x8580). They are not in any HNCAID band but in HNCAID_BASE like
		/// their neighbours.
		/// </summary>
		public const int HNCAID_SLIDE_SECTION_ADD = 0x8581;

        public const int HNCAID_SLIDE_SECTION_RENAME = 0x8582;

        public const int HNCAID_SLIDE_SECTION_REMOVE = 0x8583;

        public const int HNCAID_SLIDE_SECTION_REMOVE_ALL = 0x8584;

        public const int HNCAID_SLIDE_SECTION_DECREASE_SCALE_ALL = 0x8585;

        public const int HNCAID_SLIDE_SECTION_INCREASE_SCALE_ALL = 0x8586;

        public const int HNCAID_SLIDE_SECTION_REMOVE_AND_SLIDES = 0x8587;

        public const int HNCAID_SLIDE_SECTION_MOVE_UP = 0x8588;

        public const int HNCAID_SLIDE_SECTION_MOVE_DOWN = 0x8589;

        public const int HNCAID_SLIDE_SECTION_MOVE = 0x858A;

        public const int HSLAID_INSERT_NEWSLIDE_GROUP_UI_2013 = 0x858B;

        /// <summary>
        /// The note and handout block runs from 0x85A0 to 0x85BE.
        /// </summary>
        public const int HSLAID_SLIDE_NOTE_LAYOUT = 0x85A0;

        public const int HSLAID_SLIDE_NOTE_MASTER_LAYOUT = 0x85A1;

        public const int HSLAID_HANDOUT_MASTER_LAYOUT = 0x85A2;

        public const int HSLAID_INSERT_NOTES_MASTER = 0x85A3;

        public const int HSLAID_INSERT_NOTE_SLIDE = 0x85A4;

        public const int HSLAID_INSERT_HANDOUT_MASTER = 0x85A5;

        public const int HSLAID_HANDOUTMASTER_DIR_CATALOG = 0x85A6;

        public const int HSLAID_TBOX_HANDOUTNOTE_WIDE = 0x85A7;

        public const int HSLAID_TBOX_HANDOUTNOTE_SLIM = 0x85A8;

        public const int HSLAID_SLIDECOUNT_IN_ONEPAGE = 0x85A9;

        /// <summary>
        /// The slides-per-page choices 1, 2, 3, 4, 6 and 9 take the consecutive values 0x85AA to
        /// 0x85AF, and outline follows at 0x85B0. Subtracting HSLAID_SLIDECOUNT_IN_ONEPAGE (0x85A9)
        /// gives 1 to 6, so for 6 and 9 it does not give the count in the name.
        /// </summary>
        public const int HSLAID_SLIDE_1_IN_ONEPAGE = 0x85AA;

        public const int HSLAID_SLIDE_2_IN_ONEPAGE = 0x85AB;

        public const int HSLAID_SLIDE_3_IN_ONEPAGE = 0x85AC;

        public const int HSLAID_SLIDE_4_IN_ONEPAGE = 0x85AD;

        public const int HSLAID_SLIDE_6_IN_ONEPAGE = 0x85AE;

        public const int HSLAID_SLIDE_9_IN_ONEPAGE = 0x85AF;

        public const int HSLAID_SLIDE_OUTLINE_IN_ONEPAGE = 0x85B0;

        /// <summary>
        /// The on/off toggles for header, footer, slide number, date, slide image and body text
        /// fill 0x85B1 to 0x85B6 in that order.
        /// </summary>
        public const int HSLAID_HEADER_ONOFF = 0x85B1;

        public const int HSLAID_FOOTER_ONOFF = 0x85B2;

        public const int  HSLAID_SLIDENUM_ONOFF= 0x85B3;

        public const int  HSLAID_DATE_ONOFF = 0x85B4;

        public const int HSLAID_SLIDEIMAGE_ONOFF = 0x85B5;

        public const int HSLAID_BODYTEXT_ONOFF = 0x85B6;

        public const int HSLAID_BACKGROUND_STYLE_HANDOUT_MASTER = 0x85B7;

        public const int HSLAID_BACKGROUND_STYLE_NOTES_MASTER = 0x85B8;

        public const int HSLAID_BACKGROUND_STYLE_ALL_NOTES = 0x85B9;

        public const int HSLAID_BACKGROUND_STYLE_SELECT_NOTE = 0x85BA;

        public const int HSLAID_NOTEMASTER_DIR_CATALOG = 0x85BB;

        public const int HSLAID_HANDOUT_DIRECTION_BUTTON_GROUP = 0x85BC;

        public const int HSLAID_NOTE_DIRECTION_BUTTON_GROUP = 0x85BD;

        public const int HSLAID_HANDOUT_SLIDE_COUNT_BUTTON_GROUP = 0x85BE;

        /// <summary>
        /// The show setup block starts at 0x8600. 0x8609 to 0x860C are unnamed between
        /// USE_PRESENTATOR (0x8608) and the stamp call (0x860D).
        /// </summary>
        public const int HSLAID_HIDE_SLIDE = 0x8600;

        public const int HSLAID_ICON_SLIDEHIDE = 0x8601;

        public const int HSLAID_HYPERLINK = 0x8602;

        public const int HSLAID_REMOVE_HYPERLINK = 0x8603;

        public const int  HSLAID_SETUP_EXE = 0x8604;

        public const int HSLAID_TRANSITION_IMAGE_GROUP = 0x8605;

        public const int HSLAID_TRANSITION2D3D = 0x8606;

        public const int  HSLAID_CHECK_USE_REHEARSAL = 0x8607;

        public const int HSLAID_USE_PRESENTATOR = 0x8608;
		
		public const int HSLAID_SLIDESHOW_STAMP_OTHERCALL = 0x860D;

        public const int HSLAID_CUSTOM_SHOW = 0x860E;

        public const int HSLAID_ADD_EDIT_SHOW_CONFIG = 0x860F;

        public const int  HSLAID_COPY_SHOW_CONFIG = 0x8610;

        public const int  HSLAID_DEL_SHOW_CONFIG = 0x8611;

        public const int  HSLAID_SETUP_SHOW = 0x8612;

        public const int HSLAID_SHOW_SLIDE = 0x8613;

        /// <summary>
        /// The animation dialogs take 0x8614 to 0x8617 in the order appear, emphasis, finish, move
        /// path. The CHANGE_ dialogs repeat that order at 0x8618 to 0x861B, so each is its plain
        /// dialog + 4.
        /// </summary>
        public const int HSLAID_ANIMATION_ETC_APPEAR_DLG = 0x8614;

        public const int HSLAID_ANIMATION_ETC_EMPHASIS_DLG = 0x8615;

        public const int  HSLAID_ANIMATION_ETC_FINISH_DLG = 0x8616;

        public const int  HSLAID_ANIMATION_ETC_MOVEPATH_DLG = 0x8617;

        public const int HSLAID_ANIMATION_ETC_CHANGE_APPEAR_DLG = 0x8618;

        public const int HSLAID_ANIMATION_ETC_CHANGE_EMPHASIS_DLG = 0x8619;

        public const int  HSLAID_ANIMATION_ETC_CHANGE_FINISH_DLG = 0x861A;

        public const int HSLAID_ANIMATION_ETC_CHANGE_MOVEPATH_DLG = 0x861B;

        public const int HSLAID_APPLY_ANIMATION_ETC = 0x861C;

        public const int  HSLAID_SETUP_THEME_SHOW = 0x861D;       

        /// <summary>
        /// The toolbox animation IDs keep the same appear, emphasis, finish, move-path order, at
        /// 0x861F to 0x8622, after the play ID at 0x861E.
        /// </summary>
        public const int HSLAID_TBOX_ANIMATION_PLAY = 0x861E;

        public const int HSLAID_TBOX_ANIMATION_APPEAR = 0x861F;

        public const int HSLAID_TBOX_ANIMATION_EMPHASIS = 0x8620;

        public const int  HSLAID_TBOX_ANIMATION_FINISH = 0x8621;

        public const int  HSLAID_TBOX_ANIMATION_MOVEPATH = 0x8622;

        public const int  HSLAID_TBOX_TRASITION_3D = 0x8623;

        public const int  HSLAID_TBOX_TRASITION_2D = 0x8624;

        public const int HSLAID_TBOX_SLIDEVIEW = 0x8625;

        public const int HSLAID_TBOX_EMPHASIS_COLOR = 0x8626;

        public const int HSLAID_TBOX_CLEARNESS = 0x8627;

        public const int  HSLAID_TBOX_COMBO_SLIDE_FIX = 0x8628;

        public const int HSLAID_TBOX_CHECK_RT_EFFECT = 0x8629;

        public const int HSLAID_ANIMATION_EFFECT_DLG = 0x862A;

        public const int HSLAID_ANIMATION_TIMING_DLG = 0x862B;

        public const int HSLAID_ANIMATION_CHANGE_EVENT_PROPERTY = 0x862C;

        public const int HSLAID_ANIMATION_REMOVE_EVENT = 0x862D;

        public const int  HSLAID_APPLY_MOTIONPATH_ANIMATION = 0x862E;       

        public const int HSLAID_ANIMATION_MOVE_EVENT = 0x862F;

        public const int HSLAID_ANIMATION_CHANGE_START_BY = 0x8630;

        public const int HSLAID_ANIMATION_CHANGE_DURATION = 0x8631;

        public const int  HSLAID_ANIMATION_CHANGE_DELAY = 0x8632;       

        public const int HSLAID_EMPHASIS_COLOR = 0x8633;

        public const int  HSLAID_ANIMATION_CHANGE_PATH_DIRECTION = 0x8634;

        public const int HSLAID_ANIMATION_CLOSE_PATH = 0x8635;

        public const int  HSLAID_ANIMATION_OPEN_PATH = 0x8636;

        public const int HSLAID_ANIMATION_CHANGE_TRIGGER = 0x8637;

        /// <summary>
        /// After the copy-animation IDs (0x8638 and 0x8639), 0x863A to 0x863F are unnamed, and the
        /// hyperlink IDs resume at 0x8640.
        /// </summary>
        public const int  HSLAID_COPY_ANIMATION = 0x8638;

        public const int HSLAID_COPY_ANIMATION_MULTI = 0x8639;

        public const int  HSLAID_HYPERLINK_EDIT = 0x8640;

        public const int HSLAID_HYPERLINK_OPEN = 0x8641;

        public const int  HSLAID_ANIMATION_IMAGE_GROUP = 0x8642;       

        public const int HSLAID_TBOX_ANIMATION = 0x8643;

        public const int HSLAID_ANIMATION_OPTION_MENUEX = 0x8644;

        /// <summary>
        /// 0x8645 is unnamed between the animation option menu (0x8644) and the animation preview
        /// (0x8646).
        /// </summary>
        public const int HSLAID_ANIMATION_PREVIEW = 0x8646;

        public const int HSLAID_ANIMATION_OPTION_LIST = 0x8647;

        public const int HSLAID_TBOX_ADD_ANIMATION = 0x8648;

        public const int HSLAID_ANIMATION_COLOR_OPTION = 0x8649;

        public const int HSLAID_TBOX_ANIMATION_START_BY_COMBO = 0x864A;

        public const int HSLAID_TBOX_ANIMATION_SPEED_COMBO = 0x864B;

        public const int HSLAID_TBOX_ANIMATION_DELAY_COMBO = 0x864C;

        public const int HSLAID_TBOX_ANIMATION_ORDER_UP = 0x864D;

        public const int HSLAID_TBOX_ANIMATION_ORDER_DOWN = 0x864E;

        public const int HSLAID_ANIMATION_CURRENT_PAGE_PLAY = 0x864F;

        public const int HSLAID_TRANSITION_CURRENT_PAGE_PLAY = 0x8650;

        public const int  HSLAID_TRANSITION_OPTION_MENUEX = 0x8651;

        public const int HSLAID_TRANSITION_OPTION_LIST = 0x8652;

        public const int HSLAID_TRANSITION_PREVIEW = 0x8653;

        public const int HSLAID_TBOX_TRANSITION_SOUND_COMBO = 0x8654;

        public const int HSLAID_TBOX_TRANSITION_SPEED_COMBO = 0x8655;

        public const int HSLAID_APPLY_TRANSITION_CUR_PAGE = 0x8656;

        public const int HSLAID_APPLY_TRANSITION_ALL_PAGE = 0x8657;

        public const int  HSLAID_TOX_APPLY_TRANSITION_ALL_PAGE = 0x8658;

        /// <summary>
        /// Two IDS_ string IDs take 0x8659 and 0x865A inside the transition command run. String and
        /// command IDs share this numbering too.
        /// </summary>
        public const int  IDS_TBOX_TRANSITION_SPEED_STR = 0x8659;

        public const int  IDS_TBOX_TRANSITION_SOUND_STR = 0x865A;

        public const int  HSLAID_TBOX_TRANSITION_CHECK_REPACT = 0x865B;

        public const int HSLAID_TBOX_TRANSITION_CHECK_MOUSECLICK = 0x865C;

        public const int HSLAID_TBOX_TRANSITION_CHECK_DELAYED = 0x865D;

        public const int HSLAID_TBOX_TRANSITION_DELAYED_COMBO = 0x865E;

        public const int HSLAID_TRANSITION_COLOR_OPTION = 0x865F;

        /// <summary>
        /// Inclusive range 0x8660 to 0x866F, 16 values. The next ID,
        /// HSLAID_TRANSITION_OPTION_EDIT_TYPE, is 0x8670, so a &lt;= END test excludes it.
        /// </summary>
        public const int HSLAID_TRANSITION_OPTION_SET_BEGIN = 0x8660;

        public const int HSLAID_TRANSITION_OPTION_SET_END = 0x866F;

        public const int HSLAID_TRANSITION_OPTION_EDIT_TYPE = 0x8670;

        public const int HSLAID_PLAY_SHOW_WITH_TRANSITION = 0x8671;

        public const int HSLAID_ANIMATION_BUILDLIST_RESET = 0x8672;

        /// <summary>
        /// Three further combo IDs at 0x8673 to 0x8675 repeat the start-by, speed and delay order
        /// of HSLAID_TBOX_ANIMATION_*_COMBO at 0x864A to 0x864C. They have different values.
        /// </summary>
        public const int HSLAID_TBOX_ANIMATION_START_BY_COMBO_2007 = 0x8673;

        public const int HSLAID_TBOX_ANIMATION_SPEED_COMBO_2007 = 0x8674;

        public const int HSLAID_TBOX_ANIMATION_DELAY_COMBO_2007 = 0x8675;

        public const int HSLAID_TRANSITION_SPEED = 0x8676;

        public const int HSLAID_TRANSITION_DELAYED = 0x8677;

        public const int HSLAID_TBOX_TRANSITION_SOUND = 0x8678;

        public const int HSLAID_ANIMATION_PATH_ROTATION = 0x8679;

        public const int HSLAID_CLICK_HYPERLINK = 0x867A;

        /// <summary>
        /// The slide-show runtime IDs run from 0x86A0 to 0x86E8. Gaps sit at 0x86A7 to 0x86AA,
        /// 0x86AF to 0x86B6 and 0x86B8 to 0x86B9.
        /// </summary>
        public const int HSLAID_VISIBLE_SPEAKER_NOTE = 0x86A0;

        public const int HSLAID_SHOW_BREAK_BLACK_SCREEN = 0x86A1;

        public const int HSLAID_SHOW_BREAK_WHITE_SCREEN = 0x86A2;

        public const int HSLAID_SHOW_VISIBLE_INK = 0x86A3;

        public const int HSLAID_SHOW_VISIBLE_MEMO = 0x86A4;

        public const int HSLAID_SHOW_ADD_MEMO = 0x86A5;

        public const int HSLAID_SHOW_INK = 0x86A6;

        public const int HSLAID_SHOW_INK_ERASE = 0x86AB;

        public const int HSLAID_SHOW_INK_COLOR = 0x86AC;

        public const int HSLAID_SHOW_CURSOR_ARROW = 0x86AD;

        public const int HSLAID_SHOW_IMAGE_CURSOR = 0x86AE;

        public const int  HSLAID_SHOW_SPOTLIGHTING = 0x86B7;

        /// <summary>
        /// The arrow modes are auto, show and hide at 0x86BA to 0x86BC. The stamps and stamp erase
        /// follow at 0x86BD to 0x86BF, and the general stamp ID is much later, at 0x86E3.
        /// </summary>
        public const int HSLAID_SHOW_ARROW_MODE_AUTO = 0x86BA;

        public const int HSLAID_SHOW_ARROW_MODE_SHOW = 0x86BB;

        public const int HSLAID_SHOW_ARROW_MODE_HIDE = 0x86BC;

        public const int HSLAID_SHOW_STAMP_1 = 0x86BD;

        public const int HSLAID_SHOW_STAMP_2 = 0x86BE;

        public const int HSLAID_SHOW_ERASE_STAMP = 0x86BF;

        public const int  HSLAID_SHOW_EMPASIS_EFFECT_START = 0x86C0;

        public const int HSLAID_SHOW_EMPASIS_EFFECT_STOP = 0x86C1;

        public const int HSLAID_SHOW_HELP = 0x86C2;

        public const int HSLAID_SHOW_AUTO_TRANSITION = 0x86C3;

        public const int HSLAID_SHOW_QUIT = 0x86C4;

        public const int HSLAID_SHOW_QUIT_RUN_SHOW = 0x86C5;

        public const int HSLAID_SHOW_GOTO_NEXT = 0x86C6;

        public const int HSLAID_SHOW_GOTO_PREVIOUS = 0x86C7;

        public const int HSLAID_SHOW_ABSOLUTE_GOTO_NEXT = 0x86C8;

        public const int HSLAID_SHOW_PAUSE = 0x86C9;

        public const int HSLAID_SHOW_RESUME = 0x86CA;

        public const int HSLAID_SHOW_NEXT_PAGE = 0x86CB;

        public const int HSLAID_SHOW_PREV_PAGE = 0x86CC;

        public const int HSLAID_SHOW_FIRST_PAGE = 0x86CD;

        public const int HSLAID_SHOW_LAST_PAGE = 0x86CE;

        public const int HSLAID_SHOW_NEXT_HIDE_PAGE = 0x86CF;

        public const int HSLAID_SHOW_EDIT_COMMENT = 0x86D0;

        public const int HSLAID_SHOW_COPY_COMMENT = 0x86D1;

        public const int HSLAID_SHOW_REMOVE_COMMENT = 0x86D2;

        public const int HSLAID_SHOW_SHAPE_ANIMATION_LINK = 0x86D3;

        public const int HSLAID_SHOW_SHAPE_HYPERLINK = 0x86D4;

        public const int HSLAID_SHOW_SYNC = 0x86D5;

        public const int HSLAID_SHOW_TRAY_WINDOW = 0x86D6;

        public const int HSLAID_SHOW_SLIDE_SHOW_POPUP_MENU = 0x86D7;

        public const int HSLAID_SHOW_ARROW_SHOW_HIDE = 0x86D8;

        public const int HSLAID_SHOW_LAST_WORKING_PAGE = 0x86D9;

        public const int HSLAID_SHOW_UPDATE_VIEW = 0x86DA;

        public const int HSLAID_SHOW_CHANGE_DISPLAY = 0x86DB;

        public const int HSLAID_SHOW_INK_COLOR_UI = 0x86DC;

        public const int HSLAID_SHOW_MEMO_GROUP = 0x86DD;

        public const int HSLAID_SHOW_STAMP  = 0x86E3;

        public const int HSLAID_SHOW_PEN_WIDTH_STYLE = 0x86E5;

        public const int  HSLAID_SHOW_SPOTLIGHTING_ZOOM_IN = 0x86E6;

        public const int HSLAID_CUSTOM_SHOW_BY_NAME = 0x86E7;

        public const int HSLAID_SHOW_PEN_POINTER = 0x86E8;

        /// <summary>
        /// A viewer ID at 0x8701, and preview-handler IDs at 0x8720 to 0x8722. Nothing else in this
        /// class uses the 0x87xx values.
        /// </summary>
        public const int HSLAID_VIEWER_CHECK_SLIDE_HIDE = 0x8701;

        public const int  HSLAID_SHOW_PREVIEW_HANDLER_NEXT_PAGE = 0x8720;

        public const int  HSLAID_SHOW_PREVIEW_HANDLER_PREV_PAGE = 0x8721;

        public const int  HSLAID_SHOW_PREVIEW_HANDLER_COPY = 0x8722;


        /// <summary>
        /// The configuration and developer IDs fill 0x8800 to 0x880B.
        /// </summary>
        public const int HSLAID_SETUP_CONFIG = 0x8800;

        public const int HSLAID_DEV_MENU = 0x8801;

        public const int HSLAID_MESSAGEBOX = 0x8802;

        public const int  HSLAID_TEST_NEWCHART = 0x8803;

        public const int  HSLAID_EASTER_EGG = 0x8804;

        public const int HSLAID_RESET_ENVIRONMENT = 0x8805;

        public const int HSLAID_REMOVE_SEARCH_HISTORY = 0x8806;

        public const int HSLAID_SAVE_CONFIG = 0x8807;

        public const int HSLAID_EQUATION_GROUP_UI = 0x8808;

        public const int HSLAID_TTS_INPUT = 0x8809;

        public const int HSLAID_TTS_NOTETEXT = 0x880A;

        public const int HSLAID_TTS_PREVIEW = 0x880B;

        /// <summary>
        /// Declared after 0x880B but numbered 0x8021 and 0x8022, right after HSLAID_KOGL_INSERT
        /// (0x8020). A new ID at 0x880C or 0x8023 would not collide with them.
        /// </summary>
        public const int HSLAID_UTIL_XML_EDITOR = 0x8021;

        public const int HSLAID_UTIL_XML_SAVE_EXSHOW = 0x8022;

        /// <summary>
        /// The navigator page list is 0x8900 and its index is 0x8901. The per-page range starts one
        /// value later.
        /// </summary>
        public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_LIST = 0x8900;

        public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX = 0x8901;

        public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_BEGIN = 0x8902;

        /// <summary>
        /// Inclusive END: 0x8902 to 0x8AFF is 510 values. BEGIN + 509 = 0x8AFF, while BEGIN + 510 =
        /// 0x8B00, which is HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_LIST, so an offset beyond 509 lands
        /// on another ID.
        /// </summary>
        public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_END = 0x8AFF;

        public const int  HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_LIST = 0x8B00;

        public const int  HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_BEGIN = 0x8B01;

        /// <summary>
        /// Inclusive END: 0x8B01 to 0x8BEF is 239 values. One past it, 0x8BF0, is
        /// HSLAID_SHOW_GOTO_DOCUMENT_PAGE_LIST.
        /// </summary>
        public const int HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_END = 0x8BEF;

        public const int HSLAID_SHOW_GOTO_DOCUMENT_PAGE_LIST = 0x8BF0;

        public const int HSLAID_SHOW_GOTO_DOCUMENT_PAGE_INDEX = 0x8BF1;

        /// <summary>
        /// The four effect ranges are inclusive and adjacent, since each END + 1 is the next BEGIN.
        /// Appear holds 0x8C0A - 0x8C00 + 1 = 11 values, and emphasis, finish and move path hold 10
        /// each, ending at 0x8C28.
        /// </summary>
        public const int HSLAID_ANIMATION_APPEAR_BEGIN = 0x8C00;

        public const int HSLAID_ANIMATION_APPEAR_END = 0x8C0A;

        public const int HSLAID_ANIMATION_EMPHASIS_BEGIN = 0x8C0B;

        public const int HSLAID_ANIMATION_EMPHASIS_END = 0x8C14;

        public const int HSLAID_ANIMATION_FINISH_BEGIN = 0x8C15;

        public const int HSLAID_ANIMATION_FINISH_END = 0x8C1E;

        public const int  HSLAID_ANIMATION_MOVEPATH_BEGIN = 0x8C1F;

        public const int HSLAID_ANIMATION_MOVEPATH_END = 0x8C28;

        /// <summary>
        /// The _ETC IDs (0x8C34 to 0x8C37) and the _LIST IDs (0x8C38 to 0x8C3B) use the same
        /// appear, emphasis, finish, move-path order. The values 0x8C29 to 0x8C33 after the ranges
        /// are unnamed.
        /// </summary>
        public const int HSLAID_ANIMATION_APPEAR_ETC = 0x8C34;

        public const int  HSLAID_ANIMATION_EMPHASIS_ETC = 0x8C35;

        public const int  HSLAID_ANIMATION_FINISH_ETC = 0x8C36;

        public const int  HSLAID_ANIMATION_MOVEPATH_ETC = 0x8C37;

        public const int HSLAID_ANIMATION_APPEAR_LIST = 0x8C38;

        public const int  HSLAID_ANIMATION_EMPHASIS_LIST = 0x8C39;

        public const int HSLAID_ANIMATION_FINISH_LIST = 0x8C3A;

        public const int HSLAID_ANIMATION_MOVEPATH_LIST = 0x8C3B;

        /// <summary>
        /// 0x8CB8 and 0x8CB9 lie outside HSLAID_ANIMATION_MOVEPATH_BEGIN..END (0x8C1F to 0x8C28),
        /// so a move-path range test does not include the user-defined paths.
        /// </summary>
        public const int  HSLAID_ANIMATION_MOVEPATH_USERDEFINED_LINE = 0x8CB8;

        public const int  HSLAID_ANIMATION_MOVEPATH_USERDEFINED_FREELINE = 0x8CB9;

        /// <summary>
        /// Each CHANGE_ range is its base range + 0xC0: 0x8C00 + 0xC0 = 0x8CC0 and 0x8C0A + 0xC0 =
        /// 0x8CCA. The _ETC IDs follow the same rule (0x8C34 + 0xC0 = 0x8CF4), but the user-defined
        /// CHANGE_ lines are only 0x40 above their base (0x8CB8 and 0x8CF8).
        /// </summary>
        public const int HSLAID_ANIMATION_CHANGE_APPEAR_BEGIN = 0x8CC0;

        public const int HSLAID_ANIMATION_CHANGE_APPEAR_END = 0x8CCA;

        public const int  HSLAID_ANIMATION_CHANGE_EMPHASIS_BEGIN = 0x8CCB;

        public const int HSLAID_ANIMATION_CHANGE_EMPHASIS_END = 0x8CD4;

        public const int  HSLAID_ANIMATION_CHANGE_FINISH_BEGIN = 0x8CD5;

        public const int HSLAID_ANIMATION_CHANGE_FINISH_END = 0x8CDE;

        public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_BEGIN = 0x8CDF;

        public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_END = 0x8CE8;

        public const int  HSLAID_ANIMATION_CHANGE_APPEAR_ETC = 0x8CF4;

        public const int  HSLAID_ANIMATION_CHANGE_EMPHASIS_ETC = 0x8CF5;

        public const int HSLAID_ANIMATION_CHANGE_FINISH_ETC = 0x8CF6;

        public const int  HSLAID_ANIMATION_CHANGE_MOVEPATH_ETC = 0x8CF7;

        public const int  HSLAID_ANIMATION_CHANGE_MOVEPATH_USERDEFINED_LINE = 0x8CF8;

        public const int  HSLAID_ANIMATION_CHANGE_MOVEPATH_USERDEFINED_FREELINE = 0x8CF9;

        /// <summary>
        /// The four effect IDs take 0x8DA0 to 0x8DA3, 0x8DA4 is unnamed, and the CHANGE_ versions
        /// take 0x8DA5 to 0x8DA8. Each CHANGE_ ID is its plain ID + 5.
        /// </summary>
        public const int HSLAID_ANIMATION_APPEAR = 0x8DA0;

        public const int HSLAID_ANIMATION_EMPHASIS = 0x8DA1;

        public const int HSLAID_ANIMATION_FINISH = 0x8DA2;

        public const int HSLAID_ANIMATION_MOVEPATH = 0x8DA3;

        public const int  HSLAID_ANIMATION_CHANGE_APPEAR = 0x8DA5;

        public const int HSLAID_ANIMATION_CHANGE_EMPHASIS = 0x8DA6;

        public const int  HSLAID_ANIMATION_CHANGE_FINISH = 0x8DA7;

        public const int HSLAID_ANIMATION_CHANGE_MOVEPATH = 0x8DA8;

        /// <summary>
        /// The option-set ranges are inclusive and adjacent: general holds 0x8DB0 to 0x8DBA (11
        /// values), text 0x8DBB to 0x8DBF (5) and opacity 0x8DC0 to 0x8DC4 (5).
        /// </summary>
        public const int  HSLAID_ANIMATION_OPTION_SET_BEGIN = 0x8DB0;

        public const int  HSLAID_ANIMATION_OPTION_SET_END = 0x8DBA;

        public const int  HSLAID_TEXT_ANIMATION_OPTION_SET_BEGIN = 0x8DBB;

        public const int  HSLAID_TEXT_ANIMATION_OPTION_SET_END = 0x8DBF;

        public const int  HSLAID_OPACITY_ANIMATION_OPTION_SET_BEGIN = 0x8DC0;

        public const int HSLAID_OPACITY_ANIMATION_OPTION_SET_END = 0x8DC4;

        /// <summary>
        /// The JS block runs from 0x8E00 to 0x8E1A. 0x8E12 is unnamed between the image save and
        /// its option.
        /// </summary>
        public const int HSLAID_JS_TBOX_TAKE_OFF_DOCUMENT_CATALOG = 0x8E00;

        public const int  HSLAID_JS_TBOX_DBCLICK_TAKE_OFF_DOCUMENT_CATALOG = 0x8E01;

        public const int HSLAID_JS_PRINT_TAKE_OFF_DOCUMENT = 0x8E02;

        public const int  HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_DAKANEGI = 0x8E03;

        public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_STAIRS = 0x8E04;

        public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_BRIGHT = 0x8E05;

        public const int  HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT = 0x8E06;

        public const int  HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_DOWN = 0x8E07;

        public const int  HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT_DOWN = 0x8E08;

        public const int  HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT_UP = 0x8E09;

        public const int HSLAID_JS_OUTLINETEXT_IMPORT = 0x8E0A;

        public const int HSLAID_JS_IMGTOOL_PALETTE = 0x8E0B;

        public const int HSLAID_JS_IMGTOOL_EXCHANGE_IMAGE = 0x8E0C;

        public const int HSLAID_JS_VIEWERPAGE = 0x8E0D;

        public const int  HSLAID_JS_ONLINE_UPDATE = 0x8E0E;

        public const int  HSLAID_JS_OPEN_PPT = 0x8E0F;

        public const int  HSLAID_JS_SAVE_PPT = 0x8E10;

        public const int HSLAID_JS_SAVE_IMAGE = 0x8E11;

        public const int  HSLAID_JS_SAVE_IMAGE_OPTION = 0x8E13;

        public const int HSLAID_JS_INSERT_GRCTXT = 0x8E14;

        public const int HSLAID_JS_INSERT_CHART = 0x8E15;

        public const int HSLAID_JS_INSERT_SCHEDULE = 0x8E16;

        public const int HSLAID_JS_INSERT_PICTURE = 0x8E17;

        public const int HSLAID_JS_TOOLMENULIST = 0x8E18;

        public const int  HSLAID_JS_HELP_PDF = 0x8E19;

        public const int  HSLAID_JS_ADD_DESIGN_FILE = 0x8E1A;

        /// <summary>
        /// The automatic insert IDs take 0x8F00 to 0x8F06, and 0x8F05 is unnamed.
        /// </summary>
        public const int  HSLAID_AUTO_ADD_TABLE = 0x8F00;

        public const int  HSLAID_AUTO_INSERT_SHAPE = 0x8F01;

        public const int  HSLAID_AUTO_INSERT_IMAGE = 0x8F02;

        public const int  HSLAID_AUTO_INSERT_VIDEO = 0x8F03;

        public const int HSLAID_AUTO_INSERT_AUDIO = 0x8F04;

        public const int  HSLAID_AUTO_INSERT_TEXT_OBJECT = 0x8F06;

        /// <summary>
        /// The shape-engine band runs from 0x9000 to HSLAID_SHAPE_ENGINE_END (0x9FFF) inclusive,
        /// 4,096 values, and the next value is HNCAID_COMMON_START. Its sub-ranges below mostly use
        /// an END one past the last member, unlike this outer pair.
        /// </summary>
        public const int  HSLAID_SHAPE_ENGINE_BEGIN = 0x9000;

        /// <summary>
        /// The catalog range starts at its first member: CATALOG_BEGIN and RECT_CATALOG are both
        /// 0x9202. END is 0x920A, one past the button catalog, so id &gt;= BEGIN &amp;&amp; id &lt;
        /// END covers exactly eight catalogs.
        /// </summary>
        public const int HSLAID_SHAPE_CHANGE_CATALOGS = 0x9201;

        public const int  HSLAID_SHAPE_CHANGE_CATALOG_BEGIN = 0x9202;

        public const int HSLAID_CHANGE_RECT_CATALOG = 0x9202;

        public const int  HSLAID_CHANGE_DEFAULT_CATALOG = 0x9203;

        public const int HSLAID_CHANGE_ARROW_CATALOG = 0x9204;

        public const int  HSLAID_CHANGE_MATH_CATALOG = 0x9205;

        public const int  HSLAID_CHANGE_FLOWCHART_CATALOG = 0x9206;

        public const int  HSLAID_CHANGE_STAR_CATALOG = 0x9207;

        public const int HSLAID_CHANGE_CALLOUT_CATALOG = 0x9208;

        public const int HSLAID_CHANGE_BUTTON_CATALOG = 0x9209;

        /// <summary>
        /// The eight catalogs appear in the same order as the shape sub-ranges that follow: rect,
        /// default, arrow, math, flowchart, star, callout, button.
        /// </summary>
        public const int HSLAID_SHAPE_CHANGE_CATALOG_END = 0x920A;

        /// <summary>
        /// Three names share 0x9301: the overall change-shape start, the rect start and the rect
        /// shape itself.
        /// </summary>
        public const int HSLAID_CHANGE_SHAPE_BEGIN = 0x9301;

        public const int HSLAID_CHANGE_RECT_BEGIN = 0x9301;

        public const int  HSLAID_CHANGE_RECT = 0x9301;

        public const int HSLAID_CHANGE_ROUND_RECT = 0x9302;

        public const int HSLAID_CHANGE_SNIP1_RECT = 0x9303;

        public const int  HSLAID_CHANGE_SNIP2_SAME_RECT = 0x9304;

        public const int  HSLAID_CHANGE_SNIP2_DIAG_RECT = 0x9305;

        public const int  HSLAID_CHANGE_SNIP_ROUND_RECT = 0x9306;

        public const int HSLAID_CHANGE_ROUND1_RECT = 0x9307;

        public const int  HSLAID_CHANGE_ROUND2_SAME_RECT = 0x9308;

        public const int  HSLAID_CHANGE_ROUND2_DIAG_RECT = 0x9309;

        /// <summary>
        /// One past the last rect shape, and equal to HSLAID_CHANGE_DEFAULT_BEGIN and
        /// HSLAID_CHANGE_ELLIPSE. A &lt; test gives the nine rect shapes 0x9301 to 0x9309, while
        /// &lt;= would also match the ellipse.
        /// </summary>
        public const int HSLAID_CHANGE_RECT_END = 0x930A;

        public const int HSLAID_CHANGE_DEFAULT_BEGIN = 0x930A;

        public const int HSLAID_CHANGE_ELLIPSE = 0x930A;

        public const int HSLAID_CHANGE_TRIANGLE = 0x930B;

        public const int HSLAID_CHANGE_RT_TRIANGLE = 0x930C;

        public const int  HSLAID_CHANGE_PARALLELOGRAM = 0x930D;

        public const int HSLAID_CHANGE_TRAPEZOID = 0x930E;

        public const int HSLAID_CHANGE_DIAMOND = 0x930F;

        public const int HSLAID_CHANGE_PENTAGON = 0x9310;

        public const int HSLAID_CHANGE_HEXAGON = 0x9311;

        public const int HSLAID_CHANGE_HEPTAGON = 0x9312;

        public const int  HSLAID_CHANGE_OCTAGON = 0x9313;

        public const int  HSLAID_CHANGE_DECAGON = 0x9314;

        public const int  HSLAID_CHANGE_DODECAGON = 0x9315;

        public const int HSLAID_CHANGE_PIE = 0x9316;

        public const int HSLAID_CHANGE_CHORD = 0x9317;

        public const int  HSLAID_CHANGE_TEARDROP = 0x9318;

        public const int  HSLAID_CHANGE_FRAME = 0x9319;

        public const int  HSLAID_CHANGE_HALF_FRAME = 0x931A;

        public const int  HSLAID_CHANGE_CORNER = 0x931B;

        public const int HSLAID_CHANGE_DIAG_STRIPE = 0x931C;

        public const int HSLAID_CHANGE_PLUS = 0x931D;

        public const int HSLAID_CHANGE_PLAQUE = 0x931E;

        public const int HSLAID_CHANGE_CAN = 0x931F;

        public const int HSLAID_CHANGE_CUBE = 0x9320;

        public const int HSLAID_CHANGE_BEVEL = 0x9321;

        public const int HSLAID_CHANGE_DONUT = 0x9322;

        public const int HSLAID_CHANGE_NO_SMOKING = 0x9323;

        public const int HSLAID_CHANGE_BLOCK_ARC = 0x9324;

        public const int  HSLAID_CHANGE_FOLDED_CORNER = 0x9325;

        public const int HSLAID_CHANGE_SMILEY_FACE = 0x9326;

        public const int HSLAID_CHANGE_HEART = 0x9327;

        public const int  HSLAID_CHANGE_LIGHTNING_BOLT = 0x9328;

        public const int  HSLAID_CHANGE_SUN = 0x9329;

        public const int  HSLAID_CHANGE_MOON = 0x932A;

        public const int HSLAID_CHANGE_CLOUD = 0x932B;

        public const int  HSLAID_CHANGE_ARC = 0x932C;

        public const int  HSLAID_CHANGE_BRACKET_PAIR = 0x932D;

        public const int HSLAID_CHANGE_BRACE_PAIR = 0x932E;

        public const int  HSLAID_CHANGE_LEFT_BRACKET = 0x932F;

        public const int  HSLAID_CHANGE_RIGHT_BRACKET = 0x9330;

        public const int  HSLAID_CHANGE_LEFT_BRACE = 0x9331;

        public const int HSLAID_CHANGE_RIGHT_BRACE = 0x9332;

        /// <summary>
        /// Half-open like the rect range. The default shapes run from 0x930A to 0x9332, 0x9333 -
        /// 0x930A = 41 shapes, and 0x9333 is already the first arrow.
        /// </summary>
        public const int HSLAID_CHANGE_DEFAULT_END = 0x9333;

        public const int HSLAID_CHANGE_ARROW_BEGIN = 0x9333;

        public const int HSLAID_CHANGE_RIGHT_ARROW = 0x9333;

        public const int  HSLAID_CHANGE_LEFT_ARROW = 0x9334;

        public const int  HSLAID_CHANGE_UP_ARROW = 0x9335;

        public const int  HSLAID_CHANGE_DOWN_ARROW = 0x9336;

        public const int  HSLAID_CHANGE_LEFT_RIGHT_ARROW = 0x9337;

        public const int  HSLAID_CHANGE_UP_DOWN_ARROW = 0x9338;

        public const int HSLAID_CHANGE_QUAD_ARROW = 0x9339;

        public const int  HSLAID_CHANGE_LEFT_RIGHT_UP_ARROW = 0x933A;

        public const int  HSLAID_CHANGE_BENT_ARROW = 0x933B;

        public const int  HSLAID_CHANGE_UTURN_ARROW = 0x933C;

        public const int HSLAID_CHANGE_LEFT_UP_ARROW = 0x933D;

        public const int  HSLAID_CHANGE_BENT_UP_ARROW = 0x933E;

        public const int  HSLAID_CHANGE_CURVED_RIGHT_ARROW = 0x933F;

        public const int  HSLAID_CHANGE_CURVED_LEFT_ARROW = 0x9340;

        public const int  HSLAID_CHANGE_CURVED_UP_ARROW = 0x9341;

        public const int  HSLAID_CHANGE_CURVED_DOWN_ARROW = 0x9342;

        public const int  HSLAID_CHANGE_STRIPED_RIGHT_ARROW = 0x9343;

        public const int  HSLAID_CHANGE_NOTCHED_RIGHT_ARROW = 0x9344;

        public const int HSLAID_CHANGE_HOME_PLATE = 0x9345;

        public const int  HSLAID_CHANGE_CHEVRON = 0x9346;

        public const int  HSLAID_CHANGE_RIGHT_ARROW_CALLOUT = 0x9347;

        public const int  HSLAID_CHANGE_DOWN_ARROW_CALLOUT = 0x9348;

        public const int HSLAID_CHANGE_LEFT_ARROW_CALLOUT = 0x9349;

        public const int  HSLAID_CHANGE_UP_ARROW_CALLOUT = 0x934A;

        public const int  HSLAID_CHANGE_LEFT_RIGHT_ARROW_CALLOUT = 0x934B;

        public const int HSLAID_CHANGE_QUAD_ARROW_CALLOUT = 0x934C;

        public const int HSLAID_CHANGE_CIRCUL_ARARROW = 0x934D;

        /// <summary>
        /// The arrow range holds 0x934E - 0x9333 = 27 shapes. END equals HSLAID_CHANGE_MATH_BEGIN
        /// and HSLAID_CHANGE_MATH_PLUS, so only a &lt; test keeps the plus sign out.
        /// </summary>
        public const int HSLAID_CHANGE_ARROW_END = 0x934E;

        public const int HSLAID_CHANGE_MATH_BEGIN= 0x934E;

        public const int HSLAID_CHANGE_MATH_PLUS = 0x934E;

        public const int  HSLAID_CHANGE_MATH_MINUS = 0x934F;

        public const int  HSLAID_CHANGE_MATH_MULTIPLY = 0x9350;

        public const int HSLAID_CHANGE_MATH_DIVIDE = 0x9351;

        public const int  HSLAID_CHANGE_MATH_EQUAL = 0x9352;

        public const int  HSLAID_CHANGE_MATH_NOT_EQUAL = 0x9353;

        /// <summary>
        /// The math range holds six shapes, 0x934E to 0x9353. END is the first flowchart shape,
        /// 0x9354.
        /// </summary>
        public const int HSLAID_CHANGE_MATH_END = 0x9354;

        public const int  HSLAID_CHANGE_FLOWCHART_BEGIN = 0x9354;

        public const int  HSLAID_CHANGE_FLOW_CHART_PROCESS = 0x9354;

        public const int  HSLAID_CHANGE_FLOW_CHART_ALTERNATE_PROCESS = 0x9355;

        public const int  HSLAID_CHANGE_FLOW_CHART_DECISION = 0x9356;

        public const int  HSLAID_CHANGE_FLOW_CHART_INPUT_OUTPUT = 0x9357;

        public const int HSLAID_CHANGE_FLOW_CHART_PREDEFINED_PROCESS = 0x9358;

        public const int  HSLAID_CHANGE_FLOW_CHART_INTERNAL_STORAGE = 0x9359;

        public const int HSLAID_CHANGE_FLOW_CHART_DOCUMENT = 0x935A;

        public const int  HSLAID_CHANGE_FLOW_CHART_MULTIDOCUMENT = 0x935B;

        public const int  HSLAID_CHANGE_FLOW_CHART_TERMINATOR = 0x935C;

        public const int  HSLAID_CHANGE_FLOW_CHART_PREPARATION = 0x935D;

        public const int  HSLAID_CHANGE_FLOW_CHART_MANUAL_INPUT = 0x935E;

        public const int  HSLAID_CHANGE_FLOW_CHART_MANUAL_OPERATION = 0x935F;

        public const int  HSLAID_CHANGE_FLOW_CHART_CONNECTOR = 0x9360;

        public const int  HSLAID_CHANGE_FLOW_CHART_OFFPAGE_CONNECTOR = 0x9361;

        public const int  HSLAID_CHANGE_FLOW_CHART_PUNCHED_CARD = 0x9362;

        public const int  HSLAID_CHANGE_FLOW_CHART_PUNCHED_TAPE = 0x9363;

        public const int  HSLAID_CHANGE_FLOW_CHART_SUMMING_JUNCTION = 0x9364;

        public const int  HSLAID_CHANGE_FLOW_CHART_OR = 0x9365;

        public const int HSLAID_CHANGE_FLOW_CHART_COLLATE = 0x9366;

        public const int HSLAID_CHANGE_FLOW_CHART_SORT = 0x9367;

        public const int HSLAID_CHANGE_FLOW_CHART_EXTRACT = 0x9368;

        public const int HSLAID_CHANGE_FLOW_CHART_MERGE = 0x9369;

        public const int HSLAID_CHANGE_FLOW_CHART_ONLINE_STORAGE = 0x936A;

        public const int HSLAID_CHANGE_FLOW_CHART_DELAY = 0x936B;

        public const int HSLAID_CHANGE_FLOW_CHART_MAGNETIC_TAPE = 0x936C;

        public const int HSLAID_CHANGE_FLOW_CHART_MAGNETIC_DISK = 0x936D;

        public const int  HSLAID_CHANGE_FLOW_CHART_MAGNETIC_DRUM = 0x936E;

        public const int HSLAID_CHANGE_FLOW_CHART_DISPLAY = 0x936F;

        /// <summary>
        /// The flowchart range holds 0x9370 - 0x9354 = 28 shapes. END is shared with the star start
        /// and HSLAID_CHANGE_IRREGULAR_SEAL1.
        /// </summary>
        public const int HSLAID_CHANGE_FLOWCHART_END = 0x9370;

        public const int HSLAID_CHANGE_STAR_BEGIN = 0x9370;

        public const int  HSLAID_CHANGE_IRREGULAR_SEAL1 = 0x9370;

        public const int  HSLAID_CHANGE_IRREGULAR_SEAL2 = 0x9371;

        public const int  HSLAID_CHANGE_STAR4 = 0x9372;

        public const int  HSLAID_CHANGE_STAR5 = 0x9373;

        public const int HSLAID_CHANGE_STAR6 = 0x9374;

        public const int  HSLAID_CHANGE_STAR7 = 0x9375;

        public const int  HSLAID_CHANGE_STAR8 = 0x9376;

        public const int  HSLAID_CHANGE_STAR10 = 0x9377;

        public const int  HSLAID_CHANGE_STAR12 = 0x9378;

        public const int  HSLAID_CHANGE_STAR16 = 0x9379;

        public const int HSLAID_CHANGE_STAR24 = 0x937A;

        public const int  HSLAID_CHANGE_STAR32 = 0x937B;

        public const int  HSLAID_CHANGE_RIBBON2 = 0x937C;

        public const int  HSLAID_CHANGE_RIBBON = 0x937D;

        public const int  HSLAID_CHANGE_ELLIPSE_RIBBON2 = 0x937E;

        public const int HSLAID_CHANGE_ELLIPSE_RIBBON = 0x937F;

        public const int  HSLAID_CHANGE_VERTICAL_SCROLL = 0x9380;

        public const int HSLAID_CHANGE_HORIZONTAL_SCROLL = 0x9381;

        public const int HSLAID_CHANGE_WAVE = 0x9382;

        public const int HSLAID_CHANGE_DOUBLE_WAVE = 0x9383;

        /// <summary>
        /// The star range holds 0x9384 - 0x9370 = 20 shapes. END is also the first callout,
        /// HSLAID_CHANGE_WEDGE_RECT_CALLOUT.
        /// </summary>
        public const int  HSLAID_CHANGE_STAR_END = 0x9384;

        public const int  HSLAID_CHANGE_CALLOUT_BEGIN = 0x9384;

        public const int  HSLAID_CHANGE_WEDGE_RECT_CALLOUT = 0x9384;

        public const int  HSLAID_CHANGE_WEDGE_ROUND_RECT_CALLOUT = 0x9385;

        public const int  HSLAID_CHANGE_WEDGE_ELLIPSE_CALLOUT = 0x9386;

        public const int  HSLAID_CHANGE_CLOUD_CALLOUT = 0x9387;

        public const int  HSLAID_CHANGE_BORDER_CALLOUT1 = 0x9388;

        public const int  HSLAID_CHANGE_BORDER_CALLOUT2 = 0x9389;

        public const int  HSLAID_CHANGE_BORDER_CALLOUT3 = 0x938A;

        public const int HSLAID_CHANGE_ACCENT_CALLOUT1 = 0x938B;

        public const int HSLAID_CHANGE_ACCENT_CALLOUT2 = 0x938C;

        public const int  HSLAID_CHANGE_ACCENT_CALLOUT3 = 0x938D;

        public const int  HSLAID_CHANGE_CALLOUT1 = 0x938E;

        public const int HSLAID_CHANGE_CALLOUT2 = 0x938F;

        public const int  HSLAID_CHANGE_CALLOUT3 = 0x9390;

        public const int  HSLAID_CHANGE_ACCENT_BORDER_CALLOUT1 = 0x9391;

        public const int  HSLAID_CHANGE_ACCENT_BORDER_CALLOUT2 = 0x9392;

        public const int  HSLAID_CHANGE_ACCENT_BORDER_CALLOUT3 = 0x9393;

        /// <summary>
        /// The callout range holds 16 shapes, 0x9384 to 0x9393. END is the first action button,
        /// 0x9394.
        /// </summary>
        public const int HSLAID_CHANGE_CALLOUT_END = 0x9394;

        public const int HSLAID_CHANGE_BUTTON_BEGIN = 0x9394;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_BACK_PREVIOUS = 0x9394;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_FORWARD_NEXT = 0x9395;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_BEGINNING = 0x9396;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_END = 0x9397;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_HOME = 0x9398;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_INFORMATION = 0x9399;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_RETURN = 0x939A;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_MOVIE = 0x939B;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_DOCUMENT = 0x939C;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_SOUND = 0x939D;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_HELP = 0x939E;

        public const int  HSLAID_CHANGE_ACTION_BUTTON_BLANK = 0x939F;

        /// <summary>
        /// The button range holds twelve shapes, 0x9394 to 0x939F. HSLAID_CHANGE_SHAPE_END (0x9400)
        /// then leaves 0x93A0 to 0x93FF unnamed inside the overall change-shape range.
        /// </summary>
        public const int  HSLAID_CHANGE_BUTTON_END = 0x93A0;

        public const int  HSLAID_CHANGE_SHAPE_END = 0x9400;

        /// <summary>
        /// Unlike the shape catalogs, the shadow catalog BEGIN (0x9502) is not itself a catalog.
        /// The three catalogs sit at 0x9503 to 0x9505, and END is 0x9506.
        /// </summary>
        public const int  HSLAID_SHADOW_CATALOGS = 0x9501;

        public const int  HSLAID_SHADOW_CATALOG_BEGIN = 0x9502;

        public const int HSLAID_OUTER_SHADOW_CATALOG = 0x9503;

        public const int  HSLAID_INNER_SHADOW_CATALOG = 0x9504;

        public const int  HSLAID_PERSPECTIVE_CATALOG = 0x9505;

        public const int  HSLAID_SHADOW_CATALOG_END = 0x9506;

        /// <summary>
        /// The shadow start, the outer-shadow start and the first outer shadow share 0x9511. The
        /// outer shadows run from bottom-right to top-left, and the inner shadows list the same
        /// corners in the opposite order, so equal offsets give opposite corners.
        /// </summary>
        public const int  HSLAID_SHADOW_BEGIN = 0x9511;

        public const int  HSLAID_OUTER_SHADOW_BEGIN = 0x9511;

        public const int  HSLAID_BOTTOM_RIGHT_OUTER_SHADOW = 0x9511;

        public const int  HSLAID_BOTTOM_OUTER_SHADOW = 0x9512;

        public const int  HSLAID_BOTTOM_LEFT_OUTER_SHADOW = 0x9513;

        public const int  HSLAID_RIGHT_OUTER_SHADOW = 0x9514;

        public const int  HSLAID_CENTER_OUTER_SHADOW = 0x9515;

        public const int  HSLAID_LEFT_OUTER_SHADOW = 0x9516;

        public const int  HSLAID_TOP_RIGHT_OUTER_SHADOW = 0x9517;

        public const int  HSLAID_TOP_OUTER_SHADOW = 0x9518;

        public const int  HSLAID_TOP_LEFT_OUTER_SHADOW = 0x9519;

        /// <summary>
        /// Half-open: the nine outer shadows are 0x9511 to 0x9519. END equals the inner start and
        /// HSLAID_TOP_LEFT_INNER_SHADOW.
        /// </summary>
        public const int  HSLAID_OUTER_SHADOW_END = 0x951A;

        public const int  HSLAID_INNER_SHADOW_BEGIN = 0x951A;

        public const int  HSLAID_TOP_LEFT_INNER_SHADOW = 0x951A;

        public const int  HSLAID_TOP_INNER_SHADOW = 0x951B;

        public const int  HSLAID_TOP_RIGHT_INNER_SHADOW = 0x951C;

        public const int  HSLAID_LEFT_INNER_SHADOW = 0x951D;

        public const int  HSLAID_CENTER_INNER_SHADOW = 0x951E;

        public const int  HSLAID_RIGHT_INNER_SHADOW = 0x951F;

        public const int  HSLAID_BOTTOM_LEFT_INNER_SHADOW = 0x9520;

        public const int  HSLAID_BOTTOM_INNER_SHADOW = 0x9521;

        public const int  HSLAID_BOTTOM_RIGHT_INNER_SHADOW = 0x9522;

        /// <summary>
        /// The inner shadows are nine values, 0x951A to 0x9522. END also opens the perspective
        /// range at 0x9523.
        /// </summary>
        public const int  HSLAID_INNER_SHADOW_END = 0x9523;

        public const int  HSLAID_PERSPECTIVE_BEGIN = 0x9523;

        public const int  HSLAID_TOP_LEFT_PERSPECTIVE = 0x9523;

        public const int  HSLAID_TOP_RIGHT_PERSPECTIVE = 0x9524;

        public const int HSLAID_BOTTOM_PERSPECTIVE = 0x9525;

        public const int  HSLAID_BOTTOM_LEFT_PERSPECTIVE = 0x9526;

        public const int  HSLAID_BOTTOM_RIGHT_PERSPECTIVE = 0x9527;

        /// <summary>
        /// The five perspectives are 0x9523 to 0x9527, and END is 0x9528. HSLAID_SHADOW_END is one
        /// further, at 0x9529, so 0x9528 belongs to no shadow sub-range.
        /// </summary>
        public const int  HSLAID_PERSPECTIVE_END = 0x9528;

        public const int  HSLAID_SHADOW_END = 0x9529;

        public const int  HSLAID_GLOW_CATALOG = 0x952A;

        public const int  HSLAID_GLOW_CATALOG_BEGIN = 0x952B;

        public const int  HSLAID_GLOW_EFFECT_CATALOG = 0x952C;

        public const int  HSLAID_GLOW_CATALOG_END = 0x952D;

        /// <summary>
        /// The 24 glow IDs (0x952E to 0x9545) are six colours for each of four sizes, grouped by
        /// size. COLORc at size step s is 0x952E + 6s + (c - 1); for example COLOR3_POINT11 is
        /// 0x952E + 12 + 2 = 0x953C.
        /// </summary>
        public const int  HSLAID_GLOW_BEGIN = 0x952E;

        public const int  HSLAID_COLOR1_POINT5_GLOW = 0x952E;

        public const int  HSLAID_COLOR2_POINT5_GLOW = 0x952F;

        public const int  HSLAID_COLOR3_POINT5_GLOW = 0x9530;

        public const int  HSLAID_COLOR4_POINT5_GLOW = 0x9531;

        public const int  HSLAID_COLOR5_POINT5_GLOW = 0x9532;

        public const int  HSLAID_COLOR6_POINT5_GLOW = 0x9533;

        public const int  HSLAID_COLOR1_POINT8_GLOW = 0x9534;

        public const int  HSLAID_COLOR2_POINT8_GLOW = 0x9535;

        public const int  HSLAID_COLOR3_POINT8_GLOW = 0x9536;

        public const int  HSLAID_COLOR4_POINT8_GLOW = 0x9537;

        public const int  HSLAID_COLOR5_POINT8_GLOW = 0x9538;

        public const int  HSLAID_COLOR6_POINT8_GLOW = 0x9539;

        public const int HSLAID_COLOR1_POINT11_GLOW = 0x953A;

        public const int  HSLAID_COLOR2_POINT11_GLOW = 0x953B;

        public const int  HSLAID_COLOR3_POINT11_GLOW = 0x953C;

        public const int  HSLAID_COLOR4_POINT11_GLOW = 0x953D;

        public const int  HSLAID_COLOR5_POINT11_GLOW = 0x953E;

        public const int  HSLAID_COLOR6_POINT11_GLOW = 0x953F;

        public const int  HSLAID_COLOR1_POINT18_GLOW = 0x9540;

        public const int  HSLAID_COLOR2_POINT18_GLOW = 0x9541;

        public const int  HSLAID_COLOR3_POINT18_GLOW = 0x9542;

        public const int  HSLAID_COLOR4_POINT18_GLOW = 0x9543;

        public const int  HSLAID_COLOR5_POINT18_GLOW = 0x9544;

        public const int  HSLAID_COLOR6_POINT18_GLOW = 0x9545;

        public const int  HSLAID_GLOW_END = 0x9546;

        public const int  HSLAID_SOFTEDGE_CATALOG = 0x9547;

        public const int  HSLAID_SOFTEDGE_CATALOG_BEGIN = 0x9548;

        public const int  HSLAID_SOFTEDGE_EFFECT_CATALOG = 0x9549;

        public const int  HSLAID_SOFTEDGE_CATALOG_END = 0x954A;

        /// <summary>
        /// The six soft-edge IDs run from 0x954B to 0x9550, and END is one past them at 0x9551.
        /// </summary>
        public const int  HSLAID_SOFTEDGE_BEGIN = 0x954B;

        public const int  HSLAID_POINT1_SOFTEDGE = 0x954B;

        public const int  HSLAID_POINT2_SOFTEDGE = 0x954C;

        public const int  HSLAID_POINT5_SOFTEDGE = 0x954D;

        public const int  HSLAID_POINT10_SOFTEDGE = 0x954E;

        public const int  HSLAID_POINT25_SOFTEDGE = 0x954F;

        public const int  HSLAID_POINT50_SOFTEDGE = 0x9550;

        public const int  HSLAID_SOFTEDGE_END = 0x9551;

        public const int  HSLAID_REFLECTION_CATALOG = 0x9552;

        public const int  HSLAID_REFLECTION_CATALOG_BEGIN = 0x9553;

        public const int  HSLAID_REFLECTION_EFFECT_CATALOG = 0x9554;

        public const int  HSLAID_REFLECTION_CATALOG_END = 0x9555;

        /// <summary>
        /// The nine reflection types take 0x9556 to 0x955E, and END is 0x955F. TYPEn is 0x9555 + n.
        /// </summary>
        public const int  HSLAID_REFLECTION_BEGIN = 0x9556;

        public const int  HSLAID_TYPE1_REFLECTION = 0x9556;

        public const int  HSLAID_TYPE2_REFLECTION = 0x9557;

        public const int  HSLAID_TYPE3_REFLECTION = 0x9558;

        public const int  HSLAID_TYPE4_REFLECTION = 0x9559;

        public const int  HSLAID_TYPE5_REFLECTION = 0x955A;

        public const int  HSLAID_TYPE6_REFLECTION = 0x955B;

        public const int  HSLAID_TYPE7_REFLECTION = 0x955C;

        public const int HSLAID_TYPE8_REFLECTION = 0x955D;

        public const int  HSLAID_TYPE9_REFLECTION = 0x955E;

        public const int  HSLAID_REFLECTION_END = 0x955F;

        /// <summary>
        /// The border ID is 0x9701, and the range starts at TYPE1 (0x9702). TYPEn is 0x9701 + n, so
        /// TYPE28 is 0x9701 + 0x1C = 0x971D, and END (0x971E) is one past it.
        /// </summary>
        public const int  HSLAID_IMAGE_BORDER = 0x9701;

        public const int  HSLAID_IMAGE_BORDER_BEGIN = 0x9702;

        public const int  HSLAID_IMAGE_BORDER_TYPE1 = 0x9702;

        public const int  HSLAID_IMAGE_BORDER_TYPE2 = 0x9703;

        public const int  HSLAID_IMAGE_BORDER_TYPE3 = 0x9704;

        public const int  HSLAID_IMAGE_BORDER_TYPE4 = 0x9705;

        public const int  HSLAID_IMAGE_BORDER_TYPE5 = 0x9706;

        public const int  HSLAID_IMAGE_BORDER_TYPE6 = 0x9707;

        public const int  HSLAID_IMAGE_BORDER_TYPE7 = 0x9708;

        public const int  HSLAID_IMAGE_BORDER_TYPE8 = 0x9709;

        public const int  HSLAID_IMAGE_BORDER_TYPE9 = 0x970A;

        public const int  HSLAID_IMAGE_BORDER_TYPE10 = 0x970B;

        public const int  HSLAID_IMAGE_BORDER_TYPE11 = 0x970C;

        public const int  HSLAID_IMAGE_BORDER_TYPE12 = 0x970D;

        public const int HSLAID_IMAGE_BORDER_TYPE13 = 0x970E;

        public const int  HSLAID_IMAGE_BORDER_TYPE14 = 0x970F;

        public const int  HSLAID_IMAGE_BORDER_TYPE15 = 0x9710;

        public const int  HSLAID_IMAGE_BORDER_TYPE16 = 0x9711;

        public const int  HSLAID_IMAGE_BORDER_TYPE17 = 0x9712;

        public const int HSLAID_IMAGE_BORDER_TYPE18 = 0x9713;

        public const int HSLAID_IMAGE_BORDER_TYPE19 = 0x9714;

        public const int HSLAID_IMAGE_BORDER_TYPE20 = 0x9715;

        public const int  HSLAID_IMAGE_BORDER_TYPE21 = 0x9716;

        public const int  HSLAID_IMAGE_BORDER_TYPE22 = 0x9717;

        public const int  HSLAID_IMAGE_BORDER_TYPE23 = 0x9718;

        public const int  HSLAID_IMAGE_BORDER_TYPE24 = 0x9719;

        public const int  HSLAID_IMAGE_BORDER_TYPE25 = 0x971A;

        public const int HSLAID_IMAGE_BORDER_TYPE26 = 0x971B;

        public const int HSLAID_IMAGE_BORDER_TYPE27 = 0x971C;

        public const int  HSLAID_IMAGE_BORDER_TYPE28 = 0x971D;

        public const int HSLAID_IMAGE_BORDER_END = 0x971E;

        /// <summary>
        /// Two catalog-set IDs come before the catalog range: 0x9750 and 0x9751. The range BEGIN
        /// (0x9752) is not a catalog itself, the catalogs are 0x9753 to 0x9755, and END is 0x9756.
        /// </summary>
        public const int HSLAID_IMAGE_EFFECTS_CATALOGS_2013 = 0x9750;

        public const int HSLAID_IMAGE_EFFECTS_CATALOGS = 0x9751;

        public const int  HSLAID_IMAGE_EFFECTS_CATALOG_BEGIN = 0x9752;

        public const int HSLAID_COLOR_MODE_CATALOG = 0x9753;

        public const int HSLAID_DARK_CATALOG = 0x9754;

        public const int HSLAID_BRIGHT_CATALOG = 0x9755;

        public const int HSLAID_IMAGE_EFFECTS_CATALOG_END = 0x9756;

        public const int  HSLAID_TBOX_IMAGE_CROP_CATALOG = 0x9760;

        /// <summary>
        /// The image-effect range and the colour-mode sub-range share 0x9761. Only FADE (0x9762) is
        /// named inside colour mode, and the mode END is 0x9765.
        /// </summary>
        public const int HSLAID_IMAGE_EFFECTS_BEGIN = 0x9761;

        public const int HSLAID_COLOR_MODE_BEGIN = 0x9761;

        public const int HSLAID_FADE = 0x9762;

        public const int HSLAID_COLOR_MODE_END = 0x9765;

        /// <summary>
        /// The dark range starts at 0x9766, one past COLOR_MODE_END. Read half-open, colour mode
        /// covers 0x9761 to 0x9764, and 0x9765 falls in neither range.
        /// </summary>
        public const int HSLAID_DARK_BEGIN = 0x9766;

        public const int HSLAID_TYPE1_DARK = 0x9766;

        public const int HSLAID_TYPE2_DARK = 0x9767;

        public const int HSLAID_TYPE3_DARK = 0x9768;

        public const int HSLAID_TYPE4_DARK = 0x9769;

        public const int HSLAID_TYPE5_DARK = 0x976A;

        public const int HSLAID_TYPE6_DARK = 0x976B;

        public const int HSLAID_TYPE7_DARK = 0x976C;

        /// <summary>
        /// One past the seven dark types (0x9766 to 0x976C). Bright starts at 0x976E, so 0x976D
        /// lies between the ranges.
        /// </summary>
        public const int HSLAID_DARK_END = 0x976D;

        public const int HSLAID_BRIGHT_BEGIN = 0x976E;

        public const int HSLAID_TYPE1_BRIGHT = 0x976E;

        public const int HSLAID_TYPE2_BRIGHT = 0x976F;

        public const int HSLAID_TYPE3_BRIGHT = 0x9770;

        public const int HSLAID_TYPE4_BRIGHT = 0x9771;

        public const int HSLAID_TYPE5_BRIGHT = 0x9772;

        public const int HSLAID_TYPE6_BRIGHT = 0x9773;

        public const int HSLAID_TYPE7_BRIGHT = 0x9774;

        /// <summary>
        /// One past the seven bright types (0x976E to 0x9774). HSLAID_IMAGE_EFFECTS_END (0x9800)
        /// then closes the whole image-effect range one below HSLAID_STYLE_CATALOGS.
        /// </summary>
        public const int HSLAID_BRIGHT_END = 0x9775;

        public const int HSLAID_IMAGE_EFFECTS_END = 0x9800;

        /// <summary>
        /// The style catalog range starts at STYLE1_CATALOG (0x9802), holds six catalogs and ends
        /// one past them at 0x9808.
        /// </summary>
        public const int  HSLAID_STYLE_CATALOGS = 0x9801;

        public const int HSLAID_STYLE_CATALOG_BEGIN = 0x9802;

        public const int  HSLAID_STYLE1_CATALOG = 0x9802;

        public const int HSLAID_STYLE2_CATALOG = 0x9803;

        public const int HSLAID_STYLE3_CATALOG = 0x9804;

        public const int  HSLAID_STYLE4_CATALOG = 0x9805;

        public const int HSLAID_STYLE5_CATALOG = 0x9806;

        public const int  HSLAID_STYLE6_CATALOG = 0x9807;

        public const int  HSLAID_STYLE_CATALOG_END = 0x9808;

        /// <summary>
        /// Each of the six styles has DARK1 followed by ACCENT1 to ACCENT6, seven IDs, and each
        /// style's END is the next style's BEGIN. STYLEk_BEGIN = 0x9811 + 7(k - 1); for example
        /// STYLE4_BEGIN is 0x9811 + 21 = 0x9826.
        /// </summary>
        public const int HSLAID_STYLE_BEGIN = 0x9811;

        public const int HSLAID_STYLE1_BEGIN = 0x9811;

        public const int HSLAID_STYLE1_DARK1 = 0x9811;

        public const int HSLAID_STYLE1_ACCENT1 = 0x9812;

        public const int HSLAID_STYLE1_ACCENT2 = 0x9813;

        public const int HSLAID_STYLE1_ACCENT3 = 0x9814;

        public const int HSLAID_STYLE1_ACCENT4 = 0x9815;

        public const int HSLAID_STYLE1_ACCENT5 = 0x9816;

        public const int HSLAID_STYLE1_ACCENT6 = 0x9817;

        public const int HSLAID_STYLE1_END = 0x9818;

        public const int HSLAID_STYLE2_BEGIN = 0x9818;

        public const int HSLAID_STYLE2_DARK1 = 0x9818;

        public const int HSLAID_STYLE2_ACCENT1 = 0x9819;

        public const int HSLAID_STYLE2_ACCENT2 = 0x981A;

        public const int HSLAID_STYLE2_ACCENT3 = 0x981B;

        public const int HSLAID_STYLE2_ACCENT4 = 0x981C;

        public const int HSLAID_STYLE2_ACCENT5 = 0x981D;

        public const int HSLAID_STYLE2_ACCENT6 = 0x981E;

        public const int HSLAID_STYLE2_END = 0x981F;

        public const int HSLAID_STYLE3_BEGIN = 0x981F;

        public const int HSLAID_STYLE3_DARK1 = 0x981F;

        public const int HSLAID_STYLE3_ACCENT1 = 0x9820;

        public const int HSLAID_STYLE3_ACCENT2 = 0x9821;

        public const int HSLAID_STYLE3_ACCENT3 = 0x9822;

        public const int HSLAID_STYLE3_ACCENT4 = 0x9823;

        public const int HSLAID_STYLE3_ACCENT5 = 0x9824;

        public const int HSLAID_STYLE3_ACCENT6 = 0x9825;

        public const int HSLAID_STYLE3_END = 0x9826;

        public const int HSLAID_STYLE4_BEGIN = 0x9826;

        public const int HSLAID_STYLE4_DARK1 = 0x9826;

        public const int HSLAID_STYLE4_ACCENT1 = 0x9827;

        public const int HSLAID_STYLE4_ACCENT2 = 0x9828;

        public const int HSLAID_STYLE4_ACCENT3 = 0x9829;

        public const int HSLAID_STYLE4_ACCENT4 = 0x982A;

        public const int HSLAID_STYLE4_ACCENT5 = 0x982B;

        public const int HSLAID_STYLE4_ACCENT6 = 0x982C;

        public const int HSLAID_STYLE4_END = 0x982D;

        public const int HSLAID_STYLE5_BEGIN = 0x982D;

        public const int HSLAID_STYLE5_DARK1 = 0x982D;

        public const int HSLAID_STYLE5_ACCENT1 = 0x982E;

        public const int HSLAID_STYLE5_ACCENT2 = 0x982F;

        public const int HSLAID_STYLE5_ACCENT3 = 0x9830;

        public const int HSLAID_STYLE5_ACCENT4 = 0x9831;

        public const int HSLAID_STYLE5_ACCENT5 = 0x9832;

        public const int HSLAID_STYLE5_ACCENT6 = 0x9833;

        public const int HSLAID_STYLE5_END = 0x9834;

        public const int HSLAID_STYLE6_BEGIN = 0x9834;

        public const int HSLAID_STYLE6_DARK1 = 0x9834;

        public const int HSLAID_STYLE6_ACCENT1 = 0x9835;

        public const int HSLAID_STYLE6_ACCENT2 = 0x9836;

        public const int HSLAID_STYLE6_ACCENT3 = 0x9837;

        public const int HSLAID_STYLE6_ACCENT4 = 0x9838;

        public const int HSLAID_STYLE6_ACCENT5 = 0x9839;
        /// <summary>
        /// The last style member: 0x9811 + 35 + 6 = 0x983A. The next line's END (0x983B) is one
        /// past it, and HSLAID_STYLE_END (0x9900) encloses all six styles.
        /// </summary>
        public const int HSLAID_STYLE6_ACCENT6 = 0x983A;
        public const int HSLAID_STYLE6_END = 0x983B;

        public const int HSLAID_STYLE_END = 0x9900;


        /// <summary>
        /// Inclusive end of the shape-engine band. 0x9FFF + 1 is 0xA000, the first COMMON value and
        /// HSLAID_HELP.
        /// </summary>
        public const int HSLAID_SHAPE_ENGINE_END = 0x9FFF;

        /// <summary>
        /// The control-key IDs fill 0xC000 to 0xC005. They lie in HNCAID_BASE..HNCAID_BASE_END but
        /// above HNCAID_COMMONAPP_END (0xBFFF).
        /// </summary>
        public const int HSLAID_CTRL_LEFT = 0xC000;

        public const int HSLAID_CTRL_RIGHT = 0xC001;

        public const int  HSLAID_CTRL_UP = 0xC002;

        public const int HSLAID_CTRL_DOWN = 0xC003;

        public const int HSLAID_TAB = 0xC004;

        public const int HSLAID_SHIFT_TAB = 0xC005;

        /// <summary>
        /// The toolbox-tab range runs from 0x5A20 to 0x5AFF inclusive, 224 values. Its BEGIN has no
        /// tab of its own, and the tabs start at 0x5A21.
        /// </summary>
        public const int BEGIN_TOOLBOXTAB_ID = 0x5A20;

        public const int END_TOOLBOXTAB_ID = 0x5AFF;

        /// <summary>
        /// The main tabs run from file to slide show at 0x5A21 to 0x5A29, then tool jumps to
        /// 0x5A30. The six values 0x5A2A to 0x5A2F are unnamed.
        /// </summary>
        public const int HSLAID_TBOXTAB_FILE = 0x5A21;

        public const int HSLAID_TBOXTAB_EDIT = 0x5A22;

        public const int HSLAID_TBOXTAB_VIEW = 0x5A23;

        public const int HSLAID_TBOXTAB_INSERT = 0x5A24;

        public const int HSLAID_TBOXTAB_FORM = 0x5A25;

        public const int HSLAID_TBOXTAB_ANIMATION = 0x5A26;

        public const int HSLAID_TBOXTAB_NEW_ANIMATION = 0x5A27;

        public const int  HSLAID_TBOXTAB_TRANSITION = 0x5A28;

        public const int HSLAID_TBOXTAB_SLIDESHOW = 0x5A29;

        public const int HSLAID_TBOXTAB_TOOL = 0x5A30;

        /// <summary>
        /// 0x5A31 is 0x100 below HNCAID_TOOLBOXTAB_HELP (0x5B31), so the two help-tab names do not
        /// compare equal.
        /// </summary>
        public const int  HSLAID_TBOXTAB_HELP = 0x5A31;

        public const int HSLAID_TBOXTAB_MASTERPAGE = 0x5A32;

        public const int HSLAID_TBOXTAB_HANDOUTMASTER = 0x5A33;

        public const int HSLAID_TBOXTAB_NOTEMASTER = 0x5A34;

        public const int HSLAID_TBOXTAB_PREVIEW = 0x5A35;

        /// <summary>
        /// After the preview tab (0x5A35), 0x5A36 to 0x5A40 are unnamed. The object tabs start at
        /// 0x5A41.
        /// </summary>
        public const int HSLAID_TBOXTAB_TABLE = 0x5A41;

        public const int  HSLAID_TBOXTAB_SHAPEOBJECT = 0x5A42;

        public const int  HSLAID_TBOXTAB_PICTURE = 0x5A43;

        public const int  HSLAID_TBOXTAB_WORDSHOP = 0x5A44;

        public const int  HSLAID_TBOXTAB_MEDIA = 0x5A45;

        /// <summary>
        /// The audio tab and the next chart tab share 0x5A46. The double-underscore chart names
        /// then take 0x5A47 and 0x5A48.
        /// </summary>
        public const int  HSLAID_TBOXTAB_AUDIO = 0x5A46;

        public const int HSLAID_TBOXTAB_CHART = 0x5A46;

        public const int HSLAID_TBOXTAB__CHART = 0x5A47;

        public const int HSLAID_TBOXTAB__CHART_DESIGN = 0x5A48;

        /// <summary>
        /// Nine tab IDs run from 0x5A51 to 0x5A59. The 0x5A70 to 0x5A78 set further down lists the
        /// same nine tabs in the same order, 0x1F higher (0x5A51 + 0x1F = 0x5A70).
        /// </summary>
        public const int HSLAID_TBOXTAB_MSO2010_FILE_USA = 0x5A51;

        public const int HSLAID_TBOXTAB_MSO2010_HOME_USA = 0x5A52;

        public const int  HSLAID_TBOXTAB_MSO2010_INSERT_USA = 0x5A53;

        public const int  HSLAID_TBOXTAB_MSO2010_DESIGN_USA = 0x5A54;

        public const int  HSLAID_TBOXTAB_MSO2010_TRANSITION_USA = 0x5A55;

        public const int  HSLAID_TBOXTAB_MSO2010_ANIMATIONS_USA = 0x5A56;

        public const int  HSLAID_TBOXTAB_MSO2010_SLIDESHOW_USA = 0x5A57;

        public const int  HSLAID_TBOXTAB_MSO2010_REVIEW_USA = 0x5A58;

        public const int  HSLAID_TBOXTAB_MSO2010_VIEW_USA = 0x5A59;

        /// <summary>
        /// Eight _USA tab IDs at 0x5A60 to 0x5A67 follow the order of the main tabs: file, edit,
        /// view, insert, form, animation, slide show, tool. They have no counterparts for the
        /// new-animation and transition tabs.
        /// </summary>
        public const int HSLAID_TBOXTAB_FILE_USA = 0x5A60;

        public const int HSLAID_TBOXTAB_EDIT_USA = 0x5A61;

        public const int HSLAID_TBOXTAB_VIEW_USA = 0x5A62;

        public const int HSLAID_TBOXTAB_INSERT_USA = 0x5A63;

        public const int HSLAID_TBOXTAB_FORM_USA = 0x5A64;

        public const int HSLAID_TBOXTAB_ANIMATION_USA = 0x5A65;

        public const int HSLAID_TBOXTAB_SLIDESHOW_USA = 0x5A66;

        public const int HSLAID_TBOXTAB_TOOL_USA = 0x5A67;

        public const int HSLAID_TBOXTAB_MSO2010_FILE = 0x5A70;

        public const int HSLAID_TBOXTAB_MSO2010_HOME = 0x5A71;

        public const int HSLAID_TBOXTAB_MSO2010_INSERT = 0x5A72;

        public const int HSLAID_TBOXTAB_MSO2010_DESIGN = 0x5A73;

        public const int  HSLAID_TBOXTAB_MSO2010_TRANSITIONS= 0x5A74;

        public const int HSLAID_TBOXTAB_MSO2010_ANIMATIONS = 0x5A75;

        public const int  HSLAID_TBOXTAB_MSO2010_SLIDESHOW = 0x5A76;

        public const int  HSLAID_TBOXTAB_MSO2010_REVIEW = 0x5A77;

        public const int  HSLAID_TBOXTAB_MSO2010_VIEW = 0x5A78;


        #endregion

        #region AddOn DLL 입장에서의 Command ID Interface

        /// <summary>
        /// Same bounds as HNCAID_ADDON_START/END and HNCAID_ADDONDLL_START/END, 0xDB00 to 0xDBFF,
        /// which is 256 values inside the 0x8000 to 0xDFFF scheme.
        /// </summary>
        public const int HSLAID_ADDON_START = 0xDB00;

        public const int HSLAID_ADDON_END = 0xDBFF;


        #endregion

    }
}
