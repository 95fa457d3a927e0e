/*
 * Integer identifiers, all compile-time constants on one static class, that name actions ("set"
 * ids) and the parameters each action carries ("item" ids). Every id is a base value plus a small
 * hexadecimal offset. Shared set ids grow from 0x4000, most item ids grow from 0x7000, and
 * presentation set ids grow from 0x3000. Item ids restart at offset zero or one for each group, so
 * one number is carried by many names, and a few names are built on the base of a different range.
 * Because these are const fields, C# copies each value into every assembly that uses it, so a
 * changed value only reaches callers once they are rebuilt.
 */
namespace Hsl.Define
{
    /// <summary>
    /// 각종 UI에서 공동으로 사용하는 액션ID 를 모아놓은 클래스
    /// </summary>
    public static class HslActSetID
    {

        #region [ ID 대역 구분 관련 ]
        /// <summary>
        /// Lower bound of the shared set-id range. The shared set ids below are this value plus 1
        /// to 13, so for example HNCSETID_SEARCHADDRESS is 0x4000 + 1 = 0x4001.
        /// HNCITID_FOREIGNCHANGE_BEGIN, the foreign-conversion item ids and HSLITID_COEGN_BEGIN are
        /// also built on this value.
        /// </summary>
        public const int HNCSETID_ACTION_BEGIN = 0x4000;
        /// <summary>
        /// Inclusive upper bound, which gives 0x4FFF - 0x4000 + 1 = 4096 possible values. No
        /// constant in this class is computed from it. The highest value any name here takes inside
        /// this range is 0x4013 (HSLITID_ANIMATION_EVENT_EFFECT_NEW_COLOR_SECOND).
        /// </summary>
        public const int HNCSETID_ACTION_END = 0x4FFF;    //0x4000 ~ 0x4FFF
        /// <summary>
        /// Base of the item-id range. HSLITID_ACTION_BEGIN is defined as this same value, so shared
        /// and presentation item ids fall on the same numbers. The largest offset used from it is
        /// 0x20, giving 0x7020 for HSLITID_DOCUMENT_INFO_APP_VERSION.
        /// </summary>
        public const int HNCITID_ACTION_BEGIN = 0x7000;
        /// <summary>
        /// Inclusive upper bound of the item range, again 4096 values (0x7000 through 0x7FFF).
        /// Nothing in this class is derived from it, and every item id built on the 0x7000 base
        /// stays at or below 0x7020.
        /// </summary>
        public const int HNCITID_ACTION_END = 0x7FFF;    //0x7000 ~ 0x7FFF
        #endregion

        #region [ ActionSet (공통) ]
        /// <summary>
        /// Consecutive offsets from the shared set base: SEARCHADDRESS 0x4001, SEARCHFOREIGN
        /// 0x4002, CHANGEROME 0x4003, CHANGEROMEUSER 0x4004 and INSERT_PICTURE_PROPERTY_DLG 0x4005.
        /// </summary>
        public const int HNCSETID_SEARCHADDRESS = (HNCSETID_ACTION_BEGIN + 1);
        public const int HNCSETID_SEARCHFOREIGN = (HNCSETID_ACTION_BEGIN + 2);
        public const int HNCSETID_CHANGEROME = (HNCSETID_ACTION_BEGIN + 3);
        public const int HNCSETID_CHANGEROMEUSER = (HNCSETID_ACTION_BEGIN + 4);             // 사용자키 변환
        public const int HNCSETID_INSERT_PICTURE_PROPERTY_DLG = (HNCSETID_ACTION_BEGIN + 5);
        /// <summary>
        /// Evaluates to 0x4006, the same number as HNCSETID_SNS_ACTION on the next line, so an
        /// equality test against either name matches both. C# also rejects two case labels with the
        /// same constant value in one switch, so these two names cannot both appear as labels of a
        /// single switch.
        /// </summary>
        public const int HNCSETID_TWITTER_UPLOAD = (HNCSETID_ACTION_BEGIN + 6);             // twitter upload
        public const int HNCSETID_SNS_ACTION = (HNCSETID_ACTION_BEGIN + 6);                 // sns ActionSet ID (opentalk 연계)
        /// <summary>
        /// 0x4007. Offset 8 (0x4008) is not given to any name in this group; the next value is
        /// 0x4009.
        /// </summary>
        public const int HNCSETID_GLOBAL_SETTING = (HNCSETID_ACTION_BEGIN + 7);             // 글로벌 세팅
        /// <summary>
        /// 0x4009, continuing after the unnamed 0x4008.
        /// </summary>
        public const int HNCSETID_EZPHOTOLITE_ACTION = (HNCSETID_ACTION_BEGIN + 9);         // ezphotolite (MlAddon.cs 에서 사용) 
        /// <summary>
        /// 0x400A; DOCUMENTSECURITY and PDF_SECURITY_ACTION follow at 0x400C and 0x400D.
        /// </summary>
        public const int HNCSETID_PDFCONVERTER_ACTION = (HNCSETID_ACTION_BEGIN + 10);       // pdf converter(wasabi module)
        /// <summary>
        /// 0x400B.
        /// </summary>
        public const int HNCSETID_INSERTOLE_ACTION = (HNCSETID_ACTION_BEGIN + 11);          // insert ole object
        public const int HNCSETID_DOCUMENTSECURITY = (HNCSETID_ACTION_BEGIN + 12);          // Document Security
        /// <summary>
        /// 0x400D, the highest shared set id, far below HNCSETID_ACTION_END.
        /// </summary>
        public const int HNCSETID_PDF_SECURITY_ACTION = (HNCSETID_ACTION_BEGIN + 13);       // PDF Security Action Set
        #endregion


        #region [ ItemSet (공통) ]
        #region [ 주소검색 ]
        /// <summary>
        /// Address-search item ids run 0x7001 to 0x7006. Shared item groups start their offsets at
        /// 1, while most presentation item groups further down start at 0.
        /// </summary>
        public const int HNCITID_ADDRESS_SEARCHWORD = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_ADDRESS_ADDRESS = (HNCITID_ACTION_BEGIN + 0x2);
        public const int HNCITID_ADDRESS_POST = (HNCITID_ACTION_BEGIN + 0x3);
        public const int HNCITID_ADDRESS_ETCADDRESS = (HNCITID_ACTION_BEGIN + 0x4);
        public const int HNCITID_ADDRESS_OPTION = (HNCITID_ACTION_BEGIN + 0x5);
        /// <summary>
        /// 0x7006, the last address-search item.
        /// </summary>
        public const int HNCITID_ADDRESS_ISCHANGEROME = (HNCITID_ACTION_BEGIN + 0x6);
        #endregion

        #region [ 외국어변환 ]
        /// <summary>
        /// Built on HNCSETID_ACTION_BEGIN rather than HNCITID_ACTION_BEGIN, so its value is 0x4000.
        /// That places it at the start of the shared set range, not the item range.
        /// </summary>
        public const int HNCITID_FOREIGNCHANGE_BEGIN = (HNCSETID_ACTION_BEGIN);     // 미사용
        /// <summary>
        /// The foreign-conversion items also use the set-range base and evaluate to 0x4001 through
        /// 0x4004. FOREIGN_SEARCHWORD therefore equals HNCSETID_SEARCHADDRESS and
        /// HSLITID_SHOW_BACKGROUND_PAGE_PTRS, FOREIGN_CONVWORD equals HNCSETID_SEARCHFOREIGN,
        /// FOREIGN_HANGUL equals HNCSETID_CHANGEROME, and FOREIGN_OPTION equals
        /// HNCSETID_CHANGEROMEUSER. A check on the number alone cannot tell these apart.
        /// </summary>
        public const int HNCITID_FOREIGN_SEARCHWORD = (HNCSETID_ACTION_BEGIN + 0x1);
        public const int HNCITID_FOREIGN_CONVWORD = (HNCSETID_ACTION_BEGIN + 0x2);
        public const int HNCITID_FOREIGN_HANGUL = (HNCSETID_ACTION_BEGIN + 0x3);
        /// <summary>
        /// 0x4004, the same number as HNCSETID_CHANGEROMEUSER.
        /// </summary>
        public const int HNCITID_FOREIGN_OPTION = (HNCSETID_ACTION_BEGIN + 0x4);
        #endregion

        #region [ 로마자변환 ]
        /// <summary>
        /// Romanization items evaluate to 0x7001 through 0x7003. These are the same numbers as the
        /// first three address-search items (SEARCHWORD, ADDRESS, POST).
        /// </summary>
        public const int HNCITID_ROME_OPTION = (HNCITID_ACTION_BEGIN + 0x1);
        /// <summary>
        /// 0x7002.
        /// </summary>
        public const int HNCITID_ROME_HANSTRING = (HNCITID_ACTION_BEGIN + 0x2);
        /// <summary>
        /// 0x7003.
        /// </summary>
        public const int HNCITID_ROME_ROMESTRING = (HNCITID_ACTION_BEGIN + 0x3);
        #endregion

        #region [ 이미지 삽입 속성 ]
        /// <summary>
        /// Picture-insert property items: PATH_NAMES is 0x7001 and EMBED is 0x7002.
        /// </summary>
        public const int HNCITID_INSERT_PICTURE_PATH_NAMES = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_INSERT_PICTURE_EMBED = (HNCITID_ACTION_BEGIN + 0x2);
        #endregion

        #region [ twitter ]
        /// <summary>
        /// Twitter items occupy 0x7001 through 0x7007. The sns item below continues at 0x7008.
        /// </summary>
        public const int HNCITID_TWITTER_UPLOAD_MESSAGE = (HNCITID_ACTION_BEGIN + 0x1);    // twitter upload message
        public const int HNCITID_TWITTER_UPLOAD_IMAGE_PATH = (HNCITID_ACTION_BEGIN + 0x2); // twitter upload file path
        public const int HNCITID_TWITTER_UPLOAD_DOC_PATH = (HNCITID_ACTION_BEGIN + 0x3);   // twitter upload doc path
        /// <summary>
        /// DOC_METHOD is 0x7004 and IMAGE_METHOD is 0x7005, following the three path and message
        /// items.
        /// </summary>
        public const int HNCITID_TWITTER_UPLOAD_DOC_METHOD = (HNCITID_ACTION_BEGIN + 0x4);   // twitter upload Doc method
        public const int HNCITID_TWITTER_UPLOAD_IMAGE_METHOD = (HNCITID_ACTION_BEGIN + 0x5);   // twitter upload image method
        /// <summary>
        /// USER_INDEX is 0x7006 and USER_PASSWORD is 0x7007.
        /// </summary>
        public const int HNCITID_TWITTER_USER_INDEX = (HNCITID_ACTION_BEGIN + 0x6);   // twitter user index
        public const int HNCITID_TWITTER_USER_PASSWORD = (HNCITID_ACTION_BEGIN + 0x7);   // twitter user password
        #endregion

        #region [ sns ]
        /// <summary>
        /// Starts at offset 8 (0x7008), one past the last twitter item. Because of this, the
        /// twitter items (0x7001–0x7007) and this sns item stay distinct, even though their set ids
        /// share the value 0x4006.
        /// </summary>
        public const int HNCITID_SNS_TYPE = (HNCITID_ACTION_BEGIN + 0x8);
        #endregion

