/*
 * Declares named integer identifiers as public const fields of one static class and nothing else:
 * there are no methods, no shared state and no call order, so callers can only compare or switch
 * on the values. The constants fall into numeric blocks that are not listed in sorted order, and
 * several blocks carry START/END, BEGIN/END or FIRST/LAST markers, some of which share a value
 * with the first or last member. A number of names repeat another constant's value, often an
 * HNCAID_ value reused under an HWPAID_ name, and three offset constants equal the distance
 * between parallel runs of toolbox tab identifiers. Every literal has at most four hex digits, so
 * each value fits in 16 unsigned bits. Because the fields are const, the compiler copies each
 * value into the code that uses it, so a changed value reaches another assembly only when that
 * assembly is rebuilt.
 */
namespace Hwp.Dlg
{
    /// <summary>
    /// Holds only constants, so there is nothing to construct or call; a new identifier is added by
    /// declaring another field, and because values are not kept in order and some are already taken
    /// twice, the whole class has to be searched for a candidate value before it is used.
    /// </summary>
    public static class HwpAID
    {
        /// <summary>
        /// Lower bound of the common block that runs to HNCAID_COMMON_END: 0xa000 through 0xafff is
        /// 40960 to 45055 in decimal, 4096 values in all. The first common identifier,
        /// HNCAID_HELP_CONTENTS, has the same value 0xa000, so an inclusive test starting here
        /// accepts it.
        /// </summary>
        public const int HNCAID_COMMON_START = 0xa000;

        /// <summary>
        /// 0xafff is the last value before HNCAID_COMMONAPP_START at 0xb000, so the two blocks
        /// touch without overlapping; the add-on workspace range 0xac00–0xacff declared further
        /// down lies wholly inside this block.
        /// </summary>
        public const int HNCAID_COMMON_END = 0xafff;

        /// <summary>
        /// Second block directly after the common one, 0xb000 through 0xbfff, again 4096 values; no
        /// other constant in this class takes a value inside it.
        /// </summary>
        public const int HNCAID_COMMONAPP_START = 0xb000;

        public const int HNCAID_COMMONAPP_END = 0xbfff;

        /// <summary>
        /// Same value as HNCAID_COMMON_START, and HWPAID_HELP_CONTENTS further down repeats 0xa000
        /// again, so all three names compare equal.
        /// </summary>
        public const int HNCAID_HELP_CONTENTS = 0xa000;

        /// <summary>
        /// This and the identifiers through HNCAID_INSERT_CLIPBOARD_PROPERTY_DLG run one apart from
        /// 0xa001 to 0xa009; several of them reappear later under HWPAID_ names with unchanged
        /// values, for example HWPAID_SEARCHADDRESS is also 0xa001.
        /// </summary>
        public const int HNCAID_SEARCHADDRESS = 0xa001;

        public const int HNCAID_CHANGEROME = 0xa002;

        public const int HNCAID_GETROME_STRING = 0xa003;

        public const int HNCAID_CHANGEROME_STRING = 0xa004;

        public const int HNCAID_CHANGEROMEUSER = 0xa005;

        public const int HNCAID_CHANGEROMEUSER_INSERT = 0xa006;

        public const int HNCAID_INSERT_PICTURE_PROPERTY_DLG = 0xa007;

        public const int HNCAID_INSERT_CLIPART_PROPERTY_DLG = 0xa008;

        public const int HNCAID_INSERT_CLIPBOARD_PROPERTY_DLG = 0xa009;

        /// <summary>
        /// Resumes at 0xa00c, leaving 0xa00a and 0xa00b without a name.
        /// HWPAID_INSERT_SCREENTSHOT_IMAGE and HWPAID_INSERT_SCAN_IMAGE later reuse 0xA00c and
        /// 0xA00d; hex digits are case-insensitive in C#, so 0xA00c and 0xa00c are the same number.
        /// </summary>
        public const int HNCAID_INSERT_SCREENTSHOT_IMAGE = 0xa00c;

        public const int HNCAID_INSERT_SCAN_IMAGE = 0xa00d;

        /// <summary>
        /// The next run starts at 0xa020 and goes up to 0xa02d with only 0xa027 unnamed; every
        /// value in it still lies inside HNCAID_COMMON_START..HNCAID_COMMON_END.
        /// </summary>
        public const int HNCAID_NETFFICE_MANAGE_ACCOUNT = 0xa020;

        public const int HNCAID_CHANGE_GLOBAL_SETTING = 0xa021;

        public const int HNCAID_CALL_EZPHOTOLITE = 0xa022;

        public const int HNCAID_CALL_PDFCONVERTER = 0xa023;

        public const int HNCAID_DOCUMENT_SECURITY = 0xa024;

        /// <summary>
        /// Declared ahead of the 0xa025 constant below it although its own value is one higher;
        /// declaration order and numeric order differ in many places in this class, so neighbors in
        /// the source are not neighbors by value.
        /// </summary>
        public const int HNCAID_HANCOMASSET = 0xa026;

        public const int HNCAID_HANCOMSIGN = 0xa025;

        public const int HNCAID_RECENTFILE_LIST = 0xa028;

        public const int HNCAID_LAUNCHER_NETFFICE_OPEN = 0xa029;

        public const int HNCAID_LAUNCHER_NETFFICE_SAVE = 0xa02a;

        public const int HNCAID_LAUNCHER_NEW = 0xa02b;

        public const int HNCAID_LAUNCHER_CONTENT_DOWNLOAD = 0xa02c;

        /// <summary>
        /// Highest value of the 0xa02x run. HWPAID_START_LAUNCHER repeats 0xa02d, so the two names
        /// compare equal, and a single switch cannot list both as case labels because the compiler
        /// rejects duplicate case values.
        /// </summary>
        public const int HNCAID_START_LAUNCHER = 0xa02d;

        /// <summary>
        /// Opens a block of 256 values, 0x5B00 through 0x5BFF (23296 to 23551 decimal). Its first
        /// member, HNCAID_LEFT_TABFRAME_WSPUSHPINBTN, has the same value 0x5B00, so the bound is
        /// inclusive.
        /// </summary>
        public const int HNCAIC_OFFICE_FRAME_ACTID_BEGIN = 0x5B00;

        /// <summary>
        /// Evaluated at compile time as 0x5C00 - 1 = 0x5BFF, the last value before 0x5C00, so the
        /// bound reads as inclusive and the block is exactly 0x100 values wide.
        /// </summary>
        public const int HNCAIC_OFFICE_FRAME_ACTID_END = 0x5C00-1;

        /// <summary>
        /// The six frame-button identifiers run 0x5B00 to 0x5B05, the left frame's three buttons
        /// first and the right frame's three in the same order, so each RIGHT_ value is its LEFT_
        /// counterpart plus 3; for the fold buttons 0x5B02 + 3 = 0x5B05.
        /// </summary>
        public const int HNCAID_LEFT_TABFRAME_WSPUSHPINBTN = 0x5B00;

        public const int HNCAID_LEFT_TABFRAME_TABPUSHPINBTN = 0x5B01;

        public const int HNCAID_LEFT_TABFRAME_FOLDBTN = 0x5B02;

        public const int HNCAID_RIGHT_TABFRAME_WSPUSHPINBTN = 0x5B03;

        public const int HNCAID_RIGHT_TABFRAME_TABPUSHPINBTN = 0x5B04;

        public const int HNCAID_RIGHT_TABFRAME_FOLDBTN = 0x5B05;

        /// <summary>
        /// Skips 0x5B06, which no constant in this class uses.
        /// </summary>
        public const int HNCAID_FORMAT_TOOLBAR_FOLDBTN = 0x5B07;

        /// <summary>
        /// HWPAID_TAB_CLOSE is declared later with 0x5B08 as well, so both names identify the same
        /// value.
        /// </summary>
        public const int HNCAID_TAB_CLOSE = 0x5b08;

        /// <summary>
        /// Lies outside the 0x5B00–0x5BFF frame block although it is declared among its members:
        /// 0x5db0 is above HNCAIC_OFFICE_FRAME_ACTID_END, so a range test against that block
        /// returns false for this constant and the next one. HWPAID_RECENTFILE_EMPTY, declared
        /// further down, has the different value 0xd329.
        /// </summary>
        public const int HNCAID_RECENTFILE_EMPTY = 0x5db0;

        public const int HNCAID_RECENTFILE_NOTEXIST_DEL = 0x5db1;

        /// <summary>
        /// The four arrange identifiers 0x5B12 to 0x5B15 are back inside the frame block, and
        /// HWPAID_WINDOW_ALIGN_TILE_HORZ, HWPAID_WINDOW_ALIGN_TILE_VERT,
        /// HWPAID_WINDOW_ALIGN_CASCADE and HWPAID_WINDOW_MINIMIZE_ALL reuse exactly these four
        /// values in this order.
        /// </summary>
        public const int HNCAID_WINDOW_ARRANGE_HORZ = 0x5B12;

        public const int HNCAID_WINDOW_ARRANGE_VERT = 0x5B13;

        public const int HNCAID_WINDOW_ARRANGE_CASCADE = 0x5B14;

        public const int HNCAID_WINDOW_ARRANGE_ICON = 0x5B15;

        /// <summary>
        /// Brackets 256 values, 0xac00 through 0xacff (44032 to 44287), inside the common block; no
        /// named constant in this class falls between the two bounds.
        /// </summary>
        public const int HNCAID_ADDONDLL_WORKSPACE_START = 0xac00;

        public const int HNCAID_ADDONDLL_WORKSPACE_END = 0xacff;

        /// <summary>
        /// First HWPAID_ identifier. File-related identifiers appear both in the 0xd0xx range and
        /// in the 0x80xx–0x81xx range, and within 0xd0xx they are not declared in value order
        /// (HWPAID_FILE_NEW_TAB at 0xd001 is declared after 0xd019).
        /// </summary>
        public const int HWPAID_FILE_NEW = 0xd000;

        /// <summary>
        /// This run continues from 0xd011 to 0xd019, where 0xd017 is taken by
        /// HWPAID_OFFICEVIEWER_FILE_OPEN declared much later; 0xd010, just below it, is
        /// HWPAID_FILE_TEMPLATE.
        /// </summary>
        public const int HWPAID_FILE_NEW_COMPAT_NONE = 0xd011;

        public const int HWPAID_FILE_NEW_COMPAT_HWP70 = 0xd012;

        public const int HWPAID_FILE_NEW_COMPAT_WORD = 0xd013;

        public const int HWPAID_FILE_NEW_HNEXEL = 0xd014;

        public const int HWPAID_FILE_NEW_HSLIDE = 0xd015;

        public const int HWPAID_FILE_NEW_2007 = 0xd016;

        public const int HWPAID_FILE_NEW_HWORD = 0xd018;

        public const int HWPAID_FILE_NEW_ODTEDITOR = 0xd019;

        /// <summary>
        /// Takes the slot right after HWPAID_FILE_NEW; 0xd002 has no name, and 0xd003–0xd00f are
        /// taken by frame and workspace identifiers declared below.
        /// </summary>
        public const int HWPAID_FILE_NEW_TAB = 0xd001;

        public const int HWPAID_FILE_TEMPLATE = 0xd010;

        /// <summary>
        /// Open-related values start at 0xd020 with 0xd021 and 0xd022 next, while 0xd029, 0xd02a
        /// and 0xd02c–0xd02f are used by the open, save-as, share and path identifiers declared
        /// around it.
        /// </summary>
        public const int HWPAID_FILE_OPEN = 0xd020;

        public const int HWPAID_FILE_OPEN_MRU = 0xd021;

        public const int HWPAID_FILE_OPEN_EX = 0xd022;

        /// <summary>
        /// Outside the 0xd02x run: 0xd222 sits next to HWPAID_FILE_OLE_CLOSE (0xd223) and
        /// HWPAID_EDIT_EASYFIND_STRING (0xd224), which are declared elsewhere.
        /// </summary>
        public const int HWPAID_FRAME_FILE_OPEN = 0xd222;

        /// <summary>
        /// Its value 0xd27b lies among the 0xd2xx identifiers, between
        /// HWPAID_MENUEX_PICTURE_EFFECTS (0xd276) and the 0xd280 column presets, not among the file
        /// identifiers it is declared with.
        /// </summary>
        public const int HWPAID_IMPORT_CHARACTERS_FROM_PICTURE = 0xd27b;

        public const int HWPAID_FILE_OPEN_MELLEVAN = 0xd02a;

        public const int HWPAID_FILE_SAVE_AS_MELLEVAN = 0xd029;

        public const int HWPAID_FILE_SAVE_AS_COPR = 0xd02c;

        public const int HWPAID_FILE_OPEN_COPR = 0xd02d;

        public const int HWPAID_FILE_SHARE_COPR = 0xd02e;

        /// <summary>
        /// By value it belongs to the 0xd0f0–0xd0ff run, between HWPAID_FILE_SAVE_S_EX at 0xd0fc
        /// and HWPAID_FILE_SAVE_AS_TEMP at 0xd0fe, even though it is declared here.
        /// </summary>
        public const int HWPAID_FILE_OPEN_PDF = 0xd0fd;

        /// <summary>
        /// 0xd030 through 0xd033 hold this identifier and the three declared after it; the next
        /// file values resume at 0xd040.
        /// </summary>
        public const int HWPAID_FILE_CLOSE = 0xd030;

        public const int HWPAID_FILE_OPEN_NETFFICE = 0xd031;

        public const int HWPAID_FILE_SAVE_AS_NETFFICE = 0xd032;

        public const int HWPAID_FILE_SAVE_NETFFICE = 0xd033;

        /// <summary>
        /// Alias of HNCAID_TAB_CLOSE: 0x5B08 lies in the HNCAIC_OFFICE_FRAME block, not among the
        /// 0xd0xx values declared around it.
        /// </summary>
        public const int HWPAID_TAB_CLOSE = 0x5B08;

        /// <summary>
        /// The four per-side close identifiers take 0xd003 to 0xd006 in the order top, bottom,
        /// left, right, and HWPAID_ALL_TABFRAME_CLOSE takes 0xd00f. The menu buttons at
        /// 0xd00b–0xd00e use the order top, left, bottom, right, so a close value and the matching
        /// menu-button value are not a fixed distance apart.
        /// </summary>
        public const int HWPAID_TOP_TABFRAME_CLOSE = 0xd003;

        public const int HWPAID_BOTTOM_TABFRAME_CLOSE = 0xd004;

        public const int HWPAID_LEFT_TABFRAME_CLOSE = 0xd005;

        public const int HWPAID_RIGHT_TABFRAME_CLOSE = 0xd006;

        public const int HWPAID_ALL_TABFRAME_CLOSE = 0xd00f;

        public const int HWPAID_RECENT_FILELIST = 0xd007;

        /// <summary>
        /// Repeats HNCAID_START_LAUNCHER; since 0xa02d is in the common block, this HWPAID_ name
        /// passes an HNCAID_COMMON_START..HNCAID_COMMON_END range test.
        /// </summary>
        public const int HWPAID_START_LAUNCHER = 0xa02d;

        /// <summary>
        /// Differs from HNCAID_WORKSPACE_LIST (0x5E20) despite the shared suffix, as do the HWPAID_
        /// and HNCAID_ show-workspace identifiers; the names alone do not tell which
        /// HWPAID_/HNCAID_ pairs share a value.
        /// </summary>
        public const int HWPAID_WORKSPACE_LIST = 0xd008;

        public const int HWPAID_SHOW_FLOAT_TABFRAME = 0xd009;

        public const int HWPAID_WORKSPACE_SET_VIEW = 0xd00a;

        public const int HWPAID_TOP_TABFRAME_MENUBTN = 0xd00b;

        public const int HWPAID_LEFT_TABFRAME_MENUBTN = 0xd00c;

        public const int HWPAID_BOTTOM_TABFRAME_MENUBTN = 0xd00d;

        public const int HWPAID_RIGHT_TABFRAME_MENUBTN = 0xd00e;

        public const int HWPAID_OFFICEVIEWER_FILE_OPEN = 0xd017;

        /// <summary>
        /// The four side identifiers take 0xd040 to 0xd043 in the order top, left, bottom, right,
        /// the same order as HNCAID_SHOW_TOP_WORKSPACE through HNCAID_SHOW_RIGHT_WORKSPACE at
        /// 0x5E23–0x5E26, so each HWPAID_ value is its HNCAID_ counterpart plus 0xd040 - 0x5E23 =
        /// 0x721D.
        /// </summary>
        public const int HWPAID_SHOW_TOP_WORKSPACE = 0xd040;

        public const int HWPAID_SHOW_LEFT_WORKSPACE = 0xd041;

        public const int HWPAID_SHOW_BOTTOM_WORKSPACE = 0xd042;

        public const int HWPAID_SHOW_RIGHT_WORKSPACE = 0xd043;

        /// <summary>
        /// Every value from 0xd0d0 to 0xd0dc is used, mostly by save identifiers, but
        /// HWPAID_FILE_PREVIEW at 0xd0d4 and HWPAID_OPEN_WINDOW_LIST at 0xd0d8 also sit in this
        /// run, so it is not limited to quitting and saving.
        /// </summary>
        public const int HWPAID_FILE_QUIT = 0xd0d0;

        public const int HWPAID_FILE_OLE_CLOSE = 0xd223;

        public const int HWPAID_FILE_OPEN_PATH = 0xd02f;

        /// <summary>
        /// The _S variants are not a fixed offset from their plain forms: FILE_SAVE 0xd0d1 pairs
        /// with FILE_SAVE_S 0xd0d9 (+8) and FILE_SAVE_AS 0xd0d2 with FILE_SAVE_AS_S 0xd0da (+8),
        /// but FILE_SAVE_BLOCK 0xd0d5 pairs with FILE_SAVE_BLOCK_S 0xd0dc (+7).
        /// </summary>
        public const int HWPAID_FILE_SAVE = 0xd0d1;

        public const int HWPAID_FILE_SAVE_S = 0xd0d9;

        public const int HWPAID_FILE_SAVE_AS = 0xd0d2;

        public const int HWPAID_FILE_SAVE_AS_S = 0xd0da;

        public const int HWPAID_FILE_SAVE_AS_X = 0xd0db;

        public const int HWPAID_FILE_SAVE_EXEC = 0xd0d3;

        public const int HWPAID_FILE_SAVE_BLOCK = 0xd0d5;

        public const int HWPAID_FILE_SAVE_BLOCK_S = 0xd0dc;

        public const int HWPAID_FILE_SAVE_AS_GVA = 0xd0d6;

        public const int HWPAID_FILE_SAVE_AS_HWP97 = 0xd0d7;

        public const int HWPAID_OPEN_WINDOW_LIST = 0xd0d8;

        /// <summary>
        /// Six consecutive tab identifiers, 0xd0e4 to 0xd0e9; 0xd0dd to 0xd0e3 carry no name.
        /// </summary>
        public const int HWPAID_SHOW_ATTRIBUTE_TAB = 0xd0e4;

        public const int HWPAID_SHOW_SCRIPT_TAB = 0xd0e5;

        public const int HWPAID_SHOW_NLP_TAB = 0xd0e6;

        public const int HWPAID_SHOW_OUTLINE_TAB = 0xd0e7;

        public const int HWPAID_SHOW_DISTANT_TAB = 0xd0e8;

        public const int HWPAID_SHOW_OFFICETALK_TAB = 0xd0e9;

        /// <summary>
        /// Starts a run in which every value from 0xd0f0 to 0xd0ff is used, including
        /// HWPAID_FILE_OPEN_PDF (0xd0fd) declared earlier; 0xd0ff is the last of them.
        /// </summary>
        public const int HWPAID_FILE_LOAD_SCHEMA = 0xd0f0;

        public const int HWPAID_FILE_OPEN_XML_DOC = 0xd0f1;

        public const int HWPAID_FILE_SAVE_XML_DOC = 0xd0f2;

        public const int HWPAID_FILE_SAVE_AS_DRM = 0xd0f3;

        public const int HWPAID_MASTERPAGE_WSITEM_ONOFF = 0xd0f4;

        public const int HWPAID_FILE_SAVE_AS_DAISY_XML = 0xd0f5;

        public const int HWPAID_IMPORT_DAISY_STYLE = 0xd0f6;

        public const int HWPAID_VALIDATE_DAISY_XML = 0xd0f7;

        public const int HWPAID_FILE_SAVE_AS_IMAGE = 0xd0f8;

        public const int HWPAID_FILE_SAVE_AS_IMAGE_OPTION = 0xd0f9;

        public const int HWPAID_FILE_SAVE_AS_PDF = 0xd0fa;

        public const int HWPAID_FILE_SAVE_AS_MOBILE_OPTIMIZED = 0xd0fb;

        public const int HWPAID_FILE_SAVE_S_EX = 0xd0fc;

        public const int HWPAID_FILE_SAVE_AS_TEMP = 0xd0fe;

        public const int HWPAID_SEND_TO_ODT = 0xd0ff;

        /// <summary>
        /// Switches to the 0x80xx range: the XML identifiers occupy 0x8010–0x8011 and
        /// 0x8020–0x8044, and the next identifiers by value start at 0x804D.
        /// </summary>
        public const int HWPAID_FILE_XML_TEMPLATE = 0x8010;

        public const int HWPAID_FILE_XML_CHECK_VALIDATE = 0x8011;

        /// <summary>
        /// 0x8022 and 0x8023 have no name, so the node identifiers are not a gapless run from
        /// 0x8020.
        /// </summary>
        public const int HWPAID_XML_CREATENODE = 0x8020;

        public const int HWPAID_XML_UPDATENODE = 0x8021;

        /// <summary>
        /// Its ten level variants follow but are not gapless: LEVEL0 to LEVEL4 are 0x8025 to 0x8029
        /// and LEVEL5 to LEVEL9 are 0x8030 to 0x8034, skipping 0x802A–0x802F. REPEATNODE_LEVEL0 + n
        /// therefore gives level n only for n from 0 to 4; for n = 5 it yields 0x802A, which no
        /// constant uses.
        /// </summary>
        public const int HWPAID_XML_REPEATNODE = 0x8024;

        public const int HWPAID_XML_REPEATNODE_LEVEL0 = 0x8025;

        public const int HWPAID_XML_REPEATNODE_LEVEL1 = 0x8026;

        public const int HWPAID_XML_REPEATNODE_LEVEL2 = 0x8027;

        public const int HWPAID_XML_REPEATNODE_LEVEL3 = 0x8028;

        public const int HWPAID_XML_REPEATNODE_LEVEL4 = 0x8029;

        public const int HWPAID_XML_REPEATNODE_LEVEL5 = 0x8030;

        public const int HWPAID_XML_REPEATNODE_LEVEL6 = 0x8031;

        public const int HWPAID_XML_REPEATNODE_LEVEL7 = 0x8032;

        public const int HWPAID_XML_REPEATNODE_LEVEL8 = 0x8033;

        public const int HWPAID_XML_REPEATNODE_LEVEL9 = 0x8034;

        /// <summary>
        /// Unlike the repeat levels, DELETENODE_LEVEL0 to LEVEL9 run gapless from 0x8036 to 0x803F,
        /// so DELETENODE_LEVEL0 + n is the level-n value for every n from 0 to 9; for n = 9, 0x8036
        /// + 9 = 0x803F.
        /// </summary>
        public const int HWPAID_XML_DELETENODE = 0x8035;

        public const int HWPAID_XML_DELETENODE_LEVEL0 = 0x8036;

        public const int HWPAID_XML_DELETENODE_LEVEL1 = 0x8037;

        public const int HWPAID_XML_DELETENODE_LEVEL2 = 0x8038;

        public const int HWPAID_XML_DELETENODE_LEVEL3 = 0x8039;

        public const int HWPAID_XML_DELETENODE_LEVEL4 = 0x803A;

        public const int HWPAID_XML_DELETENODE_LEVEL5 = 0x803B;

        public const int HWPAID_XML_DELETENODE_LEVEL6 = 0x803C;

        public const int HWPAID_XML_DELETENODE_LEVEL7 = 0x803D;

        public const int HWPAID_XML_DELETENODE_LEVEL8 = 0x803E;

        public const int HWPAID_XML_DELETENODE_LEVEL9 = 0x803F;

        /// <summary>
        /// Five field-group identifiers, 0x8040 to 0x8044, one apart.
        /// </summary>
        public const int HWPAID_XML_SETFIELDGROUP = 0x8040;

        public const int HWPAID_XML_UNSETFIELDGROUP = 0x8041;

        public const int HWPAID_XML_SHOWFIELDGROUP = 0x8042;

        public const int HWPAID_XML_REPEATFIELDGROUP = 0x8043;

        public const int HWPAID_XML_DELETEFIELDGROUP = 0x8044;

        /// <summary>
        /// Three image identifiers at 0x804D to 0x804F run straight into HWPAID_FILE_SUMMARY at
        /// 0x8050, leaving 0x8045–0x804C unnamed.
        /// </summary>
        public const int HWPAID_FILE_EXTRACT_EMBEDDING_IMAGES = 0x804D;

        public const int HWPAID_FILE_CHANGE_IMAGES_EXT = 0x804E;

        public const int HWPAID_FILE_EMBED_IMAGES = 0x804F;

        public const int HWPAID_FILE_SUMMARY = 0x8050;

        public const int HWPAID_DOCUMENT_INFO = 0x8051;

        public const int HWPAID_FILE_PROTECT = 0x8060;

        /// <summary>
        /// 0x8070 to 0x8073 hold password, message-box and distribution identifiers, one apart.
        /// </summary>
        public const int HWPAID_FILE_PASSWORD = 0x8070;

        public const int HWPAID_MESSAGEBOX = 0x8071;

        public const int HWPAID_FILE_DISTRIBUTE = 0x8072;

        public const int HWPAID_FILE_SET_DISTRIBUTE = 0x8073;

        public const int HWPAID_FILE_LINKDOCUMENT = 0x8080;

        public const int HWPAID_FILE_FIND = 0x8090;

        public const int HWPAID_FILE_FIND_DIRECT = 0x8091;

        public const int HWPAID_FILE_COMPARE = 0x80A0;

        /// <summary>
        /// 0x80B0 to 0x80B5 run gapless; the same run holds the three send identifiers and the
        /// three read/write password identifiers.
        /// </summary>
        public const int HWPAID_FILE_SEND_MAIL_ATTACH = 0x80B0;

        public const int HWPAID_FILE_SEND_MAIL_TEXT = 0x80B1;

        public const int HWPAID_FILE_SEND_BROWSER_TEXT = 0x80B2;

        public const int HWPAID_FILE_RW_PASSWORD_ASK = 0x80B3;

        public const int HWPAID_FILE_RW_PASSWORD_NEW = 0x80B4;

        public const int HWPAID_FILE_RW_PASSWORD_CHANGE = 0x80B5;

        /// <summary>
        /// Starts a gapless run from 0x80C0 to 0x80CA covering unrelated names, from conversion to
        /// mark insertion; the filter-dialog identifiers at 0x80d0–0x80d8, declared near the end,
        /// come right after it by value.
        /// </summary>
        public const int HWPAID_FILE_CONVERT = 0x80C0;

        public const int HWPAID_FILE_SAVE_BLOCK_ACTION = 0x80C1;

        public const int HWPAID_FILE_SAVE_USER_INFO_FILE = 0x80C2;

        public const int HWPAID_FILE_LOAD_USER_INFO_FILE = 0x80C3;

