// Stand-in for the flat entry points of the native HWP engine that the HwpEngineWrapper wrapper
// calls as HwpEngine.xyz(...): memory, the app and its properties, frames, documents (open reads
// the file: a text file is split into pages of 40 lines and its numbered headings make the
// outline; other files keep one page), views and markers, actions, rulers, sub views, the compare
// manager and the clipart templates. Nothing is drawn: a window handle is a number the engine
// hands out. The licence answers expired (documents open read-only) and the DRM module refuses
// every right on a protected document. An opened file goes into the app's recent list through
// its framework site; actions run as HwpEngine.Actions.cs says.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using HwpEngineNative;
using TalretecOfficeUtil;

public static unsafe partial class HwpEngine
{
    /// <summary>The frame property that tells whether the licence has expired.</summary>
    public const uint PropExpiredLicense = 4000;
    /// <summary>The document flag of a read-only document.</summary>
    public const uint DocFlagReadOnly = 0x2;

    static CHwpApp* s_App;
    static CHwpActionManager* s_ActionManager;
    static int s_NextWindow = 0x10000;

    public static AppState App(CHwpApp* p) => NativeState.Of<AppState>(p);
    public static FrameState Frame(CHwpFrame* p) => NativeState.Of<FrameState>(p);
    public static DocState Doc(void* p) => NativeState.Of<DocState>(p);
    public static ViewState View(void* p) => NativeState.Of<ViewState>(p);
    public static MarkerState Marker(CHwpMarker* p) => NativeState.Of<MarkerState>(p);

    // ---- memory ----
    public static void* OperatorNew(int size) => Natives.@new((uint)Math.Max(size, 4));
    public static void OperatorDelete(void* p, int size) => Natives.delete(p, (uint)size);
    public static int TalretecIntMulDiv(int n, int mul, int div) => div == 0 ? -1 : (int)Math.Round((long)n * mul / (double)div);
    public static IntPtr NewWindow() => (IntPtr)s_NextWindow++;

    // ---- app ----
    public static CHwpApp* GetApp()
    {
        if (s_App == null)
        {
            AppState state = new AppState();
            state.Properties[PropExpiredLicense] = 1;
            s_App = NativeState.New<CHwpApp>(state);
        }
        return s_App;
    }

    /// <summary>The licence cannot be renewed here: the expired flag ignores every write.</summary>
    public static void AppSetProperty(CHwpApp* app, uint id, long value)
    {
        if (id == PropExpiredLicense) return;
        App(app).Properties[id] = value;
    }

    public static bool AppGetProperty(CHwpApp* app, uint id, out long value) => App(app).Properties.TryGetValue(id, out value);

    public static bool AppInitInstance(CHwpApp* app, bool embedded, bool singleProcess)
    {
        AppState s = App(app);
        if (!s.Created) return false;
        s.Embedded = embedded;
        s.SingleProcess = singleProcess;
        s.Initialized = true;
        return true;
    }

    public static bool AppPostInitInstance(CHwpApp* app)
    {
        AppState s = App(app);
        s.PostInitialized = s.Initialized;
        return s.PostInitialized;
    }

    public static void AppExitInstance(CHwpApp* app)
    {
        AppState s = App(app);
        foreach (IntPtr f in s.Frames.ToArray()) DestroyFrame(app, (CHwpFrame*)f);
        s.Initialized = s.PostInitialized = false;
    }

    /// <summary>Idle work: one pass per frame that still has to redraw; true while some is left.</summary>
    public static bool AppOnIdle(CHwpApp* app, int count)
    {
        bool more = false;
        foreach (IntPtr f in App(app).Frames)
        {
            FrameState fs = Frame((CHwpFrame*)f);
            if (fs.Redraws > 0) { fs.Redraws--; more |= fs.Redraws > 0; }
        }
        return more;
    }

    public static string StateFile() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec", "HwpEngine", "state.txt");

