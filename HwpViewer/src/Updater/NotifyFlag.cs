/*
 * Holds two families of int bit constants and the tests that read them. UpdateFlag gives each kind
 * of change its own bit, from 0x1 up to 0x01000000, plus All (-1, every bit set), alias names, and
 * helpers that test a mask. NotifyFlag holds notification and object-event codes whose top four
 * bits mark the message category. It also holds a second list of update bits whose values match
 * UpdateFlag's first 21, and tests that classify a message by its top bits. No code here converts
 * between the two classes.
 */
using System;

namespace Hwp.Updater
{
    /// <summary>
    /// Masks combine with |; for example, ZoomChanged | ThemeChanged is 0x84, and the helpers below
    /// test such combinations.
    /// </summary>
    class UpdateFlag
    {
        // 모든 업데이트
        public const int All = (-1); // 0xffffffff

        /// <summary>
        /// Bits rise one position at a time without gaps, so the next free bit after
        /// SignatureCaptionChanged is 0x02000000.
        /// </summary>
        public const int ActiveDocumentChanged = 0x00000001;
        public const int DocTitleChanged = 0x00000002;
        public const int ZoomChanged = 0x00000004;
        public const int DefaultUnitChanged = 0x00000008;
        public const int MacroStatusChanged = 0x00000010;
        public const int DocDataChanged = 0x00000020;
        public const int ViewModeChanged = 0x00000040;
        public const int ThemeChanged = 0x00000080;
        public const int FrameStatusChanged = 0x00000100;
        public const int CompatModeChanged = 0x00000200;
        public const int SmallestChanged = 0x00000400;
        public const int TranslationStatusChanged = 0x00000800;
        public const int NetfficeStatusChanged = 0x00001000;
        public const int ActiveFrameChanged = 0x00002000;
        public const int TcViewModeChanged = 0x00004000;
        public const int NaviWsChanged = 0x00008000;
        public const int MetatagChanged = 0x00010000;
        public const int TaskProgressChanged = 0x00020000;
        public const int DocumentClosing = 0x00040000;
        public const int AIFieldChanged = 0x00080000;
        public const int AIFieldClicked = 0x00100000;
        public const int SelectionChanged = 0x00200000;
        /// <summary>
        /// A separate bit from SelectionChanged, so IsContain(flags, SelectionChanged) is false
        /// when only this bit is set.
        /// </summary>
        public const int OnlySelectionChanged = 0x00400000;
        public const int WorkspaceChanged = 0x00800000;
        public const int SignatureCaptionChanged = 0x01000000;

        // The names the frame, caption and document code use for the same bits.
        public const int Document = ActiveDocumentChanged;
        public const int State = FrameStatusChanged;
        public const int DOC_CHANGED = DocDataChanged;
        public const int FRAME_ACTIVATED = ActiveFrameChanged;
        public const int PROGRESS_CHANGED = TaskProgressChanged;
        public const int AI_UPDATE = AIFieldChanged;
        public const int AI_SELECTION_CHANGED = AIFieldClicked;
        public const int SELECTION_CHANGED = SelectionChanged;
        public const int ONLY_SELECTION_CHANGED = OnlySelectionChanged;
        public const int WORKSPACE_CHANGED = WorkspaceChanged;
        public const int Digital_Signature_Add_CaptionText = SignatureCaptionChanged;

        // 38 = DocTitleChanged | ZoomChanged | DocDataChanged
        public const int DefaultChanged = (DocTitleChanged | ZoomChanged | DocDataChanged);//0x0026

        #region compare function
        /// <summary>
        /// True when flags and checkFlag share any bit, not necessarily all of them:
        /// IsContain(0x06, 0x0C) is true through 0x04. A checkFlag of 0 always gives false, and
        /// flags equal to All match any nonzero checkFlag.
        /// </summary>
        public static bool IsContain(int flags, int checkFlag)
        {
            return (flags & checkFlag) != 0;
        }

        /// <summary>
        /// Compares the whole mask: IsEqual(0x26, DefaultChanged) is true, while IsEqual(0x27,
        /// DefaultChanged) is false.
        /// </summary>
        public static bool IsEqual(int flags, int checkFlag)
        {
            return flags == checkFlag;
        }

        /// <summary>
        /// Same as IsContain, except that a mask of exactly All (-1) never matches, so a full
        /// refresh does not count as a specific change. 0x7FFFFFFF, which lacks only the sign bit,
        /// still matches.
        /// </summary>
        public static bool IsContainExceptAll(int flags, int checkFlag)
        {
            return !IsEqual(flags, UpdateFlag.All) && IsContain(flags, checkFlag);
        }
        #endregion compare function
    };