        public const int HWPAID_FILE_DRMDOC = 0x80C4;

        public const int HWPAID_INSERT_CCLMARK = 0x80C5;

        public const int HWPAID_MENUEX_FILE_SECURITY = 0x80C6;

        public const int HWPAID_FILE_PASSWORD_CHANGE = 0x80C7;

        public const int HWPAID_FILE_DISTRIBUTE_EDIT = 0x80C8;

        public const int HWPAID_FILE_DISTRIBUTE_CHANGE = 0x80C9;

        public const int HWPAID_INSERT_KOGLMARK = 0x80CA;

        /// <summary>
        /// Opens the compare and version run in which every value from 0x80EB to 0x80FF is used;
        /// HWPAID_FILE_VERSION_INFO at 0x80F0 is not its first member, because the diff identifiers
        /// 0x80EB–0x80EF sit below it.
        /// </summary>
        public const int HWPAID_FILE_DIFF_RESULT_FILE = 0x80EB;

        public const int HWPAID_FILE_DIFF = 0x80EC;

        public const int HWPAID_FILE_VERSION_DIFF_ON_SPLITVIEW = 0x80ED;

        public const int HWPAID_FILE_VERSION_DIFF_SHOW_REVISION = 0x80EE;

        public const int HWPAID_FILE_VERSION_DIFF_SHOW_MEMO = 0x80EF;

        public const int HWPAID_FILE_VERSION_INFO = 0x80F0;

        public const int HWPAID_FILE_VERSION_OPEN = 0x80F1;

        public const int HWPAID_FILE_VERSION_SAVE = 0x80F2;

        public const int HWPAID_FILE_VERSION_DIFF = 0x80F3;

        public const int HWPAID_FILE_VERSION_DIFF_NEXT = 0x80F4;

        public const int HWPAID_FILE_VERSION_DIFF_PREV = 0x80F5;

        public const int HWPAID_FILE_VERSION_DIFF_CHANGE_ALIGNMENT = 0x80F6;

        public const int HWPAID_FILE_VERSION_DIFF_SAME_ALIGNMENT = 0x80F7;

        public const int HWPAID_FILE_VERSION_DIFF_SYNC_SCROLL = 0x80F8;

        public const int HWPAID_FILE_VERSION_SHOW_ALL_DIFFS = 0x80F9;

        public const int HWPAID_FILE_VERSION_SAVE_HISTORY_ITEM = 0x80FA;

        public const int HWPAID_FILE_VERSION_MAKE_DIFF = 0x80FB;

        public const int HWPAID_FILE_VERSION_MAKE_ALL_DIFFS = 0x80FC;

        public const int HWPAID_FILE_VERSION_DELETE = 0x80FD;

        public const int HWPAID_FILE_VERSION_DELETE_ALL = 0x80FE;

        /// <summary>
        /// Last of the version run; the next value, 0x8100, is HWPAID_FILE_PRINT.
        /// </summary>
        public const int HWPAID_FILE_VERSION_GET_ITEMINFO = 0x80FF;

        /// <summary>
        /// Print identifiers start at 0x8100; setup is 0x8110 and the print-to targets start at
        /// 0x8130, leaving the values between unnamed.
        /// </summary>
        public const int HWPAID_FILE_PRINT = 0x8100;

        public const int HWPAID_FILE_PRINTER_SETUP = 0x8110;

        public const int HWPAID_FILE_PRINT_TO_FAX = 0x8130;

        public const int HWPAID_FILE_PRINT_TO_IMAGE = 0x8131;

        public const int HWPAID_FILE_PRINT_TO_PDF = 0x8132;

        public const int HWPAID_FILE_PRINT_TO_PDF_EX = 0x8133;

        /// <summary>
        /// Option identifiers run from 0x8134 to 0x8144, but that span also holds
        /// HWPAID_MENUEX_PR_OPT_PRINT (0x813d), HWPAID_FILE_PRINT_TO_SVG_EX (0x813f) and
        /// HWPAID_FILE_PRINT_TO_EMF_EX (0x8140), so a single range test over 0x8134–0x8144 matches
        /// those three as well as the PR_OPT_ values.
        /// </summary>
        public const int HWPAID_PR_OPT_PRINT_DRAW_OBJ = 0x8134;

        public const int HWPAID_PR_OPT_PRINT_IMAGE = 0x8135;

        public const int HWPAID_PR_OPT_PRINT_FORM_OBJECT = 0x8136;

        public const int HWPAID_PR_OPT_PRINT_CLICK_HERE = 0x8137;

        public const int HWPAID_PR_OPT_PRINT_MARKPEN = 0x8138;

        public const int HWPAID_PR_OPT_PRINT_REVISION = 0x8139;

        public const int HWPAID_PR_OPT_PRINT_MEMO = 0x813a;

        public const int HWPAID_PR_OPT_PRINT_MEMO_CONTENTS = 0x813b;

        public const int HWPAID_PR_OPT_PRINT_CROP_MARK = 0x813c;

        public const int HWPAID_MENUEX_PR_OPT_PRINT = 0x813d;

        public const int HWPAID_PR_OPT_WATERMARK = 0x813e;

        public const int HWPAID_FILE_PRINT_TO_SVG_EX = 0x813f;

        public const int HWPAID_FILE_PRINT_TO_EMF_EX = 0x8140;

        /// <summary>
        /// Three color-mode options follow in a row, 0x8141 to 0x8143, and the pronounce option
        /// closes the span at 0x8144.
        /// </summary>
        public const int HWPAID_PR_OPT_PRINT_COLOR_ORIGINAL = 0x8141;

        public const int HWPAID_PR_OPT_PRINT_GRAYSCALE = 0x8142;

        public const int HWPAID_PR_OPT_PRINT_LIGHTGRAY = 0x8143;

        public const int HWPAID_PR_OPT_PRINT_PRONOUNCE = 0x8144;

        /// <summary>
        /// Not inside HWPAID_PV_BEGIN..HWPAID_PV_END (0xc801–0xc841), which bracket the preview
        /// identifiers declared after it; a range test for that block returns false for 0xd0d4.
        /// </summary>
        public const int HWPAID_FILE_PREVIEW = 0xd0d4;

        /// <summary>
        /// Lower bound of the preview block; no constant uses 0xc801 itself, and the lowest member
        /// is HWPAID_PV_PRINTER_PAPER_LIST at 0xc807. Every HWPAID_PV_ constant below lies between
        /// 0xc801 and 0xc841.
        /// </summary>
        public const int HWPAID_PV_BEGIN = 0xc801;

        public const int HWPAID_PV_PRINTER_PAPER_LIST = 0xc807;

        public const int HWPAID_PV_QUICK_PRINT = 0xc808;

        public const int HWPAID_PV_MARGIN_BORDER = 0xc809;

        public const int HWPAID_PV_PAGE_BORDER = 0xc80a;

        public const int HWPAID_PV_ZOOM_LIST = 0xc80b;

        /// <summary>
        /// 0xc830 to 0xc834 are declared before the zoom run although their values are higher; the
        /// movement identifiers continue from 0xc835.
        /// </summary>
        public const int HWPAID_PV_ONE_PAGE = 0xc830;

        public const int HWPAID_PV_MULTI_PAGES = 0xc831;

        public const int HWPAID_PV_MIRROR_VIEW = 0xc832;

        public const int HWPAID_PV_EDIT_CURRENT_PAGE = 0xc833;

        public const int HWPAID_PV_CLOSE = 0xc834;

        /// <summary>
        /// The page-count zooms count down as values go up: ZOOM_PAGE_n is 0xc814 - n for n from 1
        /// to 4, so ZOOM_PAGE_4 is 0xc810 and ZOOM_PAGE_1 is 0xc813. The formula does not cover
        /// ZOOM_PAGE_0: 0xc814 is HWPAID_PV_ZOOM_100, and ZOOM_PAGE_0 is 0xc81d.
        /// </summary>
        public const int HWPAID_PV_ZOOM_PAGE_4 = 0xc810;

        public const int HWPAID_PV_ZOOM_PAGE_3 = 0xc811;

        public const int HWPAID_PV_ZOOM_PAGE_2 = 0xc812;

        public const int HWPAID_PV_ZOOM_PAGE_1 = 0xc813;

        /// <summary>
        /// The percentage zooms 100, 125, 150, 200, 300 and 500 take 0xc814 to 0xc819 in rising
        /// order; 0xc81a is unnamed before HWPAID_PV_ZOOM_MAG at 0xc81b.
        /// </summary>
        public const int HWPAID_PV_ZOOM_100 = 0xc814;

        public const int HWPAID_PV_ZOOM_125 = 0xc815;

        public const int HWPAID_PV_ZOOM_150 = 0xc816;

        public const int HWPAID_PV_ZOOM_200 = 0xc817;

        public const int HWPAID_PV_ZOOM_300 = 0xc818;

        public const int HWPAID_PV_ZOOM_500 = 0xc819;

        public const int HWPAID_PV_ZOOM_MAG = 0xc81b;

        public const int HWPAID_PV_ZOOM_SHRK = 0xc81c;

        public const int HWPAID_PV_ZOOM_PAGE_0 = 0xc81d;

        public const int HWPAID_PV_ZOOM_MAGBTN = 0xc81e;

        public const int HWPAID_PV_ZOOM_SHRKBTN = 0xc81f;

        /// <summary>
        /// Directional and page movement run gapless from 0xc835 to 0xc83d; 0xc83e is skipped, so
        /// HWPAID_PV_LAST_PAGE is 0xc83f rather than one above HWPAID_PV_FIRST_PAGE.
        /// </summary>
        public const int HWPAID_PV_LEFT = 0xc835;

        public const int HWPAID_PV_RIGHT = 0xc836;

        public const int HWPAID_PV_UP = 0xc837;

        public const int HWPAID_PV_DOWN = 0xc838;

        public const int HWPAID_PV_PRIOR = 0xc839;

        public const int HWPAID_PV_NEXT = 0xc83a;

        public const int HWPAID_PV_PRIOR_PAGE = 0xc83b;

        public const int HWPAID_PV_NEXT_PAGE = 0xc83c;

        public const int HWPAID_PV_FIRST_PAGE = 0xc83d;

        public const int HWPAID_PV_LAST_PAGE = 0xc83f;

        public const int HWPAID_PV_HANDTOOL = 0xc840;

        /// <summary>
        /// Shares 0xc841 with HWPAID_PV_END, so that bound is inclusive: a test id &lt;=
        /// HWPAID_PV_END accepts this identifier, while id &lt; HWPAID_PV_END would miss it.
        /// </summary>
        public const int HWPAID_PV_UPDATE = 0xc841;

        /// <summary>
        /// HWPAID_VIEW_ZOOMIN (0xc847) and HWPAID_VIEW_ZOOMOUT (0xc848), declared near the end of
        /// the class, lie just above this bound and are therefore outside the preview range.
        /// </summary>
        public const int HWPAID_PV_END = 0xc841;

        /// <summary>
        /// Six identifiers, 0x8280 to 0x8285, one apart.
        /// </summary>
        public const int HWPAID_FILE_OPEN_URL = 0x8280;

        public const int HWPAID_FILE_RETRIEVE_FROM_BROWSER = 0x8281;

        public const int HWPAID_FILE_SEND_TO_BROWSER = 0x8282;

        public const int HWPAID_FILE_FTP_UPLOAD = 0x8283;

        public const int HWPAID_FILE_EXECUTE_BROWSER = 0x8284;

        public const int HWPAID_FILE_FTP_DOWNLOAD = 0x8285;

        /// <summary>
        /// Lower bound of the caret-movement block, sharing 0x8380 with HWPAID_MOVE_PREV_CHAR.
        /// Members run gapless up to HWPAID_MOVE_CARET_PREV at 0x83A9, and HWPAID_MOVE_COMMON_LAST
        /// is 0x83AA.
        /// </summary>
        public const int HWPAID_MOVE_COMMON_FIRST = 0x8380;

        public const int HWPAID_MOVE_PREV_CHAR = 0x8380;

        public const int HWPAID_MOVE_NEXT_CHAR = 0x8381;

        /// <summary>
        /// Up to 0x8397 the movement identifiers come in PREV/NEXT or BEGIN/END pairs on adjacent
        /// values with the first of each pair on the even value: PREV_POS 0x8382 with NEXT_POS
        /// 0x8383, WORD_BEGIN 0x8388 with WORD_END 0x8389.
        /// </summary>
        public const int HWPAID_MOVE_PREV_POS = 0x8382;

        public const int HWPAID_MOVE_NEXT_POS = 0x8383;

        public const int HWPAID_MOVE_PREV_POS_EX = 0x8384;

        public const int HWPAID_MOVE_NEXT_POS_EX = 0x8385;

        public const int HWPAID_MOVE_PREV_WORD = 0x8386;

        public const int HWPAID_MOVE_NEXT_WORD = 0x8387;

        public const int HWPAID_MOVE_WORD_BEGIN = 0x8388;

        public const int HWPAID_MOVE_WORD_END = 0x8389;

        public const int HWPAID_MOVE_DOCUMENT_BEGIN = 0x838A;

        public const int HWPAID_MOVE_DOCUMENT_END = 0x838B;

        public const int HWPAID_MOVE_LINE_BEGIN = 0x838C;

        public const int HWPAID_MOVE_LINE_END = 0x838D;

        public const int HWPAID_MOVE_PARA_BEGIN = 0x838E;

        public const int HWPAID_MOVE_PARA_END = 0x838F;

        public const int HWPAID_MOVE_PAGE_UP = 0x8390;

        public const int HWPAID_MOVE_PAGE_DOWN = 0x8391;

        public const int HWPAID_MOVE_LIST_BEGIN = 0x8392;

        public const int HWPAID_MOVE_LIST_END = 0x8393;

        public const int HWPAID_MOVE_TOP_LEVEL_BEGIN = 0x8394;

        public const int HWPAID_MOVE_TOP_LEVEL_END = 0x8395;

        public const int HWPAID_MOVE_PREV_PARA_END = 0x8396;

        public const int HWPAID_MOVE_NEXT_PARA_BEGIN = 0x8397;

        /// <summary>
        /// Has no partner at 0x8399, so from here PAGE_BEGIN (0x8399) and PAGE_END (0x839A) start
        /// on the odd value and the even-first pairing no longer holds.
        /// </summary>
        public const int HWPAID_MOVE_PREV_PARA_BEGIN = 0x8398;

        public const int HWPAID_MOVE_PAGE_BEGIN = 0x8399;

        public const int HWPAID_MOVE_PAGE_END = 0x839A;

        public const int HWPAID_MOVE_SECTION_UP = 0x839B;

        public const int HWPAID_MOVE_SECTION_DOWN = 0x839C;

        public const int HWPAID_MOVE_PARENT_LIST = 0x839D;

        public const int HWPAID_MOVE_TOP_LEVEL_LIST = 0x839E;

        public const int HWPAID_MOVE_ROOT_LIST = 0x839F;

        public const int HWPAID_MOVE_CLOSE = 0x83A0;

        public const int HWPAID_MOVE_CLOSE_EX = 0x83A1;

        /// <summary>
        /// Shares 0x83A1 with HWPAID_MOVE_CLOSE_EX just above, so the two names compare equal and
        /// cannot both be case labels in one switch.
        /// </summary>
        public const int HWPAID_MOVE_EXIT_TO_REF_POINT = 0x83A1;

        public const int HWPAID_MOVE_PREV_WORD_EXCEPT_BREAK = 0x83A2;

        public const int HWPAID_MOVE_NEXT_WORD_EXCEPT_BREAK = 0x83A3;

        public const int HWPAID_MOVE_PREV_LIST = 0x83A4;

        public const int HWPAID_MOVE_NEXT_LIST = 0x83A5;

        public const int HWPAID_MOVE_TEXTBOX_BEGIN = 0x83A6;

        public const int HWPAID_MOVE_TEXTBOX_END = 0x83A7;

        public const int HWPAID_MOVE_CARET_BACK = 0x83A8;

        public const int HWPAID_MOVE_CARET_PREV = 0x83A9;

        /// <summary>
        /// One above the highest movement value in the block (0x83A9) and used by no other
        /// constant, so id &lt; HWPAID_MOVE_COMMON_LAST and id &lt;= HWPAID_MOVE_COMMON_LAST accept
        /// the same named identifiers; 0x83AB–0x83AF stay unnamed before the selection block.
        /// </summary>
        public const int HWPAID_MOVE_COMMON_LAST = 0x83AA;

        /// <summary>
        /// Selection twins of the movement identifiers: from SEL_PREV_CHAR to SEL_PAGE_END each
        /// SEL_ value is the same-named movement value plus 0x30, for example HWPAID_MOVE_PAGE_END
        /// 0x839A + 0x30 = 0x83CA. The twins stop at PAGE_END, so the movement identifiers from
        /// 0x839B to 0x83A9 have no SEL_ counterpart.
        /// </summary>
        public const int HWPAID_MOVE_SEL_COMMON_FIRST = 0x83B0;

        public const int HWPAID_MOVE_SEL_PREV_CHAR = 0x83B0;

        public const int HWPAID_MOVE_SEL_NEXT_CHAR = 0x83B1;

        public const int HWPAID_MOVE_SEL_PREV_POS = 0x83B2;

        public const int HWPAID_MOVE_SEL_NEXT_POS = 0x83B3;

        public const int HWPAID_MOVE_SEL_PREV_POS_EX = 0x83B4;

        public const int HWPAID_MOVE_SEL_NEXT_POS_EX = 0x83B5;

        public const int HWPAID_MOVE_SEL_PREV_WORD = 0x83B6;

        public const int HWPAID_MOVE_SEL_NEXT_WORD = 0x83B7;

        public const int HWPAID_MOVE_SEL_WORD_BEGIN = 0x83B8;

        public const int HWPAID_MOVE_SEL_WORD_END = 0x83B9;

        public const int HWPAID_MOVE_SEL_DOCUMENT_BEGIN = 0x83BA;

        public const int HWPAID_MOVE_SEL_DOCUMENT_END = 0x83BB;

        public const int HWPAID_MOVE_SEL_LINE_BEGIN = 0x83BC;

        public const int HWPAID_MOVE_SEL_LINE_END = 0x83BD;

        public const int HWPAID_MOVE_SEL_PARA_BEGIN = 0x83BE;

        public const int HWPAID_MOVE_SEL_PARA_END = 0x83BF;

        public const int HWPAID_MOVE_SEL_PAGE_UP = 0x83C0;

        public const int HWPAID_MOVE_SEL_PAGE_DOWN = 0x83C1;

        public const int HWPAID_MOVE_SEL_LIST_BEGIN = 0x83C2;

        public const int HWPAID_MOVE_SEL_LIST_END = 0x83C3;

        public const int HWPAID_MOVE_SEL_TOP_LEVEL_BEGIN = 0x83C4;

        public const int HWPAID_MOVE_SEL_TOP_LEVEL_END = 0x83C5;

        public const int HWPAID_MOVE_SEL_PREV_PARA_END = 0x83C6;

        public const int HWPAID_MOVE_SEL_NEXT_PARA_BEGIN = 0x83C7;

        public const int HWPAID_MOVE_SEL_PREV_PARA_BEGIN = 0x83C8;

        public const int HWPAID_MOVE_SEL_PAGE_BEGIN = 0x83C9;

        public const int HWPAID_MOVE_SEL_PAGE_END = 0x83CA;

        /// <summary>
        /// Same pattern as HWPAID_MOVE_COMMON_LAST, one above the last selection member 0x83CA; it
        /// is 0x21 above that bound rather than 0x30 because the selection block is shorter.
        /// </summary>
        public const int HWPAID_MOVE_SEL_COMMON_LAST = 0x83CB;

        /// <summary>
        /// Opens a third movement block from 0x83E0 to 0x83EE, bounded by this alias of
        /// HWPAID_MOVE_LINE_UP and by HWPAID_MOVE_VIEW_ONLY_LAST at 0x83EF, again one past the last
        /// member; 0x83CC–0x83DF carry no name.
        /// </summary>
        public const int HWPAID_MOVE_VIEW_ONLY_FIRST = 0x83E0;

        public const int HWPAID_MOVE_LINE_UP = 0x83E0;

        public const int HWPAID_MOVE_LINE_DOWN = 0x83E1;

        public const int HWPAID_MOVE_VIEW_UP = 0x83E2;

        public const int HWPAID_MOVE_VIEW_DOWN = 0x83E3;

        public const int HWPAID_MOVE_VIEW_BEGIN = 0x83E4;

        public const int HWPAID_MOVE_VIEW_END = 0x83E5;

        public const int HWPAID_MOVE_PREV_COLUMN = 0x83E6;

        public const int HWPAID_MOVE_NEXT_COLUMN = 0x83E7;

        public const int HWPAID_MOVE_COLUMN_BEGIN = 0x83E8;

        public const int HWPAID_MOVE_COLUMN_END = 0x83E9;

        public const int HWPAID_MOVE_SCROLL_PREV = 0x83EA;

        public const int HWPAID_MOVE_SCROLL_NEXT = 0x83EB;

        public const int HWPAID_MOVE_SCROLL_UP = 0x83EC;

        public const int HWPAID_MOVE_SCROLL_DOWN = 0x83ED;

        public const int HWPAID_MOVE_SCROLL_CARET = 0x83EE;

        public const int HWPAID_MOVE_VIEW_ONLY_LAST = 0x83EF;

        /// <summary>
        /// Selection twins of the first four view-only identifiers, each 0x10 above its movement
        /// value, from LINE_UP 0x83E0 / SEL_LINE_UP 0x83F0 to VIEW_DOWN 0x83E3 / SEL_VIEW_DOWN
        /// 0x83F3, closed by HWPAID_MOVE_SEL_VIEW_ONLY_LAST at 0x83F4; 0x83F5–0x83F7 are unnamed.
        /// </summary>
        public const int HWPAID_MOVE_SEL_VIEW_ONLY_FIRST = 0x83F0;

        public const int HWPAID_MOVE_SEL_LINE_UP = 0x83F0;

        public const int HWPAID_MOVE_SEL_LINE_DOWN = 0x83F1;

        public const int HWPAID_MOVE_SEL_VIEW_UP = 0x83F2;

        public const int HWPAID_MOVE_SEL_VIEW_DOWN = 0x83F3;

        public const int HWPAID_MOVE_SEL_VIEW_ONLY_LAST = 0x83F4;

        /// <summary>
        /// The four plain directions take 0x83F8 to 0x83FB in the order left, right, up, down, and
        /// their SEL_ forms follow at +4 (0x83FC to 0x83FF), which ends the 0x83xx range on its
        /// last value.
        /// </summary>
        public const int HWPAID_MOVE_LEFT = 0x83F8;

        public const int HWPAID_MOVE_RIGHT = 0x83F9;

        public const int HWPAID_MOVE_UP = 0x83FA;

        public const int HWPAID_MOVE_DOWN = 0x83FB;

        public const int HWPAID_MOVE_SEL_LEFT = 0x83FC;

        public const int HWPAID_MOVE_SEL_RIGHT = 0x83FD;

        public const int HWPAID_MOVE_SEL_UP = 0x83FE;

        public const int HWPAID_MOVE_SEL_DOWN = 0x83FF;

        /// <summary>
        /// Edit identifiers begin right after the movement range; find, replace and document-find
        /// use 0x8400–0x8403 and 0x8410–0x8415, leaving 0x8404–0x840F unnamed.
        /// </summary>
        public const int HWPAID_EDIT_FIND = 0x8400;

        public const int HWPAID_EDIT_ALL_FIND = 0x8401;

        public const int HWPAID_EDIT_FIND_OPTION = 0x8402;

        public const int HWPAID_EDIT_FIND_CLOSE = 0x8403;

        /// <summary>
        /// The easy-find identifiers leave the 0x84xx run: the string one is 0xd224 and the
        /// forward/backward pair is 0xd101/0xd102, so none of them falls in a range test based at
        /// 0x8400.
        /// </summary>
        public const int HWPAID_EDIT_EASYFIND_STRING = 0xd224;

        public const int HWPAID_EDIT_EASYFIND_FORWARD = 0xd101;

        public const int HWPAID_EDIT_EASYFIND_BACKWARD = 0xd102;

        public const int HWPAID_EDIT_REPLACE = 0x8410;

        public const int HWPAID_EDIT_EXEC_REPLACE = 0x8411;

        public const int HWPAID_EDIT_ALL_REPLACE = 0x8412;

        public const int HWPAID_EDIT_DOC_FIND_INIT = 0x8413;

        public const int HWPAID_EDIT_DOC_FIND_NEXT = 0x8414;

        public const int HWPAID_EDIT_DOC_FIND_END = 0x8415;

        /// <summary>
        /// Four repeat identifiers at 0x8420–0x8423; their _OLD forms declared below are the same
        /// four values plus 0x24 (0x8444–0x8447).
        /// </summary>
        public const int HWPAID_EDIT_REPEAT_LAST_FIND = 0x8420;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_REVERSE = 0x8421;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_FORWARD = 0x8422;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_BACKWARD = 0x8423;

        public const int HWPAID_EDIT_GOTO = 0x8430;

        public const int HWPAID_EDIT_GOTO_STYLE = 0x8431;

        /// <summary>
        /// Eight FIND_FOREBACK_ identifiers run gapless from 0x8435 to 0x843c, followed by
        /// HWPAID_FIND_SELECT_TYPE at 0x843d and the two splitter identifiers at 0x843e and 0x843f.
        /// </summary>
        public const int HWPAID_FIND_FOREBACK_FIND = 0x8435;

        public const int HWPAID_FIND_FOREBACK_PAGE = 0x8436;

        public const int HWPAID_FIND_FOREBACK_SECTION = 0x8437;

        public const int HWPAID_FIND_FOREBACK_LINE = 0x8438;

        public const int HWPAID_FIND_FOREBACK_STYLE = 0x8439;

        public const int HWPAID_FIND_FOREBACK_CTRL = 0x843a;

        public const int HWPAID_FIND_FOREBACK_BOOKMARK = 0x843b;

        public const int HWPAID_FIND_FOREBACK_SELECT_CTRL = 0x843c;

        public const int HWPAID_FIND_SELECT_TYPE = 0x843d;

        public const int HWPAID_VERTICAL_SPLITER = 0x843e;

        public const int HWPAID_HORIZON_SPLITER = 0x843f;

        /// <summary>
        /// The _OLD identifiers fill 0x8440 to 0x8447 and match the current ones by name only, not
        /// by one offset: EDIT_FIND 0x8400 maps to 0x8440 (+0x40) while EDIT_REPLACE 0x8410 maps to
        /// 0x8441 (+0x31).
        /// </summary>
        public const int HWPAID_EDIT_FIND_OLD = 0x8440;

        public const int HWPAID_EDIT_REPLACE_OLD = 0x8441;

        public const int HWPAID_EDIT_EXEC_REPLACE_OLD = 0x8442;

        public const int HWPAID_EDIT_ALL_REPLACE_OLD = 0x8443;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_OLD = 0x8444;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_REVERSE_OLD = 0x8445;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_FORWARD_OLD = 0x8446;

        public const int HWPAID_EDIT_REPEAT_LAST_FIND_BACKWARD_OLD = 0x8447;

        /// <summary>
        /// Undo and redo are 0x8480 and 0x8481, while their list forms are 0xd140 and 0xd141, far
        /// outside the 0x84xx run.
        /// </summary>
        public const int HWPAID_EDIT_UNDO = 0x8480;

