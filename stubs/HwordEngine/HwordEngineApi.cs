// Stand-in for the flat entry points of the native Hword engine that the HwordAppModule wrapper
// calls: the app's life cycle, frames (an opened file goes to the app's recent list through the
// office framework site the app handed over), documents (open reads the file, a text file decoded
// with the chosen code page), views and markers, the file-type check, and the licence and DRM
// checks, which stay refused (licence expired; a file under DRM gets no rights and blocks actions
// while open).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TalretecOfficeUtil;

namespace HwordAppModuleApi
{
    public static unsafe partial class HwordEngineApi
    {
        static CHwordApp* s_App;

        static AppState App(CHwordApp* p) => NativeState.Of<AppState>(p);
        static FrameState Frame(CHwordFrame* p) => NativeState.Of<FrameState>(p);
        static DocState Doc(CHwordDoc* p) => NativeState.Of<DocState>(p);
        static ViewState View(CHwordFrameAppView* p) => NativeState.Of<ViewState>(p);
        static MarkerState Marker(CHwordMarker* p) => NativeState.Of<MarkerState>(p);

        // ---- app ----
        public static CHwordApp* HwordGetApp()
        {
            if (s_App == null) s_App = NativeState.New<CHwordApp>(new AppState());
            return s_App;
        }
        public static void HwordAppSetSite(CHwordApp* app, object site) => App(app).Site = site;
        public static void HwordAppSetOfficeFrameworkSite(CHwordApp* app, IntPtr site) => App(app).OfficeFrameworkSite = site;
        public static int HwordAppInitInstance(CHwordApp* app) { App(app).Initialized = true; return 1; }
        public static int HwordAppPostInitInstance(CHwordApp* app) => App(app).Initialized ? 1 : 0;
        public static void HwordAppExitInstance(CHwordApp* app)
        {
            AppState s = App(app);
            s.Initialized = false;
            s.Frames.Clear();
        }
        public static void HwordAppClearMemory(CHwordApp* app) => GC.Collect();
        public static void HwordAppRegisterDRMModule(CHwordApp* app) => App(app).DrmRegistered = true;
        public static void HwordAppRegisterClipboardSite(CHwordApp* app, object site) => App(app).ClipboardSites.Add(site);
        public static void HwordAppUnregisterClipboardSite(CHwordApp* app, object site) => App(app).ClipboardSites.Remove(site);
        public static void HwordAppChangeSkin(CHwordApp* app) => App(app).Skin++;
        public static CHwordFrame* HwordAppCreateFrame(CHwordApp* app)
        {
            CHwordFrame* frame = NativeState.New<CHwordFrame>(new FrameState());
            App(app).Frames.Add((IntPtr)frame);
            return frame;
        }
        public static void HwordAppDestroyFrame(CHwordApp* app, CHwordFrame* frame)
        {
            App(app).Frames.Remove((IntPtr)frame);
            NativeState.Free(frame);
        }