    /// <summary>
    /// The top nibble of each code names its category: 0x1 for an object event, 0x2 for a
    /// notification, 0x4 for a frame, and 0 for plain update flags.
    /// </summary>
    class NotifyFlag
    {
        //Notification Flags
        public const int HWPNOTIFY_CLICKFIELD						= 0x20000001;
        /// <summary>
        /// Notification codes are HWPNOTIFY_NOTIFY (0x20000000) plus a running number from 0x01 to
        /// 0x1C, so IsNotifyMsg holds for each of them and IsObjectMsg for none.
        /// </summary>
        public const int HWPNOTIFY_CLICKHYPERLINK					= 0x20000002;
        public const int HWPNOTIFY_OLELINK							= 0x20000003;
        public const int HWPNOTIFY_OPEN_DOCUMENT					= 0x20000004;
        public const int HWPNOTIFY_SAVE_DOCUMENT					= 0x20000005;
        public const int HWPNOTIFY_DOC_MODIFIED						= 0x20000006;	//(enum 29) 문서 수정 됨. 하나의 트랜잭션 완료(Ctrl+Z, Ctrl+
        public const int HWPNOTIFY_SPELLCHECK_COMPLETED				= 0x20000007;
        public const int HWPNOTIFY_MACRO_DEFINE						= 0x20000008;
        public const int HWPNOTIFY_MACRO_STOP						= 0x20000009;
        public const int HWPNOTIFY_MACRO_PAUSE						= 0x2000000A;
        public const int HWPNOTIFY_DOCDATA_CHANGED					= 0x2000000B;
        public const int HWPNOTIFY_DOCTITLE_CHANGED					= 0x2000000C;
        public const int HWPNOTIFY_ACTIVEDOCUMENT_CHANGED			= 0x2000000D;
        public const int HWPNOTIFY_ZOOM_CHANGED						= 0x2000000E;
        public const int HWPNOTIFY_VIEWMODE_CHANGED					= 0x2000000F;
        public const int HWPNOTIFY_COMPATMODE_CHANGED				= 0x20000010;
        public const int HWPNOTIFY_MODIFYHYPERLINK					= 0x20000011;
        public const int HWPNOTIFY_INSERT_CTRL						= 0x20000012;
        public const int HWPNOTIFY_DELETE_CTRL						= 0x20000013;
        public const int HWPNOTIFY_UPDATE_CTRL						= 0x20000014;
        public const int HWPNOTIFY_TC_VIEWMODE_CHANGED				= 0x20000015;
        public const int HWPNOTIFY_METATAG_CHANGED					= 0x20000016;			//(1.1.4.0.0에서 추가함) 메타 태그가 수정되었을 때
        public const int HWPNOTIFY_DOCUMENT_CLOSE					= 0x20000017;			//(1.7.0.0에서 추가함) 문서가 닫혀진 후에 불린다.
        public const int HWPNOTIFY_TASK_PROGRESS_UPDATED            = 0x20000018;
        public const int HWPNOTIFY_LBUTTON_DOWN					    = 0x20000019;
        public const int HWPNOTIFY_LBUTTON_UP					    = 0x2000001A;
        public const int HWPNOTIFY_SCROLL                           = 0x2000001B;
		public const int HWPNOTIFY_DELETECONTENT                    = 0x2000001C;           //(1.12.0.0 추가)
		/// <summary>
		/// Object events are HWPNOTIFY_OBJECT (0x10000000) plus 0x01 to 0x10, so IsObjectMsg holds
		/// for each of them and IsNotifyMsg for none.
		/// </summary>
		public const int HWPXOBJECT_EVENT_HWPQUIT						= 0x10000001;	//HwpQuit() 에 의해 응용프로그램이 종료할 때
		public const int HWPXOBJECT_EVENT_FRAME_CREATE				    = 0x10000002;	//<< FrameEventSite >>
        public const int HWPXOBJECT_EVENT_FRAME_CLOSE				    = 0x10000003;
        public const int HWPXOBJECT_EVENT_DOC_NEW				        = 0x10000004;	//<< DocumentEventSite >>
        public const int HWPXOBJECT_EVENT_DOC_BEFORECLOSE			    = 0x10000005;
        public const int HWPXOBJECT_EVENT_DOC_BEFOREOPEN			    = 0x10000006;
        public const int HWPXOBJECT_EVENT_DOC_AFTEROPEN				    = 0x10000007;
        public const int HWPXOBJECT_EVENT_DOC_BEFORESAVE			    = 0x10000008;
        public const int HWPXOBJECT_EVENT_DOC_AFTERSAVE				    = 0x10000009;
        public const int HWPXOBJECT_EVENT_DOC_AFTERCLOSE			    = 0x1000000A;	//문서가 닫히고 나서 불리는 이벤트
        public const int HWPXOBJECT_EVENT_DOC_CHANGE				    = 0x1000000B;
        public const int HWPXOBJECT_EVENT_DOC_BEFOREPRINT			    = 0x1000000C;
        public const int HWPXOBJECT_EVENT_DOC_AFTERPRINT			    = 0x1000000D;
        public const int HWPXOBJECT_EVENT_DOC_CLICKEDHYPERLINK		    = 0x1000000E;
        public const int HWPXOBJECT_EVENT_DOC_MODIFIEDHYPERLINK		    = 0x1000000F;
        public const int HWPXOBJECT_EVENT_BEFORE_HWPQUIT		        = 0x10000010; //(1.8.0.0에서 추가함) HwpQuit() 에 의해 응용프로그램이 종료되기 전에
        
