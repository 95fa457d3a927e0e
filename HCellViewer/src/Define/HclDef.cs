namespace Hcl.Define
{
    /// <summary>
    /// Constants the app and the spreadsheet engine exchange: frame modes and layouts, save and
    /// open flags, file types and property ids.
    /// </summary>
    public static class HclDef
    {
        /// <summary>
        /// How HclFileManager.NewDocument picks the frame for a new workbook.
        /// </summary>
        public enum FrameMode
        {
            /// <summary>A new frame.</summary>
            NEW = 0,
            /// <summary>The current frame while its workbook is empty, else a new frame.</summary>
            NEW_BY_NO_ACTIVE,
            /// <summary>The current frame, with the launcher unless the user turned it off.</summary>
            NEW_BY_LAUNCHER,
            /// <summary>The current frame, left hidden.</summary>
            NEW_BY_NO_SHOW,
            /// <summary>The current frame, from the launcher's new-document page.</summary>
            Launcher,
            /// <summary>The New command: as NEW_BY_NO_ACTIVE, so an open workbook is kept.</summary>
            HWP = NEW_BY_NO_ACTIVE,
        }

        /// <summary>
        /// The frame's layouts. Normal and NORMAL name the sheet layout, PrintPreview the preview
        /// layout; Editing and TYPE_BASE are the sheet layout in which documents are edited. 0 is
        /// no layout yet (the engine and the preview actors give 1 and 2).
        /// </summary>
        public enum FrameLayout
        {
            NormalLayout = 1,
            PreviewLayout = 2,
            Normal = NormalLayout,
            NORMAL = NormalLayout,
            Editing = NormalLayout,
            TYPE_BASE = NormalLayout,
            PrintPreview = PreviewLayout,
        }

        /// <summary>
        /// Bits of HclLayoutManager.UpdateLayout: which parts of the active layout to refresh.
        /// </summary>
        public enum UpdateLayoutType
        {
            SheetTab = 0x0001,
            EqBar = 0x0002,
            StatusBar = 0x0004,
            SheetTabsVisible = 0x0008,
            HScrollBarVisible = 0x0010,
            VScrollBarVisible = 0x0020,
            ToolBox = 0x0040,
            Workspace = 0x0080,
            WorkspaceFloatingWin = 0x0100,
        }

        /// <summary>
        /// What closing a frame does with its workbook.
        /// </summary>
        public enum FrameSaveOption
        {
            DoNotSave = 0,
            /// <summary>The frame's blank workbook, which failed to be created, is dropped.</summary>
            hccoBlank = 1,
        }

        /// <summary>
        /// Save command kinds passed to HclFrame.SaveDocument.
        /// </summary>
        public enum SaveOption : uint
        {
            SAVE = 0,
            SAVE_AS = 1,
            SAVE_AS_TYPE_PDF = 2,
            SAVE_AS_TYPE_REMOTE = 3,
        }

        /// <summary>
        /// Save flags of the cloud-drive save.
        /// </summary>
        public enum HclSaveFlag : uint
        {
            SHOWPROGRESS = 0x0001,
            OVERWRITE = 0x0002,
        }

        /// <summary>
        /// Open type and attribute flags of the cloud-drive open.
        /// </summary>
        public enum HclOpenFlag : uint
        {
            SHOWPROGRESS = 0x0001,
            MOVETO_HOFF_ROOT = 0x0002,
        }

        /// <summary>
        /// Open attributes.
        /// </summary>
        public enum FileOpenOption : uint
        {
            IS_WEB_FILE = 0x0008,
        }

        /// <summary>
        /// File types the engine saves.
        /// </summary>
        public enum HclFileType
        {
            NONE = 0,
            HCLFILETYPE_NONE = NONE,
            HANCELL = 1,
            PDF = 2,
        }

        /// <summary>
        /// Text directions of cells and chart text.
        /// </summary>
        public enum TextDirection
        {
            TEXTDIR_HORZ = 0,
            TEXTDIR_VERT = 1,
            TEXTDIR_VERT_MOJI = 2,
        }

        /// <summary>
        /// Application properties of the launcher.
        /// </summary>
        public enum Application : uint
        {
            EnableLauncher = 136,
        }

        /// <summary>
        /// View properties kept in the app property store.
        /// </summary>
        public enum AppPropertyID : uint
        {
            STATUSBARVIEW = 140,
            EQUATIONVIEWVIEW = 141,
        }
    }
}