        // ---- frame ----
        public static void FrameSetSite(CHwordFrame* f, object site) => Frame(f).Site = site;
        public static object FrameGetSite(CHwordFrame* f) => Frame(f)?.Site;
        public static void FrameSetWindow(CHwordFrame* f, IntPtr hwnd) => Frame(f).Window = hwnd;
        public static void FrameSetActiveView(CHwordFrame* f, CHwordFrameAppView* v) => Frame(f).ActiveView = (IntPtr)v;
        public static CHwordFrameAppView* FrameGetActiveView(CHwordFrame* f) => (CHwordFrameAppView*)Frame(f).ActiveView;
        public static void FrameSetDocument(CHwordFrame* f, CHwordDoc* d) => Frame(f).Document = (IntPtr)d;
        public static void FrameSetCulture(CHwordFrame* f, string culture) => Frame(f).Culture = culture;
        public static void FrameSetEventLock(CHwordFrame* f, bool locked) => Frame(f).EventLock = locked;
        public static bool FrameGetEventLock(CHwordFrame* f) => Frame(f).EventLock;
        /// <summary>
        /// Puts an opened file first in the app's recent list, through the office framework site the
        /// app handed over.
        /// </summary>
        public static void FrameRegisterFilePath(CHwordFrame* f, string path)
        {
            (OfficeFrameworkSiteProxy.ManagedSite(App(HwordGetApp()).OfficeFrameworkSite) as BrineVo.IOfficeFrameworkSiteCli)?.AddRecentFile(path);
        }
        /// <summary>The server path of a document opened from the cloud (not a local path); else empty.</summary>
        public static string FrameGetServerFileId(CHwordFrame* f)
        {
            DocState d = Doc((CHwordDoc*)Frame(f).Document);
            return d != null && !d.IsLocalPath ? d.FilePath : string.Empty;
        }
        /// <summary>No font licence is had here: every check counts the document as using unlicensed fonts.</summary>
        public static void FrameCheckFontLicense(CHwordFrame* f) => Frame(f).UnlicensedFontChecks++;
        /// <summary>Queues a print job of the frame's document (its path, the printer, the settings).</summary>
        public static void FramePrint(CHwordFrame* f, string printerName, bool defaultSetting)
        {
            FrameState fs = Frame(f);
            DocState d = Doc((CHwordDoc*)fs.Document);
            if (d != null)
                fs.PrintJobs.Add(new PrintJob { FilePath = d.FilePath, PrinterName = printerName, DefaultSetting = defaultSetting, Pages = d.TotalPage });
        }
        public static void FrameEndOleServerMode(CHwordFrame* f) => Frame(f).OleServerMode = false;
        public static void FrameEndOleInplaceMode(CHwordFrame* f) => Frame(f).OleInplaceMode = false;

        /// <summary>
        /// A file that is a zip package (its first bytes "PK") must hold an end-of-central-directory
        /// record; one without it cannot be repaired. Other files pass unchanged (no repaired path).
        /// </summary>
        public static bool FrameOpenRepairZip(CHwordFrame* f, string path, out string repairedPath)
        {
            repairedPath = "";
            if (!File.Exists(path)) return true;
            byte[] data = File.ReadAllBytes(path);
            if (data.Length < 2 || data[0] != (byte)'P' || data[1] != (byte)'K') return true;
            for (int i = data.Length - 22; i >= 0 && i >= data.Length - 22 - 65535; i--)
                if (data[i] == 0x50 && data[i + 1] == 0x4b && data[i + 2] == 0x05 && data[i + 3] == 0x06)
                    return true;
            return false;
        }

        // ---- documents ----
        public static CHwordDoc* DocCreate() => NativeState.New<CHwordDoc>(new DocState());
        public static void DocDelete(CHwordDoc* d) => NativeState.Free(d);
        public static DocState DocGet(CHwordDoc* d) => Doc(d);
        public static void DocAddFrame(CHwordDoc* d, CHwordFrame* f) { if (!Doc(d).Frames.Contains((IntPtr)f)) Doc(d).Frames.Add((IntPtr)f); }
        public static void DocRemoveFrame(CHwordDoc* d, CHwordFrame* f) => Doc(d).Frames.Remove((IntPtr)f);

        /// <summary>
        /// Opens path into the document: a missing or unreadable file fails (last error 1); a text
        /// file is decoded with codePage (0: UTF-8) and split into pages of 40 lines; other files
        /// keep one page. The title is the file name without its extension.
        /// </summary>
        public static bool DocOpen(CHwordDoc* d, CHwordFrame* f, string path, string password, int openAttr, int codePage)
        {
            DocState s = Doc(d);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                s.LastError = 1;
                return false;
            }
            byte[] data;
            try { data = File.ReadAllBytes(path); }
            catch (IOException) { s.LastError = 1; return false; }
            catch (UnauthorizedAccessException) { s.LastError = 1; return false; }

