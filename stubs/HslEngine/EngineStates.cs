// Stand-in for the state the native presentation engine (HslEngine) keeps for its app, frames,
// documents and pages: plain managed objects that the HslNatives entry points read and write.
using System;
using System.Collections.Generic;
using TalretecOfficeUtil;

namespace HslEngine
{
    /// <summary>The application object: its frames and the start-up state it was given.</summary>
    public class AppState
    {
        public readonly List<IntPtr> Frames = new List<IntPtr>();
        public IntPtr OfficeFrameworkSite;
        public IntPtr Site;
        /// <summary>The frame site's entry points the engine calls (its interface slots).</summary>
        public IntPtr InitLayoutEntry, SetActiveLayoutEntry, SetCaptionEntry;
        /// <summary>The app site's entry point that gives the engine a frame (CreateHslFrame).</summary>
        public IntPtr CreateFrameEntry;
        public IntPtr PropertySite;
        public IntPtr ActiveFrame;
        public bool Initialized, Viewer, Embedded, Automated;
        public bool DocObjectRegistered, ClassObjectsRegistered, ServerRegistered;
        public bool DrmRegistered;
        public int SaveFilterIndex;
        /// <summary>The print jobs queued, from a frame's print action or a shell print.</summary>
        public readonly List<PrintJob> PrintJobs = new List<PrintJob>();
        public readonly Values Values = new Values();
    }

    /// <summary>A queued print job: the file, the printer (null: the default one) and the slide numbers, from 1.</summary>
    public class PrintJob
    {
        public string FilePath, PrinterName;
        public readonly List<int> Slides = new List<int>();
    }

    /// <summary>A slide of a document.</summary>
    public class PageState
    {
        public string Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant();
        public string Title = "";
        public string NoteText = "";
        public int LayoutIndex;
        public bool Hidden;
        public bool Selected;
        public int SectionIndex;
    }

    /// <summary>A frame and the document it holds.</summary>
    public class FrameState
    {
        public string Path = "";
        public string Title = "";
        public bool Attached, Modified, FileTypeModified, ReadOnly, Encrypted, Loaded;
        public string ReadPassword, WritePassword;
        public readonly List<PageState> Pages = new List<PageState>();
        public readonly List<string> Sections = new List<string>();
        public int WorkingPage;
        public int ViewStyle;
        public int ActiveViewStyle;
        public int ShowMode = -1;
        /// <summary>The slide the running show shows.</summary>
        public int ShowPage;
        /// <summary>
        /// The running show's screen (0, or the action of its black or white screen), its ink
        /// strokes (none is drawn, as the stand-in has no show window) and whether its ink is hidden.
        /// </summary>
        public int ShowScreen, ShowInk;
        public bool ShowInkHidden;
        public bool RTLView;
        public float SlideWidth = 960, SlideHeight = 540;
        public IntPtr Window;
        public IntPtr Site;
        /// <summary>The frame site's entry points the engine calls (its interface slots).</summary>
        public IntPtr InitLayoutEntry, SetActiveLayoutEntry, SetCaptionEntry, DestroyEntry;
        public IntPtr UIHelper, UIImageManager, LayoutManager, Presentator, ShowPreview, ShowControlManager,
            WorkspaceManager, Marker, RehearsalManager, ShowMarker;
        public readonly List<IntPtr> Views = new List<IntPtr>();
        public readonly Values Values = new Values();

        public PageState Page(int index) => index >= 0 && index < Pages.Count ? Pages[index] : null;
    }
}
