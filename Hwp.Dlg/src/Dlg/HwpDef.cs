using System;

namespace Hwp.Dlg
{
    /// <summary>
    /// The viewer's shared codes: frame modes, split states, file dialog flags and the few engine
    /// codes that the frame and view compare against. Members that name one thing twice are
    /// aliases of the first name.
    /// </summary>
    public static class HwpDef
    {
        /// <summary>
        /// A frame's mode. A normal frame shows the document info, the tool bar and the status
        /// bar; the other modes are one bit each.
        /// </summary>
        [Flags]
        public enum FrameModeFlag
        {
            SHOW_DOC_INFO = 0x0001,
            SHOW_TOOLBAR = 0x0002,
            SHOW_STATUSBAR = 0x0004,
            FMD_NORMALFRAME = SHOW_DOC_INFO | SHOW_TOOLBAR | SHOW_STATUSBAR,
            General = FMD_NORMALFRAME,
            NormalMode = FMD_NORMALFRAME,
            FMD_VIEWERFRAME = 0x0010,
            Viewer = FMD_VIEWERFRAME,
            FMD_OLEINPLACE = 0x0020,
            FMD_PREVIEWFRAME = 0x0040,
            Preview = FMD_PREVIEWFRAME,
            FMD_SERVICEFRAME = 0x0080,
            FMD_DIFF_VERSION = 0x0100,
            FMD_DIFF_FILE = 0x0200,
            FMD_AIMODEFRAME = 0x0400,
            FRAMEMODE_REVIEWPANE = 0x0800,
            PRINT = 0x1000,
            PRODUCTIVE_PRINT = 0x2000,
            DramezaAIFileExtraction = 0x4000,
            Full3DashView = 0x8000,
            Easter_Egg = 0x10000
        }

        /// <summary>
        /// Why the last frame could not be made; OK (no error) is 0.
        /// </summary>
        public enum FrameErrorType
        {
            OK = 0,
            NoFrameError = OK
        }

        public enum FrameSaveOption
        {
            NORMAL_CLOSE = 0
        }

        /// <summary>
        /// Whether a file opens in the current window or always in a new one.
        /// </summary>
        public enum HwpFileKeepCurrentDocState
        {
            FOLLOW_SETTING = 0,
            ALWAY_NEW = 1
        }

        /// <summary>
        /// Attribute bits of the file open and save dialogs.
        /// </summary>
        [Flags]
        public enum HwpFileOp : uint
        {
            PDF = 0x0001,
            FILEBROWSER = 0x0002,
            TYPELESS = 0x0004,
            BLOCK = 0x0008,
            DRM = 0x0010,
            CERTDRM = 0x0020
        }

        public enum HwpSmartTagNotify
        {
            STN_REPOSITION = 1
        }

        /// <summary>
        /// The engine's answer to a relayed window message: KRET_NONE when it did not take it.
        /// </summary>
        public enum KRET_CODE
        {
            KRET_NONE = 0
        }

        public enum Orientation
        {
            Horizontal = 0,
            WTR_HORIZON = Horizontal,
            Vertical = 1
        }

        /// <summary>
        /// The Windows scroll bar codes (SB_HORZ, SB_VERT).
        /// </summary>
        public enum ScrollBarType
        {
            SB_HORZ = 0,
            SB_VERT = 1
        }

        /// <summary>
        /// How a document tab's view is split.
        /// </summary>
        public enum SplitViewState
        {
            NORMAL_VIEW = 0,
            NotSplit = NORMAL_VIEW,
            COLUMN_SPLIT = 1,
            ROW_SPLIT = 2,
            COLUMN_AND_ROW_SPLIT = 3,
            All = COLUMN_AND_ROW_SPLIT,
            MEMO_BOTTOM_AND_COLUMN_SPLIT = 4,
            SplitMemo = 5,
            Memo = SplitMemo,
            HORIZONTAL_SPLIT_LEFT_SELECTED = 6,
            HORIZONTAL_SPLIT_RIGHT_SELECTED = 7,
            VERTICAL_SPLIT_SELECTED = 8
        }

        public enum ViewAreaMode
        {
            ePageMode = 0,
            Diff = 1
        }

        /// <summary>
        /// The engine's view modes that the frame asks about.
        /// </summary>
        public enum ViewMode
        {
            VM_PDFDOC = 5
        }

        /// <summary>
        /// Key state bit of a wheel message that marks a sideways (Shift) wheel.
        /// </summary>
        [Flags]
        public enum WHEEL_FLAGS
        {
            MK_HWHEEL = 0x0004
        }

        /// <summary>
        /// Engine action ids that the frame runs directly.
        /// </summary>
        public enum ActionID
        {
            PreviewCancel = 1
        }

        /// <summary>
        /// Frame update ids.
        /// </summary>
        public enum Command
        {
            Ruler = 1
        }
    }
}