        #region [ 점자 변환 ]
        /// <summary>
        /// Braille items run 0x7001 through 0x700C. BRAILLE_APP_OPTION (0x7001) has the same number
        /// as HSLITID_BRAILLE_CONVERT_FONT_SIZE further down, whose group starts at 0x7000.
        /// </summary>
        public const int HNCITID_BRAILLE_APP_OPTION = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_BRAILLE_CONVERT_TYPE_OPTION = (HNCITID_ACTION_BEGIN + 0x2);
        public const int HNCITID_BRAILLE_CHAR_HEIGHT = (HNCITID_ACTION_BEGIN + 0x3);
        public const int HNCITID_BRAILLE_FONTFACE_NAME = (HNCITID_ACTION_BEGIN + 0x4);
        public const int HNCITID_BRAILLE_FONTFACE_TYPE = (HNCITID_ACTION_BEGIN + 0x5);
        /// <summary>
        /// LINE_CHAR_TYPE 0x7006, LINE_COUNT 0x7007, LINE_SPACING 0x7008.
        /// </summary>
        public const int HNCITID_BRAILLE_LINE_CHAR_TYPE = (HNCITID_ACTION_BEGIN + 0x6);
        public const int HNCITID_BRAILLE_LINE_COUNT = (HNCITID_ACTION_BEGIN + 0x7);
        public const int HNCITID_BRAILLE_LINE_SPACING = (HNCITID_ACTION_BEGIN + 0x8);
        /// <summary>
        /// CHAR_COUNT 0x7009 and CHAR_SPACING 0x700A.
        /// </summary>
        public const int HNCITID_BRAILLE_CHAR_COUNT = (HNCITID_ACTION_BEGIN + 0x9);
        public const int HNCITID_BRAILLE_CHAR_SPACING = (HNCITID_ACTION_BEGIN + 0xA);
        public const int HNCITID_BRAILLE_PAPER_TYPE = (HNCITID_ACTION_BEGIN + 0xB);
        /// <summary>
        /// Offset 0xC is 12, giving 0x700C, the last braille item.
        /// </summary>
        public const int HNCITID_BRAILLE_PAPER_LIST = (HNCITID_ACTION_BEGIN + 0xC);
        #endregion

        #region [ 온라인 그림 ]
        /// <summary>
        /// Every name in this group is built from the item base, whatever its prefix.
        /// HNCSETID_INSERT_SCREENSHOT_IMAGE is therefore 0x7001, inside the item range and not the
        /// 0x4000–0x4FFF set range. The group spans 0x7001 to 0x7007.
        /// </summary>
        public const int HNCSETID_INSERT_SCREENSHOT_IMAGE = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCSETID_INSERTSCANIMAGE = (HNCITID_ACTION_BEGIN + 0x2);
        /// <summary>
        /// 0x7003.
        /// </summary>
        public const int HNCTID_IMAGE_CREATE_ON_DRAG = (HNCITID_ACTION_BEGIN + 0x3);
        // 임의로 추가
        public const int HNCTID_IMAGE_BITMAP = (HNCITID_ACTION_BEGIN + 0x4);
        /// <summary>
        /// 0x7005, also from the item base despite the HNCSETID_ prefix.
        /// </summary>
        public const int HNCSETID_SCREENSHOTIMAGE = (HNCITID_ACTION_BEGIN + 0x5);
        /// <summary>
        /// 0x7006.
        /// </summary>
        public const int HNCTID_IMAGE_EMBED = (HNCITID_ACTION_BEGIN + 0x6);
        /// <summary>
        /// 0x7007, the last value in this group.
        /// </summary>
        public const int HNCTID_IMAGE_CREATE_TREAT_AS_CHAR = (HNCITID_ACTION_BEGIN + 0x7);
        #endregion

        #region [ 전역 설정 ]
        /// <summary>
        /// 0x7001, the only global-setting item.
        /// </summary>
        public const int HNCITID_GLOBAL_SETTING_SUPPORT_LANG = (HNCITID_ACTION_BEGIN + 0x1);
        #endregion

        #region [ ezphotolite ]
        /// <summary>
        /// IMAGE_PATH is 0x7001 and APP_ID is 0x7002.
        /// </summary>
        public const int HNCITID_EZPHOTOLITE_IMAGE_PATH = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_EZPHOTOLITE_APP_ID = (HNCITID_ACTION_BEGIN + 0x2);
        #endregion

        #region [ pdf converter ]
        /// <summary>
        /// Pdf converter items run 0x7001 through 0x7004.
        /// </summary>
        public const int HNCITID_PDFCONVERTER_PDF_PATH = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_PDFCONVERTER_DOCUMENT_PATH = (HNCITID_ACTION_BEGIN + 0x2);
        public const int HNCITID_PDFCONVERTER_RESULT = (HNCITID_ACTION_BEGIN + 0x3);
        /// <summary>
        /// 0x7004.
        /// </summary>
        public const int HNCITID_PDFCONVERTER_POPUP_WARNING = (HNCITID_ACTION_BEGIN + 0x4);
        #endregion

        #region [ Insert OLE ]
        /// <summary>
        /// Insert OLE items run 0x7001 through 0x700A, ten consecutive values.
        /// </summary>
        public const int HNCITID_INSERTOLE_SELECTION_TYPE = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_INSERTOLE_FILE_PATH = (HNCITID_ACTION_BEGIN + 0x2);
        public const int HNCITID_INSERTOLE_CLSID = (HNCITID_ACTION_BEGIN + 0x3);
        public const int HNCITID_INSERTOLE_DRAW_ASPECT = (HNCITID_ACTION_BEGIN + 0x4);
        public const int HNCITID_INSERTOLE_ICON_PATH = (HNCITID_ACTION_BEGIN + 0x5);
        /// <summary>
        /// ICON_MM is 0x7006. The two extents follow at 0x7007 and 0x7008.
        /// </summary>
        public const int HNCITID_INSERTOLE_ICON_MM = (HNCITID_ACTION_BEGIN + 0x6);
        public const int HNCITID_INSERTOLE_ICON_XEXT = (HNCITID_ACTION_BEGIN + 0x7);
        public const int HNCITID_INSERTOLE_ICON_YEXT = (HNCITID_ACTION_BEGIN + 0x8);
        public const int HNCITID_INSERTOLE_EXCLUDE_CLSID = (HNCITID_ACTION_BEGIN + 0x9);
        /// <summary>
        /// Offset 0xA gives 0x700A, the last OLE item.
        /// </summary>
        public const int HNCITID_INSERTOLE_CLIPBOARD_FORMAT = (HNCITID_ACTION_BEGIN + 0xA);
        #endregion

        #region [ OOXMLSecurity ]
        /// <summary>
        /// 0x7001, the only item in this group.
        /// </summary>
        public const int HNCITID_DOCUMENT_SECURITY_LEVEL = (HNCITID_ACTION_BEGIN + 0x1);
        #endregion

        #region [ PDFSecurity ]
        /// <summary>
        /// PDF security items run 0x7001 through 0x7008.
        /// </summary>
        public const int HNCITID_PDF_SECURITY_SOURCE_PATH = (HNCITID_ACTION_BEGIN + 0x1);
        public const int HNCITID_PDF_SECURITY_DESTINATION_PATH = (HNCITID_ACTION_BEGIN + 0x2);
        public const int HNCITID_PDF_SECURITY_SOURCE_PASSWORD = (HNCITID_ACTION_BEGIN + 0x3);
        public const int HNCITID_PDF_SECURITY_USER_PASSWORD = (HNCITID_ACTION_BEGIN + 0x4);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HNCITID_PDF_SECURITY_OWNER_PASSWORD = (HNCITID_ACTION_BEGIN + 0x5);
        public const int HNCITID_PDF_SECURITY_PERMISSIONS = (HNCITID_ACTION_BEGIN + 0x6);
        public const int HNCITID_PDF_SECURITY_LEVEL = (HNCITID_ACTION_BEGIN + 0x7);
        /// <summary>
        /// 0x7008, the last PDF security item.
        /// </summary>
        public const int HNCITID_PDF_SECURITY_AUTHENTICATION_MODE = (HNCITID_ACTION_BEGIN + 0x8);
        #endregion
        #endregion



















        /// <summary>
        /// Equal to HNCSETID_ACTION_BEGIN (0x4000). Item names built on it — the two NEW_COLOR
        /// effect items and SHOW_BACKGROUND_PAGE_PTRS — land in the shared set range, not next to
        /// their sibling items at 0x7000.
        /// </summary>
        public const int HSLITID_COEGN_BEGIN = (HNCSETID_ACTION_BEGIN);

        #region [ Hsl 프레젠테이션 관련 Action ]
        /// <summary>
        /// Base for presentation set ids, 0x3000. It sits below both bounded ranges and has no
        /// matching END constant. The highest set id built on it is 0x30DF
        /// (HSLSETID_INSERT_COMMENT), so these ids never reach 0x4000.
        /// </summary>
        public const int HSLSETID_ACTION_BEGIN = (0x3000);
        /// <summary>
        /// Set to HNCITID_ACTION_BEGIN, so presentation items reuse the shared item numbers. For
        /// example, HSLITID_ITEM_INDEX (0x7001) equals HNCITID_ADDRESS_SEARCHWORD.
        /// </summary>
        public const int HSLITID_ACTION_BEGIN = (HNCITID_ACTION_BEGIN);