        public const int HWPAID_EDIT_UNDO_LIST = 0xd140;

        public const int HWPAID_EDIT_REDO = 0x8481;

        public const int HWPAID_EDIT_REDO_LIST = 0xd141;

        /// <summary>
        /// Cut, copy and erase take 0x8490 to 0x8492; paste and its variants fill 0x84A0 to 0x84AA
        /// with no gap.
        /// </summary>
        public const int HWPAID_EDIT_CUT = 0x8490;

        public const int HWPAID_EDIT_COPY = 0x8491;

        public const int HWPAID_EDIT_ERASE = 0x8492;

        public const int HWPAID_EDIT_PASTE = 0x84A0;

        public const int HWPAID_EDIT_PASTE_SPECIAL = 0x84A1;

        public const int HWPAID_EDIT_PASTE_EXCEPT_FIELD = 0x84A2;

        public const int HWPAID_EDIT_PASTE_TARGET = 0x84A3;

        public const int HWPAID_EDIT_PASTE_ORIGINAL = 0x84A4;

        public const int HWPAID_EDIT_PASTE_MERGE = 0x84A5;

        public const int HWPAID_EDIT_PASTE_TEXTONLY = 0x84A6;

        public const int HWPAID_EDIT_PASTE_CONTINUOUS_NUMBER = 0x84A7;

        public const int HWPAID_EDIT_PASTE_NEW_NUMBER = 0x84A8;

        public const int HWPAID_EDIT_PASTE_MERGE_NUMBER = 0x84A9;

        public const int HWPAID_EDIT_PASTE_NOT_TO_MERGE_NUMBER = 0x84AA;

        /// <summary>
        /// Four select identifiers, 0x84B0 to 0x84B3, then six change identifiers at 0x84C0–0x84C5.
        /// </summary>
        public const int HWPAID_EDIT_SELECT_ALL = 0x84B0;

        public const int HWPAID_EDIT_SELECT = 0x84B1;

        public const int HWPAID_EDIT_SELECT_COLUMN = 0x84B2;

        public const int HWPAID_EDIT_SELECT_WORD = 0x84B3;

        public const int HWPAID_EDIT_TO_HANGUL = 0x84C0;

        public const int HWPAID_EDIT_CHANGE_CHARACTER = 0x84C1;

        public const int HWPAID_EDIT_CHANGE_CASE = 0x84C2;

        public const int HWPAID_EDIT_CHANGE_FULL_HALF_WIDTH = 0x84C3;

        public const int HWPAID_EDIT_CHANGE_KANA = 0x84C4;

        public const int HWPAID_EDIT_JIANFAN = 0x84C5;

        /// <summary>
        /// 0x84ce and 0x84cf are declared here but by value sit just before HWPAID_OBJECT_PROPERTY
        /// (0x84d0), which starts the object run 0x84d0–0x84df.
        /// </summary>
        public const int HWPAID_SELECT_CTRL_FRONT = 0x84ce;

        public const int HWPAID_SELECT_CTRL_REVERSE = 0x84cf;

        public const int HWPAID_OBJECT_PROPERTY = 0x84d0;

        public const int HWPAID_MODIFY_DUTMAL = 0x84d1;

        public const int HWPAID_MODIFY_CHCOMPOSE = 0x84d2;

        public const int HWPAID_MODIFY_FILL_PROPERTY = 0x84d3;

        public const int HWPAID_MODIFY_LINE_PROPERTY = 0x84d4;

        public const int HWPAID_SHAPE_FILL_OTH = 0x84d5;

        public const int HWPAID_MENUEX_EDIT_CHANGE_CHAR = 0x84de;

        public const int HWPAID_MODIFY_CTRL = 0x84df;

        /// <summary>
        /// Opens a run in which every value from 0x84E0 to 0x84FF is used, mixing delete,
        /// conversion-option, paragraph-move, utility and picture identifiers.
        /// </summary>
        public const int HWPAID_EDIT_DELETE = 0x84E0;

        public const int HWPAID_EDIT_DELETE_BACK = 0x84E1;

        public const int HWPAID_EDIT_DELETE_LINE = 0x84E2;

        public const int HWPAID_EDIT_DELETE_WORD = 0x84E3;

        public const int HWPAID_EDIT_DELETE_WORD_BACK = 0x84E4;

        public const int HWPAID_EDIT_CANCEL = 0x84E5;

        public const int HWPAID_EDIT_DELETE_LINE_CUR_END = 0x84E6;

        public const int HWPAID_EDIT_TOGGLE_OVERWRITE = 0x84E7;

        public const int HWPAID_RETURN_PREV_POS = 0x84E8;

        public const int HWPAID_EDIT_DELETE_FIELD = 0x84E9;

        public const int HWPAID_MENUEX_EDIT_TO_HANGUL = 0x84EA;

        public const int HWPAID_EDIT_OPT_HANJA_TO_HANGUL = 0x84EB;

        public const int HWPAID_EDIT_OPT_HANJA_TO_HANJA_HANGUL = 0x84EC;

        public const int HWPAID_EDIT_OPT_GUGYUL_TO_HANGUL = 0x84ED;

        public const int HWPAID_EDIT_PARA_UP = 0x84EE;

        public const int HWPAID_EDIT_PARA_DOWN = 0x84EF;

        public const int HWPAID_UTIL_GET_SECTION_APPLYTO = 0x84F0;

        public const int HWPAID_UTIL_GET_SECTION_APPLYSTRING = 0x84F1;

        public const int HWPAID_UTIL_GET_DOCFILTERS = 0x84F2;

        /// <summary>
        /// Six NONE_PICTURE_ identifiers take 0x84F3 to 0x84F8. For shadow, reflection, glow and
        /// soft edge the matching MODIFY_PICTURE_..._PROPERTY identifier is exactly 7 higher, for
        /// example 0x84F5 + 7 = 0x84fc for shadow; brightness and contrast have no MODIFY_ partner
        /// of that form.
        /// </summary>
        public const int HWPAID_NONE_PICTURE_BRIGHTNESS = 0x84F3;

        public const int HWPAID_NONE_PICTURE_CONTRAST = 0x84F4;

        public const int HWPAID_NONE_PICTURE_SHADOW = 0x84F5;

        public const int HWPAID_NONE_PICTURE_REFLECTION = 0x84F6;

        public const int HWPAID_NONE_PICTURE_GLOW = 0x84F7;

        public const int HWPAID_NONE_PICTURE_SOFT_EDGE = 0x84F8;

        public const int HWPAID_MODIFY_IMAGE_PROPERTY = 0x84F9;

        public const int HWPAID_MODIFY_MARGIN_PROPERTY = 0x84fa;

        public const int HWPAID_MODIFY_TEXTBOX_PROPERTY = 0x84fb;

        public const int HWPAID_MODIFY_PICTURE_SHADOW_PROPERTY = 0x84fc;

        public const int HWPAID_MODIFY_PICTURE_REFLECTION_PROPERTY = 0x84fd;

        public const int HWPAID_MODIFY_PICTURE_GLOW_PROPERTY = 0x84fe;

        public const int HWPAID_MODIFY_PICTURE_SOFT_EDGE_PROPERTY = 0x84ff;

        /// <summary>
        /// Continues right after the undo/redo list values at 0xd140–0xd141; from here the run
        /// reaches 0xd162 with a gap only at 0xd15F.
        /// </summary>
        public const int HWPAID_NONE_PICTURE_STYLE = 0xd142;

        public const int HWPAID_MODIFY_TEXTART_PROPERTY = 0xd143;

        public const int HWPAID_MODIFY_TEXTART_SHADOW_PROPERTY = 0xd144;

        public const int HWPAID_MODIFY_SHADOW_PROPERTY = 0xd145;

        /// <summary>
        /// CANCEL is APPLY + 1 (0xd146/0xd147), and for the NEXT, PREV, ALL and VIEW_ALL forms each
        /// CANCEL_ value is its APPLY_ value plus 2, for example APPLY_NEXT 0xd14a and CANCEL_NEXT
        /// 0xd14c, APPLY_ALL 0xd155 and CANCEL_ALL 0xd157.
        /// </summary>
        public const int HWPAID_TRACKCHANGE_APPLY = 0xd146;

        public const int HWPAID_TRACKCHANGE_CANCEL = 0xd147;

        public const int HWPAID_TRACKCHANGE_PREV = 0xd148;

        public const int HWPAID_TRACKCHANGE_NEXT = 0xd149;

        public const int HWPAID_TRACKCHANGE_APPLY_NEXT = 0xd14a;

        public const int HWPAID_TRACKCHANGE_APPLY_PREV = 0xd14b;

        public const int HWPAID_TRACKCHANGE_CANCEL_NEXT = 0xd14c;

        public const int HWPAID_TRACKCHANGE_CANCEL_PREV = 0xd14d;

        public const int HWPAID_MENUEX_TRACKCHANGE_APPLY = 0xd14e;

        public const int HWPAID_MENUEX_TRACKCHANGE_CANCEL = 0xd14f;

        public const int HWPAID_MENUEX_TRACKCHANGE = 0xd150;

        public const int HWPAID_TRACKCHANGE_AUTHOR_CHANGE = 0xd151;

        public const int HWPAID_TRACKCHANGE_OPTION = 0xd152;

        public const int HWPAID_MENUEX_TRACKCHANGE_CONTENTS = 0xd153;

        public const int HWPAID_MENUEX_TRACKCHANGE_PROTECTION = 0xd154;

        public const int HWPAID_TRACKCHANGE_APPLY_ALL = 0xd155;

        public const int HWPAID_TRACKCHANGE_APPLY_VIEW_ALL = 0xd156;

        public const int HWPAID_TRACKCHANGE_CANCEL_ALL = 0xd157;

        public const int HWPAID_TRACKCHANGE_CANCEL_VIEW_ALL = 0xd158;

        public const int HWPAID_PICTURE_OBJECT_LINK_UPDATE = 0xd159;

        public const int HWPAID_COMM_REQUEST_PERMISSION = 0xd15A;

        public const int HWPAID_COMM_REPLY_PERMISSION = 0xd15B;

        public const int HWPAID_TRANSLATE_ADD = 0xd15C;

        public const int HWPAID_TRANSLATE_APPLY = 0xd15D;

        public const int HWPAID_MENUEX_TRANSLATE = 0xd15E;

        /// <summary>
        /// Jumps over 0xd15F, which no constant uses.
        /// </summary>
        public const int HWPAID_TRANSLATE_DOCUMENT = 0xd160;

        public const int HWPAID_TRANSLATE_SELECTION = 0xd161;

        public const int HWPAID_TRANSLATE_EXPERT = 0xd162;

        /// <summary>
        /// Character-shape identifiers occupy 0x8500–0x8530 with gaps: after EMBOSS at 0x8509 the
        /// next is ENGRAVE at 0x8510, so 0x850A–0x850F carry no name.
        /// </summary>
        public const int HWPAID_CHAR_SHAPE = 0x8500;

        public const int HWPAID_CHAR_SHAPE_DIALOG = 0x8501;

        public const int HWPAID_CHAR_SHAPE_NORMAL = 0x8502;

        public const int HWPAID_CHAR_SHAPE_BOLD = 0x8503;

        public const int HWPAID_CHAR_SHAPE_ITALIC = 0x8504;

        public const int HWPAID_CHAR_SHAPE_UNDERLINE = 0x8505;

        public const int HWPAID_CHAR_SHAPE_SMALL_CAPS = 0x8506;

        public const int HWPAID_CHAR_SHAPE_OUTLINE = 0x8507;

        public const int HWPAID_CHAR_SHAPE_SHADOW = 0x8508;

        public const int HWPAID_CHAR_SHAPE_EMBOSS = 0x8509;

        public const int HWPAID_CHAR_SHAPE_ENGRAVE = 0x8510;

        public const int HWPAID_CHAR_SHAPE_SUPERSCRIPT = 0x8511;

        public const int HWPAID_CHAR_SHAPE_SUBSCRIPT = 0x8512;

        public const int HWPAID_CHAR_SHAPE_HEIGHT_INCREASE = 0x8513;

        public const int HWPAID_CHAR_SHAPE_HEIGHT_DECREASE = 0x8514;

        public const int HWPAID_CHAR_SHAPE_WIDTH_INCREASE = 0x8515;

        public const int HWPAID_CHAR_SHAPE_WIDTH_DECREASE = 0x8516;

        public const int HWPAID_CHAR_SHAPE_SPACING_INCREASE = 0x8517;

        public const int HWPAID_CHAR_SHAPE_SPACING_DECREASE = 0x8518;

        public const int HWPAID_CHAR_SHAPE_NEXT_FACENAME = 0x8519;

        public const int HWPAID_CHAR_SHAPE_PREV_FACENAME = 0x851a;

        public const int HWPAID_CHAR_SHAPE_SUPER_SUB_SCRIPT = 0x851b;

        /// <summary>
        /// Eight fixed text colors: black, red, blue and violet at 0x851c–0x851f, then green,
        /// yellow, bluish and white at 0x8522–0x8525, skipping 0x8520 and 0x8521.
        /// </summary>
        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_BLACK = 0x851c;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_RED = 0x851d;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_BLUE = 0x851e;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_VIOLET = 0x851f;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_GREEN = 0x8522;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_YELLOW = 0x8523;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_BLUISH = 0x8524;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR_WHITE = 0x8525;

        public const int HWPAID_CHAR_SHAPE_CENTERLINE = 0x8526;

        public const int HWPAID_CHAR_SHAPE_DIALOG_WITHOUT_BORDER = 0x8527;

        public const int HWPAID_CHAR_SHAPE_UNDERLINECOLOR = 0x8528;

        public const int HWPAID_CHAR_SHAPE_STRIKEOUTCOLOR = 0x8529;

        /// <summary>
        /// 0x8530 follows STRIKEOUTCOLOR at 0x8529 with 0x852A–0x852F unnamed.
        /// </summary>
        public const int HWPAID_CHAR_SHAPE_STRIKEOUT = 0x8530;

        /// <summary>
        /// The picker forms live in 0xd182–0xd18f and are declared out of order (0xd185, then
        /// 0xd184, then 0xd182); 0xd180 and 0xd181 in the same run belong to the zoom identifiers,
        /// and 0xd188 and 0xd189 have no name.
        /// </summary>
        public const int HWPAID_CHAR_SHAPE_LANGUAGE = 0xd185;

        public const int HWPAID_CHAR_SHAPE_TYPEFACE = 0xd184;

        public const int HWPAID_CHAR_SHAPE_HEIGHT = 0xd182;

        public const int HWPAID_CHAR_SHAPE_TEXTCOLOR = 0xd183;

        public const int HWPAID_CHAR_SHAPE_SHADECOLOR = 0xd186;

        public const int HWPAID_CHAR_SHAPE_SHADECOLOR_NONE = 0xd187;

        /// <summary>
        /// 0xd2c8 is far from the shrink and magnify forms declared after it (0xd180, 0xd181) and
        /// lies in the 0xd2c0 area beside HWPAID_VIEW_MULTI_PAGE.
        /// </summary>
        public const int HWPAID_VIEW_ZOOM_RIBON = 0xd2c8;

        public const int HWPAID_FRAME_VIEW_ZOOM_RIBON_SHRINK = 0xd180;

        public const int HWPAID_FRAME_VIEW_ZOOM_RIBON_MAGNIFY = 0xd181;

        public const int HWPAID_CHAR_SHAPE_TEXTBORDER_LINE_STYLE = 0xd18a;

        public const int HWPAID_CHAR_SHAPE_HEIGHT_TEMP = 0xd18B;

        public const int HWPAID_TEST_SPIN_MENU = 0xd18c;

        public const int HWPAID_CHAR_SHAPE_HEIGHT_SPIN = 0xd18d;

        public const int HWPAID_CHAR_SHAPE_TEXTBORDER_LINE_COLOR = 0xd18e;

        public const int HWPAID_CHAR_SHAPE_TBTITLE = 0xd18f;

        /// <summary>
        /// The base identifier is 0x8560, while the pen color and navigation identifiers are
        /// 0xd1e0–0xd1e3.
        /// </summary>
        public const int HWPAID_MARKPEN_SHAPE = 0x8560;

        public const int HWPAID_MARKPEN_SHAPE_PENCOLOR = 0xd1e0;

        public const int HWPAID_MARKPEN_NEXT = 0xd1e1;

        public const int HWPAID_MARKPEN_PREV = 0xd1e2;

        public const int HWPAID_MARKPEN_DELETE = 0xd1e3;

        /// <summary>
        /// Paragraph-shape identifiers start at 0x8580; the alignments take the six gapless values
        /// 0x8590–0x8595 in the order justify, left, center, right, fit, div.
        /// </summary>
        public const int HWPAID_PARA_SHAPE = 0x8580;

        public const int HWPAID_PARA_SHAPE_DIALOG = 0x8581;

        public const int HWPAID_PARA_SHAPE_DL = 0x8582;

        public const int HWPAID_PARA_SHAPE_ALIGN_JUSTIFY = 0x8590;

        public const int HWPAID_PARA_SHAPE_ALIGN_LEFT = 0x8591;

        public const int HWPAID_PARA_SHAPE_ALIGN_CENTER = 0x8592;

        public const int HWPAID_PARA_SHAPE_ALIGN_RIGHT = 0x8593;

        public const int HWPAID_PARA_SHAPE_ALIGN_FIT = 0x8594;

        public const int HWPAID_PARA_SHAPE_ALIGN_DIV = 0x8595;

        /// <summary>
        /// The spacing pickers are 0xd20a–0xd20c and the character spacing and width pickers below
        /// take 0xd201 and 0xd200; 0xd202–0xd208 go to style, toolbar and table identifiers
        /// declared elsewhere.
        /// </summary>
        public const int HWPAID_PARA_SHAPE_LINE_SPACING = 0xd20a;

        public const int HWPAID_PARA_SHAPE_PREV_SPACING = 0xd20b;

        public const int HWPAID_PARA_SHAPE_NEXT_SPACING = 0xd20c;

        public const int HWPAID_CHAR_SHAPE_SPACING = 0xd201;

        public const int HWPAID_CHAR_SHAPE_WIDTH = 0xd200;

        public const int HWPAID_PARA_SHAPE_WITH_NEXT = 0x85a0;

        public const int HWPAID_PARA_SHAPE_PROTECT = 0x85a1;

        /// <summary>
        /// Margin steps come as increase/decrease pairs on even/odd values: left at 0x85b0/0x85b1
        /// and right at 0x85b2/0x85b3.
        /// </summary>
        public const int HWPAID_PARA_SHAPE_INCREASE_LEFT_MARGIN = 0x85b0;

        public const int HWPAID_PARA_SHAPE_DECREASE_LEFT_MARGIN = 0x85b1;

        public const int HWPAID_PARA_SHAPE_INCREASE_RIGHT_MARGIN = 0x85b2;

        public const int HWPAID_PARA_SHAPE_DECREASE_RIGHT_MARGIN = 0x85b3;

        /// <summary>
        /// Nine gapless identifiers, 0x85c0 to 0x85c8.
        /// </summary>
        public const int HWPAID_PARA_SHAPE_INDENT_AT_CARET = 0x85c0;

        public const int HWPAID_PARA_SHAPE_INDENT_NEGATIVE = 0x85c1;

        public const int HWPAID_PARA_SHAPE_INDENT_POSITIVE = 0x85c2;

        public const int HWPAID_PARA_SHAPE_DECREASE_LINESPACING = 0x85c3;

        public const int HWPAID_PARA_SHAPE_INCREASE_LINESPACING = 0x85c4;

        public const int HWPAID_PARA_SHAPE_LEFTMARGIN_AT_CARET = 0x85c5;

        public const int HWPAID_PARA_SHAPE_INCREASE_MARGIN = 0x85c6;

        public const int HWPAID_PARA_SHAPE_DECREASE_MARGIN = 0x85c7;

        public const int HWPAID_PARA_SHAPE_SINGLE_ROW = 0x85c8;

        /// <summary>
        /// Numbering and bullet identifiers fill 0x85e0 to 0x85f7 except 0x85e2–0x85e4 and 0x85f3.
        /// </summary>
        public const int HWPAID_PARA_NUMBER_BULLET = 0x85e0;

        public const int HWPAID_OUTLINE_NUMBER = 0x85e1;

        public const int HWPAID_PARA_NUMBER_BULLET_LEVELUP = 0x85e5;

        public const int HWPAID_PARA_NUMBER_BULLET_LEVELDOWN = 0x85e6;

        public const int HWPAID_PUT_PARA_NUMBER = 0x85e7;

        public const int HWPAID_PUT_BULLET = 0x85e8;

        public const int HWPAID_PUT_OUTLINE_NUMBER = 0x85e9;

        public const int HWPAID_GETDEFAULT_PARA_NUMBER = 0x85ea;

        public const int HWPAID_GETDEFAULT_BULLET = 0x85eb;

        public const int HWPAID_STYLE_PARA_NUMBER_BULLET = 0x85ec;

        public const int HWPAID_PUT_NEW_PARA_NUMBER = 0x85ed;

        public const int HWPAID_PUT_PICTURE_BULLET = 0x85ee;

        /// <summary>
        /// The group forms at 0x85ef–0x85f2 and the dialog forms at 0x85f4–0x85f6 list paragraph
        /// number, bullet and picture bullet in the same order, so each dialog value is its group
        /// value plus 5, for example 0x85f0 + 5 = 0x85f5; only the group run has an outline-number
        /// entry.
        /// </summary>
        public const int HWPAID_IMGTILE_GROUP_PARA_NUMBER = 0x85ef;

        public const int HWPAID_IMGTILE_GROUP_BULLET = 0x85f0;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_BULLET = 0x85f1;

        public const int HWPAID_IMGTILE_GROUP_OUTLINE_NUMBER = 0x85f2;

        public const int HWPAID_PARA_NUMBER_DLG = 0x85f4;

        public const int HWPAID_BULLET_DLG = 0x85f5;

        public const int HWPAID_PICTURE_BULLET_DLG = 0x85f6;

        public const int HWPAID_OUTLINE_NUMBER_NONE = 0x85f7;

        /// <summary>
        /// Border-fill identifiers for character, paragraph and page are 0x8600 to 0x8602, one
        /// apart; the page tabs and page fill colors continue to 0x8606.
        /// </summary>
        public const int HWPAID_CHAR_BORDER_FILL = 0x8600;

        public const int HWPAID_PARA_BORDER_FILL = 0x8601;

        public const int HWPAID_PAGE_BORDER_FILL = 0x8602;

        public const int HWPAID_PAGE_BORDER_FILL_BORDER_TAB = 0x8603;

        public const int HWPAID_PAGE_BORDER_FILL_FILL_TAB = 0x8604;

        public const int HWPAID_PAGE_FILL_COLOR = 0x8605;

        public const int HWPAID_PAGE_FILL_COLOR_NONE = 0x8606;

        public const int HWPAID_SHAPE_COPY_PASTE = 0x8610;

        public const int HWPAID_SHAPE_OBJECT_COPY = 0x8615;

        public const int HWPAID_SHAPE_OBJECT_PASTE = 0x8617;

        public const int HWPAID_PAGE_SETUP = 0x8620;

        public const int HWPAID_PAGE_SETUP_DL = 0x8621;

        public const int HWPAID_PAGE_MARGIN_SETUP = 0x8622;

        public const int HWPAID_SECTION = 0x8624;

        public const int HWPAID_DROP_CAP = 0x8628;

        public const int HWPAID_PAGE_HIDING = 0x8630;

        public const int HWPAID_PAGE_HIDING_MODIFY = 0x8631;

        public const int HWPAID_TEXT_DIRECTION = 0x8638;

        /// <summary>
        /// Six break identifiers, 0x8640 to 0x8645, in the order page, column, section, line,
        /// paragraph, COLDEF; the break menu is elsewhere at 0x867E.
        /// </summary>
        public const int HWPAID_INSERT_PAGE_BREAK = 0x8640;

        public const int HWPAID_INSERT_COLUMN_BREAK = 0x8641;

        public const int HWPAID_INSERT_SECTION_BREAK = 0x8642;

        public const int HWPAID_INSERT_LINE_BREAK = 0x8643;

        public const int HWPAID_INSERT_PARA_BREAK = 0x8644;

        public const int HWPAID_INSERT_COLDEF_BREAK = 0x8645;

        public const int HWPAID_MULTI_COLUMN = 0x8650;

        /// <summary>
        /// Shortcuts 1 to 10 take the gapless values 0x8661 to 0x866A, so STYLE_SHORTCUTn is 0x8660
        /// + n up to n = 10; shortcuts 11 to 20 are a separate run, 0xd29A to 0xd2A3, where
        /// STYLE_SHORTCUTn is 0xd28F + n.
        /// </summary>
        public const int HWPAID_STYLE = 0x8660;

        public const int HWPAID_STYLE_SHORTCUT1 = 0x8661;

        public const int HWPAID_STYLE_SHORTCUT2 = 0x8662;

        public const int HWPAID_STYLE_SHORTCUT3 = 0x8663;

        public const int HWPAID_STYLE_SHORTCUT4 = 0x8664;

        public const int HWPAID_STYLE_SHORTCUT5 = 0x8665;

        public const int HWPAID_STYLE_SHORTCUT6 = 0x8666;

        public const int HWPAID_STYLE_SHORTCUT7 = 0x8667;

        public const int HWPAID_STYLE_SHORTCUT8 = 0x8668;

        public const int HWPAID_STYLE_SHORTCUT9 = 0x8669;

        public const int HWPAID_STYLE_SHORTCUT10 = 0x866A;

        public const int HWPAID_STYLE_CLEAR_CHARSTYLE = 0x866B;

        public const int HWPAID_STYLE_CHANGE_TO_CURRENTSHAPE = 0x866C;

        public const int HWPAID_STYLE_COMBO = 0xd202;

        /// <summary>
        /// 0x8678 to 0x867E hold the template, page-number, new-number and break-menu identifiers,
        /// one apart; HWPAID_COMPATIBLE_DOCUMENT at 0x8670 sits below them.
        /// </summary>
        public const int HWPAID_STYLE_TEMPLATE = 0x8678;

        public const int HWPAID_APPLY_STYLE_WITH_NAME = 0xd280;

        public const int HWPAID_DEFINE_STYLE_WITH_CURRENT = 0x8661;

        public const int HWPAID_COMPATIBLE_DOCUMENT = 0x8670;

        public const int HWPAID_INSERT_PAGE_NUM = 0x8679;

        public const int HWPAID_PAGE_NUM_POS = 0x867A;

        public const int HWPAID_PAGE_NUM_POS_MODIFY = 0x867B;

        public const int HWPAID_NEW_NUMBER = 0x867C;

        public const int HWPAID_NEW_NUMBER_MODIFY = 0x867D;

        public const int HWPAID_MENUEX_INSERT_BREAK = 0x867E;

        public const int HWPAID_MULTI_COLUMN_PRESET_ONE = 0xd280;

        public const int HWPAID_MULTI_COLUMN_PRESET_TWO = 0xd281;

        public const int HWPAID_MULTI_COLUMN_PRESET_THREE = 0xd282;

        public const int HWPAID_MULTI_COLUMN_PRESET_LEFT = 0xd283;

        public const int HWPAID_MULTI_COLUMN_PRESET_RIGHT = 0xd284;

        public const int HWPAID_IMGTILE_GROUP_MULTI_COLUMN = 0xd285;

