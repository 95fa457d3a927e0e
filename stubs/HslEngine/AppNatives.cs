// Stand-in for the app-, marker-, action-, printer- and show-level entry points of the native
// presentation engine (HslEngine) that HslAppModule's proxies call. They keep plain state and
// work on the slides read from the document (FrameNatives.cs): the show's slide, print jobs,
// zoom, find, document information and the text export. The stand-in draws nothing (no
// bitmaps), converts to no other format (JSON, HTML, PDF and image export and import report
// failure), and has no cloud-office session (protocol paths do not convert). A document under
// DRM never opens (OpenDocument refuses it), so the DRM check grants every action.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives
    {
        // ---- app
        public static void SetAppSite(CHslApp* app, IHslAppSite* site) { AppState s = App(app); if (s != null) s.Site = (IntPtr)site; }

        /// <summary>The app site's entry point the engine calls for a frame: CreateHslFrame (site, isShow, isNewDoc).</summary>
        public static void SetAppSiteEntries(CHslApp* app, void* createFrame) { AppState s = App(app); if (s != null) s.CreateFrameEntry = (IntPtr)createFrame; }
        public static void SetAppPropertySite(CHslApp* app, void* site) { AppState s = App(app); if (s != null) s.PropertySite = (IntPtr)site; }
        public static bool PostInitInstance(CHslApp* app) => App(app)?.Initialized ?? false;

        public static void ExitInstance(CHslApp* app)
        {
            AppState s = App(app);
            if (s == null) return;
            s.Initialized = false;
            s.Site = IntPtr.Zero;
            s.PropertySite = IntPtr.Zero;
            s.ActiveFrame = IntPtr.Zero;
        }

        /// <summary>The stand-in has no accelerator table, so no message is translated.</summary>
        public static bool PreTranslateMessage(CHslApp* app, HWND__* hwnd, uint message, uint wParam, int lParam) => false;

        public static int FindDocumentOpened(CHslApp* app, ushort* path)
        {
            AppState s = App(app);
            string text = Text(path);
            if (s == null || string.IsNullOrEmpty(text)) return -1;
            for (int i = 0; i < s.Frames.Count; i++)
            {
                FrameState f = NativeState.Of<FrameState>((void*)s.Frames[i]);
                if (f != null && f.Attached && string.Equals(f.Path, text, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        public static void RegisterDRMModule(CHslApp* app) { AppState s = App(app); if (s != null) s.DrmRegistered = true; }

        /// <summary>
        /// DRM is per document (document is the window handle of the frame that holds it): a file
        /// under DRM is refused at open, so a frame only ever holds a plain document, which has every right.
        /// </summary>
        public static bool DRMCheckAction(void* document, int actionID, ushort* actionName, bool isExecute) => true;

        public static void* GetThemeThumbnail(CHslApp* app, ushort* path) => null;

        /// <summary>The user's design folder: Hsl\Design under the suite's user data folder.</summary>
        public static ushort* GetUserDesignFolderPath(CHslApp* app) =>
            Str(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec", "Hsl", "Design"));

        public static bool IsNetfficeProtocol(ushort* path)
        {
            string text = Text(path);
            return text != null && text.StartsWith("netffice:", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>No cloud-office session is open here, so the conversion fails (4).</summary>
        public static int ConvertNetfficeProtocolToUrl(ushort* path, CTalretecStringW* url) => 4;

        public static int InitSaveFilterIndex(CHslApp* app) => App(app)?.SaveFilterIndex ?? 0;

        /// <summary>Error code of the format conversions the stand-in cannot do.</summary>
        public const int ErrorNotSupported = 1;

        /// <summary>Shell print: queues a job of every slide of the file on the printer (null or empty: the default one).</summary>
        public static bool PrintFile(CHslApp* app, ushort* path, ushort* printer, int option, int count, int colorType)
        {
            AppState s = App(app);
            string file = Text(path);
            List<string> titles = s == null || !File.Exists(file) ? null : ReadSlideTitles(file, out bool isDrm);
            if (titles == null) return false;
            PrintJob job = new PrintJob { FilePath = file, PrinterName = string.IsNullOrEmpty(Text(printer)) ? null : Text(printer) };
            for (int i = 1; i <= titles.Count; i++) job.Slides.Add(i);
            s.PrintJobs.Add(job);
            return true;
        }

        public static int ExportJsonDocument(CHslApp* app, ushort* doc, ushort* json, ushort* id, bool isDB, bool isCollection) => ErrorNotSupported;
        public static int ImportJsonDocument(CHslApp* app, ushort* source, ushort* target, ushort* json, ushort* id, bool isDB, bool isCollection) => ErrorNotSupported;

        /// <summary>
        /// Exports as text (kind 2) write the slide titles of the source, from the frame that holds
        /// it or else read from its file (one under DRM is refused, ErrorDrm); other kinds are not
        /// supported.
        /// </summary>
        public static int ExportDocument(CHslApp* app, int kind, ushort* source, ushort* target, ushort* type, float dpi, int width, int height)
        {
            string targetPath = Text(target), sourcePath = Text(source);
            if (kind != 2 || string.IsNullOrEmpty(targetPath)) return ErrorNotSupported;
            AppState s = App(app);
            FrameState f = null;
            if (s != null)
                foreach (IntPtr frame in s.Frames)
                {
                    FrameState candidate = NativeState.Of<FrameState>((void*)frame);
                    if (candidate != null && string.Equals(candidate.Path, sourcePath, StringComparison.OrdinalIgnoreCase)) f = candidate;
                }
            bool isDrm = false;
            List<string> titles = f != null ? f.Pages.ConvertAll(page => page.Title)
                : string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath) ? null : ReadSlideTitles(sourcePath, out isDrm);
            if (isDrm) return ErrorDrm;
            if (titles == null) return ErrorFileNotFound;
            File.WriteAllLines(targetPath, titles);
            return ErrorNone;
        }

        /// <summary>Closes the frame's document and removes the frame from the app.</summary>
        public static bool CloseDocument(CHslApp* app, CHslFrame* frame, int closeMode, int saveMode)
        {
            AppState s = App(app);
            FrameState f = Frame(frame);
            if (s == null || f == null) return false;
            CloseDocument((CHslBaseFrame*)((byte*)frame + BaseFrameOffset));
            s.Frames.Remove((IntPtr)frame);
            if (s.ActiveFrame == (IntPtr)frame) s.ActiveFrame = IntPtr.Zero;
            return true;
        }

        public static void SetActiveFrame(CHslApp* app, CHslFrame* frame, bool isActive)
        {
            AppState s = App(app);
            if (s == null) return;
            if (isActive) s.ActiveFrame = (IntPtr)frame;
            else if (s.ActiveFrame == (IntPtr)frame) s.ActiveFrame = IntPtr.Zero;
        }

        public static void SendExternalAddinData(CHslApp* app, HslExternalAddinType type, CHslFrame* frame, bool isSuccess, ushort* data)
        {
            FrameState f = Frame(frame);
            if (f == null) return;
            f.Values.Set("AddinData:" + type, isSuccess ? Text(data) : null);
            f.Modified |= isSuccess;
        }

        /// <summary>The clipboard sites sit in the app's vector (first, last, end of storage).</summary>
        public static void RegisterClipboardSite(CHslApp* app, std.de* sites, IClipboardSite* site)
        {
            List<IntPtr> list = ClipboardSites(app);
            if (list != null && !list.Contains((IntPtr)site)) list.Add((IntPtr)site);
        }

        public static void UnregisterClipboardSite(CHslApp* app, std.de* sites, IClipboardSite* site) { ClipboardSites(app)?.Remove((IntPtr)site); }

        static List<IntPtr> ClipboardSites(CHslApp* app)
        {
            AppState s = App(app);
            if (s == null) return null;
            List<IntPtr> list = s.Values.Get<List<IntPtr>>("ClipboardSites", null);
            if (list == null) s.Values.Set("ClipboardSites", list = new List<IntPtr>());
            return list;
        }

        // ---- temp paths and the profiler log
        static readonly object s_TempLock = new object();

        public static ushort* HslMakePathTemp(ushort* prefix, int uniqueNumber, ushort* extension)
        {
            string folder = Path.GetTempPath();
            string ext = Text(extension) ?? "";
            if (ext.Length > 0 && ext[0] != '.') ext = "." + ext;
            lock (s_TempLock)
            {
                for (int n = Math.Max(uniqueNumber, 0); ; n++)
                {
                    string path = Path.Combine(folder, (Text(prefix) ?? "") + n.ToString("X") + ext);
                    if (!File.Exists(path)) return Str(path);
                }
            }
        }

        public static void HslProfilerLog(ushort* message) =>
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Text(message));

        // ---- managers created on demand
        public static CHslDesignList* CreateDesignList() => (CHslDesignList*)@new((uint)sizeof(CHslDesignList));
        public static CHslDrawTemplateMgr* CreateDrawTemplateMgr() => (CHslDrawTemplateMgr*)@new((uint)sizeof(CHslCommonTemplateMgr));
        public static CHslThemeManager* CreateThemeManager(IHslMarker* marker) =>
            NativeState.New<CHslThemeManager>(new Dictionary<CHslThemeManager.ThemeType, List<string>>());
        public static IHslRuler* CreateRuler(IHslView* view, int style)
        {
            if (View(view) == null) return null;
            Values v = new Values();
            v.Set("Style", style);
            return NativeState.New<IHslRuler>(v);
        }

        // ---- marker: reads its frame's document
        static FrameState MarkerFrame(IHslMarker* marker)
        {
            Values v = NativeState.Of<Values>(marker);
            return v == null ? null : Frame((CHslFrame*)v.Get("Frame", IntPtr.Zero));
        }

        public static bool IsTextEditing(IHslMarker* marker) => NativeState.Of<Values>(marker)?.Get("TextEditing", false) ?? false;
        public static ushort* GetTextString(IHslMarker* marker, bool isSelection, bool isAll) => Str(NativeState.Of<Values>(marker)?.Get("Text", (string)null));
        public static ushort* GetDocumentFilePath(IHslMarker* marker) => Str(MarkerFrame(marker)?.Path);

        /// <summary>The last write time of the document's file, as local time text.</summary>
        public static ushort* GetModifiedTime(IHslMarker* marker)
        {
            FrameState f = MarkerFrame(marker);
            if (f == null || string.IsNullOrEmpty(f.Path) || !File.Exists(f.Path)) return null;
            return Str(File.GetLastWriteTime(f.Path).ToString("yyyy-MM-dd HH:mm"));
        }

        public static float GetPageSizeRatio(IHslMarker* marker)
        {
            FrameState f = MarkerFrame(marker);
            return f == null || f.SlideWidth == 0 ? 0f : f.SlideHeight / f.SlideWidth;
        }

        public static void BeginRecord(IHslMarker* marker) { NativeState.Of<Values>(marker)?.Set("Recording", true); }
        public static void EndRecord(IHslMarker* marker) { NativeState.Of<Values>(marker)?.Set("Recording", false); }

        public static void ChangeSelectPage(IHslMarker* marker, int pageIndex)
        {
            FrameState f = MarkerFrame(marker);
            if (f == null || f.Page(pageIndex) == null) return;
            foreach (PageState page in f.Pages) page.Selected = false;
            f.Pages[pageIndex].Selected = true;
            f.WorkingPage = pageIndex;
        }

        /// <summary>The stand-in's documents hold no shapes, so no form is selected.</summary>
        public static byte* SelectFormsGVMLStream(IHslMarker* marker, int* length) { *length = 0; return null; }

        public static void AddFormsFromGVMLStream(IHslMarker* marker, byte* data, int length, uint width, uint height)
        {
            FrameState f = MarkerFrame(marker);
            if (f != null && length > 0) f.Modified = true;
        }

        public static void ApplyLayoutFromStream(IHslMarker* marker, byte* data, int length)
        {
            FrameState f = MarkerFrame(marker);
            if (f != null && length > 0) f.Modified = true;
        }

        public static ushort* GetMarkerPageGUID(IHslMarker* marker, int pageIndex) => Str(MarkerFrame(marker)?.Page(pageIndex)?.Guid);
        public static int GetMarkerPageIndex(IHslMarker* marker, ushort* guid) => MarkerFrame(marker)?.Pages.FindIndex(page => page.Guid == Text(guid)) ?? -1;
        public static ushort* GetMarkerPageTitle(IHslMarker* marker, int pageIndex) => Str(MarkerFrame(marker)?.Page(pageIndex)?.Title);
        public static bool IsMarkerPageHidden(IHslMarker* marker, int pageIndex) => MarkerFrame(marker)?.Page(pageIndex)?.Hidden ?? false;
        public static bool IsMarkerPageTransition(IHslMarker* marker, int pageIndex) => MarkerFrame(marker)?.Values.Get("Transition:" + pageIndex, false) ?? false;
        public static bool IsMarkerPageEdited(IHslMarker* marker, int pageIndex) => MarkerFrame(marker)?.Values.Get("Edited:" + pageIndex, false) ?? false;
        public static void* GetMarkerThumbnail(IHslMarker* marker, int pageIndex, int width, int height) => null;

        // ---- actions: the office utility's action objects, on the marker's document
        /// <summary>The engine's file-open action: it opens the first path of the set into the marker's frame.</summary>
        public const int ActionOpenDocument = 53761;
        /// <summary>Items of the file-open set: the path array, the read-only and the slide-show flags.</summary>
        public const uint ItemPathArray = 28672, ItemReadOnly = 28673, ItemIsSlideShow = 28676;
        /// <summary>
        /// The engine's close-document action (the marker's frame), its close-and-exit action (the
        /// marker's frame closes its document and its window) and its exit action, which closes every frame.
        /// </summary>
        public const int ActionCloseDocument = 53763, ActionCloseExitDocument = 53765, ActionExit = 53791;
        /// <summary>The show's start and finish actions, and its pointer and pen actions with their cursor-type item.</summary>
        public const int ActionRunShow = 53443, ActionFinishShow = 34501, ActionShowCursor = 34478, ActionShowPen = 34470;
        public const uint ItemCursorType = 1;

        public static CTalretecAction* CreateAction(IHslMarker* marker, int actionID)
        {
            CTalretecAction* action = ActionCreate(actionID, actionID);
            FrameState frame = MarkerFrame(marker);
            if (actionID == ActionOpenDocument && frame != null)
                ActionHandlers[(IntPtr)action] = (a, set) => OpenFromSet(frame, (CTalretecParameterSet*)set);
            else if (actionID == ActionCloseDocument && frame != null)
                ActionHandlers[(IntPtr)action] = (a, set) => { CloseDocument(frame); return true; };
            else if (actionID == ActionCloseExitDocument && frame != null)
                ActionHandlers[(IntPtr)action] = (a, set) => { CloseDocument(frame); DestroyFrame(frame); return true; };
            else if (actionID == ActionExit)
                ActionHandlers[(IntPtr)action] = (a, set) => DestroyFrames();
            else if (frame != null && DocumentAction(frame, action, actionID) is Func<IntPtr, IntPtr, bool> run)
                ActionHandlers[(IntPtr)action] = run;
            return action;
        }

        /// <summary>Has each frame's site close its window; the app's frames leave it when their windows are destroyed.</summary>
        static bool DestroyFrames()
        {
            AppState s = App(s_App);
            if (s == null) return false;
            foreach (IntPtr frame in new List<IntPtr>(s.Frames))
                DestroyFrame(Frame((CHslFrame*)frame));
            return true;
        }

        /// <summary>Has the frame's site close its window.</summary>
        static void DestroyFrame(FrameState f)
        {
            if (f != null && f.Site != IntPtr.Zero && f.DestroyEntry != IntPtr.Zero)
                ((delegate*<HslAppModule.HslFrameSiteProxy*, void>)f.DestroyEntry)((HslAppModule.HslFrameSiteProxy*)f.Site);
        }

        /// <summary>
        /// Opens each path of the set: into the frame while it holds no document, else into a frame
        /// the app site gives (CreateHslFrame); true when every path opened.
        /// </summary>
        static bool OpenFromSet(FrameState frame, CTalretecParameterSet* set)
        {
            if (set == null) return false;
            CTalretecParameterArray* paths = (CTalretecParameterArray*)ParameterGetObject(set, ItemPathArray, TalretecOfficeUtil.ParameterItems.PIT_ARRAY);
            if (paths == null) return false;
            int count = ParameterArrayGetCount(paths);
            bool readOnly = bcx(set, ItemReadOnly) != 0;
            bool slideShow = bcx(set, ItemIsSlideShow) != 0;
            bool opened = count > 0;
            for (int i = 0; i < count; i++)
            {
                FrameState target = frame.Attached ? FrameFromAppSite() : frame;
                opened &= OpenDocument(target, Text(bcu(paths, (uint)i)), null, false, readOnly, slideShow) == ErrorNone;
            }
            ParameterRelease(paths);
            return opened;
        }

        /// <summary>A frame for a document, from the app site (CreateHslFrame, shown, with no new document).</summary>
        static FrameState FrameFromAppSite()
        {
            AppState s = App(s_App);
            if (s == null || s.Site == IntPtr.Zero || s.CreateFrameEntry == IntPtr.Zero) return null;
            IHslFrame* frame = ((delegate*<HslAppModule.HslAppSiteProxy*, bool, bool, IHslFrame*>)s.CreateFrameEntry)((HslAppModule.HslAppSiteProxy*)s.Site, true, false);
            return Frame((CHslBaseFrame*)frame);
        }

        public static bool ExecuteAction(IHslMarker* marker, int actionID)
        {
            CTalretecAction* action = CreateAction(marker, actionID);
            bool result = ActionExecute(action, null);
            ActionRelease(action);
            return result;
        }

        /// <summary>Runs the action's dialog and, when it is accepted (1), the action.</summary>
        public static int DoAction(IHslMarker* marker, int actionID)
        {
            CTalretecAction* action = CreateAction(marker, actionID);
            CTalretecParameterSet* set = ParameterSetCreate(actionID);
            ActionGetDefault(action, set);
            int result = ActionPopupDlg(action, set);
            if (result == 1) ActionExecute(action, set);
            ParameterRelease(set);
            ActionRelease(action);
            return result;
        }

        /// <summary>An action is enabled while the marker's frame holds a document.</summary>
        public static bool IsEnabledAction(IHslMarker* marker, int actionID) => marker == null || (MarkerFrame(marker)?.Attached ?? false);
        public static bool IsPreEnabledAction(IHslMarker* marker, int actionID) => IsEnabledAction(marker, actionID);

        // ---- printers: the printers installed on the machine
        static CHslPrinterManager* s_PrinterManager;

        public static CHslPrinterManager* GetHslPrinterManager()
        {
            if (s_PrinterManager == null) s_PrinterManager = NativeState.New<CHslPrinterManager>(new Values());
            return s_PrinterManager;
        }

        static readonly Dictionary<string, IntPtr> s_Printers = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

        public static CHslPrinter* FindPrinter(CHslPrinterManager* manager, ushort* name)
        {
            string printerName = Text(name);
            if (string.IsNullOrEmpty(printerName)) return null;
            if (s_Printers.TryGetValue(printerName, out IntPtr found)) return (CHslPrinter*)found;
            bool installed = false;
            foreach (string installedName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                if (string.Equals(installedName, printerName, StringComparison.OrdinalIgnoreCase)) installed = true;
            if (!installed) return null;
            CHslPrinter* printer = (CHslPrinter*)@new((uint)sizeof(CHslPrinter));
            printer->m_PrinterName = (IntPtr)Str(printerName);
            printer->m_DriverName = (IntPtr)Str("");
            printer->m_PortName = (IntPtr)Str("");
            printer->m_Comment = (IntPtr)Str("");
            printer->m_Copies = 1;
            s_Printers[printerName] = (IntPtr)printer;
            return printer;
        }

        public static void SetActivePrinter(CHslPrinterManager* manager, ushort* name) { NativeState.Of<Values>(manager)?.Set("Active", Text(name)); }

        /// <summary>A printer prints to PDF when its name says so.</summary>
        public static bool IsEnabledPrintToPDF(CHslPrinterManager* manager, ushort* name) =>
            Text(name)?.IndexOf("PDF", StringComparison.OrdinalIgnoreCase) >= 0;

        public static bool IsSelectedExtPrintToPDF(CHslPrinter* printer) =>
            printer->m_PDFView != 0 && (Text((ushort*)printer->m_PrinterName)?.IndexOf("PDF", StringComparison.OrdinalIgnoreCase) ?? -1) >= 0;

        /// <summary>A range is page numbers and from-to pairs, split by commas, each within the pages.</summary>
        public static bool IsValidCheckPageNumber(ushort* range, int startIndex, int endIndex)
        {
            List<int[]> parts = RangeParts(Text(range));
            return parts != null && parts.TrueForAll(part => part[0] >= startIndex && part[1] <= endIndex && part[0] <= part[1]);
        }

        /// <summary>The from-to pairs of a range ("1,3-4"); null when it is empty or a part is neither a number nor a pair.</summary>
        static List<int[]> RangeParts(string range)
        {
            string text = range?.Replace(" ", "");
            if (string.IsNullOrEmpty(text)) return null;
            List<int[]> parts = new List<int[]>();
            foreach (string part in text.Split(','))
            {
                Match m = Regex.Match(part, @"^(\d+)(?:-(\d+))?$");
                if (!m.Success) return null;
                int from = int.Parse(m.Groups[1].Value);
                parts.Add(new[] { from, m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : from });
            }
            return parts;
        }

        // ---- show: navigator, rehearsal, preview, remote control
        public static Show.CHslShowNavigator* GetShowNavigator(IHslFrameShowManager* manager, int viewStyle)
        {
            Values v = NativeState.Of<Values>(manager);
            if (v == null) return null;
            IntPtr navigator = v.Get("Navigator:" + viewStyle, IntPtr.Zero);
            if (navigator == IntPtr.Zero) v.Set("Navigator:" + viewStyle, navigator = (IntPtr)@new((uint)sizeof(Show.CHslShowNavigator)));
            return (Show.CHslShowNavigator*)navigator;
        }

        public static bool IsRehearsalPause(IHslRehearsalManager* manager) => NativeState.Of<Values>(manager)?.Get("Pause", false) ?? false;
        public static uint GetRehearsalTime(IHslRehearsalManager* manager) => NativeState.Of<Values>(manager)?.Get("Time", 0u) ?? 0u;
        public static uint GetRehearsalTotalTime(IHslRehearsalManager* manager) => NativeState.Of<Values>(manager)?.Get("TotalTime", 0u) ?? 0u;

        /// <summary>The show marker knows the frame whose show runs; the navigator lists that document's slides.</summary>
        static Values ShowMarker(Show.IHslShowMarker* marker) => NativeState.Of<Values>(marker);
        static FrameState ShowFrame(Show.IHslShowMarker* marker) => Frame((CHslFrame*)(ShowMarker(marker)?.Get("Frame", IntPtr.Zero) ?? IntPtr.Zero));
        public static int GetCurrentNavigatorDocumentIndex(Show.IHslShowMarker* marker) => ShowMarker(marker)?.Get("Document", 0) ?? -1;
        public static int GetCurrentNavigatorPageIndex(Show.IHslShowMarker* marker) => ShowFrame(marker)?.ShowPage ?? -1;
        public static bool IsExistEnableEraseInk(Show.IHslShowMarker* marker) => (ShowFrame(marker)?.ShowInk ?? 0) > 0;
        public static int GetNavigatorDocumentCount(Show.IHslShowMarker* marker) => ShowMarker(marker) == null ? 0 : 1;
        public static ushort* GetNavigatorDocumentTitle(Show.IHslShowMarker* marker, int index) => Str(ShowFrame(marker)?.Title ?? "");
        public static int GetNavigatorPageCount(Show.IHslShowMarker* marker) => ShowFrame(marker)?.Pages.Count ?? 0;
        public static ushort* GetNavigatorPageName(Show.IHslShowMarker* marker, int index) => Str(ShowFrame(marker) is FrameState f ? SlideTitle(f, index, true) : null);

        public static void SetShowPreviewSite(CHslShowPagePreviewFrame* preview, HslAppModule.HslShowPreviewSiteProxy* site) { Preview(preview)?.Set("Site", (IntPtr)site); }
        static FrameState PreviewFrame(CHslShowPagePreviewFrame* preview) => Frame((CHslFrame*)(Preview(preview)?.Get("Frame", IntPtr.Zero) ?? IntPtr.Zero));
        public static int GetPreviewPageIndex(CHslShowPagePreviewFrame* preview, ushort* guid) => PreviewFrame(preview)?.Pages.FindIndex(page => page.Guid == Text(guid)) ?? -1;
        public static ushort* GetPreviewPageGUID(CHslShowPagePreviewFrame* preview, int pageIndex) => Str(PreviewFrame(preview)?.Page(pageIndex)?.Guid);
        public static ushort* GetPreviewPageTitle(CHslShowPagePreviewFrame* preview, int pageIndex) => Str(PreviewFrame(preview)?.Page(pageIndex)?.Title);
        public static void* GetPreviewThumbnail(CHslShowPagePreviewFrame* preview, int pageIndex, int width, int height) => null;

        public static ushort* GetShowPageGuid(CHslShowControlManager* manager, int pageIndex) =>
            Str(Frame((CHslFrame*)(NativeState.Of<Values>(manager)?.Get("Frame", IntPtr.Zero) ?? IntPtr.Zero))?.Page(pageIndex)?.Guid);

        // ---- translation, UI values and sets
        public static void ResetTranslateData(CHslBaseFrame* frame) { Frame(frame)?.Values.Remove("Translations"); }
        public static void UpdateTranslateData(CHslBaseFrame* frame, int shapeID) { Frame(frame)?.Values.Set("TranslateShape:" + shapeID, true); }

        /// <summary>A value of the UI: the zoom value's is the slide view's zoom, the others are those kept.</summary>
        public static bool GetUIValue(CHslUIHelper* helper, int actionID, float* value)
        {
            ViewState view = actionID == ActionZoomValue && UIFrame(helper) is FrameState frame ? SlideView(frame) : null;
            if (view != null) { *value = (float)view.Zoom; return true; }
            Values v = UI(helper);
            if (v == null || !(v.Get<object>("Value:" + actionID, null) is float f)) return false;
            *value = f;
            return true;
        }

        public static bool GetExternalAddInCommandState(CHslUIHelper* helper, HslExternalAddinType type, int actionID, int value, int* state)
        {
            Values v = UI(helper);
            if (v == null) return false;
            *state = v.Get("AddInState:" + type + ":" + actionID, *state);
            return v.Get("AddInEnabled:" + type + ":" + actionID, false);
        }

        /// <summary>Copies the set kept for the gallery (kind, type, item) into set; false when none is kept.</summary>
        public static bool GetUIParameterSet(CHslUIHelper* helper, int kind, int type, int index1, int index2, CTalretecParameterSet* set)
        {
            Values v = UI(helper);
            IntPtr kept = v?.Get("Set:" + kind + ":" + type + ":" + index1 + ":" + index2, IntPtr.Zero) ?? IntPtr.Zero;
            if (kept == IntPtr.Zero || set == null) return false;
            ParameterSetMerge(set, (CTalretecParameterSet*)kept);
            return true;
        }

        /// <summary>"working page / page count", or empty while no document is open.</summary>
        public static ushort* GetStatusBarPageInfo(CHslUIHelper* helper, CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null || f.Pages.Count == 0) return Str("");
            return Str((f.WorkingPage + 1) + " / " + f.Pages.Count);
        }

        public static ushort* GetStatusBarMasterName(CHslUIHelper* helper) => Str(UI(helper)?.Get("MasterName", "") ?? "");

        // ---- UI image manager
        public static void* GetDrawItem(CHslUIImageManager* manager, int actionID, int groupIndex, int itemIndex, int width, int height, float scale, int state) => null;
        public static bool IsResetOwnerDraw(CHslUIImageManager* manager, int actionID, int groupIndex, int itemIndex, int width, int height) =>
            NativeState.Of<Values>(manager)?.Get("Reset:" + actionID, false) ?? false;
        public static ushort* GetOwnerDrawItemCaption(CHslUIImageManager* manager, int actionID, int groupIndex, int itemIndex) =>
            Str(NativeState.Of<Values>(manager)?.Get("Caption:" + actionID + ":" + groupIndex + ":" + itemIndex, (string)null));

        // ---- frame app view (the view's window)
        public static CHslFrameAppView* CreateNativeFrameAppView() => NativeState.New<CHslFrameAppView>(new Values());
        public static int GetViewStyle(IHslView* view) => View(view)?.ViewStyle ?? 0;
        /// <summary>The stand-in creates no native window.</summary>
        public static void* GetFrameAppViewWindow(CHslFrameAppView* view) => null;
        public static void DestroyFrameAppViewWindow(CHslFrameAppView* view) { NativeState.Of<Values>(view)?.Remove("Parent"); }
        public static void* GetTalretecOleView(CHslFrameAppView* view) => null;
    }
}