        #region [ ActionSet ]
        //OPTION GROUP
        public const int HSLSETID_UI_INDEX = (HSLSETID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x3002. The set ids through HSLSETID_CCLMARK step up by one, ending at 0x3014.
        /// </summary>
        public const int HSLSETID_COMMENT_CLIPBOARD = (HSLSETID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// 0x3003.
        /// </summary>
        public const int HSLSETID_INSERT_LAYOUT_OBJECT = (HSLSETID_ACTION_BEGIN + 0x0003);
        /// <summary>
        /// 0x3004.
        /// </summary>
        public const int HSLSETID_PATH_INFO = (HSLSETID_ACTION_BEGIN + 0x0004);


        /// <summary>
        /// The dash, arrow, align, align-mode and order set ids take 0x3005 through 0x3009.
        /// </summary>
        public const int HSLSETID_DASH_STYLE = (HSLSETID_ACTION_BEGIN + 0x0005);
        public const int HSLSETID_ARROW = (HSLSETID_ACTION_BEGIN + 0x0006);
        public const int HSLSETID_ALIGN = (HSLSETID_ACTION_BEGIN + 0x0007);
        public const int HSLSETID_ALIGN_MODE = (HSLSETID_ACTION_BEGIN + 0x0008);
        public const int HSLSETID_ORDER = (HSLSETID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x300A. The items that go with this open action, by name prefix, are
        /// HSLITID_MULTIMEDIA_OPEN_*, which run 0x7000–0x700C.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA_OPEN = (HSLSETID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// 0x300B. The plain HSLITID_MULTIMEDIA_* items also start again at 0x7000.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA = (HSLSETID_ACTION_BEGIN + 0x000B);
        /// <summary>
        /// 0x300C.
        /// </summary>
        public const int HSLSETID_SHAPE_TYPE = (HSLSETID_ACTION_BEGIN + 0x000C);

        /// <summary>
        /// 0x300D.
        /// </summary>
        public const int HSLSETID_MASTER_NAME = (HSLSETID_ACTION_BEGIN + 0x000D);
        /// <summary>
        /// ADD_TABLE is 0x300E and ROW_COL is 0x300F.
        /// </summary>
        public const int HSLSETID_ADD_TABLE = (HSLSETID_ACTION_BEGIN + 0x000E);
        /// <summary>
        /// 0x300F.
        /// </summary>
        public const int HSLSETID_ROW_COL = (HSLSETID_ACTION_BEGIN + 0x000F);
        /// <summary>
        /// PAGEINFO 0x3010, THEMEFONT 0x3011, DOCUMENT_INFO 0x3012.
        /// </summary>
        public const int HSLSETID_PAGEINFO = (HSLSETID_ACTION_BEGIN + 0x0010);
        public const int HSLSETID_THEMEFONT = (HSLSETID_ACTION_BEGIN + 0x0011);
        public const int HSLSETID_DOCUMENT_INFO = (HSLSETID_ACTION_BEGIN + 0x0012);
        /// <summary>
        /// 0x3013.
        /// </summary>
        public const int HSLSETID_DESIGN_FILE = (HSLSETID_ACTION_BEGIN + 0x0013);

        /// <summary>
        /// 0x3014. The two Korean-commented set ids after it take 0x3015 and 0x3016.
        /// </summary>
        public const int HSLSETID_CCLMARK = (HSLSETID_ACTION_BEGIN + 0x0014);

        // 한글 -> 한자 변환
        public const int HSLSETID_CONVERT_TO_HANGUL = (HSLSETID_ACTION_BEGIN + 0x0015);
        // 문자표 삽입 대화상자
        public const int HSLSETID_INSERT_SYMBOL = (HSLSETID_ACTION_BEGIN + 0x0016);

        /// <summary>
        /// The offset is written as 0x17 instead of 0x0017; leading zeros do not change a hex
        /// literal, so the value is 0x3017. INSERT_CLIPART follows at 0x3018.
        /// </summary>
        public const int HSLSETID_ALIGN_SHAPE_SPACE = (HSLSETID_ACTION_BEGIN + 0x17);
        /// <summary>
        /// 0x3018.
        /// </summary>
        public const int HSLSETID_INSERT_CLIPART = (HSLSETID_ACTION_BEGIN + 0x18);

        /// <summary>
        /// HTML set ids run 0x3019 (SAVE_OPTION) through 0x301C (SAVE). SAVE_TITLE is 0x301A.
        /// </summary>
        public const int HSLSETID_HTML_SAVE_OPTION = (HSLSETID_ACTION_BEGIN + 0x19);
        public const int HSLSETID_HTML_SAVE_TITLE = (HSLSETID_ACTION_BEGIN + 0x1A);

        /// <summary>
        /// 0x301B.
        /// </summary>
        public const int HSLSETID_HTML_SAVE_DATA = (HSLSETID_ACTION_BEGIN + 0x1B);
        /// <summary>
        /// 0x301C.
        /// </summary>
        public const int HSLSETID_HTML_SAVE = (HSLSETID_ACTION_BEGIN + 0x1C);

        // 2010-02-26 추가, 문단 간격
        public const int HSLSETID_PARAGRAPH_GAP = (HSLSETID_ACTION_BEGIN + 0x1D);

        /// <summary>
        /// 0x301E, after the paragraph-gap id at 0x301D.
        /// </summary>
        public const int HSLSETID_SCREEN_ZOOM = (HSLSETID_ACTION_BEGIN + 0x1E);
        /// <summary>
        /// 0x301F.
        /// </summary>
        public const int HSLSETID_LOBBY = (HSLSETID_ACTION_BEGIN + 0x1F);

        /// <summary>
        /// 0x3021. No name in this class takes 0x3020.
        /// </summary>
        public const int HSLSETID_SLIDE_LAYOUT_TYPE = (HSLSETID_ACTION_BEGIN + 0x21); //HSLSETID_LAYOUT_TYPE 이미 정의되어 있음..

        /// <summary>
        /// 0x3022.
        /// </summary>
        public const int HSLSETID_RECENT_CODE = (HSLSETID_ACTION_BEGIN + 0x22);
        /// <summary>
        /// 0x3023.
        /// </summary>
        public const int HSLSETID_SHOW_SYNC = (HSLSETID_ACTION_BEGIN + 0x23);

        /// <summary>
        /// 0x3024.
        /// </summary>
        public const int HSLSETID_INSERT_IMAGE = (HSLSETID_ACTION_BEGIN + 0x24);
        /// <summary>
        /// 0x3025.
        /// </summary>
        public const int HSLSETID_SETUP_COPY_PROPERTY = (HSLSETID_ACTION_BEGIN + 0x25);

        /// <summary>
        /// 0x3026.
        /// </summary>
        public const int HSLSETID_CD_PACKAGE_INFO = (HSLSETID_ACTION_BEGIN + 0x26);  // 포장하기 > 설정 대화상자
        /// <summary>
        /// 0x3027.
        /// </summary>
        public const int HSLSETID_ANIMATION_ETC = (HSLSETID_ACTION_BEGIN + 0x27);

        /// <summary>
        /// 0x3029. No name here takes 0x3028.
        /// </summary>
        public const int HSLSETID_PRINT_COMMAND = (HSLSETID_ACTION_BEGIN + 0x29);
        /// <summary>
        /// 0x302A.
        /// </summary>
        public const int HSLSETID_PRINT_DOCUMENT = (HSLSETID_ACTION_BEGIN + 0x2A);

        /// <summary>
        /// The three-digit literal 0x02B equals 0x2B, so the value is 0x302B.
        /// </summary>
        public const int HSLSETID_INSERT_MULTI_IMAGE = (HSLSETID_ACTION_BEGIN + 0x02B); //다중으로 이미지 삽입기능

        /// <summary>
        /// The animation-event set ids run 0x302C through 0x3031, with the umbrella
        /// HSLSETID_ANIMATION_EVENT last at 0x3031. Their items each restart at 0x7000.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_EFFECT = (HSLSETID_ACTION_BEGIN + 0x02C);
        /// <summary>
        /// 0x302D.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_TIMING = (HSLSETID_ACTION_BEGIN + 0x02D);
        /// <summary>
        /// 0x302E.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_TEXT = (HSLSETID_ACTION_BEGIN + 0x02E);
        /// <summary>
        /// 0x302F.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_SOUND = (HSLSETID_ACTION_BEGIN + 0x02F);
        /// <summary>
        /// 0x3030.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_ORDER = (HSLSETID_ACTION_BEGIN + 0x030);
        /// <summary>
        /// 0x3031. HSLITID_ANIMATION_EVENT_EFFECT (0x7004) and HSLITID_ANIMATION_EVENT_TIMING
        /// (0x7005) reuse the sub-action names as item ids, on different numbers from the set ids.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT = (HSLSETID_ACTION_BEGIN + 0x031);

        /// <summary>
        /// 0x3033. No name takes 0x3032.
        /// </summary>
        public const int HSLSETID_NARRATION = (HSLSETID_ACTION_BEGIN + 0x033);
        /// <summary>
        /// 0x3034.
        /// </summary>
        public const int HSLSETID_AUDIO_RECORD = (HSLSETID_ACTION_BEGIN + 0x034);

        /// <summary>
        /// 0x3035.
        /// </summary>
        public const int HSLSETID_KOGLMARK = (HSLSETID_ACTION_BEGIN + 0x035);

        /// <summary>
        /// 0x3037. No name takes 0x3036.
        /// </summary>
        public const int HSLSETID_AUTO_FILL = (HSLSETID_ACTION_BEGIN + 0x037);

        /// <summary>
        /// 0x3038.
        /// </summary>
        public const int HSLSETID_BRAILLE_CONVERT = (HSLSETID_ACTION_BEGIN + 0x038);

        /// <summary>
        /// 0x3039.
        /// </summary>
        public const int HSLSETID_APPLY_THEME = (HSLSETID_ACTION_BEGIN + 0x039);
        /// <summary>
        /// 0x303A.
        /// </summary>
        public const int HSLSETID_APPLY_BACKGROUND_STYLE = (HSLSETID_ACTION_BEGIN + 0x03A);

        /// <summary>
        /// 0x303B.
        /// </summary>
        public const int HSLSETID_APPLY_THEME_COLOR = (HSLSETID_ACTION_BEGIN + 0x03B);

        /// <summary>
        /// 0x303C.
        /// </summary>
        public const int HSLSETID_INSERT_SLIDE_PAGE = (HSLSETID_ACTION_BEGIN + 0x03C);
        /// <summary>
        /// 0x303D.
        /// </summary>
        public const int HSLSETID_PAGE_NAME = (HSLSETID_ACTION_BEGIN + 0x03D);

        /// <summary>
        /// 0x303E.
        /// </summary>
        public const int HSLSETID_SHOW_BACKGROUND = (HSLSETID_ACTION_BEGIN + 0x03E);
        /// <summary>
        /// 0x303F.
        /// </summary>
        public const int HSLSETID_INSERT_SHAPE = (HSLSETID_ACTION_BEGIN + 0x03F);

        /// <summary>
        /// 0x3040.
        /// </summary>
        public const int HSLSETID_INSERT_TEXT_OBJECT = (HSLSETID_ACTION_BEGIN + 0x040);
        /// <summary>
        /// 0x3041.
        /// </summary>
        public const int HSLSETID_INSERT_LAYOUT = (HSLSETID_ACTION_BEGIN + 0x041);

        /// <summary>
        /// Chart grid, ellipse, line, polygon and chart title take 0x3042 through 0x3046.
        /// </summary>
        public const int HSLSETID_INSERT_CHART_GRID = (HSLSETID_ACTION_BEGIN + 0x042);
        public const int HSLSETID_INSERT_ELLIPSE_SHAPE = (HSLSETID_ACTION_BEGIN + 0x043);
        public const int HSLSETID_INSERT_LINE_SHAPE = (HSLSETID_ACTION_BEGIN + 0x044);
        public const int HSLSETID_INSERT_POLYGON_SHAPE = (HSLSETID_ACTION_BEGIN + 0x045);
        /// <summary>
        /// 0x3046.
        /// </summary>
        public const int HSLSETID_INSERT_CHART_TITLE = (HSLSETID_ACTION_BEGIN + 0x046);

        /// <summary>
        /// 0x3047.
        /// </summary>
        public const int HSLSETID_DELETE_SHAPE = (HSLSETID_ACTION_BEGIN + 0x047);

        /// <summary>
        /// 0x3048.
        /// </summary>
        public const int HSLSETID_UNDOREDO = (HSLSETID_ACTION_BEGIN + 0x048);

        /// <summary>
        /// Media play, volume, mute, open-media, design-font and color-set ids run 0x3049 through
        /// 0x304E.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA_PLAY_PROPERTY = (HSLSETID_ACTION_BEGIN + 0x049);
        public const int HSLSETID_MEDIA_VOLUME = (HSLSETID_ACTION_BEGIN + 0x04A);
        public const int HSLSETID_MEDIA_VOLUME_MUTE = (HSLSETID_ACTION_BEGIN + 0x04B);
        public const int HSLSETID_SHOW_OPEN_MEDIA = (HSLSETID_ACTION_BEGIN + 0x04C);
        public const int HSLSETID_EDIT_DESIGN_FONT = (HSLSETID_ACTION_BEGIN + 0x04D);
        /// <summary>
        /// 0x304E.
        /// </summary>
        public const int HSLSETID_COLORSET_EDIT = (HSLSETID_ACTION_BEGIN + 0x04E);

        /// <summary>
        /// 0x304F through 0x3052 for background property, slide size, translate and change case.
        /// </summary>
        public const int HSLSETID_BACKGROUND_PROPERTY = (HSLSETID_ACTION_BEGIN + 0x04F);
        public const int HSLSETID_SLIDE_SIZE = (HSLSETID_ACTION_BEGIN + 0x050);
        public const int HSLSETID_TEXT_TRANSLATE = (HSLSETID_ACTION_BEGIN + 0x051);
        /// <summary>
        /// 0x3052.
        /// </summary>
        public const int HSLSETID_TEXT_CHANGE_CASE = (HSLSETID_ACTION_BEGIN + 0x052);

        /// <summary>
        /// 0x3053. The item group for this audio action also starts at 0x7000.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_AUDIO = (HSLSETID_ACTION_BEGIN + 0x053);
        /// <summary>
        /// 0x3054.
        /// </summary>
        public const int HSLSETID_TRANSLATE_SLIDE = (HSLSETID_ACTION_BEGIN + 0x054);
        /// <summary>
        /// 0x3055.
        /// </summary>
        public const int HSLSETID_TRANSLATE_COPY = (HSLSETID_ACTION_BEGIN + 0x055);

        /// <summary>
        /// 0x3056. The status-bar items are HSLITID_STATUSBAR_* at 0x7000–0x7007.
        /// </summary>
        public const int HSLSETID_STATUSBAR_STATE = (HSLSETID_ACTION_BEGIN + 0x056);

        /// <summary>
        /// 0x3057.
        /// </summary>
        public const int HSLSETID_INSERT_STRING = (HSLSETID_ACTION_BEGIN + 0x057);

        /// <summary>
        /// 0x3058.
        /// </summary>
        public const int HSLSETID_TRIM_MEDIA = (HSLSETID_ACTION_BEGIN + 0x058);

        /// <summary>
        /// 0x3059.
        /// </summary>
        public const int HSLSETID_MEDIA_FADE_IN_OUT = (HSLSETID_ACTION_BEGIN + 0x059);
        /// <summary>
        /// 0x305A.
        /// </summary>
        public const int HSLSETID_SETUP_RECORD_SHOW = (HSLSETID_ACTION_BEGIN + 0x05A);

        /// <summary>
        /// The frame UI set ids run 0x305B through 0x305E.
        /// </summary>
        public const int HSLSETID_FRAME_UI_INDEX = (HSLSETID_ACTION_BEGIN + 0x05B);
        public const int HSLSETID_FRAME_UI_COLOR = (HSLSETID_ACTION_BEGIN + 0x05C);
        public const int HSLSETID_FRAME_UI_COMBO = (HSLSETID_ACTION_BEGIN + 0x05D);
        /// <summary>
        /// 0x305E.
        /// </summary>
        public const int HSLSETID_FRAME_UI_LIST = (HSLSETID_ACTION_BEGIN + 0x05E);

        /// <summary>
        /// 0x305F. The next presentation set id in this class is 0x30C9, so 0x3060 through 0x30C8
        /// carry no name here.
        /// </summary>
        public const int HSLSETID_MONITOR_INDEX = (HSLSETID_ACTION_BEGIN + 0x05F);
        
        //도형 point에 대한 변수를 설정, 가져오는 변수 (Insert, Get Point), InsertDiagram에서 사용
        public const int HSLSETID_INSERT_DIAGRAM_POINTS = (HSLSETID_ACTION_BEGIN + 0x00C9);	
        //관계형 도형의 구조값을 설정 (Model), InsertDiagram에서 사용
        public const int HSLSETID_INSERT_DIAGRAM_POINTMODEL = (HSLSETID_ACTION_BEGIN + 0x00CA);
        /// <summary>
        /// 0x30CB. The two diagram set ids before it take 0x30C9 and 0x30CA, and 0x30CC has no
        /// name.
        /// </summary>
        public const int HSLSETID_USER_CATALOG_ADD = (HSLSETID_ACTION_BEGIN + 0x00CB);
        // OpenToolkit 앨범 제작기 관련 서비스
				public const int HSLSETID_ALBUM_LAYOUTINFO = (HSLSETID_ACTION_BEGIN + 0x00CD);
				/// <summary>
				/// 0x30CE, one after the album layout-info id at 0x30CD.
				/// </summary>
				public const int HSLSETID_ALBUM_IMAGE_LAYOUT = (HSLSETID_ACTION_BEGIN + 0x00CE);
        /// <summary>
        /// 0x30CF.
        /// </summary>
        public const int HSLSETID_ALBUM_MAPPINGINFO = (HSLSETID_ACTION_BEGIN + 0x00CF);
				/// <summary>
				/// 0x30D0.
				/// </summary>
				public const int HSLSETID_ALBUM_PAGE = (HSLSETID_ACTION_BEGIN + 0x00D0);
        /// <summary>
        /// 0x30D1.
        /// </summary>
        public const int HSLSETID_ALBUM_MODEL = (HSLSETID_ACTION_BEGIN + 0x00D1);
        /// <summary>
        /// 0x30D2.
        /// </summary>
        public const int HSLSETID_ALBUM_PAGE_LAYOUT = (HSLSETID_ACTION_BEGIN + 0x00D2);
        /// <summary>
        /// 0x30D3.
        /// </summary>
        public const int HSLSETID_ALBUM_ALBUMLAYOUT = (HSLSETID_ACTION_BEGIN + 0x00D3);
		/// <summary>
		/// 0x30D4.
		/// </summary>
		public const int HSLSETID_ALBUM_IMAGE = (HSLSETID_ACTION_BEGIN + 0x00D4);
				/// <summary>
				/// 0x30D5.
				/// </summary>
				public const int HSLSETID_ALBUM_FRAME_IMAGE = (HSLSETID_ACTION_BEGIN + 0x00D5);
				/// <summary>
				/// 0x30D6.
				/// </summary>
				public const int HSLSETID_ALBUM_CATALOG = (HSLSETID_ACTION_BEGIN + 0x00D6);
				/// <summary>
				/// 0x30D7.
				/// </summary>
				public const int HSLSETID_ALBUM_LAYOUTS = (HSLSETID_ACTION_BEGIN + 0x00D7);
        /// <summary>
        /// 0x30D8. No name takes 0x30D9 through 0x30DB.
        /// </summary>
        public const int HSLSETID_ALBUM_MAKER = (HSLSETID_ACTION_BEGIN + 0x00D8);
				/// <summary>
				/// 0x30DC.
				/// </summary>
				public const int HSLSETID_INSERT_ALBUM = (HSLSETID_ACTION_BEGIN + 0x00DC);
				/// <summary>
				/// 0x30DD.
				/// </summary>
				public const int HSLSETID_ALBUM_STICKER_IMAGE = (HSLSETID_ACTION_BEGIN + 0x00DD);
				/// <summary>
				/// 0x30DE. The comment set id after it is 0x30DF, the highest presentation set id.
				/// </summary>
				public const int HSLSETID_ALBUM_STICKER_LAYOUT = (HSLSETID_ACTION_BEGIN + 0x00DE);

        // OpenToolkit 프레젠테이션 메모 관련
        public const int HSLSETID_INSERT_COMMENT = (HSLSETID_ACTION_BEGIN + 0x00DF);

        #endregion

        #region [ ItemSet ]
        /// <summary>
        /// 0x7000. From here on, most groups restart at offset zero, so 0x7000 is also the value of
        /// COMMENT_CLIPARD_STRING, INSERT_LAYOUT_OBJECT_TYPE, PATH_NAMES, DASH_STYLE and dozens
        /// more.
        /// </summary>
        public const int HSLITID_GROUP_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// 0x7001.
        /// </summary>
        public const int HSLITID_ITEM_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_COMMENT_CLIPARD_STRING = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Layout-object items take 0x7000, 0x7001 and 0x7002.
        /// </summary>
        public const int HSLITID_INSERT_LAYOUT_OBJECT_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_LAYOUT_OBJECT_DIRECTION = (HSLITID_ACTION_BEGIN + 0x0001);
        /// <summary>
        /// 0x7002.
        /// </summary>
        public const int HSLITID_INSERT_LAYOUT_OBJECT_IS_INSERTER = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// Path items run 0x7000 through 0x7005. This PATH_NAMES is 0x7000, while the shared
        /// HNCITID_INSERT_PICTURE_PATH_NAMES is 0x7001, so the two path-name items differ by one.
        /// </summary>
        public const int HSLITID_PATH_NAMES = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_READ_ONLY = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_FILE_CLONE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_EMBED = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_SHOW_ONLY = (HSLITID_ACTION_BEGIN + 0x0004);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_ISLAUNCHER = (HSLITID_ACTION_BEGIN + 0x0005);

        /// <summary>
        /// DASH_STYLE and ST_ARROW are both 0x7000.
        /// </summary>
        public const int HSLITID_DASH_STYLE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ST_ARROW = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// ED_ARROW is 0x7001. The two arrow sizes follow at 0x7002 and 0x7003.
        /// </summary>
        public const int HSLITID_ED_ARROW = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ST_ARROW_SIZE = (HSLITID_ACTION_BEGIN + 0x0002);
        /// <summary>
        /// 0x7003.
        /// </summary>
        public const int HSLITID_ED_ARROW_SIZE = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// ALIGN_STYLE, ALIGN_MODE and ORDER_STYLE all evaluate to 0x7000. ORDER_OFFSET is 0x7001.
        /// </summary>
        public const int HSLITID_ALIGN_STYLE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALIGN_MODE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ORDER_STYLE = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// 0x7001.
        /// </summary>
        public const int HSLITID_ORDER_OFFSET = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// The five-digit literals such as 0x00000 have the same values as the shorter forms used
        /// on later lines. Multimedia-open items run 0x7000 through 0x700C.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_FILENAME = (HSLITID_ACTION_BEGIN + 0x00000);
        public const int HSLITID_MULTIMEDIA_OPEN_LINKFILE = (HSLITID_ACTION_BEGIN + 0x00001);
        public const int HSLITID_MULTIMEDIA_OPEN_CLICKBY = (HSLITID_ACTION_BEGIN + 0x00002);
        /// <summary>
        /// 0x7003.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_MEDIA_TYPE = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_MULTIMEDIA_OPEN_X = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_MULTIMEDIA_OPEN_Y = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_MULTIMEDIA_OPEN_WIDTH = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_MULTIMEDIA_OPEN_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0007);
        /// <summary>
        /// PAGE_PTR is 0x7008 and SHAPE_PTR is 0x7009.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_MULTIMEDIA_OPEN_SHAPE_PTR = (HSLITID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x700A, a different number from FILENAME at 0x7000.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_FILENAME2 = (HSLITID_ACTION_BEGIN + 0x000A);
        public const int HSLITID_MULTIMEDIA_OPEN_IMAGE_PATH = (HSLITID_ACTION_BEGIN + 0x000B);
        /// <summary>
        /// 0x700C, the last multimedia-open item.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_APPLY_PLACEHOLDER = (HSLITID_ACTION_BEGIN + 0x000C);

        /// <summary>
        /// Multimedia items run 0x7000 through 0x700A. LEFT, TOP, RIGHT and BOTTOM take 0x7002
        /// through 0x7005.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_TYPE = (HSLITID_ACTION_BEGIN + 0x00000);
        public const int HSLITID_MULTIMEDIA_PATH = (HSLITID_ACTION_BEGIN + 0x00001);
        public const int HSLITID_MULTIMEDIA_LEFT = (HSLITID_ACTION_BEGIN + 0x00002);
        public const int HSLITID_MULTIMEDIA_TOP = (HSLITID_ACTION_BEGIN + 0x00003);
        public const int HSLITID_MULTIMEDIA_RIGHT = (HSLITID_ACTION_BEGIN + 0x00004);
        public const int HSLITID_MULTIMEDIA_BOTTOM = (HSLITID_ACTION_BEGIN + 0x00005);
        /// <summary>
        /// 0x7006.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_SCALE_MODE = (HSLITID_ACTION_BEGIN + 0x00006);
        /// <summary>
        /// TRIM_START is 0x7007 and TRIM_END is 0x7008. The separate HSLITID_TRIM_MEDIA_START_TIME
        /// and END_TIME are 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_TRIM_START = (HSLITID_ACTION_BEGIN + 0x00007);
        public const int HSLITID_MULTIMEDIA_TRIM_END = (HSLITID_ACTION_BEGIN + 0x00008);
        /// <summary>
        /// FADE_IN is 0x7009 and FADE_OUT is 0x700A.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_FADE_IN = (HSLITID_ACTION_BEGIN + 0x00009);
        public const int HSLITID_MULTIMEDIA_FADE_OUT = (HSLITID_ACTION_BEGIN + 0x0000A);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_SHAPE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Master items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_IS_MASTER = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_MASTER_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        /// <summary>
        /// 0x7002.
        /// </summary>
        public const int HSLITID_MASTER_NAMES = (HSLITID_ACTION_BEGIN + 0x0002);    // HSLSETID_MASTER_NAME_LIST 에선 미사용
        public const int HSLITID_MASTER_NAME_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0003);    // HSLSETID_MASTER_NAME_LIST 에선 미사용

        /// <summary>
        /// Add-table items run 0x7000 through 0x7008. ROWCOUNT and COLCOUNT have the same numbers
        /// as HSLITID_ROW_COUNT and HSLITID_COL_COUNT below.
        /// </summary>
        public const int HSLITID_ADD_TABLE_ROWCOUNT = (HSLITID_ACTION_BEGIN + 0x000);
        public const int HSLITID_ADD_TABLE_COLCOUNT = (HSLITID_ACTION_BEGIN + 0x001);
        public const int HSLITID_ADD_TABLE_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x002);
        public const int HSLITID_ADD_TABLE_X = (HSLITID_ACTION_BEGIN + 0x003);
        public const int HSLITID_ADD_TABLE_Y = (HSLITID_ACTION_BEGIN + 0x004);
        public const int HSLITID_ADD_TABLE_WIDTH = (HSLITID_ACTION_BEGIN + 0x005);
        public const int HSLITID_ADD_TABLE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x006);
        public const int HSLITID_ADD_TABLE_IS_TEXTEDIT = (HSLITID_ACTION_BEGIN + 0x007);
        /// <summary>
        /// 0x7008.
        /// </summary>
        public const int HSLITID_ADD_TABLE_SHAPE_PTR = (HSLITID_ACTION_BEGIN + 0x008);

