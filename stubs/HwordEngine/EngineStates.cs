// Stand-in for the members of the Hword engine's native objects: the plain state each keeps
// (paths, titles, flags, the document's text and page count, a view's zoom and rulers, a marker's
// page and mouse mode).
using System;
using System.Collections.Generic;

namespace HwordAppModuleApi
{
    public sealed class AppState
    {
        public bool Initialized;
        public bool DrmRegistered;
        public int Skin;
        public object Site;
        /// <summary>The native office framework site the app handed over (its recent list).</summary>
        public IntPtr OfficeFrameworkSite;
        public readonly List<IntPtr> Frames = new List<IntPtr>();
        public readonly List<object> ClipboardSites = new List<object>();
        /// <summary>The files the engine saved on its own; the viewer saves none.</summary>
        public readonly List<string> AutoSavedFiles = new List<string>();
    }

    public sealed class FrameState
    {
        public IntPtr Window;
        public object Site;
        public IntPtr ActiveView;
        public IntPtr Document;
        public string Culture;
        public bool EventLock;
        public int UnlicensedFontChecks;
        public bool OleServerMode, OleInplaceMode;
        public readonly List<PrintJob> PrintJobs = new List<PrintJob>();
    }

    public sealed class PrintJob
    {
        public string FilePath, PrinterName;
        public bool DefaultSetting;
        public int Pages;
    }

    public sealed class DocState
    {
        public string FilePath = "", LocalFilePath = "", Title = "", Password = "";
        public bool ReadOnlyMode, ReadOnlyFile, IsLocalPath = true;
        public uint DrmAuthority, DocumentType, Status = 1;
        /// <summary>The file is under DRM (it starts with "DRM\0"): the engine gets no right to it.</summary>
        public bool IsDrm;
        public int PrintOption, LastError, TotalPage = 1;
        public string Text = "";
        public readonly List<IntPtr> Frames = new List<IntPtr>();
    }

    public sealed class ViewState
    {
        public IntPtr Frame, Document, Marker;
        public float Zoom = 1.0f;
        public int ZoomType;
        public bool DrawContent = true;
        public bool HorzRuler = true, VertRuler = true, Grid;
        /// <summary>The scroll position of each bar (0 horizontal, 1 vertical).</summary>
        public readonly int[] ScrollPos = new int[2];
    }

    public sealed class MarkerState
    {
        public IntPtr View;
        public int CurrentPage;
        /// <summary>The caret as a character offset in the document's text, and the other end of the selection.</summary>
        public int Caret, Anchor;
        /// <summary>The last find: the text, where its matches start, the current one and how many were visited.</summary>
        public string FindText = "";
        public readonly List<int> FindMatches = new List<int>();
        public int FindCurrent = -1, FindVisited;
        public int MouseMode;
        public int FrameTheme;
        public string SelectedText = "";
        public readonly List<string> Bookmarks = new List<string>();
        public IntPtr StatusManager;
    }

    public sealed class StatusState
    {
        public bool DocumentProtection;
    }
}