            if (DocumentDrm.IsProtected(data))
            {
                s.IsDrm = true;
                s.LastError = 1;
                return false;
            }
            string ext = Path.GetExtension(path).ToLowerInvariant();
            s.DocumentType = DocumentTypeOf(ext);
            if (s.DocumentType == 2 || s.DocumentType == 4)
            {
                s.Text = Decode(data, codePage);
                int lines = s.Text.Split('\n').Length;
                s.TotalPage = Math.Max(1, (lines + LinesPerPage - 1) / LinesPerPage);
            }
            else
            {
                s.Text = "";
                s.TotalPage = 1;
            }
            s.FilePath = path;
            s.LocalFilePath = path;
            s.Title = Path.GetFileNameWithoutExtension(path);
            s.ReadOnlyFile = (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
            s.Status = 0;
            s.LastError = 0;
            if (!s.Frames.Contains((IntPtr)f)) s.Frames.Add((IntPtr)f);
            return true;
        }

        static uint DocumentTypeOf(string ext)
        {
            switch (ext)
            {
                case ".hwp": case ".hwpx": return 1;
                case ".txt": return 2;
                case ".htm": case ".html": return 4;
                case ".pdf": return 8;
                default: return 16;
            }
        }

        static string Decode(byte[] data, int codePage)
        {
            Encoding enc;
            try { enc = codePage == 0 ? new UTF8Encoding(false) : Encoding.GetEncoding(codePage); }
            catch (ArgumentException) { enc = new UTF8Encoding(false); }
            catch (NotSupportedException) { enc = new UTF8Encoding(false); }
            return enc.GetString(data);
        }

        /// <summary>
        /// The engine's own flags of an action. The caret, selection and page moves and the status
        /// bar's page and word figures only read the document: they run in a read-only document
        /// (uiEx 0x20000004). The licence-free bit (0x20000020) is the app's to give, never the
        /// stand-in's. Other actions add none to the app's.
        /// </summary>
        public static void ActionGetFlags(int actionId, out uint ui, out uint uiEx)
        {
            int move = actionId >= ActionNavigateFirst + SelectionOffset ? actionId - SelectionOffset : actionId;
            bool reads = (move >= ActionNavigateFirst && move <= ActionNavigateLast) || (actionId >= ActionMovePageFirst && actionId <= ActionMovePageLast)
                || actionId == ActionPanePageInfo || actionId == ActionPaneWordCount;
            ui = 0;
            uiEx = reads ? 0x20000004u : 0;
        }

        /// <summary>Pages, paragraphs (non-empty lines), lines, characters with spaces and file size in bytes.</summary>
        public static int[] DocGetStatistics(CHwordDoc* d)
        {
            DocState s = Doc(d);
            string[] lines = s.Text.Length == 0 ? new string[0] : s.Text.Replace("\r\n", "\n").Split('\n');
            long size = File.Exists(s.LocalFilePath) ? new FileInfo(s.LocalFilePath).Length : 0;
            return new[] { s.TotalPage, lines.Count(l => l.Trim().Length > 0), lines.Length,
                s.Text.Replace("\r", "").Replace("\n", "").Length, (int)size };
        }

        /// <summary>
        /// Moves the marker's caret to the start of a page (what 0) or a line (what 2, 40 lines a
        /// page): opt 0 to number num, 1 num forward, 2 num back. The stand-in's documents have one
        /// section and no notes or memos, so other targets do not move; false then, or for a target
        /// out of range.
        /// </summary>
        public static bool MarkerGoto(CHwordMarker* m, int what, int num, int opt)
        {
            MarkerState ms = Marker(m);
            DocState d = Doc(MarkerGetDoc(m));
            if (ms == null || d == null || (what != 0 && what != 2))
                return false;
            int unitsPerPage = what == 0 ? 1 : LinesPerPage;
            int count = what == 0 ? d.TotalPage : Math.Max(1, d.Text.Split('\n').Length);
            int current = what == 0 ? ms.CurrentPage : PlainText.LineOf(d.Text, ms.Caret);
            int target = opt == 1 ? current + num : opt == 2 ? current - num : num - 1;
            if (target < 0 || target >= count)
                return false;
            SetCaret(ms, d, PlainText.LineStartOf(d.Text, target * (LinesPerPage / unitsPerPage)), false);
            ms.CurrentPage = target / unitsPerPage;
            return true;
        }