        /// <summary>
        /// ROW_COUNT is 0x7000 and COL_COUNT is 0x7001.
        /// </summary>
        public const int HSLITID_ROW_COUNT = (HSLITID_ACTION_BEGIN + 0x000);
        public const int HSLITID_COL_COUNT = (HSLITID_ACTION_BEGIN + 0x001);
        /// <summary>
        /// Jumps to 0x7003, so no name in this group takes 0x7002.
        /// </summary>
        public const int HSLITID_ROW_CHECK = (HSLITID_ACTION_BEGIN + 0x003);
        public const int HSLITID_COL_CHECK = (HSLITID_ACTION_BEGIN + 0x004);
        /// <summary>
        /// Selection counts take 0x7005 through 0x7007.
        /// </summary>
        public const int HSLITID_SELECT_CELL_COUNT = (HSLITID_ACTION_BEGIN + 0x005);
        public const int HSLITID_SELECT_CELLROW_COUNT = (HSLITID_ACTION_BEGIN + 0x006);
        public const int HSLITID_SELECT_CELLCOL_COUNT = (HSLITID_ACTION_BEGIN + 0x007);

        /// <summary>
        /// Page items run 0x7000 through 0x7007.
        /// </summary>
        public const int HSLITID_PAGE_CATEGORY = (HSLITID_ACTION_BEGIN + 0x000);
        public const int HSLITID_PAGE_WIDTH = (HSLITID_ACTION_BEGIN + 0x001);
        public const int HSLITID_PAGE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x002);
        public const int HSLITID_SLIDE_PAGE_DIRECTION = (HSLITID_ACTION_BEGIN + 0x003);
        public const int HSLITID_HANDOUT_NOTE_PAGE_DIRECTION = (HSLITID_ACTION_BEGIN + 0x004);
        public const int HSLITID_SLIDE_PAGE_START_NUMBER = (HSLITID_ACTION_BEGIN + 0x005);
        public const int HSLITID_SET_DEFAULT_PAPER_SIZE = (HSLITID_ACTION_BEGIN + 0x006);
        /// <summary>
        /// 0x7007.
        /// </summary>
        public const int HSLITID_IS_FIT_PAGE_SIZE = (HSLITID_ACTION_BEGIN + 0x007);