        //Flag set
        
        //사실 명령어 쪽으로 중복된 것이 있습니다.
        //그것은 registry쪽에 있는 것을 그대로 대입해 놓았기 때문입니다.
        public const int UPDATE_FLAG_ALL						= 0x0FFFFFFF;
        /// <summary>
        /// Values equal the UpdateFlag bits of the same meaning, e.g. UPDATE_FLAG_ZOOM_CHANGED 4
        /// and UpdateFlag.ZoomChanged 0x4. This list ends at 1048576 and has no selection,
        /// workspace or signature bits. Its UPDATE_FLAG_ALL, 0x0FFFFFFF, differs from
        /// UpdateFlag.All (-1) in the top four bits.
        /// </summary>
        public const int UPDATE_FLAG_ACTIVEDOCUMENT_CHANGED		= 1;
        public const int UPDATE_FLAG_DOCTITLE_CHANGED			= 2;
        public const int UPDATE_FLAG_ZOOM_CHANGED				= 4;
        public const int UPDATE_FLAG_DEFAULT_UNIT_CHANGED		= 8;
        public const int UPDATE_FLAG_MACRO_STATUS_CHANGED		= 16;
        public const int UPDATE_FLAG_DOCDATA_CHANGED			= 32;
        public const int UPDATE_FLAG_VIEWMODE_CHANGED			= 64;	//Print Mode, Web Mode 등.
        public const int UPDATE_FLAG_THEME_CHANGED				= 128;
        public const int UPDATE_FLAG_FRAMESTATE_CHANGED			= 256;
        public const int UPDATE_FLAG_COMPATMODE_CHANGED         = 512;
        public const int UPDATE_FLAG_SmallestChanged            = 1024;
        public const int UPDATE_FLAG_TranslationStatusChanged   = 2048;
        public const int UPDATE_FLAG_NetfficeStatusChanged		= 4096;
        public const int UPDATE_FLAG_ActiveFrameChanged			= 8192;
        public const int UPDATE_FLAG_TC_VIEWMODE_CHANGED		= 16384;
        public const int UPDATE_FLAG_NAVI_WS_CHANGED			= 32768;
        public const int UPDATE_FLAG_METATAG_CHANGED 			= 65536;
        public const int UPDATE_FLAG_TASK_PROGRESS_CHANGED		= 131072;	//1.4.4.0 추가
        public const int UPDATE_FLAG_DOCUMENT_CLOSING           = 262144;   //1.8.0.0 추가
        public const int UPDATE_FLAG_AI_FIELD_CHANGED           = 524288;    //1.13.0.0 추가
        public const int UPDATE_FLAG_AI_FIELD_CLICKED           = 1048576;  //1.13.0.0 추가

        /// <summary>
        /// HWPNOTIFY_UPDATE is 0, so an update message is recognised by having none of the other
        /// category bits rather than by a bit of its own.
        /// </summary>
        public const int HWPNOTIFY_OBJECT						= 0x10000000;
        public const int HWPNOTIFY_UPDATE						= 0x00000000;
        public const int HWPNOTIFY_NOTIFY						= 0x20000000;
        /// <summary>
        /// No code above carries this bit; IsOnlyFrame tests for it alone.
        /// </summary>
        public const int HWPNOTIFY_FRAME						= 0x40000000;

        //------------- Compare function ---------------
        public static bool IsOnlyFrame(int msg)
        {
            // Tests bit 30 only, so a value such as HWPNOTIFY_FRAME | HWPNOTIFY_CLICKFIELD
            // (0x60000001) passes both IsOnlyFrame and IsNotifyMsg.
            return (msg & HWPNOTIFY_FRAME) != 0;
        }
        public static bool IsObjectMsg(int msg)
        {
            // Tests bit 28 only; the category tests are not exclusive when several top bits are
            // set.
            return (msg & HWPNOTIFY_OBJECT) != 0;
        }
        public static bool IsNotifyMsg(int msg)
        {
            return (msg & HWPNOTIFY_NOTIFY) != 0;
        }
        public static bool IsUpdateMsg(int msg)
        {
            // The uint mask widens the test to long. It is true only when bits 28 to 31 are clear,
            // so UPDATE_FLAG_ALL (0x0FFFFFFF) passes, while UpdateFlag.All (-1) and every
            // notification code fail.
            return (msg & 0xF0000000) == 0;
        }
        public static bool IsMessage(int msg, int flag)
        {
            // Both sides widen to long, and the mask keeps their low 32 bits, which are the
            // original ints after sign extension. The result therefore matches msg == flag; e.g.
            // IsMessage(-1, -1) compares 0xFFFFFFFF with 0xFFFFFFFF.
            return (msg & 0xffffffff) == (flag & 0xffffffff);
        }
    };
}