        /// <summary>
        /// Landscape and portrait are 0xd286 and 0xd287, and the three text-direction identifiers
        /// after them run 0xd288 to 0xd28a with their menu at 0xd28b.
        /// </summary>
        public const int HWPAID_PAGE_LANDSCAPE = 0xd286;

        public const int HWPAID_PAGE_PORTRAIT = 0xd287;

        public const int HWPAID_SEC_TEXT_VERT = 0xd288;

        public const int HWPAID_SEC_TEXT_VERT_ALL = 0xd289;

        public const int HWPAID_SEC_TEXT_HORZ = 0xd28a;

        public const int HWPAID_MENUEX_SEC_TEXT_VERT = 0xd28b;

        public const int HWPAID_IMGTILE_STYLE = 0xd28c;

        public const int HWPAID_IMGTILE_GROUP_STYLE = 0xd28d;

        public const int HWPAID_IMGTILE_MENUEX_GROUP_STYLE = 0xd28e;

        public const int HWPAID_STYLE_ADD_NEW = 0xd28f;

        public const int HWPAID_IMGTILE_GROUP_PAGE_MARGIN = 0xd290;

        public const int HWPAID_STYLE_IMPORT_DLG = 0xd291;

        public const int HWPAID_STYLE_EXPORT_DLG = 0xd292;

        public const int HWPAID_MENUEX_PAGE_ORIENTATION = 0xd293;

        /// <summary>
        /// Page delete, copy and paste identifiers are gapless from 0xd294 to 0xd298, with
        /// HWPAID_STYLE_DIRECT_EDIT at 0xd299 right before the second shortcut run.
        /// </summary>
        public const int HWPAID_DELETE_PAGE = 0xd294;

        public const int HWPAID_DELETE_CURRENT_PAGE = 0xd295;

        public const int HWPAID_MENUEX_DELETE_PAGE = 0xd296;

        public const int HWPAID_COPY_PAGE = 0xd297;

        public const int HWPAID_PASTE_PAGE = 0xd298;

        public const int HWPAID_STYLE_DIRECT_EDIT = 0xd299;

        /// <summary>
        /// Continues the numbering of STYLE_SHORTCUT10 (0x866A) but not its values: adding one to
        /// 0x866A gives 0x866B, which is HWPAID_STYLE_CLEAR_CHARSTYLE, not shortcut 11.
        /// </summary>
        public const int HWPAID_STYLE_SHORTCUT11 = 0xd29A;

        public const int HWPAID_STYLE_SHORTCUT12 = 0xd29B;

        public const int HWPAID_STYLE_SHORTCUT13 = 0xd29C;

        public const int HWPAID_STYLE_SHORTCUT14 = 0xd29D;

        public const int HWPAID_STYLE_SHORTCUT15 = 0xd29E;

        public const int HWPAID_STYLE_SHORTCUT16 = 0xd29F;

        public const int HWPAID_STYLE_SHORTCUT17 = 0xd2A0;

        public const int HWPAID_STYLE_SHORTCUT18 = 0xd2A1;

        public const int HWPAID_STYLE_SHORTCUT19 = 0xd2A2;

        public const int HWPAID_STYLE_SHORTCUT20 = 0xd2A3;

        /// <summary>
        /// The OLE identifiers here are 0x8680–0x8682, one apart, but the properties identifier
        /// below is at 0xe209.
        /// </summary>
        public const int HWPAID_OLE_CREATE_NEW = 0x8680;

        public const int HWPAID_OLE_EDIT_LINKS = 0x8681;

        public const int HWPAID_OLE_EDIT_CONVERT = 0x8682;

        /// <summary>
        /// 0xe209 is the highest value in the class, above every 0xdxxx identifier.
        /// </summary>
        public const int HWPAID_OLE_EDIT_PROPERTIES = 0xe209;

        /// <summary>
        /// Brackets 16 values, 0x86E0 through 0x86EF; no other named constant falls inside, and id
        /// - HWPAID_OLE_VERB_FIRST ranges from 0 to 15 for values in the block.
        /// </summary>
        public const int HWPAID_OLE_VERB_FIRST = 0x86E0;

        public const int HWPAID_OLE_VERB_LAST = 0x86EF;

        /// <summary>
        /// Five zoom identifiers, 0x8700 to 0x8704; HWPAID_VIEW_MULTI_PAGE is elsewhere at 0xd2c0.
        /// </summary>
        public const int HWPAID_VIEW_ZOOM = 0x8700;

        public const int HWPAID_VIEW_ZOOM_NORMAL = 0x8701;

        public const int HWPAID_VIEW_ZOOM_FIT_PAGE = 0x8702;

        public const int HWPAID_VIEW_ZOOM_FIT_WIDTH = 0x8703;

        public const int HWPAID_VIEW_ZOOM_LOCK = 0x8704;

        public const int HWPAID_VIEW_MULTI_PAGE = 0xd2c0;

        /// <summary>
        /// View options fill 0x8710 to 0x8718 and continue at 0x8721–0x872f; in between,
        /// 0x8719–0x871f are delete, vertical-text and style identifiers and 0x8720 is
        /// HWPAID_MANUSCRIPT_PAPER.
        /// </summary>
        public const int HWPAID_VIEW_OPTION_PARA_MARK = 0x8710;

        public const int HWPAID_VIEW_OPTION_PICTURE = 0x8711;

        public const int HWPAID_VIEW_OPTION_GUIDELINE = 0x8712;

        public const int HWPAID_VIEW_OPTION_GRID = 0x8713;

        public const int HWPAID_VIEW_OPTION_PAPER = 0x8714;

        public const int HWPAID_VIEW_OPTION_CTRL_MARK = 0x8715;

        public const int HWPAID_VIEW_OPTION_MEMO = 0x8716;

        public const int HWPAID_VIEW_OPTION_MEMO_GUIDELINE = 0x8717;

        public const int HWPAID_VIEW_OPTION_REVISION = 0x8718;

        public const int HWPAID_DELETE_CTRLS = 0x8719;

        public const int HWPAID_VERTICALTEXT = 0x871A;

        public const int HWPAID_STYLE_ADD = 0x871b;

        public const int HWPAID_STYLE_EDIT = 0x871c;

        public const int HWPAID_STYLE_DELETE = 0x871d;

        public const int HWPAID_STYLE_EX = 0x871e;

        public const int HWPAID_MENUEX_STYLE_EX = 0x871f;

        public const int HWPAID_VIEW_OPTION_PRONOUNCE = 0x8721;

        public const int HWPAID_VIEW_OPTION_PRONOUNCE_SETTING = 0x8722;

        public const int HWPAID_MENUEX_VIEW_OPTION_PRONOUNCE = 0x8723;

        /// <summary>
        /// Twelve track-change view options fill 0x8724 to 0x872f with no gap.
        /// </summary>
        public const int HWPAID_VIEW_OPTION_TRACKCHANGE = 0x8724;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_MEMO = 0x8725;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_INLINE = 0x8726;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_FINAL = 0x8727;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_ORIGINAL = 0x8728;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_FINAL_MEMO = 0x8729;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_ORIGINAL_MEMO = 0x872a;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_COMBO = 0x872b;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_INSDEL = 0x872c;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_SHAPE = 0x872d;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_AUTHOR = 0x872e;

        public const int HWPAID_VIEW_OPTION_TRACKCHANGE_INFO = 0x872f;

        /// <summary>
        /// Back to HNCAID_ names in a 0x5E20–0x5E45 run that has no overall BEGIN/END pair; it lies
        /// above HNCAIC_OFFICE_FRAME_ACTID_END (0x5BFF) and far below HNCAID_COMMON_START.
        /// </summary>
        public const int HNCAID_WORKSPACE_LIST = 0x5E20;

        public const int HNCAID_SHOW_FLOAT_TABFRAME = 0x5E21;

        public const int HNCAID_WORKSPACE_SET_VIEW = 0x5E22;

        public const int HNCAID_SHOW_TOP_WORKSPACE = 0x5E23;

        public const int HNCAID_SHOW_LEFT_WORKSPACE = 0x5E24;

        public const int HNCAID_SHOW_BOTTOM_WORKSPACE = 0x5E25;

        public const int HNCAID_SHOW_RIGHT_WORKSPACE = 0x5E26;

        /// <summary>
        /// HWPAID_FRAME_CUSTOMIZE_TOOLBAR and HWPAID_FRAME_CUSTOMIZE_THEME, declared below, repeat
        /// 0x5E27 and 0x5E28.
        /// </summary>
        public const int HNCAID_FRAME_CUSTOMIZE_TOOLBAR = 0x5E27;

        public const int HNCAID_FRAME_CUSTOMIZE_THEME = 0x5E28;

        public const int HNCAID_SHOW_ALL_WORKSPACE = 0x5E29;

        public const int HNCAID_CUST_ACTION_BEGIN = 0x5E30;

        public const int HNCAID_CUST_RESTORE_BUTTON = 0x5E30;

        public const int HNCAID_CUST_RENAME_BUTTON = 0x5E31;

        public const int HNCAID_CUST_VIEW_NAME = 0x5E32;

        public const int HNCAID_CUST_VIEW_ICON = 0x5E33;

        public const int HNCAID_CUST_VIEW_ICON_NAME = 0x5E34;

        public const int HNCAID_CUST_INSERT_SEPERATOR = 0x5E35;

        public const int HNCAID_CUST_BUTTON_COPY = 0x5E36;

        public const int HNCAID_CUST_BUTTON_CUT = 0x5E37;

        public const int HNCAID_CUST_BUTTON_ERASE = 0x5E38;

        public const int HNCAID_CUST_BUTTON_PASTE = 0x5E39;

        public const int HNCAID_CUST_ACTION_END = 0x5E39;

        public const int HNCAID_FRAME_WINDOW_LIST = 0x5E3A;

        public const int HNCAID_DOCKING_ALL_FLOAT_WORKSPACE = 0x5E3E;

        public const int HNCAID_GROUP_PICKER_POS = 0x5E3F;

        public const int HNCAID_IMAGE_TILE_IMAGE_TILE_ITEM = 0x5e40;

        public const int HNCAID_IMAGE_TILE_SCROLL_BEGIN = 0x5E41;

        public const int HNCAID_IMAGE_TILE_SCROLL_UP_BTN = 0x5E41;

        public const int HNCAID_IMAGE_TILE_SCROLL_DOWN_BTN = 0x5E42;

        public const int HNCAID_IMAGE_TILE_DROP_DOWN_BUTTON = 0x5e43;

        public const int HNCAID_TOOLBOX_INIT = 0x5e44;

        public const int HNCAID_FRAME_HNCADDONMANAGER = 0x5E45;

        public const int HWPAID_FRAME_HORIZONTAL_RULER = 0xd2d0;

        public const int HWPAID_FRAME_VERTICAL_RULER = 0xd2d1;

        public const int HWPAID_SHOW_RULER = 0xd2d2;

        public const int HWPAID_FRAME_CUSTOMIZE_TOOLBAR = 0x5E27;

        public const int HWPAID_FRAME_CUSTOMIZE_THEME = 0x5E28;

        public const int HWPAID_FRAME_TOOLBAR_DRAW = 0xd2e0;

        public const int HWPAID_FRAME_TOOLBAR_TABLE = 0xd2e1;

        public const int HWPAID_FRAME_TOOLBAR_REVISION = 0xd2e2;

        public const int HWPAID_FRAME_TOOLBAR_LINK_TEXTBOX = 0xd2e3;

        public const int HWPAID_FRAME_PANEL_REVEAL_CODE = 0xd300;

        public const int HWPAID_FRAME_PANEL_OUTLINE = 0xd301;

        public const int HWPAID_FRAME_FULL_SCREEN = 0xd320;

        public const int HWPAID_FRAME_FULL_SCREEN_END = 0xd321;

        public const int HWPAID_MANUSCRIPT_PAPER = 0x8720;

        public const int HWPAID_TOOLBAR_LIST = 0xd203;

        public const int HWPAID_VIEW_SHOW_GRID = 0xd322;

        public const int HWPAID_VIEW_STATUS_BAR = 0xd323;

        public const int HWPAID_VIEW_HORZ_SCROLL_BAR = 0xd324;

        public const int HWPAID_VIEW_VERT_SCROLL_BAR = 0xd325;

        public const int HWPAID_VIEW_TAB_BUTTON = 0xd326;

        public const int HWPAID_HWPVIEW_TYPE_SETTING = 0xd327;

        public const int HWPAID_VIEW_CHANGE_SKIN = 0xd328;

        public const int HWPAID_RECENTFILE_EMPTY = 0xd329;

        public const int HWPAID_RECENTFILE_NOTEXIST_DEL = 0xd32A;

        public const int HWPAID_FRAME_FULL_SCREEN_ZOOM_SHRK = 0xd32b;

        public const int HWPAID_FRAME_FULL_SCREEN_ZOOM_LIST = 0xd32C;

        public const int HWPAID_FRAME_FULL_SCREEN_ZOOM_MAG = 0xd32D;

        public const int HWPAID_MENUEX_GRID = 0xd32E;

        public const int HWPAID_VIEW_OPTION_GRAY_SCALE = 0xd32F;

        public const int HWPAID_SHOW_ALL_WORKSPACE = 0xd330;

        public const int HWPAID_VIEW_OPTION_COLOR_CUSTOM = 0xd331;

        public const int HWPAID_VIEW_OPTION_COLOR_CUSTOM_OPTION = 0xd332;

        public const int HWPAID_SHAPE_SHOW_GUIDELINEBASE = 0xd333;

        public const int HWPAID_VIEW_OPTION_COLOR_CUSTOM_TEMPLATE = 0xd334;

        public const int HWPAID_HWPTAB_VIEW_HWPDIC = 0x8730;

        public const int HWPAID_HWPTAB_VIEW_NLP = 0x8731;

        public const int HWPAID_HWPTAB_VIEW_OUTLINE = 0x8732;

        public const int HWPAID_HWPTAB_VIEW_MASTER_PAGE = 0x8733;

        public const int HWPAID_HWPTAB_VIEW_ACTION = 0x8734;

        public const int HWPAID_HWPTAB_VIEW_DISTANT = 0x8735;

        public const int HWPAID_HWPTAB_VIEW_CLIPBOARD = 0x8736;

        public const int HWPAID_HWPTAB_VIEW_ATTRIBUTE = 0x8737;

        public const int HWPAID_HWPTAB_VIEW_SCRIPT = 0x8738;

        public const int HWPAID_HWPTAB_VIEW_FIND_REPLACE = 0x8739;

        public const int HWPAID_HWPTAB_VIEW_XMLTREE = 0x873a;

        public const int HWPAID_HWPTAB_VIEW_XMLSCHEMA = 0x873b;

        public const int HWPAID_WS_HWPDIC = 0x873c;

        public const int HWPAID_HWPTAB_VIEW_STYLE = 0x873d;

        public const int HWPAID_SHAPE_OBJECT_GUIDELINE = 0x873e;

        public const int HWPAID_SHAPE_SHOW_GUIDELINE = 0x873f;

        public const int HWPAID_MENUEX_SO_GUIDELINE = 0x8740;

        public const int HWPAID_WS_VIEW_TALRETEC_COMM = 0x8741;

        public const int HWPAID_WS_VIEW_BOOKMARK = 0x8742;

        public const int HWPAID_VIEW_OPTION_COLOR_ORIGINAL = 0x8743;

        public const int HWPAID_WS_VIEW_TRANSLATE = 0x8744;

        public const int HWPAID_WS_VIEW_CHART_PROPERTY = 0x8745;

        public const int HWPAID_HWPTAB_VIEW_NAVIGATION = 0x8746;

        public const int HWPAID_TOOLBAR_MASTERPAGE = 0x8750;

        public const int HWPAID_TOOLBAR_HEADERFOOTER = 0x8751;

        public const int HWPAID_TOOLBAR_NOTE = 0x8752;

        public const int HWPAID_TOOLBAR_COMMENT = 0x8753;

        public const int HWPAID_TOOLBAR_KEYMACRO = 0x8754;

        public const int HWPAID_TOOLBAR_SCRIPTMACRO = 0x8755;

        public const int HWPAID_TOOLBAR_IMAGE = 0x8756;

        public const int HWPAID_TOOLBAR_TABLE = 0x8757;

        public const int HWPAID_TOOLBAR_NUMBERBULLET = 0x8758;

        public const int HWPAID_TOOLBAR_TEXTART = 0x8759;

        public const int HWPAID_TOOLBAR_XML_MEMU = 0x875a;

        public const int HWPAID_TOOLBAR_FORM_DESIGN = 0x875b;

        public const int HWPAID_TOOLBAR_MEMO = 0x875c;

        public const int HWPAID_TOOLBAR_LINK_TEXTBOX = 0x875d;

        public const int HWPAID_TOOLBAR_SHAPEOBJ_SHADOW = 0x875e;

        public const int HWPAID_TOOLBAR_CHART = 0x875f;

        public const int HWPAID_TOOLBAR_DRAW = 0x8760;

        public const int HWPAID_SHOW_LINE_NUMBERS = 0x8761;

        public const int HWPAID_SUPPRESS_LINE_NUMBERS = 0x8762;

        public const int HWPAID_SET_LINE_NUMBERS = 0x8763;

        public const int HWPAID_MENUEX_LINE_NUMBERS = 0x8764;

        public const int HWPAID_HIM_CHANGE = 0x8780;

        public const int HWPAID_HIM_SOFTKEYBOARD = 0x8781;

        public const int HWPAID_INPUT_CODE_TABLE = 0x8782;

        public const int HWPAID_INPUT_HANJA = 0x8783;

        public const int HWPAID_HIM_LANG_CONFIG = 0x8784;

        public const int HWPAID_HIM_RUN_USERKEYLAYOUT = 0x8785;

        public const int HWPAID_MENUEX_INPUT_HANJA = 0x8786;

        public const int HWPAID_VIEW_IDIOM = 0x8787;

        public const int HWPAID_IDIOM = 0x8788;

        public const int HWPAID_INSERT_IDIOM = 0x8789;

        public const int HWPAID_COMPOSE_CHARS = 0x8790;

        public const int HWPAID_INPUT_CODE_CHANGE = 0x8791;

        public const int HWPAID_INPUT_PERSONS_NAME_HANJA = 0x8792;

        public const int HWPAID_INPUT_DATE_STYLE = 0x8797;

        public const int HWPAID_INSERT_FIELD_DATE_TIME = 0x8798;

        public const int HWPAID_INSERT_FIELD_FILE_NAME = 0x8799;

        public const int HWPAID_INSERT_MEMO = 0x87A0;

        public const int HWPAID_COMMENT = 0x87A4;

        public const int HWPAID_COMMENT_MODIFY = 0x87A5;

        public const int HWPAID_COMMENT_DELETE = 0x87A6;

        public const int HWPAID_INSERT_DUTMAL = 0x87A8;

        public const int HWPAID_DELETE_DUTMAL = 0x87A9;

        public const int HWPAID_CHANGE_PICTURE = 0x87AA;

        public const int HWPAID_INSERT_PICTURE = 0x87B0;

        public const int HWPAID_INSERT_SCREENTSHOT_IMAGE = 0xA00c;

        public const int HWPAID_INSERT_SCAN_IMAGE = 0xA00d;

        public const int HWPAID_INSERT_TEXTBOX = 0x87B1;

        public const int HWPAID_INSERT_LINE = 0x87B2;

        public const int HWPAID_INSERT_EQUATION = 0x87B3;

        public const int HWPAID_COMPOSE_CHARS_EDIT = 0x87B4;

        public const int HWPAID_INSERT_VERT_TEXTBOX = 0x87B5;

        public const int HWPAID_INSERT_VERT_ALL_TEXTBOX = 0x87B6;

        public const int HWPAID_MENUEX_INSERT_VERT_TEXTBOX = 0x87B7;

        public const int HWPAID_TEXTBOX_TEXT_VERT = 0x87B8;

        public const int HWPAID_TEXTBOX_TEXT_VERT_ALL = 0x87B9;

        public const int HWPAID_TEXTBOX_TEXT_HORZ = 0x87BA;

        public const int HWPAID_TEXTBOX_VALIGN_TOP = 0x87BB;

        public const int HWPAID_TEXTBOX_VALIGN_CENTER = 0x87BC;

        public const int HWPAID_TEXTBOX_VALIGN_BOTTOM = 0x87BD;

        public const int HWPAID_MENUEX_TEXTBOX_VALIGN = 0x87BE;

        public const int HWPAID_TEXTBOX_TOGGLE_DIRECTION = 0x87BF;

        public const int HWPAID_EDIT_CAPTION = 0x87C0;

        public const int HWPAID_INSERT_HORZ_TEXTBOX = 0x87C1;

        public const int HWPAID_BOOKMARK_EDIT_DIALOG = 0x87C7;

        public const int HWPAID_BOOKMARK = 0x87C8;

        public const int HWPAID_MODIFY_BOOKMARK = 0x87C9;

        public const int HWPAID_HYPERLINK = 0x87CA;

        public const int HWPAID_INSERT_HYPERLINK = 0x87D0;

        public const int HWPAID_MODIFY_HYPERLINK = 0x87D1;

        public const int HWPAID_HYPERLINK_JUMP = 0x87D2;

        public const int HWPAID_HYPERLINK_BACKWARD = 0x87D3;

        public const int HWPAID_HYPERLINK_FORWARD = 0x87D4;

        public const int HWPAID_DELETE_HYPERLINK = 0x87D5;

        public const int HWPAID_INSERT_CROSS_REFERENCE = 0x87D8;

        public const int HWPAID_MODIFY_CROSS_REFERENCE = 0x87D9;

        public const int HWPAID_INSERT_DOCUMENT_PROPERTY = 0x87DA;

        public const int HWPAID_INSERT_FIELD_TEMPLATE = 0x87E0;

        public const int HWPAID_MODIFY_FIELD_CLICKHERE = 0x87E1;

        public const int HWPAID_MODIFY_FIELD_USERINFO = 0x87E2;

        public const int HWPAID_MODIFY_FIELD_SUMMARY = 0x87E3;

        public const int HWPAID_MODIFY_FIELD_DOCDATE = 0x87E4;

        public const int HWPAID_MODIFY_FIELD_PATH = 0x87E5;

        public const int HWPAID_INSERT_FILE = 0x87E8;

        public const int HWPAID_INPUT_HANJA_BUSU = 0x87F0;

        public const int HWPAID_INPUT_HANJA_MEAN = 0x87F1;

        public const int HWPAID_ADD_HANJA_WORD = 0x87F2;

        public const int HWPAID_INSERT_STRING_DATE_TIME = 0x87F3;

        public const int HWPAID_INSERT_CANVAS = 0x87F4;

        public const int HWPAID_MODIFY_FIELD_DATE = 0x87F6;

        public const int HWPIAD_INPUT_RECENT_CODE = 0x87F7;

        public const int HWPAID_INSERT_FIELD_CTRL = 0x87F8;

        public const int HWPAID_INSERT_TAB = 0x8800;

        public const int HWPAID_INSERT_SOFT_HYPHEN = 0x8801;

        public const int HWPAID_INSERT_TEXT = 0x8802;

        public const int HWPAID_INSERT_NON_BREAKING_SPACE = 0x8803;

        public const int HWPAID_INSERT_FIXED_WIDTH_SPACE = 0x8804;

        public const int HWPAID_INSERT_SPACE = 0x8805;

        public const int HWPAID_LEFTSHIFT_BLOCK = 0x8806;

        public const int HWPAID_RIGHTSHIFT_BLOCK = 0x8807;

        public const int HWPAID_MENUEX_SO_TEXTBOX = 0x8808;

        public const int HWPAID_INSERT_QUICKMARK0 = 0x8810;

        public const int HWPAID_INSERT_QUICKMARK1 = 0x8811;

        public const int HWPAID_INSERT_QUICKMARK2 = 0x8812;

        public const int HWPAID_INSERT_QUICKMARK3 = 0x8813;

        public const int HWPAID_INSERT_QUICKMARK4 = 0x8814;

        public const int HWPAID_INSERT_QUICKMARK5 = 0x8815;

        public const int HWPAID_INSERT_QUICKMARK6 = 0x8816;

        public const int HWPAID_INSERT_QUICKMARK7 = 0x8817;

        public const int HWPAID_INSERT_QUICKMARK8 = 0x8818;

        public const int HWPAID_INSERT_QUICKMARK9 = 0x8819;

        public const int HWPAID_MOVE_QUICKMARK0 = 0x8820;

        public const int HWPAID_MOVE_QUICKMARK1 = 0x8821;

        public const int HWPAID_MOVE_QUICKMARK2 = 0x8822;

        public const int HWPAID_MOVE_QUICKMARK3 = 0x8823;

        public const int HWPAID_MOVE_QUICKMARK4 = 0x8824;

        public const int HWPAID_MOVE_QUICKMARK5 = 0x8825;

        public const int HWPAID_MOVE_QUICKMARK6 = 0x8826;

        public const int HWPAID_MOVE_QUICKMARK7 = 0x8827;

        public const int HWPAID_MOVE_QUICKMARK8 = 0x8828;

        public const int HWPAID_MOVE_QUICKMARK9 = 0x8829;

        public const int HWPAID_INSERT_DATECODE = 0x8830;

        public const int HWPAID_INSERT_USERNAME = 0x8831;

        public const int HWPAID_INSERT_ONLY_FILENAME = 0x8832;

        public const int HWPAID_INSERT_FILEPATH = 0x8833;

        public const int HWPAID_INSERT_DOCTITLE = 0x8834;

        public const int HWPAID_INSERT_CPNO = 0x8835;

        public const int HWPAID_INSERT_TPNO = 0x8836;

        public const int HWPAID_INSERT_CPTPNO = 0x8837;

        public const int HWPAID_INSERT_DOC_INFO = 0x8838;

        public const int HWPAID_INSERT_LASTSAVE_DATE = 0x8839;

        public const int HWPAID_INSERT_LASTSABE_BY = 0x8840;

        public const int HWPAID_INSERT_LASTPRINT_DATE = 0x8841;

        public const int HWPAID_MEMO_FILL_COLOR = 0x8842;

        public const int HWPAID_MEMO_SELECT_COLOR = 0x8843;

        public const int HWPAID_MEMO_LINE_COLOR = 0x8844;

        public const int HWPAID_MEMO_LINE_TYPE = 0x8845;

        public const int HWPAID_MEMO_LINE_WIDTH = 0x8846;

        public const int HWPAID_MEMO_WIDTH = 0x8847;

        public const int HWPAID_MEMO_TO_PREV = 0x8848;

        public const int HWPAID_MEMO_TO_NEXT = 0x8849;

        public const int HWPAID_INSERT_FIELD_MEMO = 0x8850;

        public const int HWPAID_MEMO_SHAPE = 0x8851;

        public const int HWPAID_DELETE_FIELD_MEMO = 0x8852;

        public const int HWPAID_EDIT_FIELD_MEMO = 0x8853;

        public const int HWPAID_REPLY_FIELD_MEMO = 0x8854;

        public const int HWPAID_PLUGIN_CREATE_NEW = 0x8855;

        public const int HWPAID_INSERT_REVISIONDEF = 0x8860;

        public const int HWPAID_INSERT_REVISION_SPACE = 0x8861;

        public const int HWPAID_INSERT_REVISION_LINESEPARATE = 0x8862;

        public const int HWPAID_INSERT_REVISION_LINEINSERT = 0x8863;