        public static bool MarkerGotoBookmark(CHwordMarker* m, string name)
        {
            MarkerState ms = Marker(m);
            return ms != null && ms.Bookmarks.Contains(name);
        }

        /// <summary>
        /// A print range such as "1-3,5": comma-separated pages or page spans within the
        /// document's pages, each span ascending.
        /// </summary>
        public static bool MarkerIsValidPrintRange(CHwordMarker* m, string range)
        {
            DocState d = Doc(MarkerGetDoc(m));
            if (d == null || string.IsNullOrWhiteSpace(range))
                return false;
            foreach (string part in range.Split(','))
            {
                string[] ends = part.Split('-');
                if (ends.Length > 2)
                    return false;
                if (!int.TryParse(ends[0].Trim(), out int from))
                    return false;
                int to = from;
                if (ends.Length == 2 && !int.TryParse(ends[1].Trim(), out to))
                    return false;
                if (from < 1 || to < from || to > d.TotalPage)
                    return false;
            }
            return true;
        }

        public static bool IsAutoSavedFile(string path)
        {
            return App(HwordGetApp()).AutoSavedFiles.Exists(f => string.Equals(f, path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Words are runs of letters or digits.</summary>
        public static int CountWords(string text) => string.IsNullOrEmpty(text) ? 0 : Regex.Matches(text, @"[\p{L}\p{N}]+").Count;

        /// <summary>
        /// The words of the whole document (total), or of its pages up to and including the page of
        /// the caret in the active view of the document's first frame.
        /// </summary>
        public static int DocCountWords(CHwordDoc* d, bool total)
        {
            DocState s = Doc(d);
            FrameState f = total || s.Frames.Count == 0 ? null : Frame((CHwordFrame*)s.Frames[0]);
            ViewState v = f == null ? null : View((CHwordFrameAppView*)f.ActiveView);
            MarkerState m = v == null ? null : Marker((CHwordMarker*)v.Marker);
            if (m == null) return CountWords(s.Text);
            return CountWords(s.Text.Substring(0, PlainText.LineStartOf(s.Text, (m.CurrentPage + 1) * LinesPerPage)));
        }

        /// <summary>The first 4096 bytes of the file decoded with codePage; null for a missing file.</summary>
        public static string PreviewText(string path, int codePage)
        {
            if (!File.Exists(path)) return null;
            byte[] head;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                head = reader.ReadBytes(4096);
            return Decode(head, codePage);
        }

        /// <summary>
        /// The kind of a file, as the engine's file-type codes: 0 none, 1 not a file, 2 an office
        /// file of another app, 3 docx, 4 UTF-8 text, 5 other text, 6 pdf, 7 hwt, 8 dotx, 9 hwpx,
        /// 22 a file under DRM (whatever its name).
        /// </summary>
        public static int GetFileType(string path)
        {
            if (string.IsNullOrEmpty(path) || Directory.Exists(path)) return 1;
            if (!File.Exists(path)) return 0;
            if (DRMAuthenticate(path) == 0) return 22;
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".docx": case ".doc": return 3;
                case ".txt":
                    try
                    {
                        new UTF8Encoding(false, true).GetString(File.ReadAllBytes(path));
                        return 4;
                    }
                    catch (DecoderFallbackException) { return 5; }
                case ".pdf": return 6;
                case ".hwt": return 7;
                case ".dotx": return 8;
                case ".hwpx": return 9;
                default: return 2;
            }
        }

        // ---- views and markers ----
        public static CHwordFrameAppView* ViewCreate(CHwordFrame* f, CHwordDoc* d)
        {
            var vs = new ViewState { Frame = (IntPtr)f, Document = (IntPtr)d };
            CHwordFrameAppView* v = NativeState.New<CHwordFrameAppView>(vs);
            var ms = new MarkerState { View = (IntPtr)v };
            ms.StatusManager = (IntPtr)NativeState.New<IHwordStatusManager>(new StatusState());
            vs.Marker = (IntPtr)NativeState.New<CHwordMarker>(ms);
            return v;
        }
        public static void ViewDelete(CHwordFrameAppView* v)
        {
            ViewState vs = View(v);
            if (vs == null) return;
            MarkerState ms = NativeState.Of<MarkerState>((void*)vs.Marker);
            if (ms != null) NativeState.Free((void*)ms.StatusManager);
            NativeState.Free((void*)vs.Marker);
            NativeState.Free(v);
        }
        public static ViewState ViewGet(CHwordFrameAppView* v) => View(v);

        // ---- view scrolling: a page is 1000 units high, the view as wide as one page, a line 100 ----
        const int PageUnits = 1000, LineUnits = 100;

        /// <summary>The range, page and position of a bar (0 horizontal, 1 vertical).</summary>
        public static void ViewGetScrollInfo(CHwordFrameAppView* v, int bar, out int min, out int max, out int page, out int pos)
        {
            ViewState vs = View(v);
            DocState d = Doc((CHwordDoc*)vs.Document);
            min = 0;
            page = PageUnits;
            max = bar == 1 ? PageUnits * (d == null ? 1 : d.TotalPage) : PageUnits;
            pos = vs.ScrollPos[bar];
        }

        /// <summary>
        /// Moves a bar by a scroll command (the Win32 SB_* codes); scrolling vertically moves the
        /// marker to the page at the new position.
        /// </summary>
        public static void ViewScroll(CHwordFrameAppView* v, int bar, int command, int thumbPos)
        {
            ViewState vs = View(v);
            ViewGetScrollInfo(v, bar, out int min, out int max, out int page, out int pos);
            switch (command)
            {
                case 0: pos -= LineUnits; break;
                case 1: pos += LineUnits; break;
                case 2: pos -= page; break;
                case 3: pos += page; break;
                case 4:
                case 5: pos = thumbPos; break;
                case 6: pos = min; break;
                case 7: pos = max - page; break;
                default: return;
            }
            pos = Math.Max(min, Math.Min(pos, Math.Max(min, max - page)));
            vs.ScrollPos[bar] = pos;
            MarkerState ms = NativeState.Of<MarkerState>((void*)vs.Marker);
            if (bar == 1 && ms != null)
                ms.CurrentPage = pos / PageUnits;
        }
        public static CHwordMarker* ViewGetMarker(CHwordFrameAppView* v) => (CHwordMarker*)View(v).Marker;
        public static MarkerState MarkerGet(CHwordMarker* m) => Marker(m);
        public static CHwordDoc* MarkerGetDoc(CHwordMarker* m)
        {
            MarkerState ms = Marker(m);
            return ms == null ? null : (CHwordDoc*)NativeState.Of<ViewState>((void*)ms.View).Document;
        }
        public static IHwordStatusManager* MarkerGetStatusManager(CHwordMarker* m) => (IHwordStatusManager*)Marker(m).StatusManager;
        public static bool StatusIsDocumentProtection(IHwordStatusManager* s) => NativeState.Of<StatusState>(s).DocumentProtection;

        // ---- licence and DRM: these stay refused ----
        /// <summary>The licence has always expired here.</summary>
        public static bool IsLicenseExpired() => true;

        /// <summary>
        /// DRM authentication is refused: a file under DRM gets no rights (0). A file not under DRM
        /// is not restricted by it (every right, 0xF).
        /// </summary>
        public static uint DRMAuthenticate(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return 0;
            return DocumentDrm.IsProtectedFile(path) ? 0u : 0xF;
        }

        /// <summary>No action is allowed while a document under DRM is open; otherwise DRM does not restrict.</summary>
        public static bool DRMCheckAction(int actionId) => !AnyDrmDocument();
        public static bool DRMCheckAction(string actionName) => !AnyDrmDocument();

        static bool AnyDrmDocument()
        {
            if (s_App == null) return false;
            foreach (IntPtr f in App(s_App).Frames)
            {
                DocState d = Doc((CHwordDoc*)Frame((CHwordFrame*)f).Document);
                if (d != null && d.IsDrm) return true;
            }
            return false;
        }
    }
}