        /// <summary>
        /// Theme-font items run 0x7000 through 0x7006. The MAJOR/MINOR pairs are EA 0x7001/0x7002,
        /// LATIN 0x7003/0x7004 and CS 0x7005/0x7006.
        /// </summary>
        public const int HSLITID_THEME_FONT_NAME = (HSLITID_ACTION_BEGIN + 0x000);
        public const int HSLITID_THEME_FONT_EA_MAJOR = (HSLITID_ACTION_BEGIN + 0x001);
        public const int HSLITID_THEME_FONT_EA_MINOR = (HSLITID_ACTION_BEGIN + 0x002);
        public const int HSLITID_THEME_FONT_LATIN_MAJOR = (HSLITID_ACTION_BEGIN + 0x003);
        public const int HSLITID_THEME_FONT_LATIN_MINOR = (HSLITID_ACTION_BEGIN + 0x004);
        public const int HSLITID_THEME_FONT_CS_MAJOR = (HSLITID_ACTION_BEGIN + 0x005);
        public const int HSLITID_THEME_FONT_CS_MINOR = (HSLITID_ACTION_BEGIN + 0x006);

        /// <summary>
        /// Document-info items run 0x7000 through 0x7020. That is 33 consecutive values, the
        /// longest unbroken run in this class.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_DOCUMENT_INFO_DOC_VERSION = (HSLITID_ACTION_BEGIN + 0x01);
        public const int HSLITID_DOCUMENT_INFO_TITLE = (HSLITID_ACTION_BEGIN + 0x02);
        public const int HSLITID_DOCUMENT_INFO_SUBJECT = (HSLITID_ACTION_BEGIN + 0x03);
        public const int HSLITID_DOCUMENT_INFO_WRITER = (HSLITID_ACTION_BEGIN + 0x04);
        public const int HSLITID_DOCUMENT_INFO_ADMIN = (HSLITID_ACTION_BEGIN + 0x05);
        public const int HSLITID_DOCUMENT_INFO_COMPANY = (HSLITID_ACTION_BEGIN + 0x06);
        public const int HSLITID_DOCUMENT_INFO_CATEGORY = (HSLITID_ACTION_BEGIN + 0x07);
        public const int HSLITID_DOCUMENT_INFO_KEYWORD = (HSLITID_ACTION_BEGIN + 0x08);
        public const int HSLITID_DOCUMENT_INFO_MEMO = (HSLITID_ACTION_BEGIN + 0x09);
        /// <summary>
        /// CREATE_DATE is 0x700A and MODIFY_DATE is 0x700B.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CREATE_DATE = (HSLITID_ACTION_BEGIN + 0x0A);
        public const int HSLITID_DOCUMENT_INFO_MODIFY_DATE = (HSLITID_ACTION_BEGIN + 0x0B);
        /// <summary>
        /// 0x700C.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_LAST_MODIFIED_BY = (HSLITID_ACTION_BEGIN + 0x0C);
        /// <summary>
        /// 0x700D.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_SLIDE_PAGE = (HSLITID_ACTION_BEGIN + 0x0D);
        public const int HSLITID_DOCUMENT_INFO_HIDE_SLIDE_PAGE = (HSLITID_ACTION_BEGIN + 0x0E);
        public const int HSLITID_DOCUMENT_INFO_WORD = (HSLITID_ACTION_BEGIN + 0x0F);
        public const int HSLITID_DOCUMENT_INFO_PARA = (HSLITID_ACTION_BEGIN + 0x10);
        /// <summary>
        /// 0x7011.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_MEMO_OBJECT = (HSLITID_ACTION_BEGIN + 0x11);
        public const int HSLITID_DOCUMENT_INFO_MEDIA_OBJECT = (HSLITID_ACTION_BEGIN + 0x12);
        public const int HSLITID_DOCUMENT_INFO_SLIDE_NOTE = (HSLITID_ACTION_BEGIN + 0x13);
        /// <summary>
        /// 0x7014.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_OUTLINE_CONTENT = (HSLITID_ACTION_BEGIN + 0x14);
        /// <summary>
        /// The CCL items take 0x7015 through 0x7018 and the KOGL items 0x7019 through 0x701C.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CCL_DOCUMENT = (HSLITID_ACTION_BEGIN + 0x15);
        public const int HSLITID_DOCUMENT_INFO_CCL_COMMERCIAL = (HSLITID_ACTION_BEGIN + 0x16);
        public const int HSLITID_DOCUMENT_INFO_CCL_MODIFY = (HSLITID_ACTION_BEGIN + 0x17);
        public const int HSLITID_DOCUMENT_INFO_CCL_NATIONALCODE = (HSLITID_ACTION_BEGIN + 0x18);
        /// <summary>
        /// 0x7019.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_KOGL_DOCUMENT = (HSLITID_ACTION_BEGIN + 0x19);
        public const int HSLITID_DOCUMENT_INFO_KOGL_COMMERCIAL = (HSLITID_ACTION_BEGIN + 0x1A);
        public const int HSLITID_DOCUMENT_INFO_KOGL_MODIFY = (HSLITID_ACTION_BEGIN + 0x1B);
        /// <summary>
        /// 0x701C.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_KOGL_LASTSETTING = (HSLITID_ACTION_BEGIN + 0x1C);
        /// <summary>
        /// THEME_NAMES is 0x701D and SLIDE_PAGE_NAMES is 0x701E.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_THEME_NAMES = (HSLITID_ACTION_BEGIN + 0x1D);
        public const int HSLITID_DOCUMENT_INFO_SLIDE_PAGE_NAMES = (HSLITID_ACTION_BEGIN + 0x1E);
        /// <summary>
        /// 0x701F.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CCL_NATIONAL_NAME = (HSLITID_ACTION_BEGIN + 0x1F);
        /// <summary>
        /// 0x7020, the highest value built on the item base.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_APP_VERSION = (HSLITID_ACTION_BEGIN + 0x20);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_DESIGN_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_DESIGN_FILE_PAGE_PTRS = (HSLITID_ACTION_BEGIN + 0x01);

        /// <summary>
        /// CCL mark items run 0x7000 through 0x7005.
        /// </summary>
        public const int HSLITID_CCLMARK_PERMIT_COMMERCIAL = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_CCLMARK_PERMIT_MODIFY = (HSLITID_ACTION_BEGIN + 0x01);
        public const int HSLITID_CCLMARK_LICENSE_COUNTRY = (HSLITID_ACTION_BEGIN + 0x02);
        public const int HSLITID_CCLMARK_SHOW_IMAGE_TEXT = (HSLITID_ACTION_BEGIN + 0x03);
        public const int HSLITID_CCLMARK_IMAGE_SIZE = (HSLITID_ACTION_BEGIN + 0x04);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_CCLMARK_LICENSE_COUNTRY_NAME = (HSLITID_ACTION_BEGIN + 0x05);

        /// <summary>
        /// KOGL mark items run 0x7000 through 0x7004. PERMIT_COMMERCIAL and PERMIT_MODIFY have the
        /// same numbers as their CCL mark counterparts.
        /// </summary>
        public const int HSLITID_KOGLMARK_PERMIT_COMMERCIAL = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_KOGLMARK_PERMIT_MODIFY = (HSLITID_ACTION_BEGIN + 0x01);
        public const int HSLITID_KOGLMARK_LANGUAGE = (HSLITID_ACTION_BEGIN + 0x02);
        public const int HSLITID_KOGLMARK_SHOW_IMAGE_TEXT = (HSLITID_ACTION_BEGIN + 0x03);
        /// <summary>
        /// 0x7004.
        /// </summary>
        public const int HSLITID_KOGLMARK_IMAGE_TYPE = (HSLITID_ACTION_BEGIN + 0x04);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_AUTO_FILL_SECTION = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_AUTO_FILL_ITEM = (HSLITID_ACTION_BEGIN + 0x01);

        /// <summary>
        /// Braille convert items run 0x7000 through 0x7002. They overlap the shared braille items
        /// at 0x7001 and 0x7002.
        /// </summary>
        public const int HSLITID_BRAILLE_CONVERT_CODE = (HSLITID_ACTION_BEGIN + 0x00);
        public const int HSLITID_BRAILLE_CONVERT_FONT_SIZE = (HSLITID_ACTION_BEGIN + 0x01);
        public const int HSLITID_BRAILLE_CONVERT_FONT_NAME = (HSLITID_ACTION_BEGIN + 0x02);