        public const int HWPAID_INSERT_FIELD_REVISION_CHANGE = 0x8864;

        public const int HWPAID_INSERT_REVISION_DELETE = 0x8865;

        public const int HWPAID_INSERT_REVISION_ATTACH = 0x8866;

        public const int HWPAID_INSERT_REVISION_CLIPPING = 0x8867;

        public const int HWPAID_INSERT_REVISION_LINELINK = 0x8868;

        public const int HWPAID_INSERT_REVISION_LINEATTACH = 0x8869;

        public const int HWPAID_INSERT_REVISION_SAWTOOTH = 0x886a;

        public const int HWPAID_INSERT_REVISION_THINKING = 0x886b;

        public const int HWPAID_INSERT_REVISION_PRAISE = 0x886c;

        public const int HWPAID_INSERT_REVISION_LINE = 0x886d;

        public const int HWPAID_INSERT_REVISION_SYMBOL = 0x886e;

        public const int HWPAID_INSERT_REVISION_INSERT = 0x886f;

        public const int HWPAID_INSERT_REVISION_SIMPLECHANGE = 0x8870;

        public const int HWPAID_INSERT_REVISION_TRANSFER = 0x8871;

        public const int HWPAID_INSERT_REVISION_RIGHTMOVE = 0x8872;

        public const int HWPAID_INSERT_REVISION_HYPERLINK = 0x8873;

        public const int HWPAID_INSERT_REVISION_LEFTMOVE = 0x8874;

        public const int HWPAID_INSERT_REVISION_SEGMENTMOVE = 0x8875;

        public const int HWPAID_INSERT_REVISION_LINETRANSFER = 0x8876;

        public const int HWPAID_MODIFY_REVISION_HYPERLINK = 0x8877;

        public const int HWPAID_MODIFY_REVISIONDEF = 0x8878;

        public const int HWPAID_INSERT_REVISION_TRANSFER_SPLIT = 0x8879;

        public const int HWPAID_INSERT_REVISION_LINETRANSFER_SPLIT = 0x887A;

        public const int HWPAID_MENUEX_IDIOM = 0x887b;

        public const int HWPAID_IMGTILE_MEMO_STYLE = 0x887c;

        public const int HWPAID_IMGTILE_GROUP_MEMO_STYLE = 0x887d;

        public const int HWPAID_MENUEX_INSERT_REVISION = 0x887e;

        public const int HWPAID_MENUEX_QUICK_PARTS = 0x887f;

        public const int HWPAID_SPELLER = 0x8880;

        public const int HWPAID_AUTOSPELL_CHECK = 0x8881;

        public const int HWPAID_CHANGEROME = 0xa002;

        public const int HWPAID_CHANGEROME_STRING = 0xa004;

        public const int HWPAID_CHANGEROMEUSER = 0xa005;

        public const int HWPAID_CHANGEROMEUSER_INSERT = 0xa006;

        public const int HWPAID_SEARCHFOREIGN = 0x88A0;

        public const int HWPAID_SEARCHADDRESS = 0xa001;

        public const int HWPAID_QUICK_CORRECT = 0x88B0;

        public const int HWPAID_QUICK_CORRECT_DATA = 0x88B1;

        public const int HWPAID_QUICK_CORRECT_CHECK = 0x88B2;

        public const int HWPAID_QUICK_CORRECT_SOUND = 0x88B3;

        public const int HWPAID_QUICK_CORRECT_FLUSHDATA = 0x88B4;

        public const int HWPAID_EXECUTE_DICTIONARY = 0x88B8;

        public const int HWPAID_GETROME_STRING = 0xa003;

        public const int HWPAID_MENUEX_ROME = 0x88ba;

        public const int HWPAID_MENUEX_SPELLER = 0x88bb;

        public const int HWPAID_MENUEX_QUICK_CORRECT = 0x88bc;

        public const int HWPAID_INDEXMARK = 0x88C0;

        public const int HWPAID_MAKE_INDEX = 0x88C1;

        public const int HWPAID_MAKE_CONTENTS = 0x88C2;

        public const int HWPAID_INDEXMARK_MODIFY = 0x88C3;

        public const int HWPAID_INSERT_MARKTITLE = 0x88C4;

        public const int HWPAID_INSERT_HIDETITLE = 0x88C5;

        public const int HWPAID_UPDATE_ALL_CONTENTS = 0x88C6;

        public const int HWPAID_UPDATE_CUR_CONTENTS = 0x88C7;

        public const int HWPAID_MAILMERGE_FIELD = 0x88C8;

        public const int HWPAID_MAILMERGE_INSERT = 0x88C9;

        public const int HWPAID_MAILMERGE_MODIFY = 0x88CA;

        public const int HWPAID_MAILMERGE_GENERATE = 0x88CB;

        public const int HWPAID_PRESENTATION = 0x88D0;

        public const int HWPAID_PRESENTATION_SETUP = 0x88D1;

        public const int HWPAID_PRESENTATION_DELETE = 0x88D2;

        public const int HWPAID_PRESENTATION_RANGE = 0x88D3;

        public const int HWPAID_PRSNT_BEGIN = 0x88E0;

        public const int HWPAID_PRSNT_NEXT_PAGE = 0x88E0;

        public const int HWPAID_PRSNT_PREV_PAGE = 0x88E1;

        public const int HWPAID_PRSNT_FIRST_PAGE = 0x88E2;

        public const int HWPAID_PRSNT_LAST_PAGE = 0x88E3;

        public const int HWPAID_PRSNT_FREEDRAW = 0x88E4;

        public const int HWPAID_PRSNT_FREEDRAW_ERASE = 0x88E5;

        public const int HWPAID_PRSNT_FREEDRAW_COLOR = 0x88E6;

        public const int HWPAID_PRSNT_CLOSE = 0x88E7;

        public const int HWPAID_PRSNT_SCROLL_MODE = 0x88E8;

        public const int HWPAID_PRSNT_ZOOM_MODE = 0x88E9;

        public const int HWPAID_PRSNT_MOVE_PAGE = 0x88EA;

        public const int HWPAID_PRSNT_MOVE_MONITOR = 0x88EB;

        public const int HWPAID_PRSNT_PAGE_MODE = 0x88EC;

        public const int HWPAID_PRSNT_FREEDRAW_CLEAR = 0x88ED;

        public const int HWPAID_PRSNT_MENU_AUTO = 0x88EF;

        public const int HWPAID_PRSNT_MENU_HIDE = 0x88F0;

        public const int HWPAID_PRSNT_MENU_SHOW = 0x88F1;

        public const int HWPAID_PRSNT_CLOSE_AND_MOVE = 0x88F2;

        public const int HWPAID_CALCULATE_SUM = 0x8900;

        public const int HWPAID_CALCULATE_AVERAGE = 0x8901;

        public const int HWPAID_MENUEX_CALCULATE_BLOCK = 0x8905;

        public const int HWPAID_SORT = 0x8908;

        public const int HWPAID_PREFERENCE = 0x8910;

        public const int HWPAID_CAPTURE_BEGIN = 0x8911;

        public const int HWPAID_CAPTURE_END = 0x8912;

        public const int HWPAID_HIM_AUTOCHANGERUN = 0x8920;

        public const int HWPAID_HIM_AUTOCHANGEHANGUL = 0x8921;

        public const int HWPAID_HIM_MANUALCHANGERUN = 0x8922;

        public const int HWPAID_SCAN_HFT_FONTS = 0x8923;

        public const int HWPAID_JAJUN = 0x8930;

        public const int HWPAID_HANGUL_THESAURUS = 0x8931;

        public const int HWPAID_MACRO_DEFINE = 0x8940;

        public const int HWPAID_MENUEX_MACRO = 0x8941;

        public const int HWPAID_MACRO_REPEAT_DIALOG = 0x8945;

        public const int HWPAID_MACRO_REPEAT = 0x8946;

        public const int HWPAID_MACRO_PAUSE = 0x8947;

        public const int HWPAID_MACRO_STOP = 0x8948;

        public const int HWPAID_MACRO_PLAY1 = 0x8951;

        public const int HWPAID_MACRO_PLAY2 = 0x8952;

        public const int HWPAID_MACRO_PLAY3 = 0x8953;

        public const int HWPAID_MACRO_PLAY4 = 0x8954;

        public const int HWPAID_MACRO_PLAY5 = 0x8955;

        public const int HWPAID_MACRO_PLAY6 = 0x8956;

        public const int HWPAID_MACRO_PLAY7 = 0x8957;

        public const int HWPAID_MACRO_PLAY8 = 0x8958;

        public const int HWPAID_MACRO_PLAY9 = 0x8959;

        public const int HWPAID_MACRO_PLAY10 = 0x895A;

        public const int HWPAID_MACRO_PLAY11 = 0x895B;

        public const int HWPAID_LABEL_ADD = 0x8960;

        public const int HWPAID_LABEL_TEMPLATE = 0x8961;

        public const int HWPAID_QUICK_COMMAND_CHECK = 0x8962;

        public const int HWPAID_MANUSCRIPT_TEMPLATE = 0x8963;

        public const int HWPAID_QUICK_COMMAND_MERGE = 0x8964;

        public const int HWPAID_MENUEX_INPUT_HELPER = 0x8967;

        public const int HWPAID_MENUEX_LABEL = 0x8968;

        public const int HWPAID_MENUEX_KEYBOARD = 0x8969;

        public const int HWPAID_INSERT_FIELD_CITATION = 0x896A;

        public const int HWPAID_UPDATE_FIELD_BIBLIOGRAPHY = 0x896B;

        public const int HWPAID_EDIT_FIELD_BIBLIOGRAPHY = 0x896C;

        public const int HWPAID_ADD_FIELD_BIBLIOGRAPHY = 0x896D;

        public const int HWPAID_INSERT_FIELD_BIBLIOGRAPHY = 0x896E;

        public const int HWPAID_META_TAG = 0x89EA;

        public const int HWPAID_META_TAG_MODIFY = 0x89EB;

        public const int HWPAID_META_TAG_DELETE = 0x89EC;

        public const int HWPAID_META_TAG_MODIFY_DOC = 0x89ED;

        public const int HWPAID_META_TAG_DELETE_DOC = 0x89EE;

        public const int HWPAID_META_TAG_MODIFY_PARA1 = 0x8A00;

        public const int HWPAID_META_TAG_MODIFY_PARA2 = 0x8A01;

        public const int HWPAID_META_TAG_MODIFY_PARA3 = 0x8A02;

        public const int HWPAID_META_TAG_MODIFY_PARA4 = 0x8A03;

        public const int HWPAID_META_TAG_MODIFY_PARA5 = 0x8A04;

        public const int HWPAID_META_TAG_MODIFY_PARA6 = 0x8A05;

        public const int HWPAID_META_TAG_MODIFY_PARA7 = 0x8A06;

        public const int HWPAID_META_TAG_MODIFY_PARA8 = 0x8A07;

        public const int HWPAID_META_TAG_MODIFY_PARA9 = 0x8A08;

        public const int HWPAID_META_TAG_MODIFY_PARA10 = 0x8A09;

        public const int HWPAID_META_TAG_MODIFY_PARA11 = 0x8A0A;

        public const int HWPAID_META_TAG_MODIFY_PARA12 = 0x8A0B;

        public const int HWPAID_META_TAG_MODIFY_PARA13 = 0x8A0C;

        public const int HWPAID_META_TAG_MODIFY_PARA14 = 0x8A0D;

        public const int HWPAID_META_TAG_MODIFY_PARA15 = 0x8A0E;

        public const int HWPAID_META_TAG_MODIFY_PARA_BEGIN = 0x8A00;

        public const int HWPAID_META_TAG_MODIFY_PARA_END = 0x8A0E;

        public const int HWPAID_META_TAG_DELETE_PARA1 = 0x8A10;

        public const int HWPAID_META_TAG_DELETE_PARA2 = 0x8A11;

        public const int HWPAID_META_TAG_DELETE_PARA3 = 0x8A12;

        public const int HWPAID_META_TAG_DELETE_PARA4 = 0x8A13;

        public const int HWPAID_META_TAG_DELETE_PARA5 = 0x8A14;

        public const int HWPAID_META_TAG_DELETE_PARA6 = 0x8A15;

        public const int HWPAID_META_TAG_DELETE_PARA7 = 0x8A16;

        public const int HWPAID_META_TAG_DELETE_PARA8 = 0x8A17;

        public const int HWPAID_META_TAG_DELETE_PARA9 = 0x8A18;

        public const int HWPAID_META_TAG_DELETE_PARA10 = 0x8A19;

        public const int HWPAID_META_TAG_DELETE_PARA11 = 0x8A1A;

        public const int HWPAID_META_TAG_DELETE_PARA12 = 0x8A1B;

        public const int HWPAID_META_TAG_DELETE_PARA13 = 0x8A1C;

        public const int HWPAID_META_TAG_DELETE_PARA14 = 0x8A1D;

        public const int HWPAID_META_TAG_DELETE_PARA15 = 0x8A1E;

        public const int HWPAID_META_TAG_DELETE_PARA_BEGIN = 0x8A10;

        public const int HWPAID_META_TAG_DELETE_PARA_END = 0x8A1E;

        public const int HWPAID_HWPTAB_VIEW_METATAG_ADD = 0x8A20;

        public const int HWPAID_HWPTAB_VIEW_METATAG_MODIFY = 0x8A21;

        public const int HWPAID_HWPTAB_VIEW_METATAG_DELETE = 0x8A22;

        public const int HWPAID_HWPTAB_VIEW_COMPONENT_ADD = 0x8A60;

        public const int HWPAID_MENUEX_CONNECTLINE = 0x8970;

        public const int HWPAID_INSERT_CONNECTLINE_STRAIGHT_NOARROW = 0x8971;

        public const int HWPAID_INSERT_CONNECTLINE_STRAIGHT_ONEWAY = 0x8972;

        public const int HWPAID_INSERT_CONNECTLINE_STRAIGHT_BOTH = 0x8973;

        public const int HWPAID_INSERT_CONNECTLINE_STROKE_NOARROW = 0x8974;

        public const int HWPAID_INSERT_CONNECTLINE_STROKE_ONEWAY = 0x8975;

        public const int HWPAID_INSERT_CONNECTLINE_STROKE_BOTH = 0x8976;

        public const int HWPAID_INSERT_CONNECTLINE_ARC_NOARROW = 0x8977;

        public const int HWPAID_INSERT_CONNECTLINE_ARC_ONEWAY = 0x8978;

        public const int HWPAID_INSERT_CONNECTLINE_ARC_BOTH = 0x8979;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STRAIGHT_NOARROW = 0x8980;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STRAIGHT_ONEWAY = 0x8981;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STRAIGHT_BOTH = 0x8982;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STROKE_NOARROW = 0x8983;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STROKE_ONEWAY = 0x8984;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_STROKE_BOTH = 0x8985;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_ARC_NOARROW = 0x8986;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_ARC_ONEWAY = 0x8987;

        public const int HWPAID_INSERT_CONNECTLINE_MULTI_ARC_BOTH = 0x8988;

        public const int HWPAID_PRIVATE_INFO_CHANGE_PASSWORD = 0x8990;

        public const int HWPAID_SEARCH_PRIVATE_INFO = 0x8991;

        public const int HWPAID_MARK_PRIVATE_INFO = 0x8992;

        public const int HWPAID_DELETE_PRIVATE_INFO_MARK = 0x8993;

        public const int HWPAID_PRIVATE_INFO_SET_PASSWORD = 0x8994;

        public const int HWPAID_MENUEX_PRIVATE_INFO_SECURITY = 0x8995;

        public const int HWPAID_DOC_AUTH_REGISTER = 0x8E8A;

        public const int HWPAID_DOC_AUTH_CHECK = 0x8E8B;

        public const int HWPAID_DOC_AUTH_UPDATE = 0x8E8C;

        public const int HWPAID_DOC_AUTH_HISTORY = 0x8E8D;

        public const int HWPAID_FILE_SAVE_OPTION = 0x8996;

        public const int HWPAID_CHANGEROME_TO_GENERAL = 0x8997;

        public const int HWPAID_CHANGEROME_TO_ADDRESS = 0x8998;

        public const int HWPAID_CHANGEROME_TO_NAME = 0x8999;

        public const int HWPAID_CHANGEROME_TO_HANGUL = 0x899A;

        public const int HWPAID_SEARCH_PRIVATE_INFO_EX = 0x899B;

        public const int HWPAID_REPLACE_PRIVATE_INFO_DLG = 0x899C;

        public const int HWPAID_REPLACE_PRIVATE_INFO = 0x899D;

        public const int HWPAID_DELETE_PRIVATE_INFO_MARK_AT_CURRENT_POS = 0x899F;

        public const int HWPAID_FILE_SAVE_AS_PDF_OPTION = 0x89A0;

        public const int HWPAID_REGISTER_PRIVATE_INFO = 0x89AA;

        public const int HWPAID_FIND_PRIVATE_INFO = 0x89AB;

        public const int HWPAID_PROTECT_PRIVATE_INFO = 0x89AC;

        public const int HWPAID_CLOSE_PRIVATE_INFO_DLG = 0x89AD;

        public const int HWPAID_DOCUMENT_SECURITY = 0x89AE;

        public const int HWPAID_ONLINE_OPTION_FAX_SEND = 0x89B0;

        public const int HWPAID_ONLINE_OPTION_FAX_CONFIRM = 0x89B1;

        public const int HWPAID_ONLINE_OPTION_FORMS_DOWNLOAD = 0x89B2;

        public const int HWPAID_MENUEX_ONLINE_OPTION_FAX_SEND = 0x89B3;

        public const int HWPAID_ONLINE_OPTION_MELLEVAN = 0x89B4;

        public const int HWPAID_ONLINE_OPTION_MELLEVAN_SHARE = 0x89B5;

        public const int HWPAID_ONLINE_OPTION_MELLEVAN_LOGINOUT = 0x89B6;

        public const int HWPAID_NETFFICE_MENUEX = 0x89B7;

        public const int HWPAID_NETFFICE_ADD_SERVICE = 0x89B8;

        public const int HWPAID_NETFFICE_LOGINOUT = 0x89B9;

        public const int HWPAID_NETFFICE_MANAGE_ACCOUNT = 0xA020;

        public const int HWPAID_BRAILLE_CONVERT = 0x89C0;

        public const int HWPAID_BRAILLE_CONVERT_SELECTED = 0x89C1;

        public const int HWPAID_BRAILLE_SETTING = 0x89C2;

        public const int HWPAID_TOOL_CONFIG_ACCOUNT = 0x89d0;

        public const int HWPAID_VFS_AUTHENTICATION = 0x89d1;

        public const int HWPAID_EPOST_GROUP = 0x89E0;

        public const int HWPAID_EPOST_SEND_EGREENMAIL = 0x89E1;

        public const int HWPAID_EPOST_SHOW_SAMPLE = 0x89E2;

        public const int HWPAID_EPOST_GUIDE_EGREENMAIL = 0x89E3;

        public const int HWPAID_EPOST_INTERNETMAIL = 0x89E4;

        public const int HWPAID_EPOST_SEND_CUSTOMIZEDLETTER = 0x89E5;

        public const int HWPAID_CHANGE_GLOBAL_SETTING = 0xA021;

        public const int HWPAID_TEXTTO3D = 0x89E6;

        public const int HWPAID_SENTENCE_DECORATE = 0x89E7;

        public const int HWPAID_SMARTSEARCH = 0x89E8;

        public const int HWPAID_SMARTSEARCHMODE = 0x89E9;

        public const int HWPAID_RUN_HCM_SET_UI = 0x89EA;

        public const int HWPAID_TABLE_CREATE_NEW = 0x8A80;

        public const int HWPAID_TABLE_CREATE_ROW_COL = 0xd340;

        public const int HWPAID_TABLE_STRING_TO_TABLE = 0x8A81;

        public const int HWPAID_TABLE_TABLE_TO_STRING = 0x8A82;

        public const int HWPAID_TABLE_SPLIT_TABLE = 0x8A83;

        public const int HWPAID_TABLE_MERGE_TABLE = 0x8A84;

        public const int HWPAID_TABLE_CELL_EDIT = 0x8A85;

        public const int HWPAID_TABLE_CELL_SHAPE = 0x8A86;

        public const int HWPAID_TABLE_CELL_SHAPE_VERT_CENTER = 0x8A87;

        public const int HWPAID_TABLE_CELL_SHAPE_DIAGONAL = 0x8A88;

        public const int HWPAID_TABLE_CELL_SHAPE_FILL_COLOR = 0x8A89;

        public const int HWPAID_TABLE_LINETYPE = 0xd204;

        public const int HWPAID_TABLE_MAKE_CELL_WIDTH_SAME = 0x8A8A;

        public const int HWPAID_TABLE_MAKE_CELL_HEIGHT_SAME = 0x8A8B;

        public const int HWPAID_TABLE_SPLIT_CELL = 0x8A8C;

        public const int HWPAID_TABLE_CELL_SPLIT_ROW2 = 0x8AC8;

        public const int HWPAID_TABLE_CELL_SPLIT_COL2 = 0x8ac9;

        public const int HWPAID_TABLE_MERGE_CELL = 0x8A8D;

        public const int HWPAID_TABLE_INSERT_ROW_COLUMN = 0x8A8E;

        public const int HWPAID_TABLE_INSERT_LEFT_COLUMN = 0x8A8F;

        public const int HWPAID_TABLE_INSERT_RIGHT_COLUMN = 0x8a90;

        public const int HWPAID_TABLE_INSERT_UPPER_ROW = 0x8a91;

        public const int HWPAID_TABLE_INSERT_LOWER_ROW = 0x8a92;

        public const int HWPAID_TABLE_DELETE_ROW_COLUMN = 0x8a93;

        public const int HWPAID_TABLE_DELETE_COLUMN = 0x8a94;

        public const int HWPAID_TABLE_DELETE_ROW = 0x8a95;

        public const int HWPAID_MENUEX_TABLE_MERGE_SPLIT = 0x8a96;

        public const int HWPAID_MENUEX_TABLE_CELL_SPLIT = 0x8a97;

        public const int HWPAID_MENUEX_TABLE_DELETE = 0x8a98;

        public const int HWPAID_MENUEX_TABLE_MAKE_CELL_SAME = 0x8a99;

        public const int HWPAID_TABLE_AUTO_FILL = 0x8aa0;

        public const int HWPAID_TABLE_AUTO_FILL_DLG = 0x8aa1;

        public const int HWPAID_USER_AUTO_FILL = 0x8aa2;

        public const int HWPAID_AUTO_FILL_LIST = 0x8aa3;

        public const int HWPAID_TABLE_AUTO_DRAW_PEN = 0x8ab0;

        public const int HWPAID_TABLE_AUTO_DRAW_ERASER = 0x8ab1;

        public const int HWPAID_TABLE_CELL_SHAPE_LINE_ALL_SIDE = 0x8ab8;

        public const int HWPAID_TABLE_CELL_SHAPE_LINE_OUTER_SIDE = 0x8ab9;

        public const int HWPAID_TABLE_CELL_SHAPE_LINE_INNER_SIDE = 0x8aba;

        public const int HWPAID_TABLE_VALIGN_TOP = 0x8ac0;

        public const int HWPAID_TABLE_VALIGN_CENTER = 0x8ac1;

        public const int HWPAID_TABLE_VALIGN_BOTTOM = 0x8ac2;

        public const int HWPAID_TABLE_CELL_DIAGONAL_NULL = 0x8ac3;

        public const int HWPAID_TABLE_CELL_DIAGONAL_SLASH = 0x8ac4;

        public const int HWPAID_TABLE_CELL_DIAGONAL_BACKSLASH = 0x8ac5;

        public const int HWPAID_TABLE_CELL_DIAGONAL_CROSS = 0x8ac6;

        public const int HWPAID_TABLE_CELL_SHADE_INC = 0x8ac7;

        public const int HWPAID_TABLE_CELL_SHADE_DEC = 0x8ad8;

        public const int HWPAID_TABLE_FORMULA_SUM_HOR = 0x8aca;

        public const int HWPAID_TABLE_FORMULA_SUM_VER = 0x8acb;

        public const int HWPAID_TABLE_FORMULA_AVG_HOR = 0x8acc;

        public const int HWPAID_TABLE_FORMULA_AVG_VER = 0x8acd;

        public const int HWPAID_TABLE_FORMULA_PRO_HOR = 0x8ace;

        public const int HWPAID_TABLE_FORMULA_PRO_VER = 0x8acf;

        public const int HWPAID_TABLE_TEMPLATE = 0x8ad0;

        public const int HWPAID_INSERT_CHART = 0x8ad1;

        public const int HWPAID_TABLE_FORMULA = 0x8ad2;

        public const int HWPAID_TABLE_APPEND_ROW = 0x8ad3;

        public const int HWPAID_INSERT_SOUND = 0x8ad4;

        public const int HWPAID_INSERT_FLASH = 0x8ad5;

        public const int HWPAID_INSERT_MOVIE = 0x8ad6;

        public const int HWPAID_TABLE_SUBTRACT_ROW = 0x8ad7;

        public const int HWPAID_INSERT_WEBBROWSER = 0x8ad9;

        public const int HWPAID_TABLE_FORMULA_SUM_AUTO = 0x8ada;

        public const int HWPAID_TABLE_FORMULA_AVG_AUTO = 0x8adb;

        public const int HWPAID_TABLE_FORMULA_PRO_AUTO = 0x8adc;

        public const int HWPAID_TABLE_SWAP = 0x8AE0;

        public const int HWPAID_TABLE_INSERT_COMMA = 0x8ae1;

        public const int HWPAID_TABLE_DELETE_COMMA = 0x8ae2;

        public const int HWPAID_MENUEX_TABLE_FORMULA = 0x8ae3;

        public const int HWPAID_MENUEX_TABLE_INSERT_COMMA = 0x8ae4;

        public const int HWPAID_TABLE_BREAK_NONE = 0x8af0;

        public const int HWPAID_TABLE_BREAK_TABLE = 0x8af1;

        public const int HWPAID_TABLE_BREAK_CELL = 0x8af2;

        public const int HWPAID_TABLE_CELL_BLOCK = 0x8b00;

        public const int HWPAID_TABLE_CELL_BLOCK_STRICT = 0x8b01;

        public const int HWPAID_TABLE_CELL_BLOCK_STRICT_ABS = 0x8b02;

        public const int HWPAID_TABLE_CELL_BLOCK_ROW = 0x8b03;

        public const int HWPAID_TABLE_CELL_BLOCK_COL = 0x8b04;

        public const int HWPAID_TABLE_MOVE_LEFT_CELL = 0x8B10;

        public const int HWPAID_TABLE_MOVE_RIGHT_CELL = 0x8B11;

        public const int HWPAID_TABLE_MOVE_UPPER_CELL = 0x8b12;

        public const int HWPAID_TABLE_MOVE_LOWER_CELL = 0x8b13;

        public const int HWPAID_TABLE_MOVE_COL_BEGIN = 0x8b14;

        public const int HWPAID_TABLE_MOVE_COL_END = 0x8b15;

        public const int HWPAID_TABLE_MOVE_PAGE_DOWN = 0x8b16;

        public const int HWPAID_TABLE_MOVE_PAGE_UP = 0x8b17;

        public const int HWPAID_TABLE_MOVE_RIGHT_CELL_APPEND = 0x8B18;

        public const int HWPAID_TABLE_RESIZE_LEFT = 0x8B20;