    /// <summary>Writes the app's properties, one "id=value" a line.</summary>
    public static void AppSaveState(CHwpApp* app)
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<uint, long> p in App(app).Properties)
            if (p.Key != PropExpiredLicense) sb.Append(p.Key).Append('=').Append(p.Value).Append('\n');
        string path = StateFile();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, sb.ToString());
    }

    public static void AppLoadState(CHwpApp* app)
    {
        string path = StateFile();
        if (!File.Exists(path)) return;
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            if (eq > 0 && uint.TryParse(line.Substring(0, eq), out uint id) && long.TryParse(line.Substring(eq + 1), out long v))
                AppSetProperty(app, id, v);
        }
    }

    // ---- frames ----
    public static CHwpFrame* CreateFrame(CHwpApp* app, object site)
    {
        CHwpFrame* f = NativeState.New<CHwpFrame>(new FrameState { Site = site });
        App(app).Frames.Add((IntPtr)f);
        return f;
    }

    public static void DestroyFrame(CHwpApp* app, CHwpFrame* f)
    {
        AppState s = App(app);
        s.Frames.Remove((IntPtr)f);
        if (s.ActiveFrame == (IntPtr)f) s.ActiveFrame = s.Frames.Count > 0 ? s.Frames[0] : IntPtr.Zero;
        FrameState fs = Frame(f);
        if (fs != null && fs.FontListBuffer != IntPtr.Zero) Marshal.FreeHGlobal(fs.FontListBuffer);
        NativeState.Free(f);
    }

    public static void FrameSetActive(CHwpFrame* f)
    {
        foreach (IntPtr o in App(GetApp()).Frames) Frame((CHwpFrame*)o).Active = o == (IntPtr)f;
        App(GetApp()).ActiveFrame = (IntPtr)f;
    }

    public static CHwpFrame* ActiveFrame() => (CHwpFrame*)App(GetApp()).ActiveFrame;

    /// <summary>The active view of the active frame, or null.</summary>
    public static CHwpAppView* ActiveAppView()
    {
        FrameState fs = Frame(ActiveFrame());
        return fs == null ? null : (CHwpAppView*)fs.ActiveView;
    }

    public static CHwpAppDoc* ActiveAppDoc()
    {
        FrameState fs = Frame(ActiveFrame());
        return fs == null ? null : (CHwpAppDoc*)fs.ActiveAppDoc;
    }

    /// <summary>Queues a print job of the frame's active document (of all its pages unless the job names its last).</summary>
    public static void FramePrint(CHwpFrame* f, PrintJob job)
    {
        FrameState fs = Frame(f);
        DocState d = Doc((void*)fs.ActiveAppDoc);
        if (d == null || d.Empty) return;
        job.FilePath = d.FilePath;
        if (job.ToPage == 0) job.ToPage = d.PageCount;
        job.Pages = job.ToPage - job.FromPage + 1;
        fs.PrintJobs.Add(job);
    }

    /// <summary>A new file name "NoName N" not used by any open document.</summary>
    public static string FrameMakeNewFileName(CHwpFrame* f)
    {
        HashSet<string> titles = new HashSet<string>();
        foreach (IntPtr fr in App(GetApp()).Frames)
            foreach (IntPtr d in Frame((CHwpFrame*)fr).AppDocs) titles.Add(Doc((void*)d).Title);
        for (int i = 1; ; i++)
            if (!titles.Contains("NoName " + i)) return "NoName " + i;
    }

    /// <summary>Copies path to the temp folder (as "name_copy.ext") and returns the copy's path.</summary>
    public static string FrameMakeFileOpenAsCopy(CHwpFrame* f, string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return string.Empty;
        string copy = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(path) + "_copy" + Path.GetExtension(path));
        File.Copy(path, copy, true);
        return copy;
    }

    /// <summary>The frame's font list as a native string of names, one a line, freed with the frame.</summary>
    public static IntPtr FrameGetFontListInfo(CHwpFrame* f)
    {
        FrameState fs = Frame(f);
        if (fs.FontListBuffer != IntPtr.Zero) Marshal.FreeHGlobal(fs.FontListBuffer);
        fs.FontListInfo = string.Join("\n", new[] { "Batang", "Dotum", "Gulim", "Gungsuh" });
        fs.FontListBuffer = Marshal.StringToHGlobalUni(fs.FontListInfo);
        return fs.FontListBuffer;
    }

    /// <summary>The blank document a new tab starts from, beside the engine's program.</summary>
    public static string BatangFile() => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Batang", "batang.hwp");

    // ---- documents ----
    public static CHwpAppDoc* CreateAppDoc(CHwpFrame* f)
    {
        CHwpAppDoc* d = NativeState.New<CHwpAppDoc>(new DocState { Frame = (IntPtr)f, Id = ++s_DocIds });
        if (f != null)
        {
            FrameState fs = Frame(f);
            fs.AppDocs.Add((IntPtr)d);
            if (fs.ActiveAppDoc == IntPtr.Zero) fs.ActiveAppDoc = (IntPtr)d;
        }
        return d;
    }
    static int s_DocIds;

    public static void DeleteAppDoc(CHwpAppDoc* d)
    {
        DocState s = Doc(d);
        if (s == null) return;
        FrameState fs = Frame((CHwpFrame*)s.Frame);
        if (fs != null)
        {
            fs.AppDocs.Remove((IntPtr)d);
            if (fs.ActiveAppDoc == (IntPtr)d) fs.ActiveAppDoc = fs.AppDocs.Count > 0 ? fs.AppDocs[0] : IntPtr.Zero;
        }
        s.Closed = true;
        NativeState.Free(d);
    }

    /// <summary>The document behind an app document; it shares the app document's state.</summary>
    public static CHwpDocument* DocGetDocument(CHwpAppDoc* d)
    {
        DocState s = Doc(d);
        if (s == null || s.Empty) return null;
        return NativeState.New<CHwpDocument>(s);
    }

    public static CHwpViewCon* DocGetViewCon(CHwpDocument* d)
    {
        return NativeState.New<CHwpViewCon>(Doc(d));
    }

    /// <summary>
    /// Opens path into the document: a missing or unreadable file fails (last error 1); a text file
    /// is split into pages of 40 lines and its numbered headings ("1.", "1.2 ") make the outline.
    /// While the licence is expired the document opens read-only.
    /// </summary>
    public static bool DocOpen(CHwpAppDoc* d, string path, uint openAttr)
    {
        DocState s = Doc(d);
        AppState app = App(GetApp());
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) { app.LastError = 1; return false; }
        byte[] data;
        try { data = File.ReadAllBytes(path); }
        catch (IOException) { app.LastError = 1; return false; }
        catch (UnauthorizedAccessException) { app.LastError = 1; return false; }

        string ext = Path.GetExtension(path).ToLowerInvariant();
        s.Outlines.Clear();
        s.Text = ext == ".txt" ? Encoding.UTF8.GetString(data) : "";
        string[] lines = s.Text.Split('\n');
        s.PageCount = Math.Max(1, (lines.Length + LinesPerPage - 1) / LinesPerPage);
        Regex heading = new Regex(@"^\s*(\d+(?:\.\d+)*)\.?\s+(\S.*)$");
        for (int i = 0; i < lines.Length; i++)
        {
            Match m = heading.Match(lines[i].TrimEnd('\r'));
            if (m.Success)
                s.Outlines.Add(new Outline { Text = m.Groups[2].Value, Level = m.Groups[1].Value.Split('.').Length - 1, Id = s.Outlines.Count + 1, Line = i });
        }
        s.FilePath = path;
        s.Title = Path.GetFileName(path);
        s.Format = ext.Length > 1 ? ext.Substring(1).ToUpperInvariant() : "HWP";
        s.Empty = false;
        s.Modified = 0;
        s.Flags = 0;
        if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0 || IsLicenseExpired()) s.Flags |= DocFlagReadOnly;
        s.IsDrm = DocumentDrm.IsProtected(data);
        s.DrmAuthority = 0;
        s.Authenticated = !s.IsDrm;
        foreach (IntPtr view in s.Views)
        {
            MarkerState m = Marker((CHwpMarker*)View((void*)view).Marker);
            if (m != null) { m.Page = m.Line = m.Caret = m.Anchor = 0; m.SelectedText = ""; }
        }
        app.LastError = 0;
        if (!s.IsDrm && path != BatangFile())
            (OfficeFrameworkSiteProxy.ManagedSite(app.OfficeFrameworkSite) as BrineVo.IOfficeFrameworkSiteCli)?.AddRecentFile(path);
        return !s.IsDrm;
    }

    public static bool IsLicenseExpired() => AppGetProperty(GetApp(), PropExpiredLicense, out long v) && v != 0;

    /// <summary>Makes the document a new, empty one.</summary>
    public static void DocNew(CHwpAppDoc* d, bool loadBatang)
    {
        DocState s = Doc(d);
        s.FilePath = "";
        s.Text = "";
        s.Outlines.Clear();
        s.PageCount = 1;
        s.Modified = 0;
        s.Flags = 0;
        s.Empty = !loadBatang;
        s.Format = "HWP";
    }

    /// <summary>The answers a document gives about its background save and its path.</summary>
    public static string DocProcessQuery(CHwpAppDoc* d, string query)
    {
        DocState s = Doc(d);
        switch (query)
        {
            case "GetSaveInProgress": return "FALSE";
            case "GetSaveProgressRate": return "100";
            case "GetPathName": return s.FilePath;
            case "GetLastSaveErrorCode": return App(GetApp()).LastError.ToString();
            default: return string.Empty;
        }
    }

    // ---- views ----
    public static CHwpAppView* CreateAppView(CHwpAppDoc* d)
    {
        ViewState v = new ViewState { AppDoc = (IntPtr)d };
        CHwpAppView* view = NativeState.New<CHwpAppView>(v);
        v.Marker = (IntPtr)NativeState.New<CHwpMarker>(new MarkerState { View = (IntPtr)view });
        DocState s = Doc(d);
        if (s != null) s.Views.Add((IntPtr)view);
        return view;
    }

    public static void DeleteAppView(CHwpAppView* view)
    {
        ViewState v = View(view);
        if (v == null) return;
        DocState s = Doc((void*)v.AppDoc);
        if (s != null) s.Views.Remove((IntPtr)view);
        FrameState fs = Frame((CHwpFrame*)v.Frame);
        if (fs != null && fs.ActiveView == (IntPtr)view) fs.ActiveView = IntPtr.Zero;
        NativeState.Free((CHwpMarker*)v.Marker);
        NativeState.Free(view);
    }

    /// <summary>Creates the view's window under parent in frame and returns its handle.</summary>
    public static IntPtr AppViewCreate(CHwpAppView* view, CHwpFrame* f, IntPtr parent)
    {
        ViewState v = View(view);
        v.Frame = (IntPtr)f;
        v.Window = NewWindow();
        v.Parent = parent;
        FrameState fs = Frame(f);
        if (fs != null && fs.ActiveView == IntPtr.Zero) fs.ActiveView = (IntPtr)view;
        return v.Window;
    }

    /// <summary>An extra view of a document (as the distance view makes), with its own marker.</summary>
    public static CHwpView* ViewConCreateView(CHwpViewCon* con, IntPtr parent, int kind)
    {
        DocState s = Doc(con);
        if (s == null) return null;
        ViewState v = new ViewState { Window = NewWindow() };
        CHwpView* view = NativeState.New<CHwpView>(v);
        v.Marker = (IntPtr)NativeState.New<CHwpMarker>(new MarkerState { View = (IntPtr)view });
        s.Views.Add((IntPtr)view);
        return view;
    }

    /// <summary>The engine view behind an app view; it shares the app view's state.</summary>
    public static CHwpView* AppViewGetView(CHwpAppView* view)
    {
        if (View(view) == null) return null;
        return NativeState.New<CHwpView>(View(view));
    }

    /// <summary>Page height in scroll units; the document height is pages times that.</summary>
    public const int PageHeight = 1000, LineHeight = 25;

    /// <summary>Lines of an opened text file a page holds.</summary>
    public const int LinesPerPage = 40;

    /// <summary>Scroll range and position of one bar (0 horizontal, 1 vertical).</summary>
    public static void ViewGetScrollInfo(void* view, int bar, out int min, out int max, out int page, out int pos)
    {
        ViewState v = View(view);
        DocState d = Doc((void*)v.AppDoc);
        int pages = d == null ? 1 : d.PageCount;
        min = 0;
        if (bar == 1)
        {
            max = pages * PageHeight * v.Zoom / 100;
            page = Math.Max(1, v.Height);
            pos = v.VertPos;
        }
        else
        {
            max = 800 * v.Zoom / 100;
            page = Math.Max(1, v.Width);
            pos = v.HorzPos;
        }
    }

    /// <summary>Scrolls one bar by the Win32 scroll command (SB_LINEUP 0 ... SB_BOTTOM 7).</summary>
    public static void ViewScroll(void* view, int bar, int command, int thumb)
    {
        ViewGetScrollInfo(view, bar, out int min, out int max, out int page, out int pos);
        switch (command)
        {
            case 0: pos -= LineHeight; break;
            case 1: pos += LineHeight; break;
            case 2: pos -= page; break;
            case 3: pos += page; break;
            case 4: case 5: pos = thumb; break;
            case 6: pos = min; break;
            case 7: pos = max; break;
        }
        pos = Math.Max(min, Math.Min(pos, Math.Max(min, max - page)));
        ViewState v = View(view);
        if (bar == 1) v.VertPos = pos; else v.HorzPos = pos;
        MarkerState m = Marker((CHwpMarker*)v.Marker);
        if (m != null && bar == 1) m.Page = v.VertPos / Math.Max(1, PageHeight * v.Zoom / 100);
    }

    public static void ViewSetProperties(void* view, CTalretecParameterSet* set)
    {
        if (set == null) return;
        ViewState v = View(view);
        foreach (uint id in new uint[] { 16384, 16385, 16386 })
            if (Natives.ParameterItemExist(set, id)) v.Properties[id] = Natives.bcx(set, id);
    }

    public static bool ViewGetProperties(void* view, CTalretecParameterSet* set)
    {
        ViewState v = View(view);
        if (v == null || set == null) return false;
        foreach (KeyValuePair<uint, long> p in v.Properties) Natives.bco(set, p.Key, 9, (uint)p.Value);
        // the view's zoom type and percent (the status bar's zoom items)
        Natives.bco(set, 16387, 9, (uint)v.ZoomType);
        Natives.bco(set, 16388, 9, (uint)v.Zoom);
        return true;
    }

    // ---- actions ----
    public static CHwpActionManager* GetActionManager()
    {
        if (s_ActionManager == null)
        {
            ActionManagerState state = new ActionManagerState();
            RegisterEngineSets(state);
            s_ActionManager = NativeState.New<CHwpActionManager>(state);
        }
        return s_ActionManager;
    }

    public static CHwpActionContext* CreateActionContext(int actionId) =>
        NativeState.New<CHwpActionContext>(new ActionContextState { ActionId = actionId, View = (IntPtr)ActiveAppView() });

    public static CHwpAction* CreateAction(CHwpActionManager* mgr, CHwpActionContext* ctx)
    {
        ActionContextState c = NativeState.Of<ActionContextState>(ctx);
        if (c == null) return null;
        NativeState.Of<ActionManagerState>(mgr).SetIds.TryGetValue(c.ActionId, out int setId);
        return NativeState.New<CHwpAction>(new ActionState { ActionId = c.ActionId, SetId = setId, Context = (IntPtr)ctx });
    }

    /// <summary>An action runs on the active document; without one, or on a protected document, it is refused.</summary>
    public static bool IsEnabledAction(int actionId)
    {
        DocState d = Doc(ActiveAppDoc());
        return d != null && !d.IsDrm;
    }

    public static bool ActionExecute(CHwpAction* action, CHwpActionContext* ctx, CTalretecParameterSet* set)
    {
        ActionState a = NativeState.Of<ActionState>(action);
        if (a == null || !IsEnabledAction(a.ActionId)) return false;
        a.Runs.Add(a.ActionId);
        NativeState.Of<ActionManagerState>(GetActionManager()).Executed.Add(a.ActionId);
        DocState d = Doc(ActiveAppDoc());
        if (set != null) d.Modified = (d.Flags & DocFlagReadOnly) != 0 ? d.Modified : d.Modified + 1;
        return RunEngineAction(a.ActionId, set);
    }

    /// <summary>The engine's own dialogs: the go-to asks the page (HwpEngine.GotoDlg.cs); the others have no window here and answer cancel (IDCANCEL).</summary>
    public static int ActionPopupDlg(CHwpAction* action, CHwpActionContext* ctx, CTalretecParameterSet* set)
    {
        ActionState a = NativeState.Of<ActionState>(action);
        return a != null && a.ActionId == ActionGoto ? PopupGotoDlg(set) : IdCancel;
    }

    /// <summary>Runs an action with its own values: the app's actions through its site, the engine's on the active view.</summary>
    public static bool DoAction(int actionId)
    {
        if (!IsEnabledAction(actionId)) return false;
        NativeState.Of<ActionManagerState>(GetActionManager()).Executed.Add(actionId);
        FrameState fs = Frame(ActiveFrame());
        if (fs != null) fs.DoneActions.Add(actionId);
        return RunBySite(actionId, out bool result) ? result : RunEngineAction(actionId, null);
    }

    // ---- DRM ----
    /// <summary>Nothing is authenticated here: a protected document gets no right; others are not under DRM.</summary>
    public static bool DrmCheckAction(int actionId)
    {
        DocState d = Doc(ActiveAppDoc());
        return d == null || !d.IsDrm;
    }

    /// <summary>A protected file cannot be inserted.</summary>
    public static bool DrmCheckInsert(string path)
    {
        return File.Exists(path) && !DocumentDrm.IsProtectedFile(path);
    }
}