        /// <summary>
        /// Status-bar items run 0x7000 through 0x7007.
        /// </summary>
        public const int HSLITID_STATUSBAR_PAGE_INFO = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_STATUSBAR_MASTER_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_STATUSBAR_VIEW_MODE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_STATUSBAR_ZOOM_FIT = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_STATUSBAR_ZOOM_SLIDER = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_STATUSBAR_ZOOM_DLG = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_STATUSBAR_SLIDE_NOTE_VIEW = (HSLITID_ACTION_BEGIN + 0x0006);
        /// <summary>
        /// 0x7007.
        /// </summary>
        public const int HSLITID_STATUSBAR_ADDON_COUNT = (HSLITID_ACTION_BEGIN + 0x0007);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_INSERT_STRING = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Trim-media items run 0x7000 through 0x7005.
        /// </summary>
        public const int HSLITID_TRIM_MEDIA_START_TIME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_TRIM_MEDIA_END_TIME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_TRIM_MEDIA_CURRENT_TIME = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_TRIM_MEDIA_DURATION = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_TRIM_MEDIA_TITLE = (HSLITID_ACTION_BEGIN + 0x0004);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_TRIM_MEDIA_PATH = (HSLITID_ACTION_BEGIN + 0x0005);

        /// <summary>
        /// 0x7000, the only fade item.
        /// </summary>
        public const int HSLITID_MEDIA_FADE_IN_OUT_TIME = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Record-show items run 0x7000 through 0x7009.
        /// </summary>
        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA_QUALITY = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_SETUP_RECORD_SHOW_MIC = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA_LIST = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_SETUP_RECORD_SHOW_MIC_LIST = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_SETUP_RECORD_SHOW_SIZE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_SETUP_RECORD_SHOW_SIZE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_SETUP_RECORD_SHOW_QUALITY = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_SETUP_RECORD_SHOW_ISCREATEMOVIE = (HSLITID_ACTION_BEGIN + 0x0008);
        /// <summary>
        /// 0x7009.
        /// </summary>
        public const int HSLITID_SETUP_RECORD_SHOW_CREATEMOVIE_PATH = (HSLITID_ACTION_BEGIN + 0x0009);

        /// <summary>
        /// Apply-theme items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_APPLY_THEME_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_APPLY_THEME_UI_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_APPLY_THEME_PAGE_PTRS = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_APPLY_THEME_NEW_DOCUMENT = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_APPLY_BACKGROUND_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_APPLY_BACKGROUND_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_APPLY_COLORSCHEME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_APPLY_THEME_COLOR_PAGE_PTRS = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_CONVERT_TO_HANGUL_HANJA = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_CONVERT_TO_HANGUL_GU = (HSLITID_ACTION_BEGIN + 0x0001);

        // 문자표 삽입
        public const int HSLITID_SYMBOL_STRING = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// 0x7001, after SYMBOL_STRING at 0x7000.
        /// </summary>
        public const int HSLITID_FONT_TYPEFACE = (HSLITID_ACTION_BEGIN + 0x0001);
        /// <summary>
        /// 0x7002.
        /// </summary>
        public const int HSLITID_SELECTED_CODE_STR = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// Align-shape-space items run 0x7000 through 0x7004.
        /// </summary>
        public const int HSLITID_ALIGN_SHAPE_SPACE_X = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALIGN_SHAPE_SPACE_Y = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALIGN_SHAPE_SPACE_HORIZ = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALIGN_SHAPE_SPACE_SAME = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ALIGN_SHAPE_SPACE_POSITION = (HSLITID_ACTION_BEGIN + 0x0004);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_INSERT_CLIPART_PATH = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// HTML option items run 0x7000 through 0x7007.
        /// </summary>
        public const int HSLITID_HTML_OPTION_SLIDE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_HTML_OPTION_RANGE = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_HTML_OPTION_RANGE_STRING = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_HTML_OPTION_SHOW_CONFIG_INDEX = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_HTML_OPTION_FILE_TYPE = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_HTML_OPTION_SCREEN_SIZE = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_HTML_OPTION_SHOWCONFIG_TITLE = (HSLITID_ACTION_BEGIN + 0x0006);
        /// <summary>
        /// 0x7007.
        /// </summary>
        public const int HSLITID_HTML_OPTION_PAGE_TOTAL_COUNT = (HSLITID_ACTION_BEGIN + 0x0007);

        /// <summary>
        /// 0x7000. The similarly named set id HSLSETID_HTML_SAVE_TITLE is 0x301A, in the other
        /// range.
        /// </summary>
        public const int HSLITID_HTML_SAVE_TITLE = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Save-data items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_HTML_SAVE_DATA_X = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_HTML_SAVE_DATA_Y = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_HTML_SAVE_DATA_DIRECTION = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_HTML_SAVE_DATA_CURRENT_PAGE = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// HTML save items run 0x7000 through 0x7004.
        /// </summary>
        public const int HSLITID_HTML_PATHNAME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_HTML_TITLE = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_HTML_OPTION = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_HTML_SAVE_DATA = (HSLITID_ACTION_BEGIN + 0x0003);
        /// <summary>
        /// 0x7004.
        /// </summary>
        public const int HSLITID_HTML_SHOWCONFIG = (HSLITID_ACTION_BEGIN + 0x0004);

        // 2010-02-26 추가, 문단 간격
        public const int HSLITID_PARAGRAPH_CHANGEDFLAG = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// The gap and align items take 0x7001 through 0x7004, after CHANGEDFLAG at 0x7000.
        /// </summary>
        public const int HSLITID_PARAGRAPH_LINEGAP = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_PARAGRAPH_PARATOPGAP = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_PARAGRAPH_PARABOTTOMGAP = (HSLITID_ACTION_BEGIN + 0x0003);
        /// <summary>
        /// 0x7004.
        /// </summary>
        public const int HSLITID_PARAGRAPH_ALIGN_TYPE = (HSLITID_ACTION_BEGIN + 0x0004);

        /// <summary>
        /// Zoom items run 0x7000 through 0x7005.
        /// </summary>
        public const int HSLITID_SCREEN_ZOOM_USERFOCUS = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_SCREEN_ZOOM_ZOOMMODE = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_SCREEN_ZOOM_USERZOOM = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_SCREEN_ZOOM_VIEWSTYLE = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_SCREEN_ZOOM_CUSTOM_DLG = (HSLITID_ACTION_BEGIN + 0x0004);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_SCREEN_ZOOM_IS_PRESENTER = (HSLITID_ACTION_BEGIN + 0x0005);

        /// <summary>
        /// Lobby items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_LOBBY_STYLE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_LOBBY_SHOW_AGAIN = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_LOBBY_PATH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_LOBBY_THEMEINDEX = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// Layout items run 0x7000 through 0x7002.
        /// </summary>
        public const int HSLITID_LAYOUT_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_LAYOUT_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_LAYOUT_INSERT_INDEX = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_RECENT_CODE_STRING = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// ABSOULT is 0x7000 and IS_QUIT_SHOW is 0x7001.
        /// </summary>
        public const int HSLITID_SHOW_SYNC_ABSOULT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_SHOW_SYNC_IS_QUIT_SHOW = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// Insert-image items run 0x7000 through 0x7008.
        /// </summary>
        public const int HSLITID_INSERT_IMAGE_INFO = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_IMAGE_X = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_IMAGE_Y = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_IMAGE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_IMAGE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_IMAGE_APPLY_PLACEHOLDER = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_IMAGE_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_IMAGE_SHAPE_PTR = (HSLITID_ACTION_BEGIN + 0x0007);
        /// <summary>
        /// 0x7008.
        /// </summary>
        public const int HSLITID_INSERT_IMAGE_OPTION_MULTI_IMAGE = (HSLITID_ACTION_BEGIN + 0x0008);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_COPY_PROPERTY_TEXT = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// CD package items run 0x7000 through 0x7006.
        /// </summary>
        public const int HSLITID_CD_PACKAGE_ITEMS = (HSLITID_ACTION_BEGIN + 0x0000);    //.   //포장할 파일 리스트
        public const int HSLITID_CD_PACKAGE_DESTROY_PTRS = (HSLITID_ACTION_BEGIN + 0x0001);    //.   //삭제한 개체리스트
        public const int HSLITID_CD_PACKAGE_INCLUDE_LINK_FILE = (HSLITID_ACTION_BEGIN + 0x0002);    //하이퍼링크 포함여부
        public const int HSLITID_CD_PACKAGE_TYPE = (HSLITID_ACTION_BEGIN + 0x0003);    //포함파일 기준 폴더 or 단일 파일
        public const int HSLITID_CD_PACKAGE_PASSWORD = (HSLITID_ACTION_BEGIN + 0x0004);    //.     //패키지 파일 암호
        public const int HSLITID_CD_PACKAGE_FILE_NAME = (HSLITID_ACTION_BEGIN + 0x0005);    //.     //저장할 파일명
        public const int HSLITID_CD_PACKAGE_FOLDER_LOCATION = (HSLITID_ACTION_BEGIN + 0x0006);    //.     //저장 폴더 파일