        public const int HWPAID_TABLE_RESIZE_RIGHT = 0x8B21;

        public const int HWPAID_TABLE_RESIZE_UP = 0x8B22;

        public const int HWPAID_TABLE_RESIZE_DOWN = 0x8B23;

        public const int HWPAID_TABLE_RESIZE_CELL_LEFT = 0x8B24;

        public const int HWPAID_TABLE_RESIZE_CELL_RIGHT = 0x8B25;

        public const int HWPAID_TABLE_RESIZE_CELL_UP = 0x8B26;

        public const int HWPAID_TABLE_RESIZE_CELL_DOWN = 0x8B27;

        public const int HWPAID_TABLE_RESIZE_LINE_LEFT = 0x8B28;

        public const int HWPAID_TABLE_RESIZE_LINE_RIGHT = 0x8B29;

        public const int HWPAID_TABLE_RESIZE_LINE_UP = 0x8B2A;

        public const int HWPAID_TABLE_RESIZE_LINE_DOWN = 0x8B2B;

        public const int HWPAID_TABLE_PROPERTY = 0x8B2C;

        public const int HWPAID_TABLE_CELL_BORDER_FILL = 0x8B30;

        public const int HWPAID_TABLE_CELL_BORDER = 0x8B31;

        public const int HWPAID_TABLE_CELL_FILL = 0x8B32;

        public const int HWPAID_TABLE_CELL_ZONE_BORDER_FILL = 0x8B33;

        public const int HWPAID_TABLE_CELL_ZONE_BORDER = 0x8B34;

        public const int HWPAID_TABLE_CELL_ZONE_FILL = 0x8B35;

        public const int HWPAID_TABLE_DELETE_CELL = 0x8B36;

        public const int HWPAID_EQUATION_CREATE_NEW = 0x8B40;

        public const int HWPAID_EQUATION_MODIFY = 0x8B41;

        public const int HWPAID_EQUATION_PROPERTY = 0x8B42;

        public const int HWPAID_IMGTILE_GROUP_EQUATION = 0x8B43;

        public const int HWPAID_TEXTART_CREATE_NEW = 0x8B50;

        public const int HWPAID_TEXTART_MODIFY = 0x8B51;

        public const int HWPAID_TEXTART_SHAPE = 0x8B52;

        public const int HWPAID_TEXTART_ALIGN = 0x8B53;

        public const int HWPAID_TEXTART_SHADOW = 0x8B54;

        public const int HWPAID_TABLE_RESIZE_EX_LEFT = 0x8B55;

        public const int HWPAID_TABLE_RESIZE_EX_RIGHT = 0x8B56;

        public const int HWPAID_TABLE_RESIZE_EX_UP = 0x8B57;

        public const int HWPAID_TABLE_RESIZE_EX_DOWN = 0x8B58;

        public const int HWPAID_TABLE_CELL_ALIGN_LEFT_TOP = 0x8B60;

        public const int HWPAID_TABLE_CELL_ALIGN_LEFT_CENTER = 0x8B61;

        public const int HWPAID_TABLE_CELL_ALIGN_LEFT_BOTTOM = 0x8B62;

        public const int HWPAID_TABLE_CELL_ALIGN_CENTER_TOP = 0x8B63;

        public const int HWPAID_TABLE_CELL_ALIGN_CENTER_CENTER = 0x8B64;

        public const int HWPAID_TABLE_CELL_ALIGN_CENTER_BOTTOM = 0x8B65;

        public const int HWPAID_TABLE_CELL_ALIGN_RIGHT_TOP = 0x8B66;

        public const int HWPAID_TABLE_CELL_ALIGN_RIGHT_CENTER = 0x8B67;

        public const int HWPAID_TABLE_CELL_ALIGN_RIGHT_BOTTOM = 0x8B68;

        public const int HWPAID_TABLE_CELL_VALIGN_TYPE = 0x8B69;

        public const int HWPAID_TABLE_CELL_HALIGN_TYPE = 0x8B6a;

        public const int HWPAID_TABLE_CELL_HALIGN_JUSTIFY = 0x8B6B;

        public const int HWPAID_TABLE_CELL_HALIGN_LEFT = 0x8B6C;

        public const int HWPAID_TABLE_CELL_HALIGN_CENTER = 0x8B6D;

        public const int HWPAID_TABLE_CELL_HALIGN_RIGHT = 0x8B6E;

        public const int HWPAID_TABLE_CELL_BORDER_TYPE = 0x8B6F;

        public const int HWPAID_TABLE_CELL_BORDER_OUTSIDE = 0x8B70;

        public const int HWPAID_TABLE_CELL_BORDER_ALL = 0x8B71;

        public const int HWPAID_TABLE_CELL_BORDER_INSIDE = 0x8B72;

        public const int HWPAID_TABLE_CELL_BORDER_NO = 0x8B73;

        public const int HWPAID_TABLE_CELL_BORDER_TOP = 0x8B74;

        public const int HWPAID_TABLE_CELL_BORDER_BOTTOM = 0x8B75;

        public const int HWPAID_TABLE_CELL_BORDER_LEFT = 0x8B76;

        public const int HWPAID_TABLE_CELL_BORDER_RIGHT = 0x8B77;

        public const int HWPAID_TABLE_CELL_BORDER_INSIDE_HORZ = 0x8B78;

        public const int HWPAID_TABLE_CELL_BORDER_INSIDE_VERT = 0x8B79;

        public const int HWPAID_TABLE_CELL_BORDER_DIAGONAL_DOWN = 0x8B7A;

        public const int HWPAID_TABLE_CELL_BORDER_DIAGONAL_UP = 0x8B7B;

        public const int HWPAID_TABLE_CELL_TOGGLE_DIRECTION = 0x8B7C;

        public const int HWPAID_TABLE_CELL_TEXT_VERT = 0x8B7D;

        public const int HWPAID_TABLE_CELL_TEXT_VERT_ALL = 0x8B7E;

        public const int HWPAID_TABLE_CELL_TEXT_HORZ = 0x8B7F;

        public const int HWPAID_TABLE_AUTO_DRAW_PEN_STYLE = 0xd205;

        public const int HWPAID_TABLE_AUTO_DRAW_PEN_STYLE_WIDTH_DLG = 0xd206;

        public const int HWPAID_TABLE_AUTO_DRAW_PEN_WIDTH = 0xd207;

        public const int HWPAID_TABLE_AUTO_DRAW_PEN_COLOR = 0xd208;

        public const int HWPAID_IMGTILE_GROUP_TABLE_CELL_BORDER_TYPE = 0xd21A;

        public const int HWPAID_TBOX_IMGTILE_GROUP_TABLE_CELL_BORDER_TYPE = 0xd21B;

        public const int HWPAID_IMGTILE_TEXTART_STYLE = 0xd341;

        public const int HWPAID_IMGTILE_GROUP_TEXTART_STYLE = 0xd342;

        public const int HWPAID_TABLE_TREAT_AS_CHAR = 0xd343;

        public const int HWPAID_IMGTILE_GROUP_TEXTART = 0xd344;

        public const int HWPAID_TBOX_TABLE_TEMPLATE_INIT = 0xd345;

        public const int HWPAID_IMGTILE_TABLE_STYLE = 0xd346;

        public const int HWPAID_IMGTILE_GROUP_TABLE_STYLE = 0xd347;

        public const int HWPAID_TABLE_STYLE_OPT_BORDER = 0xd348;

        public const int HWPAID_TABLE_STYLE_OPT_ALIGN = 0xd349;

        public const int HWPAID_TABLE_STYLE_OPT_CELL = 0xd34a;

        public const int HWPAID_TABLE_STYLE_OPT_GREYSCALE = 0xd34b;

        public const int HWPAID_TABLE_STYLE_OPT_TITLE_ROW = 0xd34c;

        public const int HWPAID_TABLE_STYLE_OPT_END_ROW = 0xd34d;

        public const int HWPAID_TABLE_STYLE_OPT_LEFT_COL = 0xd34e;

        public const int HWPAID_TABLE_STYLE_OPT_RIGHT_COL = 0xd34f;

        public const int HWPAID_MENUEX_TABLE_STYLE_OPT = 0xd350;

        public const int HWPAID_IMGTILE_GROUP_TABLE_MARGIN = 0xd351;

        public const int HWPAID_IMGTILE_GROUP_CELL_SHADE = 0xd352;

        public const int HWPAID_TABLE_CELL_HEIGHT = 0xd353;

        public const int HWPAID_TABLE_CELL_WIDTH = 0xd354;

        public const int HWPAID_TABLE_CELL_LINE_STYLE = 0xd355;

        public const int HWPAID_TABLE_CELL_LINE_WIDTH = 0xd356;

        public const int HWPAID_IMGTILE_GROUP_HORZBARTYPE_CHART = 0xd357;

        public const int HWPAID_IMGTILE_GROUP_VERTBARTYPE_CHART = 0xd358;

        public const int HWPAID_IMGTILE_GROUP_RANGETYPE_CHART = 0xd359;

        public const int HWPAID_IMGTILE_GROUP_CIRCLETYPE_CHART = 0xd35a;

        public const int HWPAID_IMGTILE_GROUP_SCATTERTYPE_CHART = 0xd35b;

        public const int HWPAID_IMGTILE_GROUP_ETCTYPE_CHART = 0xd35c;

        public const int HWPAID_CHART_SHAPE = 0xd35d;

        public const int HWPAID_CHART_DATA = 0xd35e;

        public const int HWPAID_CHART_COLUMN = 0xd35f;

        public const int HWPAID_CHART_ROW = 0xd360;

        public const int HWPAID_IMGTILE_GROUP_CHART_TYPE = 0xd361;

        public const int HWPAID_IMGTILE_GROUP_CHART_COLOR = 0xd362;

        public const int HWPAID_CHART_FORM = 0xd363;

        public const int HWPAID_IMGTILE_GROUP_CHART_MAIN_BG_STYLE = 0xd364;

        public const int HWPAID_MENUEX_CHART_SERIES = 0xd365;

        public const int HWPAID_CHART_SERIES = 0xd366;

        public const int HWPAID_CHART_SERIES_LABEL = 0xd367;

        public const int HWPAID_CHART_DATA_POINT = 0xd368;

        public const int HWPAID_CHART_DATA_POINT_LABEL = 0xd369;

        public const int HWPAID_MENUEX_CHART_AXIS = 0xd36a;

        public const int HWPAID_CHART_AXIS = 0xd36b;

        public const int HWPAID_CHART_AXIS_LABEL = 0xd36c;

        public const int HWPAID_CHART_AXIS_TITLE = 0xd36d;

        public const int HWPAID_CHART_REMARK_SHOWHIDE = 0xd36e;

        public const int HWPAID_CHART_REMARK_TOP = 0xd36f;

        public const int HWPAID_CHART_REMARK_BOTTOM = 0xd370;

        public const int HWPAID_CHART_REMARK_LEFT_CENTER = 0xd371;

        public const int HWPAID_CHART_REMARK_RIGHT_CENTER = 0xd372;

        public const int HWPAID_CHART_REMARK_HIDE = 0xd373;

        public const int HWPAID_CHART_REMARK = 0xd374;

        public const int HWPAID_CHART_TITLE_SHOWHIDE = 0xd375;

        public const int HWPAID_CHART_TITLE_TOP = 0xd376;

        public const int HWPAID_CHART_TITLE_BOTTOM = 0xd377;

        public const int HWPAID_CHART_TITLE_LEFT_CENTER = 0xd378;

        public const int HWPAID_CHART_TITLE_RIGHT_CENTER = 0xd379;

        public const int HWPAID_CHART_TITLE_HIDE = 0xd37a;

        public const int HWPAID_CHART_TITLE = 0xd37b;

        public const int HWPAID_IMGTILE_CHART_STYLE = 0xd37c;

        public const int HWPAID_IMGTILE_GROUP_CHART_STYLE = 0xd37d;

        public const int HWPAID_TABLE_STYLE_OPT_DEFAULT = 0xd37e;

        public const int HWPAID_MENUEX_TABLE_AUTO_FILL = 0xd37f;

        public const int HWPAID_IMGTILE_GROUP_CHART_BG_STYLE = 0xd1d0;

        public const int HWPAID_NONE_CHART_BG = 0xd1d1;

        public const int HWPAID_MODIFY_CHART_BG = 0xd1d2;

        public const int HWPAID_NONE_TABLE_CELL_SHADE = 0xd1d3;

        public const int HWPAID_MODIFY_TABLE_CELL_SHADE = 0xd1d4;

        public const int HWPAID_CHART_WIZARD = 0xd1d5;

        public const int HWPAID_NONE_CHART_MAIN_BG = 0xd1d6;

        public const int HWPAID_MODIFY_CHART_MAIN_BG = 0xd1d7;

        public const int HWPAID_IMGTILE_GROUP_TEXTART_SHAPE = 0xd1d8;

        public const int HWPAID_TEXTART_SHADOW_COLOR = 0xd1d9;

        public const int HWPAID_NONE_TEXTART_SHADOW = 0xd1da;

        public const int HWPAID_EDIT_CHART_DATA = 0xd1db;

        public const int HWPAID_SHAPE_OBJECT_FILL_NONE = 0xd1dc;

        public const int HWPAID_TABLE_CELL_SHAPE_FILL_NONE = 0xd1dd;

        public const int HWPAID_SHAPE_OBJECT_LINE_STYLE_NONE = 0xd1df;

        public const int HWPAID_WINDOW_ALIGN_TILE = 0xd380;

        public const int HWPAID_WINDOW_ALIGN_CASCADE = 0x5B14;

        public const int HWPAID_WINDOW_NEW = 0xd382;

        public const int HWPAID_WINDOW_ALIGN_TILE_HORZ = 0x5B12;

        public const int HWPAID_WINDOW_ALIGN_TILE_VERT = 0x5B13;

        public const int HWPAID_WINDOW_MINIMIZE_ALL = 0x5B15;

        public const int HWPAID_WINDOW_SPLIT_MAIN_ACTIVE = 0xd386;

        public const int HWPAID_WINDOW_SPLIT_MEMO_OPEN = 0xd387;

        public const int HWPAID_WINDOW_SPLIT_MEMO_CLOSE = 0xd388;

        public const int HWPAID_WINDOW_SPLIT_MEMO = 0xd389;

        public const int HWPAID_WINDOW_SPLIT_VERT = 0xd392;

        public const int HWPAID_WINDOW_SPLIT_HORZ = 0xd393;

        public const int HWPAID_WINDOW_SPLIT_ALL = 0xd394;

        public const int HWPAID_WINDOW_NOSPLIT = 0xd395;

        public const int HWPAID_WINDOW_TO_NEXT = 0xd390;

        public const int HWPAID_WINDOW_SWITCH = 0xd391;

        public const int HWPAID_WINDOW_LIST = 0xd3a0;

        public const int HWPAID_WINDOW_LIST_END = 0xd3ff;

        public const int HWPAID_FRAME_PREV_TAB = 0xd396;

        public const int HWPAID_FRAME_NEXT_TAB = 0xd397;

        public const int HWPAID_FRAME_NEXT_PANE = 0xd398;

        public const int HWPAID_MENUEX_WINDOW_LIST = 0xd399;

        public const int HWPAID_MENUEX_WINDOW_ALIGN = 0xd39a;

        public const int HWPAID_SHAPE_OBJECT_CREATE_LINE = 0x8b80;

        public const int HWPAID_SHAPE_OBJECT_CREATE_RECTANGLE = 0x8b81;

        public const int HWPAID_SHAPE_OBJECT_CREATE_ELLIPSE = 0x8b82;

        public const int HWPAID_SHAPE_OBJECT_CREATE_ARC = 0x8b83;

        public const int HWPAID_SHAPE_OBJECT_CREATE_POLYGON = 0x8b84;

        public const int HWPAID_SHAPE_OBJECT_CREATE_STROKE_LINES = 0x8b85;

        public const int HWPAID_SHAPE_OBJECT_CREATE_CURVE = 0x8b86;

        public const int HWPAID_SHAPE_OBJECT_CREATE_FREE_DRAWING = 0x8b87;

        public const int HWPAID_SHAPE_OBJECT_SELECT = 0x8b88;

        public const int HWPAID_SHAPE_OBJECT_GROUP = 0x8b89;

        public const int HWPAID_SHAPE_OBJECT_UNGROUP = 0x8b8a;

        public const int HWPAID_SHAPE_OBJECT_BRING_TO_FRONT = 0x8b8b;

        public const int HWPAID_SHAPE_OBJECT_SEND_TO_BACK = 0x8b8c;

        public const int HWPAID_SHAPE_OBJECT_BRING_FORWARD = 0x8b8d;

        public const int HWPAID_SHAPE_OBJECT_SEND_BACK = 0x8b8e;

        public const int HWPAID_SHAPE_OBJECT_BRING_IN_FRONT_OF_TEXT = 0x8b8f;

        public const int HWPAID_SHAPE_OBJECT_SEND_BEHIND_TEXT = 0x8b90;

        public const int HWPAID_SHAPE_OBJECT_WRAP_TOP_AND_BOTTOM = 0x8b91;

        public const int HWPAID_SHAPE_OBJECT_WRAP_SQUARE = 0x8b92;

        public const int HWPAID_SHAPE_OBJECT_WRAP_TIGHT = 0x8b93;

        public const int HWPAID_SHAPE_OBJECT_WRAP_THROUGH = 0x8b94;

        public const int HWPAID_SHAPE_OBJECT_WRAP_USER_DEFINE = 0x8b95;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_LINE = 0x8b96;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_RECTANGLE = 0x8b97;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_ELLIPSE = 0x8b98;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_ARC = 0x8b99;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_POLYGON = 0x8b9A;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_CURVE = 0x8b9b;

        public const int HWPAID_SHAPE_OBJECT_CREATE_MULTI_FREE_DRAWING = 0x8b9c;

        public const int HWPAID_INSERT_MULTI_TEXTBOX = 0x8b9d;

        public const int HWPAID_SHAPE_OBJECT_ROTATE = 0x8b9e;

        public const int HWPAID_SHAPE_OBJECT_HORIZONTAL_FLIP = 0x8b9f;

        public const int HWPAID_SHAPE_OBJECT_VERTICAL_FLIP = 0x8ba0;

        public const int HWPAID_SHAPE_OBJECT_EDIT_DETAIL = 0x8ba1;

        public const int HWPAID_SHAPE_OBJECT_PROPERTY = 0x8ba2;

        public const int HWPAID_SHAPE_OBJECT_PROPERTY_SETUP = 0x8ba3;

        public const int HWPAID_SHAPE_OBJECT_NORM_OBJECT = 0x8ba4;

        public const int HWPAID_PICTURE_OBJECT_GREYSCALE = 0x8ba5;

        public const int HWPAID_PICTURE_OBJECT_BLACKANDWHITE = 0x8ba6;

        public const int HWPAID_PICTURE_OBJECT_WATERMARK = 0x8ba7;

        public const int HWPAID_PICTURE_OBJECT_NOEFFECT = 0x8ba8;

        public const int HWPAID_PICTURE_OBJECT_INCREASE_CONTRAST = 0x8ba9;

        public const int HWPAID_PICTURE_OBJECT_DECREASE_CONTRAST = 0x8baa;

        public const int HWPAID_PICTURE_OBJECT_INCREASE_BRIGHTNESS = 0x8bab;

        public const int HWPAID_PICTURE_OBJECT_DECREASE_BRIGHTNESS = 0x8bac;

        public const int HWPAID_PICTURE_OBJECT_SCISSORING = 0x8bad;

        public const int HWPAID_PICTURE_OBJECT_SAVE_IMAGE = 0x8bae;

        public const int HWPAID_PICTURE_OBJECT_TO_ORIGINAL = 0x8baf;

        public const int HWPAID_INSERT_MULTI_CANVAS = 0x8bb0;

        public const int HWPAID_PICTURE_LINKED_TO_EMBEDDED = 0x8bb1;

        public const int HWPAID_SHAPE_OBJECT_REDPEN_DRAW = 0x8bb2;

        public const int HWPAID_SHAPE_OBJECT_REDPEN_INPUT = 0x8bb3;

        public const int HWPAID_SHAPE_OBJECT_REDPEN_DELETE = 0x8bb4;

        public const int HWPAID_SHAPE_OBJECT_REDPEN_DELETEALL = 0x8bb5;

        public const int HWPAID_SHAPE_OBJECT_REDPEN_CLOSE = 0x8bb6;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_TOP = 0x8bb7;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_MIDDLE = 0x8bb8;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_BOTTOM = 0x8bb9;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_LEFT = 0x8bba;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_CENTER = 0x8bbb;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_RIGHT = 0x8bbc;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_VERT_SPACING = 0x8bbd;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_HORZ_SPACING = 0x8bbe;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_WIDTH = 0x8bbf;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_HEIGHT = 0x8bc0;

        public const int HWPAID_SHAPE_OBJECT_ALIGN_SIZE = 0x8bc1;

        public const int HWPAID_DRAW_LIST = 0x8bc2;

        public const int HWPAID_SHAPE_OBJECT_CHANGE_OBJECT = 0x8bc3;

        public const int HWPAID_SHPAPE_OBJECT_CANCEL_ONESTEP = 0x8bc4;

        public const int HWPAID_SHAPE_OBJECT_ROTATE_90 = 0x8bc6;

        public const int HWPAID_SHAPE_OBJECT_ROTATE_RANDOM_ANGLE = 0x8bc7;

        public const int HWPAID_SHAPE_OBJECT_MOVE_LEFT = 0x8bc8;

        public const int HWPAID_SHAPE_OBJECT_MOVE_RIGHT = 0x8bc9;

        public const int HWPAID_SHAPE_OBJECT_MOVE_UP = 0x8bca;

        public const int HWPAID_SHAPE_OBJECT_MOVE_DOWN = 0x8bcb;

        public const int HWPAID_SHAPE_OBJECT_RESIZE_LEFT = 0x8bcc;

        public const int HWPAID_SHAPE_OBJECT_RESIZE_RIGHT = 0x8bcd;

        public const int HWPAID_SHAPE_OBJECT_RESIZE_UP = 0x8bce;

        public const int HWPAID_SHAPE_OBJECT_RESIZE_DOWN = 0x8bcf;

        public const int HWPAID_SHAPE_OBJECT_PREV_OBJECT = 0x8bd0;

        public const int HWPAID_SHAPE_OBJECT_NEXT_OBJECT = 0x8bd1;

        public const int HWPAID_SHAPE_OBJECT_TEMPLATE_SAVE = 0x8bd2;

        public const int HWPAID_SHAPE_OBJECT_TEMPLATE_LOAD = 0x8bd3;

        public const int HWPAID_SHAPE_OBJECT_OPEN_CLOSE_POLYGON = 0x8bd4;

        public const int HWPAID_SHAPE_OBJECT_TO_UNROTATED = 0x8bd5;

        public const int HWPAID_SHAPE_OBJECT_FIND_IMAGE_PATH = 0x8bd6;

        public const int HWPAID_SHAPE_OBJECT_ATTACH_CAPTION = 0x8bd7;

        public const int HWPAID_SHAPE_OBJECT_DETACH_CAPTION = 0x8bd8;

        public const int HWPAID_SHAPE_OBJECT_ATTACH_TEXTBOX = 0x8bd9;

        public const int HWPAID_SHAPE_OBJECT_DETACH_TEXTBOX = 0x8bda;

        public const int HWPAID_SHAPE_OBJECT_INSERT_CAPTION_NUM = 0x8bdb;

        public const int HWPAID_SHAPE_OBJECT_SAVE_AS_PICTURE = 0x8bdc;

        public const int HWPAID_SHAPE_OBJECT_LINE_PROPERTY = 0x8bdd;

        public const int HWPAID_PITURE_CONVERT_OLDWMF = 0x8bde;

        public const int HWPAID_SHAPE_OBJECT_FILL_PROPERTY = 0x8bdf;

        public const int HWPAID_SHAPE_OBJECT_TEXTBOX_EDIT = 0x8be0;

        public const int HWPAID_SHAPE_OBJECT_LOCK = 0x8be1;

        public const int HWPAID_SHAPE_OBJECT_UNLOCK_ALL = 0x8be2;

        public const int HWPAID_SHAPE_OBJECT_TABLE_SEL_CELL = 0x8be3;

        public const int HWPAID_SHAPE_OBJECT_UNLOCK_IN_CANVAS = 0x8be4;

        public const int HWPAID_SHAPE_OBJECT_FILL_COLOR_SHADE_INC = 0x8be5;

        public const int HWPAID_SHAPE_OBJECT_FILL_COLOR_SHADE_DEC = 0x8be6;

        public const int HWPAID_LINK_TEXTBOX = 0x8bf0;

        public const int HWPAID_UNLINK_TEXTBOX = 0x8bf1;

        public const int HWPAID_PREV_TEXTBOX = 0x8bf2;

        public const int HWPAID_NEXT_TEXTBOX = 0x8bf3;

        public const int HWPAID_SHAPE_OBJECT_CREATE_OBJECT = 0x8bf4;

        public const int HWPAID_SHAPE_OBJECT_ROTATE_90_ANTICLOCKWISE = 0x8bf5;

        public const int HWPAID_INSERT_MULTI_VERT_TEXTBOX = 0x8bf6;

        public const int HWPAID_INSERT_MULTI_VERT_ALL_TEXTBOX = 0x8bf7;

        public const int HWPAID_MENUEX_SHAPE_OBJECT = 0x8bf8;

        public const int HWPAID_SHAPE_OBJECT_TOGGLE_TEXTBOX = 0x8bf9;

        public const int HWPAID_MENUEX_SHAPE_OBJECT_LOCK = 0x8bfa;

        public const int HWPAID_SHAPE_OBJECT_COMMENT = 0x8bfb;

        public const int HWPAID_SHAPE_OBJECT_TREAT_AS_CHAR = 0x8bfC;

        public const int HWPAID_MENUEX_SHAPE_OBJECT_PROPERTY = 0x8bfd;

        public const int HWPAID_MENUEX_LINK_TEXTBOX = 0x8bfe;

        public const int HWPAID_SHAPE_OBJECT_PART = 0x8bff;

        public const int HWPAID_MENUEX_PIC_REPLACE_SAVE = 0x8c05;

        public const int HWPAID_INSERT_MULTI_HORZ_TEXTBOX = 0x8c06;

        public const int HWPAID_SHAPE_OBJECT_CREATE_TEMPLATE = 0x8C08;

        public const int HWPAID_SHAPE_OBJECT_IMAGE_BRUSH = 0x8C09;

        // 그림자
        public const int HWPAID_SHAPE_OBJECT_SHADOW = 0xd400;

        public const int HWPAID_MENUEX_SHAPE_OBJECT_SHADOW = 0xd401;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_PARELLEL_LEFTTOP = 0xd402;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_PARELLEL_RIGHTTOP = 0xd403;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_PARELLEL_LEFTBOTTOM = 0xd404;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_PARELLEL_RIGHTBOTTOM = 0xd405;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_NARROW = 0xd406;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_ENLARGE = 0xd407;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_SHEAR_LEFTTOP = 0xd408;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_SHEAR_RIGHTTOP = 0xd409;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_SHEAR_LEFTBOTTOM = 0xd40a;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_SHEAR_RIGHTBOTTOM = 0xd40b;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_MOVE_TO_UP = 0xd40c;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_MOVE_TO_DOWN = 0xd40d;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_MOVE_TO_LEFT = 0xd40e;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_MOVE_TO_RIGHT = 0xd40f;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_COLOR = 0xd410;

