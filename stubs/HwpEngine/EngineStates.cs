// Stand-in for the members of the HWP engine's native objects: the plain state each keeps (the
// app's properties and frames, a frame's documents and views, a document's path, title, pages and
// flags, a view's zoom, scroll position and size, a marker's page and selection, the clipart
// categories and items, the outline of a document).
using System;
using System.Collections.Generic;

namespace HwpEngineNative
{
    public sealed class AppState
    {
        public bool Created, Initialized, PostInitialized, Closing, Embedded, SingleProcess;
        public bool ServerRegistered, ClassObjectsRegistered, DocObjectRegistered, DrmRegistered, OleInplaceActionReady, ClipboardViewer;
        public object FrameManagerSite, XControlManager;
        public readonly List<object> ClipboardSites = new List<object>();
        public IntPtr OfficeFrameworkSite, ShapeResSite, EditorResSite, UIResSite, ChartResSite;
        public int LastError, Errors;
        /// <summary>0: editor, 1: viewer; this build is the viewer.</summary>
        public int ViewerMode = 1;
        public int ApplicationMode;
        public readonly Dictionary<uint, long> Properties = new Dictionary<uint, long>();
        public readonly List<IntPtr> Frames = new List<IntPtr>();
        public IntPtr ActiveFrame;
        public readonly List<int> Notifications = new List<int>();
        public string SavedState;
    }

    public sealed class FrameState
    {
        public object Site;
        public IntPtr ActiveView;
        public IntPtr ActiveAppDoc;
        public readonly List<IntPtr> AppDocs = new List<IntPtr>();
        public bool Active, Destroyed, DrawAllWindows = true, Loading, BlockMode, TrackChange;
        public int ActionIdRunningByUser, MenuTab, Layouts, Moves, Redraws;
        public readonly List<PrintJob> PrintJobs = new List<PrintJob>();
        public readonly List<int> DoneActions = new List<int>();
        public int BgSaveProgressRate = -1;
        public DateTime BgSaveStarted;
        public string FontListInfo;
        public IntPtr FontListBuffer;
    }

    public sealed class PrintJob
    {
        public string FilePath, PrinterName, LeftFooter, CenterFooter, RightFooter, PdfTarget;
        public bool DefaultSetting;
        /// <summary>The first and last page printed (from 1; 0: the document's last) and how many they are.</summary>
        public int FromPage = 1, ToPage, Pages;
    }

    public sealed class DocState
    {
        public string FilePath = "", Title = "", UserTitle = "", Password = "", WritePassword = "", Format = "HWP", DocId = "", SchemaName = "";
        public string AutoSavePath = "";
        public int Modified, PageCount = 1, Id, XmlHistoryCount;
        public uint Flags, DrmAuthority, CompatibleTarget;
        public bool Empty = true, CommLock, Communicating, Recovery, DmFlag = true, Countable = true, Authenticated;
        public bool IsDrm;
        public string Text = "";
        public readonly List<Outline> Outlines = new List<Outline>();
        public readonly List<IntPtr> Views = new List<IntPtr>();
        public IntPtr Frame;
        public bool Closing, Closed;
    }

    public sealed class Outline
    {
        public string Text;
        public int Level, Id, Line;
    }

    public sealed class ViewState
    {
        public IntPtr Document, AppDoc, Frame, Marker, Window, Parent;
        public object Site, FrameSite;
        public int Zoom = 100, ZoomType, Width, Height, HorzPos, VertPos, Flags, ContextId;
        public bool Master;
        public IntPtr HorzRuler, VertRuler;
        public readonly Dictionary<uint, long> Properties = new Dictionary<uint, long>();
        public int Redraws;
        public IntPtr ActiveOleItem;
    }

    public sealed class MarkerState
    {
        public IntPtr View;
        public int Page, Line, SelectionType, Style;
        /// <summary>The caret as a character offset in the document's text, the other end of the selection, the last text searched.</summary>
        public int Caret, Anchor;
        public string FindText = "";
        public string SelectedText = "";
        public bool ListInSelectedCtrl;
        public int MouseMode;
    }

    public sealed class ActionManagerState
    {
        public readonly Dictionary<int, int> SetIds = new Dictionary<int, int>();
        public readonly List<int> Executed = new List<int>();
    }

    public sealed class ActionState
    {
        public int ActionId, SetId;
        public IntPtr Context;
        public readonly List<int> Runs = new List<int>();
    }

    public sealed class ActionContextState
    {
        public int ActionId;
        public IntPtr View;
    }

    public sealed class RulerState
    {
        public IntPtr Parent, Window, TabButton;
        public bool Vertical, Visible = true;
        public int Width, Height;
        public IntPtr View;
        public uint LastCommand;
    }

    public sealed class SubViewState
    {
        public int Kind;
        public object Site;
        public IntPtr Document;
        public bool Shown;
        public int Caret;
    }

    public sealed class CompMgrState
    {
        public object Site;
        public IntPtr Frame;
        public bool SplitView;
        public string TempFilePath = "", OrgTitle = "", SrcFileName = "", TgtFileName = "";
    }

    public sealed class TemplateState
    {
        public string SysPath = "", UserPath = "", SysSection = "", UserSection = "", CategoryIni = "category.ini";
        /// <summary>Per section: category name and folder.</summary>
        public readonly Dictionary<string, List<KeyValuePair<string, string>>> Categories = new Dictionary<string, List<KeyValuePair<string, string>>>();
        /// <summary>Per section: item keywords and image path.</summary>
        public readonly Dictionary<string, List<KeyValuePair<string, string>>> Items = new Dictionary<string, List<KeyValuePair<string, string>>>();
        public readonly Dictionary<string, string> ItemFiles = new Dictionary<string, string>();
    }
}

namespace HwpEngineNative
{
    /// <summary>The value an action's widget shows (a combo's text, a spin's number, a list's index, a color).</summary>
    public sealed class ActionUIState
    {
        public string Text = "";
        public double Value;
        public int Index = -1;
        public uint Color;
        public bool HasColor, Checked;
    }
}