        /// <summary>
        /// Animation-etc items run 0x7000 through 0x700A.
        /// </summary>
        public const int HSLITID_ANIMATION_ETC_IS_TEXT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_ETC_IS_GROUP = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_ETC_PREVIEW = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_ETC_CMD = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ANIMATION_ETC_CAPTION = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ANIMATION_ETC_SELECT_INDEX = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_ANIMATION_ETC_ITEM_COUNT = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_ANIMATION_ETC_IS_MODIFY = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_ANIMATION_ETC_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_ANIMATION_ETC_IS_ADD = (HSLITID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x700A.
        /// </summary>
        public const int HSLITID_ANIMATION_ETC_IS_LIVEPREVIEW = (HSLITID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// Print-command items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_PRINT_COMMAND_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_PRINT_COMMAND_TARGET = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_PRINT_COMMAND_NOTE_LINE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_PRINT_COMMAND_COLOR_TYPE = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// Print-document items run 0x7000 through 0x7002.
        /// </summary>
        public const int HSLITID_PRINT_DOCUMENT_ISDIRECT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_PRINT_DOCUMENT_ISPDF = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_PRINT_DOCUMENT_PRINTER_NAME = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_INSERT_MULTI_IMAGE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_MULTI_IMAGE_COUNT_TYPE = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// Timing items run 0x7000 through 0x700D.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TIMING_START_BY = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_TIMING_DELAY = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_USE_PLAYTIME = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_TIMING_DURATION_TYPE = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ANIMATION_EVENT_TIMING_DURATION = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_SPEED = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REPEAT = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_ANIMATION_EVENT_TIMING_REPEAT_TYPE = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_ANIMATION_EVENT_TIMING_REPEAT = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_CLICK_BY_SHAPE = (HSLITID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x700A.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TIMING_CLICK_BY_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// The reverse flags take 0x700B and 0x700C.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REVERSE = (HSLITID_ACTION_BEGIN + 0x000B);
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REVERSE_ENABLE = (HSLITID_ACTION_BEGIN + 0x000C);

        /// <summary>
        /// 0x700D, the last timing item.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_PREVIEW = (HSLITID_ACTION_BEGIN + 0x000D);

        /// <summary>
        /// Text items run 0x7000 through 0x7005. TEXT_IS_EXIST_TEXT, declared among the effect
        /// items, is 0x7015.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TEXT_PARA_BUILD_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_FILL_LINE = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_AUTO = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_TEXT_AUTO = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_LABEL_SHAPE = (HSLITID_ACTION_BEGIN + 0x0004);

        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_REVERSE = (HSLITID_ACTION_BEGIN + 0x0005);

        /// <summary>
        /// Sound items run 0x7000 through 0x7004.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_SOUND_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_SOUND_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_SOUND_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_SOUND_CACHE_TYPE = (HSLITID_ACTION_BEGIN + 0x0003);    //  1:Cache On Demand, 2:Cache In Ram
        public const int HSLITID_ANIMATION_EVENT_SOUND_FILE_NAME = (HSLITID_ACTION_BEGIN + 0x0004);    //  File File Item.

        /// <summary>
        /// Effect items run 0x7000 through 0x7011 on the item base. Two later names switch base
        /// (see the NEW_COLOR items).
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_DIRECTION = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_NAME = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_BOLD = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_ITALIC = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_UNDERLINE = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_SIZE = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_SIZE_STYLE = (HSLITID_ACTION_BEGIN + 0x0007);
        /// <summary>
        /// COLOR_FIRST is 0x7008 and COLOR_SECOND is 0x7009.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_COLOR_FIRST = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_COLOR_SECOND = (HSLITID_ACTION_BEGIN + 0x0009);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_TEXT_ANIMATION = (HSLITID_ACTION_BEGIN + 0x000A);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT = (HSLITID_ACTION_BEGIN + 0x000B);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT_DELAY_TYPE = (HSLITID_ACTION_BEGIN + 0x000C);
        /// <summary>
        /// 0x700D.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT_DELAY = (HSLITID_ACTION_BEGIN + 0x000D);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SOUND = (HSLITID_ACTION_BEGIN + 0x000E);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_OPACITY = (HSLITID_ACTION_BEGIN + 0x000F);
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SCALE = (HSLITID_ACTION_BEGIN + 0x0010);
        /// <summary>
        /// 0x7011.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SCALE_TARGET = (HSLITID_ACTION_BEGIN + 0x0011);

        /// <summary>
        /// Built on HSLITID_COEGN_BEGIN (0x4000), so the value is 0x4012, not 0x7012. No name takes
        /// 0x7012 or 0x7013 in the effect sequence.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_NEW_COLOR_FIRST = (HSLITID_COEGN_BEGIN + 0x0012);

        /// <summary>
        /// 0x4013, also on the 0x4000 base.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_NEW_COLOR_SECOND = (HSLITID_COEGN_BEGIN + 0x0013);

        /// <summary>
        /// Back on the item base: 0x7014.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_ROTATION = (HSLITID_ACTION_BEGIN + 0x0014);

        /// <summary>
        /// 0x7015.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_EXIST_TEXT = (HSLITID_ACTION_BEGIN + 0x0015);

        /// <summary>
        /// 0x7016.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_EXIST_ROT_PATH = (HSLITID_ACTION_BEGIN + 0x0016);

        /// <summary>
        /// 0x7017.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_ENABLE_ROT_PATH = (HSLITID_ACTION_BEGIN + 0x0017);

        /// <summary>
        /// Order items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_ORDER_IS_UP = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_ORDER_BASE_EVENT = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// SOURCE_TN_ID is 0x7002 and TARGET_TN_ID is 0x7003.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_ORDER_SOURCE_TN_ID = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_ORDER_TARGET_TN_ID = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// Event items run 0x7000 through 0x700B.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_TYPE_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_IS_DISAPPEAR = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_MOTION_PATH_DESC = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x0003);
        /// <summary>
        /// 0x7004, while the set id HSLSETID_ANIMATION_EVENT_EFFECT is 0x302C.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_EFFECT = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ANIMATION_EVENT_TIMING = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_ANIMATION_EVENT_TEXT_ANIMATION = (HSLITID_ACTION_BEGIN + 0x0006);

        /// <summary>
        /// PRESET_CLASS is 0x7007 and PRESET_SUBTYPE is 0x7008.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_PRESET_CLASS = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_ANIMATION_EVENT_PRESET_SUBTYPE = (HSLITID_ACTION_BEGIN + 0x0008);

        /// <summary>
        /// 0x7009 and 0x700A.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_IS_STRAIGHTLINE = (HSLITID_ACTION_BEGIN + 0x0009);
        public const int HSLITID_ANIMATION_EVENT_IS_FREEPATH = (HSLITID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// 0x700B. The set id of the same suffix, HSLSETID_ANIMATION_EVENT_AUDIO, is 0x3053.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_AUDIO = (HSLITID_ACTION_BEGIN + 0x000B);

        /// <summary>
        /// Narration items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_NARRATION_PAGE_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_NARRATION_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_NARRATION_TYPE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_NARRATION_IS_UPDATE = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_AUDIO_RECORD_NAME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_AUDIO_RECORD_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_INSERT_SLIDE_PAGE_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_SLIDE_PAGE_LAYOUT_PTR = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_PAGE_NAME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_PAGE_NAME_PAGE_PTRS = (HSLITID_ACTION_BEGIN + 0x0001); //  사용자 지정 이름 테이블에서 사용됨.

        /// <summary>
        /// 0x7000. The PAGE_PTRS item on the next line is built on a different base.
        /// </summary>
        public const int HSLITID_SHOW_BACKGROUND_VAL = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// HSLITID_COEGN_BEGIN + 1 is 0x4001, the same number as HNCSETID_SEARCHADDRESS and
        /// HNCITID_FOREIGN_SEARCHWORD.
        /// </summary>
        public const int HSLITID_SHOW_BACKGROUND_PAGE_PTRS = (HSLITID_COEGN_BEGIN + 0x0001);

        /// <summary>
        /// TYPE is 0x7000, then PAGE_PTR jumps to 0x7002, so 0x7001 has no name in this group. The
        /// group ends at 0x700C.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_SHAPE_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_SHAPE_X = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_SHAPE_Y = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_SHAPE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_SHAPE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0006);
        /// <summary>
        /// WIDTH_RATIO is 0x7007 and HEIGHT_RATIO is 0x7008.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_WIDTH_RATIO = (HSLITID_ACTION_BEGIN + 0x0007);         //  Text Box Only.
        public const int HSLITID_INSERT_SHAPE_HEIGHT_RATIO = (HSLITID_ACTION_BEGIN + 0x0008);        //  Text Box Only.
        /// <summary>
        /// IS_START_ARROW is 0x7009 and IS_END_ARROW is 0x700A.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_IS_START_ARROW = (HSLITID_ACTION_BEGIN + 0x0009);//  Line Shape Only.
        public const int HSLITID_INSERT_SHAPE_IS_END_ARROW = (HSLITID_ACTION_BEGIN + 0x000A);    //  Line Shape Only.

        /// <summary>
        /// 0x700B.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_IS_SELECTION = (HSLITID_ACTION_BEGIN + 0x000B);  //  상태에 따라 선택적으로 삽입..

        /// <summary>
        /// 0x700C.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_SHAPE_PTR = (HSLITID_ACTION_BEGIN + 0x000C);  //  회전, 이동, 크기 등이 변경된 Shape의 포인터.

        /// <summary>
        /// Text-object items follow the same layout as insert shape: TYPE 0x7000, nothing at
        /// 0x7001, and PAGE_PTR 0x7002. X, Y, WIDTH and HEIGHT take 0x7003 through 0x7006, the same
        /// numbers as their insert-shape counterparts.
        /// </summary>
        public const int HSLITID_INSERT_TEXT_OBJECT_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_TEXT_OBJECT_PAGE_PTR = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_TEXT_OBJECT_X = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_TEXT_OBJECT_Y = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_TEXT_OBJECT_WIDTH = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_TEXT_OBJECT_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_TEXT_OBJECT_EDITING = (HSLITID_ACTION_BEGIN + 0x0007);
        /// <summary>
        /// 0x7008, while HSLITID_INSERT_SHAPE_SHAPE_PTR is 0x700C.
        /// </summary>
        public const int HSLITID_INSERT_TEXT_OBJECT_SHAPE_PTR = (HSLITID_ACTION_BEGIN + 0x0008);

        /// <summary>
        /// Layout items run 0x7000 through 0x7004.
        /// </summary>
        public const int HSLITID_INSERT_LAYOUT_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_LAYOUT_IS_CUSTOM = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_LAYOUT_MASTER_PTR = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_LAYOUT_UI_INDEX = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_LAYOUT_NOT_CHECK_EXIST = (HSLITID_ACTION_BEGIN + 0x0004);

        /// <summary>
        /// Chart items run 0x7000 through 0x7008.
        /// </summary>
        public const int HSLITID_INSERT_CHART_ROW_COUNT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_CHART_COLUMN_COUNT = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_CHART_ROW_LABELS = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_CHART_COLUMN_LABELS = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_CHART_VALUES = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_CHART_TARGET_COLUMN_INDEX = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_CHART_TARGET_ROW_INDEX = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_CHART_TARGET_STRING = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_INSERT_CHART_TARGET_TYPE = (HSLITID_ACTION_BEGIN + 0x0008);

        /// <summary>
        /// Ellipse items run 0x7000 through 0x700A. Each IS_VALID_ name is one below its matching
        /// name: fill 0x7003/0x7004, line color 0x7005/0x7006, line width 0x7007/0x7008.
        /// </summary>
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_RECT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_DEGREE = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_FREEDRAW = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_FILL_COLOR = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_FILL_COLOR = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_TEXT_COLOR = (HSLITID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x700A.
        /// </summary>
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// Line items run 0x7000 through 0x7009. The line-color and line-width ids (0x7005 through
        /// 0x7008) have the same numbers as the ellipse ones.
        /// </summary>
        public const int HSLITID_INSERT_LINE_START_POINT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_LINE_END_POINT = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_LINE_IS_START = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_LINE_IS_END = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_LINE_IS_FREEDRAW = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_LINE_IS_VALID_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_LINE_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_LINE_IS_VALID_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_INSERT_LINE_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0008);
        /// <summary>
        /// 0x7009, one below the ellipse and polygon ID items at 0x700A.
        /// </summary>
        public const int HSLITID_INSERT_LINE_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x0009);

        /// <summary>
        /// Polygon items run 0x7000 through 0x700A. From 0x7003 on, each has the same number as its
        /// ellipse counterpart.
        /// </summary>
        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_X = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_Y = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_IS_FREEDRAW = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_FILL_COLOR = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_POLYGON_SHAPE_FILL_COLOR = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_POLYGON_SHAPE_LINE_COLOR = (HSLITID_ACTION_BEGIN + 0x0006);
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0007);
        public const int HSLITID_INSERT_POLYGON_SHAPE_LINE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0008);
        public const int HSLITID_INSERT_POLYGON_SHAPE_TEXT_COLOR = (HSLITID_ACTION_BEGIN + 0x0009);
        /// <summary>
        /// 0x700A.
        /// </summary>
        public const int HSLITID_INSERT_POLYGON_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x000A);

        /// <summary>
        /// Chart-title items run 0x7000 through 0x7006.
        /// </summary>
        public const int HSLITID_INSERT_CHART_TITLE_CONTENT = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_SIZE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_BOLD = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_ITALIC = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_UNDERLINE = (HSLITID_ACTION_BEGIN + 0x0005);
        public const int HSLITID_INSERT_CHART_TITLE_FONT_COLOR = (HSLITID_ACTION_BEGIN + 0x0006);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_DELETE_SHAPE_PAGE_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_DELETE_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_UNDOREDO_APPLY_COUNT = (HSLITID_ACTION_BEGIN + 0x0000);    //  적용할 Undo와 Redo 스텝의 개수.

        /// <summary>
        /// Play-property items run 0x7000 through 0x7002.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_PLAY_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);       //  컨트롤 방법(사용자 클릭, 자동 재생, 마우스 오버).
        public const int HSLITID_MULTIMEDIA_HIDE_OBJECT = (HSLITID_ACTION_BEGIN + 0x0001);    //  컨트롤 개체 숨기기.
        public const int HSLITID_MULTIMEDIA_REPEAT_PLAY = (HSLITID_ACTION_BEGIN + 0x0002);    //  반복 재생.

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_MEDIA_VOLUME_SHAPEID = (HSLITID_ACTION_BEGIN + 0x0000);       //  볼륨제어하려는 컨트롤의 오브젝트 ID.
        public const int HSLITID_MEDIA_VOLUME_VALUE = (HSLITID_ACTION_BEGIN + 0x0001);    //  볼륨값.

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_MEDIA_VOLUME_MUTE_SHAPEID = (HSLITID_ACTION_BEGIN + 0x0000);    //  음소거 하려는 컨트롤의 오브젝트 ID.
        public const int HSLITID_MEDIA_VOLUME_MUTE_VALUE = (HSLITID_ACTION_BEGIN + 0x0001);       //  음소거 여부.

        /// <summary>
        /// Open-media items run 0x7000 through 0x7002.
        /// </summary>
        public const int HSLITID_SHOW_OPEN_MEDIA_SHAPEID = (HSLITID_ACTION_BEGIN + 0x0000);    //  출력하려는 컨트롤의 오브젝트 ID.
        public const int HSLITID_SHOW_OPEN_MEDIA_TYPE = (HSLITID_ACTION_BEGIN + 0x0001);       //  컨트롤의 타입.
        public const int HSLITID_SHOW_OPEN_MEDIA_PATH = (HSLITID_ACTION_BEGIN + 0x0002);       //  컨트롤의 소스파일 이름.

        /// <summary>
        /// 0x7000. THEMEFONT follows at 0x7001.
        /// </summary>
        public const int HSLITID_UI_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_THEMEFONT = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_COLORSCHEME_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_EDIT_COLORSCHEME = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000. HSLSITID_ORIGINAL_BACKGROUND uses the same base despite its different prefix and
        /// is 0x7001.
        /// </summary>
        public const int HSLITID_BACKGROUND_PROPERTY = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLSITID_ORIGINAL_BACKGROUND = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// Slide-size items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_SLIDE_SIZE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_SLIDE_SIZE_WIDTH = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_SLIDE_SIZE_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_SLIDE_SIZE_IS_FIT = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_TEXT_TRANSLATE_TRANSTEXT = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// 0x7001.
        /// </summary>
        public const int HSLITID_TRANSLATE_SLIDES = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// Translate-slide items run 0x7000 through 0x7007.
        /// </summary>
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_TRANSLATE_SLIDE_RESULT = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARAINDEX = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARA_STARTPOS = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARA_ENDPOS = (HSLITID_ACTION_BEGIN + 0x0005);
        /// <summary>
        /// ROW_INDEX is 0x7006 and COL_INDEX is 0x7007.
        /// </summary>
        public const int HSLITID_TRANSLATE_SLIDE_TABLE_ROW_INDEX = (HSLITID_ACTION_BEGIN + 0x0006); //  표 셀일 경우에만 사용.
        public const int HSLITID_TRANSLATE_SLIDE_TABLE_COL_INDEX = (HSLITID_ACTION_BEGIN + 0x0007); //  표 셀일 경우에만 사용.

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_TRANSLATE_COPY_STRING = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_TEXT_CHANGE_CASE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// Audio items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_ANIMATION_EVENT_AUDIO_START_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ANIMATION_EVENT_AUDIO_START_AFTER_TIME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ANIMATION_EVENT_AUDIO_END_TYPE = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ANIMATION_EVENT_AUDIO_END_NUM_SLIDE = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// 0x7000. HSLSITID_UI_OPTION is 0x7001.
        /// </summary>
        public const int HSLITID_FRAME_UI_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLSITID_UI_OPTION = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_COLOR = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLSITID_NONECOLOR = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLSITID_COMBO_PTR = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLSITID_COMBO_OPTION = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_UI_LIST_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_LIST_OPTION = (HSLITID_ACTION_BEGIN + 0x0001);

        //도형 point에 대한 변수를 설정, 가져오는 변수 (Insert, Get Point), InsertDiagram에서 사용
        public const int HSLITID_INSERT_DIAGRAM_POINTS = (HSLITID_ACTION_BEGIN + 0x0000);
        //Editor에 추가될 도형의 ID
        public const int HSLITID_INSERT_DIAGRAM_SELECT_POINT = (HSLITID_ACTION_BEGIN + 0x0001);
        //관계형 도형의 구조값을 설정 (Model), InsertDiagram에서 사용
        public const int HSLITID_INSERT_DIAGRAM_MODEL_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        //InsertDiagram의 부모도형
        public const int HSLITID_INSERT_DIAGRAM_PARENT_ID = (HSLITID_ACTION_BEGIN + 0x0001);
        //InsertDiagram의 텍스트 Body
        public const int HSLITID_INSERT_DIAGRAM_TEXTBODY = (HSLITID_ACTION_BEGIN + 0x0002);
        // 개요편집
        public const int HSLITID_OUTLINETEXTFILE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// User-catalog items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_USER_CATALOG_NAME = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_USER_CATALOG_PATH = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_USER_CATALOG_UI_INDEX = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_USER_CATALOG_HASH = (HSLITID_ACTION_BEGIN + 0x0003);
        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLSITID_JS_IMGTOOL_EXCHANGE_IMAGE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLSITID_JS_IMGTOOL_EXCHANGE_IMAGE_TYPE = (HSLITID_ACTION_BEGIN + 0x0001);
        // 신규 Js 시스템에서 오픈여부 체크를 위한 ActionID 정의. 2014.11.07
        public const int HSLSITID_JS_DESIGN_FILE_TYPE = (HSLITID_ACTION_BEGIN + 0x0000);	//  디자인 자료를 열어둔 상태인지?


        // OpenToolkit 앨범 제작기 관련 앨범레이아웃
        public const int HSLITID_ALBUM_LAYOUT_OBJ_X = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// Layout-object coordinates take 0x7001 through 0x7005, after OBJ_X at 0x7000.
        /// </summary>
        public const int HSLITID_ALBUM_LAYOUT_OBJ_Y = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_LAYOUT_OBJ_WIDTH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_LAYOUT_OBJ_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ALBUM_LAYOUT_OBJ_ANGLE = (HSLITID_ACTION_BEGIN + 0x0004);
        /// <summary>
        /// 0x7005.
        /// </summary>
        public const int HSLITID_ALBUM_LAYOUT_OBJ_RELATIVE = (HSLITID_ACTION_BEGIN + 0x0005);
        /// <summary>
        /// Restarts at 0x7000. FRAME_IMAGE_ID is 0x7001.
        /// </summary>
        public const int HSLITID_ALBUM_LAYOUTINFO = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_FRAME_IMAGE_ID = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000, 0x7001 and 0x7002.
        /// </summary>
        public const int HSLITID_MAPPINGINFO_LAYOUT_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_MAPPINGINFO_IMAGE_ID = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_IMAGE_LAYOUT = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// Page-layout items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_ALBUM_PAGE_LAYOUT_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_PAGE_LAYOUT_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_PAGE_BACKGROUND_IMAGE_PATH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_PAGE_MAPPINGINFOS = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// ID through PAGES take 0x7000 through 0x7003. Then BACKGROUND_IMAGE_PATH restarts at
        /// 0x7000, so it shares its number with ALBUM_ID, and IMAGELAYOUTS (0x7001) shares one with
        /// ALBUM_NAME.
        /// </summary>
        public const int HSLITID_ALBUM_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_DESCRIPTION = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_PAGES = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ALBUM_BACKGROUND_IMAGE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_IMAGELAYOUTS = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7002.
        /// </summary>
        public const int HSLITID_ALBUM_STICKERLAYOUTS = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// Album-layout items run 0x7000 through 0x7005. ALBUM_IMAGE_ID then restarts at 0x7000.
        /// </summary>
        public const int HSLITID_ALBUM_ALBUMLAYOUT_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_ALBUMLAYOUT_NAME = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_ALBUMLAYOUT_THUMBNAILIMAGEPATH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_ALBUMLAYOUT_WIDTH = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ALBUM_ALBUMLAYOUT_HEIGHT = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ALBUM_ALBUMLAYOUT_PAGELAYOUTS = (HSLITID_ACTION_BEGIN + 0x0005);
        /// <summary>
        /// Image items run 0x7000 through 0x7003.
        /// </summary>
        public const int HSLITID_ALBUM_IMAGE_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_IMAGE_SOURCE_PATH = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_IMAGE_COPY_PATH = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_IMAGE_TAGS = (HSLITID_ACTION_BEGIN + 0x0003);

        /// <summary>
        /// Frame-image items run 0x7000 through 0x7005.
        /// </summary>
        public const int HSLITID_ALBUM_FRAMEIMAGE_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_FRAMEIMAGE_SOURCE_PATH = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUM_FRAMEIMAGE_LEFT_MARGIN = (HSLITID_ACTION_BEGIN + 0x0002);
        public const int HSLITID_ALBUM_FRAMEIMAGE_TOP_MARGIN = (HSLITID_ACTION_BEGIN + 0x0003);
        public const int HSLITID_ALBUM_FRAMEIMAGE_RIGHT_MARGIN = (HSLITID_ACTION_BEGIN + 0x0004);
        public const int HSLITID_ALBUM_FRAMEIMAGE_BOTTOM_MARGIN = (HSLITID_ACTION_BEGIN + 0x0005);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_ALBUM_CATALOG_IMAGES = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// FRAME_IMAGES is 0x7000, ALBUMLAYOUTS 0x7001 and STICKER_IMAGES 0x7002.
        /// </summary>
        public const int HSLITID_ALBUM_FRAME_IMAGES = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_ALBUMLAYOUTS = (HSLITID_ACTION_BEGIN + 0x0001);

        public const int HSLITID_ALBUM_STICKER_IMAGES = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// 0x7000 through 0x7002.
        /// </summary>
        public const int HSLITID_ALBUMMAKER_ALBUMMODEL = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUMMAKER_LAYOUTS = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_ALBUMMAKER_CATALOG = (HSLITID_ACTION_BEGIN + 0x0002);

        /// <summary>
        /// 0x7000.
        /// </summary>
        public const int HSLITID_ALBUM_FILE_PATH = (HSLITID_ACTION_BEGIN + 0x0000);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_ALBUM_STICKERIMAGE_ID = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_STICKERIMAGE_SOURCE_PATH = (HSLITID_ACTION_BEGIN + 0x0001);

        /// <summary>
        /// 0x7000 and 0x7001.
        /// </summary>
        public const int HSLITID_ALBUM_STICKER_LAYOUT_INFO = (HSLITID_ACTION_BEGIN + 0x0000);
        public const int HSLITID_ALBUM_STICKER_LAYOUT_ID = (HSLITID_ACTION_BEGIN + 0x0001);

        // OpenToolkit 프레젠테이션 메모 관련
        public const int HSLITID_COMMENT_PARENT_AUTHOR_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);
        /// <summary>
        /// The comment items run 0x7000 through 0x7003, with PARENT_AUTHOR_INDEX at 0x7000.
        /// </summary>
        public const int HSLITID_COMMENT_PARENT_COMMENT_INDEX = (HSLITID_ACTION_BEGIN + 0x0001);
        public const int HSLITID_COMMENT_TEXT = (HSLITID_ACTION_BEGIN + 0x0002);
        /// <summary>
        /// 0x7003.
        /// </summary>
        public const int HSLITID_COMMENT_USER_INFO = (HSLITID_ACTION_BEGIN + 0x0003);

        // 2014(0x07DE) 내부관리자모드 상태정보모니터 SubTitle index 반환 - 2015.06.25
        public const int HSLITID_MONITOR_ITEM_INDEX = (HSLITID_ACTION_BEGIN + 0x0000);

        #endregion
        #endregion
    }
}