        public const int HWPAID_PGNUM_SHAPE_BEGIN = 0xd411;

        public const int HWPAID_PGNUM_SHAPE_DIGIT = 0xd412;

        public const int HWPAID_PGNUM_SHAPE_CIRCLED_DIGIT = 0xd413;

        public const int HWPAID_PGNUM_SHAPE_ROMAN_CAPITAL = 0xd414;

        public const int HWPAID_PGNUM_SHAPE_ROMAN_SMALL = 0xd415;

        public const int HWPAID_PGNUM_SHAPE_LATIN_CAPITAL = 0xd416;

        public const int HWPAID_PGNUM_SHAPE_HANGUL_SYLLABLE = 0xd417;

        public const int HWPAID_PGNUM_SHAPE_IDEOGRAPH = 0xd418;

        public const int HWPAID_PGNUM_SHAPE_DECAGON_CIRCLE = 0xd419;

        public const int HWPAID_PGNUM_SHAPE_DECAGON_CIRCLE_HANJA = 0xd41a;

        public const int HWPAID_PGNUM_SHAPE_END = 0xd41b;

        public const int HWPAID_RECALC_PAGE_COUNT = 0xd41c;

        public const int HWPAID_SHAPE_OBJECT_HEIGHT = 0xd41d;

        public const int HWPAID_SHAPE_OBJECT_WIDTH = 0xd41e;

        public const int HWPAID_SHAPE_OBJECT_PROTECT_SIZE = 0xd41f;

        public const int HWPAID_SHAPE_OBJECT_HORIZONTAL_FLIP_ORGSTATE = 0xd420;

        public const int HWPAID_SHAPE_OBJECT_VERTICAL_FLIP_ORGSTATE = 0xd421;

        public const int HWPAID_MENUEX_OBJECT_ROTATE = 0xd423;

        public const int HWPAID_MENUEX_OBJECT_FLIP = 0xd424;

        public const int HWPAID_SHAPE_OBJECT_MOVE_OFFSET = 0xd425;

        public const int HWPAID_MENUEX_SO_WRAP_TEXT = 0xd426;

        public const int HWPAID_MENUEX_SO_GROUP = 0xd427;

        public const int HWPAID_MENUEX_SO_ROTATE = 0xd428;

        public const int HWPAID_SHAPE_OBJECT_LINE_COLOR = 0xd209;

        public const int HWPAID_SHAPE_OBJECT_FILL_COLOR = 0xd210;

        public const int HWPAID_SHAPE_OBJECT_LINE_STYLE = 0xd211;

        public const int HWPAID_SHAPE_OBJECT_LINE_WIDTH = 0xd212;

        public const int HWPAID_SHAPE_OBJECT_ARROW_STYLE = 0xd213;

        public const int HWPAID_PRESENTATION_GRADIENT_TYPE = 0xd225;

        public const int HWPAID_PRESENTATION_SCREEN_CHANGE_TYPE = 0xd226;

        public const int HWPAID_PRESENTATION_BLACK_TO_WHITE = 0xd227;

        public const int HWPAID_PRESENTATION_AUTO_PLAY = 0xd228;

        public const int HWPAID_PRESENTATION_SETUP_PREV_SECTION = 0xd229;

        public const int HWPAID_PRESENTATION_SETUP_NEXT_SECTION = 0xd22a;

        public const int HWPAID_TEXT_ALIGN_PICKER = 0xd22b;

        public const int HWPAID_CAPTION_POS_TOP = 0xd22c;

        public const int HWPAID_CAPTION_POS_BOTTOM = 0xd22d;

        public const int HWPAID_CAPTION_POS_LEFT_TOP = 0xd22e;

        public const int HWPAID_CAPTION_POS_LEFT_CENTER = 0xd22f;

        public const int HWPAID_CAPTION_POS_LEFT_BOTTOM = 0xd230;

        public const int HWPAID_CAPTION_POS_RIGHT_TOP = 0xd231;

        public const int HWPAID_CAPTION_POS_RIGHT_CENTER = 0xd232;

        public const int HWPAID_CAPTION_POS_RIGHT_BOTTOM = 0xd233;

        public const int HWPAID_MENUEX_CAPTION_POS = 0xd234;

        public const int HWPAID_TEXTART_SHADOW_MOVE_TO_UP = 0xd235;

        public const int HWPAID_TEXTART_SHADOW_MOVE_TO_DOWN = 0xd236;

        public const int HWPAID_TEXTART_SHADOW_MOVE_TO_LEFT = 0xd237;

        public const int HWPAID_TEXTART_SHADOW_MOVE_TO_RIGHT = 0xd238;

        public const int HWPAID_TEXTART_SHADOW_NULL = 0xd239;

        public const int HWPAID_IMGTILE_SHAPE_OBJECT = 0xd23a;

        public const int HWPAID_IMGTILE_GROUP_SHAPE_OBJECT = 0xd23b;

        public const int HWPAID_MENUEX_OBJECT_FRONT_ALIGN = 0xd23c;

        public const int HWPAID_MENUEX_OBJECT_BACK_ALIGN = 0xd23d;

        public const int HWPAID_IMGTILE_PICTURE_STYLE = 0xd23e;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_STYLE = 0xd23f;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_BRIGHTNESS = 0xd240;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_CONTRAST = 0xd241;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_MARGIN = 0xd242;

        public const int HWPAID_IMGTILE_GROUP_SO_OUTER_MARGIN = 0xd243;

        public const int HWPAID_IMGTILE_GROUP_TEXTBOX_MARGIN = 0xd244;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_SHADOW = 0xd245;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_REFLECTION = 0xd246;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_GLOW = 0xd247;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_SOFT_EDGE = 0xd248;

        public const int HWPAID_TABLE_CAPTION_POS_TOP = 0xd249;

        public const int HWPAID_TABLE_CAPTION_POS_BOTTOM = 0xd24a;

        public const int HWPAID_TABLE_CAPTION_POS_LEFT_TOP = 0xd24b;

        public const int HWPAID_TABLE_CAPTION_POS_LEFT_CENTER = 0xd24c;

        public const int HWPAID_TABLE_CAPTION_POS_LEFT_BOTTOM = 0xd24d;

        public const int HWPAID_TABLE_CAPTION_POS_RIGHT_TOP = 0xd24e;

        public const int HWPAID_TABLE_CAPTION_POS_RIGHT_CENTER = 0xd24f;

        public const int HWPAID_TABLE_CAPTION_POS_RIGHT_BOTTOM = 0xd250;

        public const int HWPAID_MENUEX_TABLE_CAPTION_POS = 0xd251;

        public const int HWPAID_EQ_TREAT_AS_CHAR = 0xd252;

        public const int HWPAID_EQ_CAPTION_POS_TOP = 0xd253;

        public const int HWPAID_EQ_CAPTION_POS_BOTTOM = 0xd254;

        public const int HWPAID_EQ_CAPTION_POS_LEFT_TOP = 0xd255;

        public const int HWPAID_EQ_CAPTION_POS_LEFT_CENTER = 0xd256;

        public const int HWPAID_EQ_CAPTION_POS_LEFT_BOTTOM = 0xd257;

        public const int HWPAID_EQ_CAPTION_POS_RIGHT_TOP = 0xd258;

        public const int HWPAID_EQ_CAPTION_POS_RIGHT_CENTER = 0xd259;

        public const int HWPAID_EQ_CAPTION_POS_RIGHT_BOTTOM = 0xd25a;

        public const int HWPAID_SHAPE_LINE_STYLE_OTH = 0xd25b;

        public const int HWPAID_SHAPE_LINE_WIDTH_OTH = 0xd25c;

        public const int HWPAID_SHAPE_ARROW_STYLE_OTH = 0xd25d;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_SHADOW_OUTER = 0xd25e;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_SHADOW_INNER = 0xd25f;

        public const int HWPAID_IMGTILE_GROUP_PICTURE_SHADOW_PERSPECTIVE = 0xd260;

        public const int HWPAID_MENUEX_PICTURE_SHADOW = 0xd261;

        public const int HWPAID_PICTURE_GLOW_COLOR = 0xd262;

        public const int HWPAID_PICTURE_SHADOW_COLOR = 0xd263;

        public const int HWPAID_TEXTBOX_ALIGN_LEFT_TOP = 0xd264;

        public const int HWPAID_TEXTBOX_ALIGN_LEFT_CENTER = 0xd265;

        public const int HWPAID_TEXTBOX_ALIGN_LEFT_BOTTOM = 0xd266;

        public const int HWPAID_TEXTBOX_ALIGN_CENTER_TOP = 0xd267;

        public const int HWPAID_TEXTBOX_ALIGN_CENTER_CENTER = 0xd268;

        public const int HWPAID_TEXTBOX_ALIGN_CENTER_BOTTOM = 0xd269;

        public const int HWPAID_TEXTBOX_ALIGN_RIGHT_TOP = 0xd26a;

        public const int HWPAID_TEXTBOX_ALIGN_RIGHT_CENTER = 0xd26b;

        public const int HWPAID_TEXTBOX_ALIGN_RIGHT_BOTTOM = 0xd26c;

        public const int HWPAID_SHAPE_OBJECT_SHADOW_MOVE_TO_ORGINAL = 0xd26d;

        public const int HWPAID_IMGTILE_GROUP_SHAPE_OBJECT_SHADOW = 0xd26E;

        public const int HWPAID_NONE_SHAPE_OBJECT_SHADOW = 0xd26F;

        public const int HWPAID_IMAGE_SAVEAS_ALL = 0xd270;

        public const int HWPAID_IMAGE_SAVEAS_SELECTED = 0xd271;

        public const int HWPAID_IMAGE_SAVEAS_OPTION = 0xd272;

        public const int HWPAID_IMGTILE_GROUP_SO_FILL_COLOR_SHADE = 0xd273;

        public const int HWPAID_NONE_SO_FILL_COLOR_SHADE = 0xd274;

        public const int HWPAID_PICTURE_SAVEAS_ACTTYPE = 0xd275;

        public const int HWPAID_MENUEX_PICTURE_EFFECTS = 0xd276;

        public const int HWPAID_INSERT_FOOTNOTE = 0x8C00;

        public const int HWPAID_INSERT_ENDNOTE = 0x8C01;

        public const int HWPAID_FOOTNOTE_OPTION = 0x8C02;

        public const int HWPAID_EXCHANGE_FOOTNOTE_ENDNOTE = 0x8C03;

        public const int HWPAID_SAVE_FOOTNOTE = 0x8C04;

        public const int HWPAID_NOTE_NUM_SHAPE = 0xd214;

        public const int HWPAID_NOTE_POSITION = 0xd215;

        public const int HWPAID_NOTE_NUM_PROPERTY = 0x8c07;

        public const int HWPAID_NOTE_LINE_LENGTH = 0xd216;

        public const int HWPAID_NOTE_LINE_SHAPE = 0xd217;

        public const int HWPAID_NOTE_LINE_WEIGHT = 0xd218;

        public const int HWPAID_NOTE_LINE_COLOR = 0xd219;

        public const int HWPAID_NOTE_TO_PREV = 0x8C0B;

        public const int HWPAID_NOTE_TO_NEXT = 0x8C0C;

        public const int HWPAID_NOTE_DELETE = 0x8C0D;

        public const int HWPAID_NOTE_MODIFY = 0x8C0E;

        public const int HWPAID_INSERT_AUTO_NUM = 0x8C0F;

        public const int HWPAID_NOTE_N_SUPERSCRIPT = 0x8C10;

        public const int HWPAID_NOTE_SUPERSCRIPT = 0x8C11;

        public const int HWPAID_FOOTNOTE_N_BENEATH_TEXT = 0x8C12;

        public const int HWPAID_FOOTNOTE_BENEATH_TEXT = 0x8C13;

        public const int HWPAID_ENDNOTE_END_OF_DOCUMENT = 0x8C14;

        public const int HWPAID_ENDNOTE_END_OF_SECTION = 0x8C15;

        public const int HWPAID_FOOTNOTE_BOTTOM_OF_EACH_COLUMN = 0x8C16;

        public const int HWPAID_FOOTNOTE_BOTTOM_OF_MULTI_COLUMN = 0x8C17;

        public const int HWPAID_FOOTNOTE_BOTTOM_OF_RIGHT_COLUMN = 0x8C18;

        public const int HWPAID_MENUEX_FOOTNOTE = 0x8C19;

        public const int HWPAID_MENUEX_ENDNOTE = 0x8C1A;

        public const int HWPAID_MENUEX_MULTI_COLUMN_FOOTNOTE = 0x8C1B;

        public const int HWPAID_FOOTNOTE_TO_ENDNOTE = 0x8C1C;

        public const int HWPAID_ENDNOTE_TO_FOOTNOTE = 0x8C1D;

        public const int HWPAID_NOTE_EXCHANGE = 0x8C1E;

        public const int HWPAID_SAVE_FOOTNOTE_4_TBOX = 0x8C1F;

        public const int HWPAID_NOTE_LINE_LENGTH_4_TBOX = 0x8C20;

        public const int HWPAID_NOTE_MODIFY_LINE_LENGTH = 0x8C21;

        public const int HWPAID_NOTE_NUM_SHAPE_LIST = 0x8C22;

        public const int HWPAID_NOTE_LINE_TYPE = 0x8C23;

        public const int HWPAID_NOTE_LINE_WIDTH = 0x8C24;

        public const int HWPAID_MENUEX_NOTE_NUM_SHAPE = 0x8C25;

        public const int HWPAID_NOTE_NUM_LIST = 0x8C26;

        public const int HWPAID_NOTE_NUM_INDEX_BEGIN = 0x8C27;

        public const int HWPAID_NOTE_NUM_INDEX_1 = 0x8c28;

        public const int HWPAID_NOTE_NUM_INDEX_2 = 0x8c29;

        public const int HWPAID_NOTE_NUM_INDEX_3 = 0x8c2A;

        public const int HWPAID_NOTE_NUM_INDEX_4 = 0x8c2B;

        public const int HWPAID_NOTE_NUM_INDEX_5 = 0x8c2C;

        public const int HWPAID_NOTE_NUM_INDEX_6 = 0x8c2D;

        public const int HWPAID_NOTE_NUM_INDEX_7 = 0x8c2E;

        public const int HWPAID_NOTE_NUM_INDEX_8 = 0x8c2F;

        public const int HWPAID_NOTE_NUM_INDEX_9 = 0x8c30;

        public const int HWPAID_NOTE_NUM_INDEX_10 = 0x8c31;

        public const int HWPAID_NOTE_NUM_INDEX_11 = 0x8c32;

        public const int HWPAID_NOTE_NUM_INDEX_12 = 0x8c33;

        public const int HWPAID_NOTE_NUM_INDEX_13 = 0x8c34;

        public const int HWPAID_NOTE_NUM_INDEX_14 = 0x8c35;

        public const int HWPAID_NOTE_NUM_INDEX_15 = 0x8c36;

        public const int HWPAID_NOTE_NUM_INDEX_16 = 0x8c37;

        public const int HWPAID_NOTE_NUM_INDEX_17 = 0x8c38;

        public const int HWPAID_NOTE_NUM_INDEX_18 = 0x8c39;

        public const int HWPAID_NOTE_NUM_INDEX_19 = 0x8c3A;

        public const int HWPAID_NOTE_NUM_INDEX_20 = 0x8c3B;

        public const int HWPAID_NOTE_NUM_INDEX_21 = 0x8c3C;

        public const int HWPAID_NOTE_NUM_INDEX_END = 0x8c3D;

        public const int HWPAID_FOOTNOTE_BOTTOM_OF_TABLE_AT_EACH_COLUMN = 0x8c3E;

        public const int HWPAID_HEADER_FOOTER = 0x8C40;

        public const int HWPAID_HEADER_FOOTER_INS_FIELD = 0x8C41;

        public const int HWPAID_HEADER_FOOTER_TO_PREV = 0x8C42;

        public const int HWPAID_HEADER_FOOTER_TO_NEXT = 0x8C43;

        public const int HWPAID_HEADER_FOOTER_DELETE = 0x8C44;

        public const int HWPAID_HEADER_FOOTER_MODIFY = 0x8C45;

        public const int HWPAID_MENUEX_HEADER = 0x8C46;

        public const int HWPAID_MENUEX_FOOTER = 0x8C47;

        public const int HWPAID_IMGTILE_GROUP_HEADER = 0x8C48;

        public const int HWPAID_IMGTILE_GROUP_FOOTER = 0x8C49;

        public const int HWPAID_MENUEX_INPUT_IDIOM = 0x8C50;

        public const int HWPAID_MENUEX_HEADER_FOOTER_NUM = 0x8C51;

        public const int HWPAID_MENUEX_HEADER_NORMAL = 0x8c52;

        public const int HWPAID_MENUEX_HEADER_MARGINPAGENUM = 0x8c53;

        public const int HWPAID_IMGTILE_GROUP_HEADER_NORMAL = 0x8c54;

        public const int HWPAID_IMGTILE_GROUP_HEADER_MARGINPAGENUM = 0x8c55;

        public const int HWPAID_MENUEX_HEADER_USA = 0x8C56;

        public const int HWPAID_IMGTILE_GROUP_HEADER_USA = 0x8c57;

        public const int HWPAID_MASTER_PAGE = 0x8C80;

        public const int HWPAID_MASTER_PAGE_ENTRY = 0x8C90;

        public const int HWPAID_MASTER_PAGE_FRAME = 0xd505;

        public const int HWPAID_MASTER_PAGE_TYPE = 0xd220;

        public const int HWPAID_MASTER_PAGE_TYPE_DLG = 0x8c81;

        public const int HWPAID_MASTER_PAGE_PREV_SECTION = 0x8C82;

        public const int HWPAID_MASTER_PAGE_EXCEPT = 0x8C83;

        public const int HWPAID_INSERT_FIELD_MASTER_PAGE = 0xd221;

        public const int HWPAID_MASTER_PAGE_SECTION_TO_PREVIOUS = 0x8c84;

        public const int HWPAID_MASTER_PAGE_SECTION_TO_NEXT = 0x8c85;

        public const int HWPAID_MASTER_PAGE_TO_PREVIOUS = 0x8c86;

        public const int HWPAID_MASTER_PAGE_TO_NEXT = 0x8c87;

        public const int HWPAID_MASTER_PAGE_DELETE = 0x8c88;

        public const int HWPAID_MASTER_PAGE_DUPLICATE = 0x8c89;

        public const int HWPAID_MASTER_PAGE_FRONT = 0x8c8a;

        public const int HWPAID_MASTER_PAGE_TYPE_BOTH = 0x8c8b;

        public const int HWPAID_MASTER_PAGE_TYPE_ODD = 0x8C8C;

        public const int HWPAID_MASTER_PAGE_TYPE_EVEN = 0x8c8d;

        public const int HWPAID_MASTER_PAGE_TYPE_LAST = 0x8c8e;

        public const int HWPAID_MASTER_PAGE_TYPE_RANDOM = 0x8c8f;

        public const int HWPAID_MASTER_PAGE_BREAK_NEW_SECTION = 0x8c91;

        public const int HWPAID_MASTER_PAGE_COPY_FROM_OTHER_SECTION = 0x8c92;

        public const int HWPAID_MASTER_PAGE_SHOW_MARGIN_BORDER = 0x8c93;

        public const int HWPAID_DELETE_SECTION_MASTER_PAGE = 0x8c94;

        public const int HWPAID_DELETE_DOCUMENT_MASTER_PAGE = 0x8c95;

        public const int HWPAID_MENUEX_DELETE_MASTER_PAGE = 0x8c96;

        public const int HWPAID_RETURN_IN_FIELD = 0x8CB0;

        public const int HWPAID_FORM_OBJECT_PROPERTY = 0x8D80;

        public const int HWPAID_FORM_OBJECT_DESIGN_MODE = 0x8D81;

        public const int HWPAID_FORM_OBJECT_RADIO_GROUP = 0x8D82;

        public const int HWPAID_FORM_OBJECT_CHARSHAPE = 0x8D83;

        public const int HWPAID_FORM_OBJECT_INPUT_CODE_TABLE = 0x8D84;

        public const int HWPAID_FORM_OBJECT_INPUT_HANJA = 0x8D85;

        public const int HWPAID_FORM_OBJECT_HANJA_BUSU = 0x8D86;

        public const int HWPAID_FORM_OBJECT_HANJA_MEAN = 0x8D87;

        public const int HWPAID_FORM_OBJECT_INPUT_IDIOM = 0x8D88;

        public const int HWPAID_FORM_OBJECT_CREATE_PUSHBUTTON = 0x8D90;

        public const int HWPAID_FORM_OBJECT_CREATE_RADIOBUTTON = 0x8D91;

        public const int HWPAID_FORM_OBJECT_CREATE_CHECKBUTTON = 0x8D92;

        public const int HWPAID_FORM_OBJECT_CREATE_SCROLLBAR = 0x8D93;

        public const int HWPAID_FORM_OBJECT_CREATE_LISTBOX = 0x8D94;

        public const int HWPAID_FORM_OBJECT_CREATE_COMBOBOX = 0x8D95;

        public const int HWPAID_FORM_OBJECT_CREATE_EDIT = 0x8D96;

        public const int HWPAID_MENUEX_FORM_OBJECT = 0x8D97;

        public const int HWPAID_HELP_CONTENTS = 0xa000;

        public const int HWPAID_HELP_INDEX = 0x8d41;

        public const int HWPAID_HELP_TOPIC = 0x8d42;

        public const int HWPAID_HELP_WEBHELP0 = 0x8d50;

        public const int HWPAID_HELP_WEBHELP1 = 0x8d51;

        public const int HWPAID_HELP_WEBHELP2 = 0x8d52;

        public const int HWPAID_HELP_WEBHELP3 = 0x8d53;

        public const int HWPAID_HELP_WEBHELP4 = 0x8d54;

        public const int HWPAID_HELP_WEBHELP5 = 0x8d55;

        public const int HWPAID_HELP_WEBHELP6 = 0x8d56;

        public const int HWPAID_HELP_WEBHELP7 = 0x8d57;

        public const int HWPAID_HELP_WEBHELP8 = 0x8d58;

        public const int HWPAID_HELP_WEBHELP9 = 0x8d59;

        public const int HWPAID_HELP_WEBHELP_BEGIN = 0x8d50;

        public const int HWPAID_HELP_WEBHELP_END = 0x8d59;

        public const int HWPAID_TABLE_CREDITS = 0x8d5A;

        public const int HWPAID_APP_ABOUT = 0x8d5b;

        public const int HWPAID_DRAMEZA_ROOM = 0x8d5c;

        public const int HWPAID_APP_UPDATE = 0x8d5d;

        public const int HWPAID_HELP_DRAMEZA = 0x8d5e;

        public const int HWPAID_LINK_DRAMEZA_SHOP = 0x8d5f;

        public const int HWPAID_AUTO_SPELL_DATA1 = 0xc700;

        public const int HWPAID_AUTO_SPELL_DATA2 = 0xc701;

        public const int HWPAID_AUTO_SPELL_DATA3  = 0xc702;

        public const int HWPAID_AUTO_SPELL_DATA4  = 0xc703;

        public const int HWPAID_AUTO_SPELL_DATA5  = 0xc704;

        public const int HWPAID_AUTO_SPELL_DATA6  = 0xc705;

        public const int HWPAID_AUTO_SPELL_DATA7  = 0xc706;

        public const int HWPAID_AUTO_SPELL_DATA8  = 0xc707;

        public const int HWPAID_AUTO_SPELL_DATA9  = 0xc708;

        public const int HWPAID_AUTO_SPELL_DATA10 = 0xc709;

        public const int HWPAID_AUTO_SPELL_DATA11 = 0xc710;

        public const int HWPAID_AUTO_SPELL_DATA12 = 0xc711;

        public const int HWPAID_AUTO_SPELL_DATA13 = 0xc712;

        public const int HWPAID_AUTO_SPELL_DATA14 = 0xc713;

        public const int HWPAID_AUTO_SPELL_DATA15 = 0xc714;

        public const int HWPAID_AUTO_SPELL_DATA16 = 0xc715;

        public const int HWPAID_AUTO_SPELL_DATA_BEGIN = 0xc700;

        public const int HWPAID_AUTO_SPELL_DATA_END = 0xc715;

        public const int HWPAID_VOICECOMMAND = 0xc720;

        public const int HWPAID_VOICECOMMAND_RESUME = 0xc721;

        public const int HWPAID_VOICECOMMAND_STOP = 0xc722;

        public const int HWPAID_VOICECOMMANDCONFIG = 0xc723;

        public const int HWPAID_VOICECOMMAND_VIEW = 0xc724;

        public const int HWPAID_SHAPE_OBJECT_SHEAR = 0xc730;

        public const int HWPAID_AI_COMMAND = 0xc736;

        public const int HWPAID_AI_COMMAND_BULLET = 0xc738;

        public const int HWPAID_AI_COMMAND_SPACING = 0xc739;

        public const int HWPAID_AI_COMMAND_NUMFORMAT = 0xc73a;

        public const int HWPAID_AI_COMMAND_MONEYFORMAT = 0xc73b;

        public const int HWPAID_AI_COMMAND_CELL_MARGIN = 0xc73c;

        public const int HWPAID_AI_COMMAND_INSERT_PICTURE = 0xc73d;

        public const int HWPAID_TEXTIMPORT_FILTER_DLG = 0x80d0;

        public const int HWPAID_TEXTEXPORT_FILTER_DLG = 0x80d1;

        public const int HWPAID_UNICODEEXPORT_FILTER_DLG = 0x80d2;

        public const int HWPAID_FLASHEXPORT_FILTER_DLG = 0x80D3;

        public const int HWPAID_DOCIMGEXPORT_FILTER_DLG = 0x80d4;

        public const int HWPAID_HTMLEXPORT_FILTER_DLG = 0x80d5;

        public const int HWPAID_DBFIMPORT_FILTER_DLG = 0x80d6;

        public const int HWPAID_HTMLIMPORT_FILTER_DLG = 0x80d7;

        public const int HWPAID_HTMLPLUSEXPORT_FILTER_DLG = 0x80d8;

        public const int HWPAID_PASTE_HTML_DIALOG = 0x80e0;

        public const int HWPAID_EXE_HWP = 0xd4ff;

        public const int HWPAID_PRINT_CSDWRITER = 0xD506;

        public const int HWPAID_ABOUT_UBITUBE = 0xD507;

        public const int HWPAID_APP_BUY = 0xD508;

        public const int HWPAID_APP_INFO = 0xD509;

        public const int HWPAID_GOTO_FIRST_PAGE = 0xd510;

        public const int HWPAID_GOTO_PREV_PAGE = 0xd511;

        public const int HWPAID_GOTO_NEXT_PAGE = 0xd512;

        public const int HWPAID_GOTO_LAST_PAGE = 0xd513;

        public const int HWPAID_WEB_SEARCH = 0xd514;

        public const int HWPAID_WEB_SEARCH_KEYWORD = 0xd515;

        public const int HWPAID_WEB_DAUM_DIC = 0xd516;

        public const int HWPAID_WEB_LINK_DAUM = 0xd517;

        public const int HWPAID_VIEW_ZOOMIN = 0xc847;

        public const int HWPAID_VIEW_ZOOMOUT = 0xc848;

        public const int HWPAID_SCR_MACRO_DEFINE = 0x8e40;

        public const int HWPAID_SCR_MACRO_REPEAT_DIALOG = 0x8e45;

        public const int HWPAID_SCR_MACRO_REPEAT = 0x8e46;

        public const int HWPAID_SCR_MACRO_PAUSE = 0x8e47;

        public const int HWPAID_SCR_MACRO_STOP = 0x8e48;

        public const int HWPAID_SCR_MACRO_PLAY1 = 0x8e51;

        public const int HWPAID_SCR_MACRO_PLAY2 = 0x8e52;

        public const int HWPAID_SCR_MACRO_PLAY3 = 0x8e53;

        public const int HWPAID_SCR_MACRO_PLAY4 = 0x8e54;

        public const int HWPAID_SCR_MACRO_PLAY5 = 0x8e55;

        public const int HWPAID_SCR_MACRO_PLAY6 = 0x8e56;

        public const int HWPAID_SCR_MACRO_PLAY7 = 0x8e57;

        public const int HWPAID_SCR_MACRO_PLAY8 = 0x8e58;

        public const int HWPAID_SCR_MACRO_PLAY9 = 0x8e59;

        public const int HWPAID_SCR_MACRO_PLAY10 = 0x8e5A;

        public const int HWPAID_SCR_MACRO_PLAY11 = 0x8e5b;

        public const int HWPAID_SCR_MACRO_SECURITY_DLG = 0x8e5c;

        public const int HWPAID_MENUEX_SHAPE = 0x8e70;

        public const int HWPAID_MENUEX_DRAW_ZORDER = 0x8e71;

        public const int HWPAID_MENUEX_DRAW_ALIGN = 0x8e72;

        public const int HWPAID_MENUEX_DRAW_SAMESIZE = 0x8e73;

        public const int HWPAID_MENUEX_DRAW_ROTATEFLIP = 0x8e74;

        public const int HWPAID_MENUEX_DRAW_WRAP = 0x8e75;

        public const int HWPAID_MENUEX_DRAW_PICTURE_EFFECT = 0x8e76;

        public const int HWPAID_FILE_SAVE_AS_CERT_ENC = 0x8e80;

        public const int HWPAID_FILE_SAVE_AS_CERT_SIG = 0x8e81;

        public const int HWPAID_CERT_SIG_VALIDATE = 0x8e82;

        public const int HWPAID_FILE_LOAD_CERT_DEC = 0x8e83;

        public const int HWPAID_FILE_SAVE_AS_CERT_DRM = 0x8e84;

        public const int HWPAID_FILE_LOAD_CERT_DRM = 0x8e85;

        public const int HWPAID_CERTIFICATE_USER = 0x8e87;

        public const int HWPAID_IMGTILE_GROUP_DRAW_PICTURE_EFFECT = 0x8e86;

        public const int HWPAID_MODIFY_BASE_PROPERTY = 0x8e88;

        public const int HWPAID_INTEG_MACRO_REPEAT_DIALOG = 0x8e91;

        public const int HWPAID_INTEG_MACRO_PLAY1 = 0x8e95;

        public const int HWPAID_INTEG_MACRO_PLAY2 = 0x8e96;

        public const int HWPAID_INTEG_MACRO_PLAY3 = 0x8e97;

        public const int HWPAID_INTEG_MACRO_PLAY4 = 0x8e98;

        public const int HWPAID_INTEG_MACRO_PLAY5 = 0x8e99;

        public const int HWPAID_INTEG_MACRO_PLAY6 = 0x8e9A;

        public const int HWPAID_INTEG_MACRO_PLAY7 = 0x8e9B;

        public const int HWPAID_INTEG_MACRO_PLAY8 = 0x8e9C;

        public const int HWPAID_INTEG_MACRO_PLAY9 = 0x8e9d;

        public const int HWPAID_INTEG_MACRO_PLAY10 = 0x8e9E;

        public const int HWPAID_INTEG_MACRO_PLAY11 = 0x8e9f;

        public const int HWPAID_INTEG_MACRO_PLAY12 = 0x8ea0;

        public const int HWPAID_INTEG_MACRO_PLAY13 = 0x8ea1;

        public const int HWPAID_INTEG_MACRO_PLAY14 = 0x8ea2;

        public const int HWPAID_INTEG_MACRO_PLAY15 = 0x8ea3;

        public const int HWPAID_INTEG_MACRO_PLAY16 = 0x8ea4;

        public const int HWPAID_INTEG_MACRO_PLAY17 = 0x8ea5;

        public const int HWPAID_INTEG_MACRO_PLAY18 = 0x8ea6;

        public const int HWPAID_INTEG_MACRO_PLAY19 = 0x8ea7;

        public const int HWPAID_INTEG_MACRO_PLAY20 = 0x8ea8;

        public const int HWPAID_INTEG_MACRO_PLAY21 = 0x8ea9;

        public const int HWPAID_INTEG_MACRO_PLAY22 = 0x8eaa;

        public const int HWPAID_SHAPE_OBJECT_TITLE_ALIGN = 0x8f00;

        public const int HWPAID_SHAPE_OBJECT_TITLE_ALLOTEMENT = 0x8f01;

        public const int HWPAID_TABLE_FORMULA_BLOCK_TITLE = 0x8f02;

        public const int HWPAID_TABLE_FORMULA_EASY_TITLE = 0x8f03;

        public const int HWPAID_TABLE_FORMULA_TITLE = 0x8f04;

        public const int HWPAID_AUTO_FILL_LIST_TITLE = 0x8f05;

        public const int HWPAID_TBOX_IMGTILE_RECENT_GROUP = 0x8fa0;

        public const int HWPAID_TBOX_IMGTILE_SO_GROUP = 0x8fa1;

        public const int HWPAID_TBOX_IMGTILE_CL_GROUP = 0x8fa2;

        public const int HWPAID_TBOX_IMGTILE_STYLE_GROUP = 0x8fa3;

        public const int HWPAID_TBOX_IMGTILE_TEXTART_GROUP = 0x8fa4;

        public const int HWPAID_TBOX_IMGTILE_PARANUM_GROUP = 0x8fa5;

        public const int HWPAID_TBOX_IMGTILE_BULLET_GROUP = 0x8fa6;

        public const int HWPAID_TBOX_IMGTILE_PICBULLET_GROUP = 0x8fa7;

        public const int HWPAID_TBOX_IMGTILE_OUTLINENUM_GROUP = 0x8fa8;

        public const int HWPAID_TBOX_IMGTILE_HEADER_GROUP = 0x8fa9;

        public const int HWPAID_TBOX_IMGTILE_FOOTER_GROUP = 0x8fb0;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_STYLE_GROUP = 0x8fba;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_BRIGHTNESS_L = 0x8fbb;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_BRIGHTNESS_D = 0x8fbc;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_CONTRAST_H = 0x8fbd;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_CONTRAST_L = 0x8fbe;

        public const int HWPAID_TBOX_IMGTILE_PICTURE_MARGIN_GROUP = 0x8fbf;

        public const int HWPAID_TBOX_IMGTILE_MEMO_STYLE_GROUP = 0x8fc0;

        public const int HWPAID_TBOX_IMGTILE_SO_OUTER_MARGIN_GROUP = 0x8fc1;

        public const int HWPAID_TBOX_IMGTILE_TEXTBOX_MARGIN_GROUP = 0x8fc2;

        public const int HWPAID_TBOX_IMGTILE_PAGE_MARGIN_GROUP = 0x8fc3;

        public const int HWPAID_TBOX_IMGTILE_TABLE_STYLE_GROUP = 0x8fc4;

        public const int HWPAID_TBOX_IMGTILE_TABLE_OUTER_MARGIN_GROUP = 0x8fc5;

        public const int HWPAID_TBOX_IMGTILE_TABLE_CELL_MARGIN_GROUP = 0x8fc6;

        public const int HWPAID_TBOX_IMGTILE_CELL_SHADE_L = 0x8fc7;

        public const int HWPAID_TBOX_IMGTILE_CELL_SHADE_D = 0x8fc8;

        public const int HWPAID_TBOX_IMGTILE_DRAW_BS_GROUP = 0x8fc9;

        public const int HWPAID_TBOX_IMGTILE_DRAW_BA_GROUP = 0x8fca;

        public const int HWPAID_TBOX_IMGTILE_DRAW_FC_GROUP = 0x8fcb;

        public const int HWPAID_TBOX_IMGTILE_DRAW_SB_GROUP = 0x8fcc;

        public const int HWPAID_TBOX_IMGTILE_DRAW_CO_GROUP = 0x8fcd;

        public const int HWPAID_TBOX_IMGTILE_CELL_SHADE_INC_GROUP = 0x8fce;

        public const int HWPAID_TBOX_IMGTILE_CELL_SHADE_DEC_GROUP = 0x8fcf;

        public const int HWPAID_TBOX_IMGTILE_MULTI_COLUMN_GROUP = 0x8fd0;

        public const int HWPAID_TBOX_IMGTILE_CHART_STYLE_GROUP = 0x8fd1;

        public const int HWPAID_TBOX_IMGTILE_DRAW_PICTURE_EFFECT_GROUP = 0x8fd2;

        public const int HWPAID_TBOX_IMGTILE_EQUATION_GROUP = 0x8fd3;

        public const int HWPAID_MENUEX_EDIT_CHANGE_CHAR_OFFICE9 = 0x8fd4;

        public const int HWPAID_MENUEX_WINDOW_SPLIT = 0x8fd5;

        public const int HWPAID_MENUEX_TABLE_AUTO_DRAW = 0x8fd6;

        public const int HWPAID_MENUEX_PARA_SHAPE_ALIGN = 0x8fd7;

        public const int HWPAID_MENUEX_MAILMERGE = 0x8fd8;

        public const int HWPAID_MENUEX_INDEX = 0x8fd9;

        public const int HWPAID_MENUEX_CONTENTS = 0x8fda;

        public const int HWPAID_MENUEX_PRESENTATION = 0x8fdb;

        public const int HWPAID_MENUEX_CUSTOMIZE_TOOLBAR = 0x8fdc;

        public const int HWPAID_MENUEX_TABLE_CELL_ALIGN = 0x8fdd;

        public const int HWPAID_MENUEX_TABLE_CELL_BORDER = 0x8FDE;

        public const int HWPAID_MENUEX_SHAPE_OBJECT_LINE_STYLE = 0x8fdf;

        public const int HWPAID_MENUEX_SHAPE_GROUP = 0x8fe0;

        public const int HWPAID_MENUEX_OBJECT_ROTATE_OFFICE9 = 0x8fe1;

        public const int HWPAID_MENUEX_PICTURE_LINE_STYLE = 0x8fe2;

        public const int HWPAID_MENUEX_CHART_DATA_RANGE = 0x8fe3;

        public const int HWPAID_MENUEX_PAGEVIEW_TYPE = 0x8fe4;

        public const int HWPAID_MENUEX_DICTIONARY = 0x8fe5;

        public const int HWPAID_MENUEX_MEMO = 0x8fe6;

        public const int HWPAID_MENUEX_MEMO_LINE_STYLE = 0x8fe7;

        public const int HWPAID_TBOX_TALRETEC_COMM = 0x8ff8;

        public const int HWPAID_MENUEX_EQUATION = 0x8ff9;

        public const int HWPAID_IMGTILE_GROUP_EQUATION_BASICS = 0x8ffa;

        public const int HWPAID_IMGTILE_GROUP_EQUATION_EXPONENTS = 0x8ffb;

        public const int HWPAID_IMGTILE_GROUP_EQUATION_GEOMETRIC = 0x8ffc;

        public const int HWPAID_IMGTILE_GROUP_EQUATION_MISC = 0x8ffd;

        public const int HWPAID_TBOX_IMGTILE_EQUATION_BASICS_GROUP = 0x8fff;

        public const int HWPAID_TBOX_IMGTILE_EQUATION_EXPONENTS_GROUP = 0x9000;

        public const int HWPAID_TBOX_IMGTILE_EQUATION_GEOMETRIC_GROUP = 0x9001;

        public const int HWPAID_TBOX_IMGTILE_EQUATION_MISC_GROUP = 0x9002;

        public const int HWPAID_CONTINUE_TO_DRAW_SHAPES = 0x9003;

        public const int HWPAID_MENUEX_DUMMY = 0x9004;

        public const int HWPAID_IMPORTCELLDATA = 0x9010;

        public const int HWPAID_TESTMENU1 = 0xd500;

        public const int HWPAID_TESTMENU2 = 0xd501;

        public const int HWPAID_TESTMENU3 = 0xd502;

        public const int HWPAID_TESTMENU4 = 0xd503;

        public const int HWPAID_TESTMENU5 = 0xd504;

        public const int HWPAID_TEST_OBJLINEFILL_PICKER_TYPE = 0xd505;

        public const int HWPAID_TESTBUILD_OPT = 0xd506;

        public const int HWPAID_TBTEST_LABEL = 0xd535;

        public const int HWPAID_TBTEST_CHECKBOX = 0xd536;

        #region Test IA

        public const int HWPAID_TOOLBOX_IMAGE_TILE = 0xd537;

        public const int HWPAID_IMAGE_GROUP = 0xd538;

        public const int HWPAID_TOOLBOX_IMGTLE_STYLE = 0xd539;

        #endregion

        #region IA에 모드리스 파업 테스트.

        public const int HWPAID_IMGGRP_STYLE = 0xd514;

        #endregion

        // 파업 테스트 .. 11.13일 기준
        public const int HWPAID_VIEW_GROUP_POPUP = 0xd522;

        public const int HWPAID_VIEW_GROUP_POPUP_EP = 0xd523;

        public const int HWPAID_WINDOW_GROUP_POPUP = 0xd524;

        public const int HWPAID_WINDOW_GROUP_POPUP_EP = 0xd525;

        public const int HWPAID_OBJECT_WRAP_GROUP_POPUP = 0xd526;

        public const int HWPAID_OBJECT_WRAP_GROUP_POPUP_EP = 0xd527;

        public const int HWPAID_FORM_WRAP_GROUP_POPUP = 0xd528;

        public const int HWPAID_FORM_WRAP_GROUP_POPUP_EP = 0xd529;

        public const int HWPAID_MASTER_TYPE_GROUP_POPUP = 0xd530;

        public const int HWPAID_MASTER_TYPE_GROUP_POPUP_EP = 0xd531;

        public const int HWPAID_TABLE_WRAP_GROUP_POPUP = 0xd532;

        public const int HWPAID_TABLE_WRAP_GROUP_POPUP_EP = 0xd533;

        public const int HWPAID_TABLE_APYOPTION_GROUP_POPUP_EP = 0xd534;

        public const int HWPAID_VIEW_GROUP_POPUP_USA = 0xd53a;

        public const int HWPAID_VIEW_GROUP_POPUP_EP_USA = 0xd53b;

        public const int HWPAID_TOOLBOX_GROUP_POPUP_TEST = 0xd518;

        public const int HWPAID_TOOLBOX_EP_GROUP_POPUP_TEST = 0xd519;

        public const int HWPAID_TOOLBOX_EP_GROUP_POPUP_TEST2 = 0xd520;

        public const int HWPAID_TOOLBOX_EP_GROUP_POPUP_TEST3 = 0xd521;


        public const int HWPAID_INSERT_COVER_PAGE = 0xd581;

        public const int HWPAID_SERVICE_CLOSE = 0xd582;	// 설치중 인터넷 연결 오류로 인한 창닫기 ...

        // 툴박스

        public const int BEGIN_TOOLBOXTAB_ID = 0x5A20;

        public const int END_TOOLBOXTAB_ID = 0x5AFF;

        public const int HWPAID_TBOXTAB_FILE = 0x5A21;

        public const int HWPAID_TBOXTAB_EDIT = 0x5A22;

        public const int HWPAID_TBOXTAB_VIEW = 0x5A23;

        public const int HWPAID_TBOXTAB_INSERT = 0x5A24;

        public const int HWPAID_TBOXTAB_FORMAT = 0x5A25;

        public const int HWPAID_TBOXTAB_PAGE = 0x5A26;

        public const int HWPAID_TBOXTAB_TOOL = 0x5A27;

        public const int HWPAID_TBOXTAB_WINDOW = 0x5A28;

        public const int HWPAID_TBOXTAB_HELP = 0x5A29;

        public const int HWPAID_TBOXTAB_SECURITY = 0x5A2A;

        public const int HWPAID_TBOXTAB_MASTERPAGE = 0x5A2B;

        public const int HWPAID_TBOXTAB_PREVIEW = 0x5A2C;

        public const int HWPAID_TBOXTAB_NOTE = 0x5A2D;

        public const int HWPAID_TBOXTAB_XML = 0x5A2E;

        public const int HWPAID_TBOXTAB_HEADER_FOOTER = 0x5A2F;

        public const int HWPAID_TBOXTAB_FILE_VERSION_DIFF = 0x5A30;

        public const int HWPAID_TBOXTAB_FRAME_FULL_SCREEN = 0x5A31;

        public const int HWPAID_TBOXTAB_COMMENT = 0x5A32;

        public const int HWPAID_TBOXTAB_TABLE = 0x5A35;

        public const int HWPAID_TBOXTAB_SHAPEOBJECT = 0x5A36;

        public const int HWPAID_TBOXTAB_PICTURE = 0x5A37;

        public const int HWPAID_TBOXTAB_TEXTART = 0x5A38;

        public const int HWPAID_TBOXTAB_MEMO = 0x5A39;

        public const int HWPAID_TBOXTAB_FORMOBJ = 0x5A3A;

        public const int HWPAID_TBOXTAB_CHART = 0x5A3B;

        public const int HWPAID_TBOXTAB_REVIEW = 0x5A3C;

        public const int HWPAID_TBOXTAB_FILE_DIFF = 0x5A3D;

        public const int USA_TBOX_OFFSET = 0x1e;

        public const int BEGIN_USA_TOOLBOXTAB_ID = 0x5a3e;

        public const int HWPAID_USA_TBOXTAB_FILE = 0x5A3F;

        public const int HWPAID_USA_TBOXTAB_EDIT = 0x5A40;

        public const int HWPAID_USA_TBOXTAB_VIEW = 0x5A41;

        public const int HWPAID_USA_TBOXTAB_INSERT = 0x5A42;

        public const int HWPAID_USA_TBOXTAB_FORMAT = 0x5A43;

        public const int HWPAID_USA_TBOXTAB_PAGE = 0x5A44;

        public const int HWPAID_USA_TBOXTAB_TOOL = 0x5A45;

        public const int HWPAID_USA_TBOXTAB_WINDOW = 0x5A46;

        public const int HWPAID_USA_TBOXTAB_HELP = 0x5A47;

        public const int HWPAID_USA_TBOXTAB_SECURITY = 0x5A48;

        public const int HWPAID_USA_TBOXTAB_MASTERPAGE = 0x5A49;

        public const int HWPAID_USA_TBOXTAB_PREVIEW = 0x5A4A;

        public const int HWPAID_USA_TBOXTAB_NOTE = 0x5A4B;

        public const int HWPAID_USA_TBOXTAB_XML = 0x5A4C;

        public const int HWPAID_USA_TBOXTAB_HEADER_FOOTER = 0x5A4D;

        public const int HWPAID_USA_TBOXTAB_FILE_VERSION_DIFF = 0x5A4E;

        public const int HWPAID_USA_TBOXTAB_FRAME_FULL_SCREEN = 0x5A4F;

        public const int HWPAID_USA_TBOXTAB_COMMENT = 0x5A50;

        public const int HWPAID_USA_TBOXTAB_TABLE = 0x5A53;

        public const int HWPAID_USA_TBOXTAB_SHAPEOBJECT = 0x5A54;

        public const int HWPAID_USA_TBOXTAB_PICTURE = 0x5A55;

        public const int HWPAID_USA_TBOXTAB_TEXTART = 0x5A56;

        public const int HWPAID_USA_TBOXTAB_MEMO = 0x5A57;

        public const int HWPAID_USA_TBOXTAB_FORMOBJ = 0x5A58;

        public const int HWPAID_USA_TBOXTAB_CHART = 0x5A59;

        public const int HWPAID_USA_TBOXTAB_REVIEW = 0x5A5a;

        public const int HWPAID_USA_TBOXTAB_FILE_DIFF = 0x5A5b;

        public const int MSO2010_TBOX_OFFSET = 0x3c;

        public const int BEGIN_MSO2010_TOOLBOXTAB_ID = 0x5a5c;

        public const int HWPAID_TBOXTAB_MSO2010_OFFICE = 0x5A5D;

        public const int HWPAID_TBOXTAB_MSO2010_HOME = 0x5A5E;

        public const int HWPAID_TBOXTAB_MSO2010_VIEW = 0x5A5F;

        public const int HWPAID_TBOXTAB_MSO2010_INSERT = 0x5A60;

        public const int HWPAID_TBOXTAB_MSO2010_PAGELAYOUT = 0x5A61;

        public const int HWPAID_TBOXTAB_MSO2010_REFERENCE = 0x5A62;

        public const int HWPAID_TBOXTAB_MSO2010_MAIL = 0x5A63;

        public const int HWPAID_TBOXTAB_MSO2010_REVIEW = 0x5A64;

        public const int HWPAID_TBOXTAB_MSO2010_MASTERPAGE = 0x5A67;

        public const int HWPAID_TBOXTAB_MSO2010_PREVIEW = 0x5A68;

        public const int HWPAID_TBOXTAB_MSO2010_NOTE = 0x5A69;

        public const int HWPAID_TBOXTAB_MSO2010_XML = 0x5A6A;

        public const int HWPAID_TBOXTAB_MSO2010_HEADER_FOOTER = 0x5A6B;

        public const int HWPAID_TBOXTAB_MSO2010_FILE_VERSION_DIFF = 0x5A6C;

        public const int HWPAID_TBOXTAB_MSO2010_FRAME_FULL_SCREEN = 0x5A6D;

        public const int HWPAID_TBOXTAB_MSO2010_COMMENT = 0x5A6E;

        public const int HWPAID_TBOXTAB_MSO2010_TABLE = 0x5A71;

        public const int HWPAID_TBOXTAB_MSO2010_SHAPEOBJECT = 0x5A72;

        public const int HWPAID_TBOXTAB_MSO2010_PICTURE = 0x5A73;

        public const int HWPAID_TBOXTAB_MSO2010_TEXTART = 0x5A74;

        public const int HWPAID_TBOXTAB_MSO2010_MEMO = 0x5A75;

        public const int HWPAID_TBOXTAB_MSO2010_FORMOBJ = 0x5A76;

        public const int HWPAID_TBOXTAB_MSO2010_CHART = 0x5A77;

        public const int MSO2010_USA_TBOX_OFFSET = 0x5A;

        public const int BEGIN_USA_MSO2010_TOOLBOXTAB_ID = 0x5a7a;

        public const int HWPAID_USA_TBOXTAB_MSO2010_OFFICE = 0x5A7B;

        public const int HWPAID_USA_TBOXTAB_MSO2010_HOME = 0x5A7C;

        public const int HWPAID_USA_TBOXTAB_MSO2010_VIEW = 0x5A7D;

        public const int HWPAID_USA_TBOXTAB_MSO2010_INSERT = 0x5A7E;

        public const int HWPAID_USA_TBOXTAB_MSO2010_PAGELAYOUT = 0x5A7F;

        public const int HWPAID_USA_TBOXTAB_MSO2010_REFERENCE = 0x5A80;

        public const int HWPAID_USA_TBOXTAB_MSO2010_MAIL = 0x5A81;

        public const int HWPAID_USA_TBOXTAB_MSO2010_REVIEW = 0x5A82;

        public const int HWPAID_USA_TBOXTAB_MSO2010_MASTERPAGE = 0x5A85;

        public const int HWPAID_USA_TBOXTAB_MSO2010_PREVIEW = 0x5A86;

        public const int HWPAID_USA_TBOXTAB_MSO2010_NOTE = 0x5A87;

        public const int HWPAID_USA_TBOXTAB_MSO2010_XML = 0x5A88;

        public const int HWPAID_USA_TBOXTAB_MSO2010_HEADER_FOOTER = 0x5A89;

        public const int HWPAID_USA_TBOXTAB_MSO2010_FILE_VERSION_DIFF = 0x5A8A;

        public const int HWPAID_USA_TBOXTAB_MSO2010_FRAME_FULL_SCREEN = 0x5A8B;

        public const int HWPAID_USA_TBOXTAB_MSO2010_COMMENT = 0x5A8C;

        public const int HWPAID_USA_TBOXTAB_MSO2010_TABLE = 0x5A8F;

        public const int HWPAID_USA_TBOXTAB_MSO2010_SHAPEOBJECT = 0x5A90;

        public const int HWPAID_USA_TBOXTAB_MSO2010_PICTURE = 0x5A91;

        public const int HWPAID_USA_TBOXTAB_MSO2010_TEXTART = 0x5A92;

        public const int HWPAID_USA_TBOXTAB_MSO2010_MEMO = 0x5A93;

        public const int HWPAID_USA_TBOXTAB_MSO2010_FORMOBJ = 0x5A94;

        public const int HWPAID_USA_TBOXTAB_MSO2010_CHART = 0x5A95;

        public const int HWPAID_TBTEST_MENU = 0x5AFF;

        // 상태바

        public const int BEGIN_HWPSTATUSBAR_ID = 0xd600;

        public const int HWPAID_INDICATOR_EXT = 0xd601;

        public const int HWPAID_INDICATOR_CAPS = 0xd602;

        public const int HWPAID_INDICATOR_NUM = 0xd603;

        public const int HWPAID_INDICATOR_SCRL = 0xd604;

        public const int HWPAID_INDICATOR_REC = 0xd605;

        public const int HWPAID_INDICATOR_ZOOMCTRL = 0xd606;

        public const int HWPAID_INDICATOR_VIEWMODECTRL = 0xd607;

        public const int HWPAID_INDICATOR_VIEWTYPE = 0xd608;

        public const int HWPAID_INDICATOR_PAGEINFO = 0xd609;

        public const int HWPAID_INDICATOR_COLUMNNO = 0xd60a;

        public const int HWPAID_INDICATOR_LINEINFO = 0xd60b;

        public const int HWPAID_INDICATOR_CHARUNIT = 0xd60c;

        public const int HWPAID_INDICATOR_CHARACTERINFO = 0xd615;

        public const int HWPAID_INDICATOR_ADDONINFO = 0xd616;

        public const int HWPAID_INDICATOR_OVER = 0xd60d;

        public const int HWPAID_INDICATOR_ISMODIFIED = 0xd60e;

        public const int HWPAID_INDICATOR_CONTROLINFO = 0xd610;

        public const int HWPAID_INDICATOR_PREVIEW = 0xd611;

        public const int HWPAID_INDICATOR_MACRO_PAUSE = 0xd612;

        public const int HWPAID_INDICATOR_MACRO_STOP = 0xd613;

        public const int HWPAID_INDICATOR_TRACKCHANGE = 0xd614;

        public const int HWPAID_INDICATOR_TASK_PROGRESS = 0xd617;

        public const int HWPAID_PARA_HEADING = 0x85f7;

        public const int BEGIN_USER_EXTENSION = 0xdd01;

        public const int HWPAID_VALIGN_TOP = 0xdd02;

        public const int HWPAID_VALIGN_CENTER = 0xdd03;

        public const int HWPAID_VALIGN_BOTTOM = 0xdd04;
   }
}
