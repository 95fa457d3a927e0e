// Stand-in for the flat entry points of the native presentation engine (HslEngine) that the
// HslAppModule wrapper calls as Module1.xyz(...): the app, its frames and the frame's managers.
// Objects keep plain state (EngineStates.cs); a document's slides are read from its file
// (FrameNatives.cs), a new document has one empty slide, and nothing is drawn (no bitmaps, no windows).
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives : TalretecOfficeUtil.Natives
    {
        protected HslNatives() { }

        /// <summary>The base-frame part (and the IHslFrame interface) sits 0x44 bytes into a frame.</summary>
        public const int BaseFrameOffset = 0x44;

        static CHslApp* s_App;

        public static AppState App(CHslApp* app) => NativeState.Of<AppState>(app);
        public static FrameState Frame(CHslFrame* frame) => NativeState.Of<FrameState>(frame);
        public static FrameState Frame(CHslBaseFrame* baseFrame) =>
            baseFrame == null ? null : NativeState.Of<FrameState>((byte*)baseFrame - BaseFrameOffset);
        public static CHslFrame* FrameOf(CHslBaseFrame* baseFrame) =>
            baseFrame == null ? null : (CHslFrame*)((byte*)baseFrame - BaseFrameOffset);

        // ---- app
        public static CHslApp* HslGetApp()
        {
            if (s_App == null) s_App = NativeState.New<CHslApp>(new AppState());
            return s_App;
        }

        public static void* GetHslAppInstance() => (void*)Marshal.GetHINSTANCE(typeof(HslNatives).Module);

        public static CHslApp* CreateHslAppInstance(CHslApp* app) => App(app) != null ? app : null;

        public static void HslAppInsertFrame(CHslApp* app, CHslFrame* frame)
        {
            AppState state = App(app);
            if (state != null && !state.Frames.Contains((IntPtr)frame)) state.Frames.Add((IntPtr)frame);
        }

        public static void SetHslAppProperty(CHslApp* app, void* site)
        {
            AppState state = App(app);
            if (state != null) state.OfficeFrameworkSite = (IntPtr)site;
        }

        public static int InitInstance(CHslApp* app, void* instance, Talretec.Shape.IShapeEngineResSite* shape,
            Talretec.Shape.UI.IUIEngineResSite* ui, Talretec.Shape.Editor.IEditorResSite* editor,
            Talretec.Shape.Table.ITableResSite* table, Talretec.Shape.Chart.IChartResSite* chart,
            Talretec.Shape.Diagram.IDiagramEngineResSite* diagram, float scale, bool isViewer, bool isTest)
        {
            AppState state = App(app);
            if (state == null) return 0;
            state.Initialized = true;
            state.Viewer = isViewer;
            return 1;
        }

        public static bool RegisterDocObject(CHslApp* app)
        {
            AppState state = App(app);
            if (state == null) return false;
            state.DocObjectRegistered = true;
            return true;
        }

        public static bool RegisterServer(CHslApp* app, bool isRegister, bool isTest)
        {
            AppState state = App(app);
            if (state == null) return false;
            state.ServerRegistered = isRegister;
            return true;
        }

        public static bool RegisterClassObjects(CHslApp* app)
        {
            AppState state = App(app);
            if (state == null) return false;
            state.ClassObjectsRegistered = true;
            return true;
        }

        public static void SetEmbedded(CHslApp* app, bool isEmbedded) { AppState s = App(app); if (s != null) s.Embedded = isEmbedded; }
        public static void SetAutomated(CHslApp* app, bool isAutomated) { AppState s = App(app); if (s != null) s.Automated = isAutomated; }

        /// <summary>Drops the frames that were closed (their state is gone).</summary>
        public static void ClearMemory(CHslApp* app)
        {
            AppState s = App(app);
            if (s != null) s.Frames.RemoveAll(f => NativeState.Of<FrameState>((void*)f) == null);
        }

        /// <summary>No auto-saved document is kept by the stand-in, so none is recovered.</summary>
        public static int RecoverAutoSave(CHslApp* app) => 0;

        public static void HslAppInternalFinalize(CHslApp* app, uint flags)
        {
            if (app == null) return;
            if (app == s_App) s_App = null;
            NativeState.Free(app);
        }

        // ---- frame
        public static CHslFrame* ConstructHslFrame(CHslFrame* memory)
        {
            NativeState.Attach(memory, new FrameState());
            return memory;
        }

        public static CHslShowPagePreviewFrame* CreateNativeShowPreview(CHslFrame* frame, bool isRTL)
        {
            FrameState f = Frame(frame);
            if (f == null) return null;
            f.RTLView = isRTL;
            return NativeState.Owned<CHslShowPagePreviewFrame>(ref f.ShowPreview, () => { Values v = new Values(); v.Set("Frame", (IntPtr)frame); return v; });
        }

        public static void DestroyShowPreview(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null || f.ShowPreview == IntPtr.Zero) return;
            NativeState.Free((void*)f.ShowPreview);
            f.ShowPreview = IntPtr.Zero;
        }

        public static CHslFramePresentator* CreateNativePresentator(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.Owned<CHslFramePresentator>(ref f.Presentator, () => new Values());
        }

        public static void DestroyPresentator(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null || f.Presentator == IntPtr.Zero) return;
            NativeState.Free((void*)f.Presentator);
            f.Presentator = IntPtr.Zero;
        }

        public static CHslShowControlManager* CreateNativeShowControlManager(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.Owned<CHslShowControlManager>(ref f.ShowControlManager, () => { Values v = new Values(); v.Set("Frame", (IntPtr)frame); return v; });
        }

        public static void DestroyShowControlManager(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null || f.ShowControlManager == IntPtr.Zero) return;
            NativeState.Free((void*)f.ShowControlManager);
            f.ShowControlManager = IntPtr.Zero;
        }

        public static bool IsSlideHide(CHslBaseFrame* frame, int pageIndex) => Frame(frame)?.Page(pageIndex)?.Hidden ?? false;

        public static int IsFocusCommentView(CHslBaseFrame* frame) => Frame(frame)?.Values.Get("FocusCommentView", false) == true ? 1 : 0;

        /// <summary>Starts an empty document with one slide; returns the slide's index.</summary>
        public static int NewDocument(CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f == null) return -1;
            f.Pages.Clear();
            f.Pages.Add(new PageState());
            f.Path = "";
            f.Attached = true;
            f.Modified = false;
            f.WorkingPage = 0;
            f.Title = "";
            OnDocumentAttached(f);
            return 0;
        }

        public static int NewDocumentDramezaTheme(CHslBaseFrame* frame)
        {
            int index = NewDocument(frame);
            if (index >= 0) Frame(frame).Values.Set("Theme", "Drameza");
            return index;
        }

        public static void CloseDocument(CHslBaseFrame* frame) => CloseDocument(Frame(frame));

        static void CloseDocument(FrameState f)
        {
            if (f == null) return;
            f.Pages.Clear();
            f.Sections.Clear();
            f.Path = "";
            f.Title = "";
            f.Attached = false;
            f.Modified = false;
            f.WorkingPage = 0;
        }

        public static void SetWindowHandle(CHslBaseFrame* frame, HWND__* handle) { FrameState f = Frame(frame); if (f != null) f.Window = (IntPtr)handle; }
        public static void SetLoaded(CHslBaseFrame* frame, bool isLoaded) { FrameState f = Frame(frame); if (f != null) f.Loaded = isLoaded; }
        public static void UpdatePresenterLayout(CHslBaseFrame* frame) { Frame(frame)?.Values.Set("PresenterLayoutUpdated", true); }
        public static void OnIdle(CHslBaseFrame* frame) { }

        /// <summary>The stand-in draws no show window; the show mode is kept and no window is returned, so the show's keys reach the frame.</summary>
        public static HWND__* ExecuteRunShow(CHslBaseFrame* frame, HWND__* parent, int showMode, int titleBarSize)
        {
            FrameState f = Frame(frame);
            if (f != null) f.ShowMode = showMode;
            return null;
        }

        public static CHslLayoutManager* GetLayoutManager(CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.Owned<CHslLayoutManager>(ref f.LayoutManager, () => new LayoutState());
        }

        /// <summary>The normal-view layout settings, kept in a parameter set of their own.</summary>
        public class LayoutState { public CTalretecParameterSet* Set = ParameterSetCreate(0); }

        public static bool GetProperty(CHslLayoutManager* layout, CTalretecParameterSet* set)
        {
            LayoutState s = NativeState.Of<LayoutState>(layout);
            if (s == null || set == null) return false;
            ParameterSetMerge(set, s.Set);
            return true;
        }

        public static bool SetProperty(CHslLayoutManager* layout, CTalretecParameterSet* set)
        {
            LayoutState s = NativeState.Of<LayoutState>(layout);
            if (s == null || set == null) return false;
            ParameterSetMerge(s.Set, set);
            return true;
        }

        /// <summary>The key mode of the frame's shortcuts (ShortCutMode): the slide show's while a show runs, else the frame's.</summary>
        public const int ShortCutModeSlideShow = 19;
        public static int GetShortCutMode(CHslBaseFrame* frame) =>
            Frame(frame) is FrameState f ? (f.ShowMode >= 0 ? ShortCutModeSlideShow : f.Values.Get("ShortCutMode", 0)) : -1;
        public static void ChangedTheme(CHslBaseFrame* frame) { Frame(frame)?.Values.Set("ThemeChanged", true); }

        static CHslTextFontNames* s_FontNames;
        public static CHslTextFontNames* GetHslTextFontNames()
        {
            if (s_FontNames == null) s_FontNames = NativeState.New<CHslTextFontNames>(new System.Collections.Generic.List<string>());
            return s_FontNames;
        }

        /// <summary>Fills the font name list from the installed font families.</summary>
        public static void CreateFontList(CHslTextFontNames* names)
        {
            var list = NativeState.Of<System.Collections.Generic.List<string>>(names);
            if (list == null) return;
            list.Clear();
            foreach (var family in System.Drawing.FontFamily.Families) list.Add(family.Name);
        }

        /// <summary>An object can be inserted while a document is open and not read-only.</summary>
        public static bool IsAvailableInsertObject(CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            return f != null && f.Attached && !f.ReadOnly;
        }

        public static void DrawLastVecLine(CHslBaseFrame* frame) { }

        /// <summary>The stand-in keeps no auto-save copy; nothing is written.</summary>
        public static int SaveAutoSaveDocument(CHslBaseFrame* frame) => 0;
        public static int SaveAutoSaveDocument_DramezaSpace(CHslBaseFrame* frame) => 0;

        /// <summary>No plug-in module is installed with the stand-in.</summary>
        public static bool RegisterStartPluginActionModule(CHslFrame* frame) => false;
        public static bool RegisterStartPluginWorkspaceModule(CHslFrame* frame) => false;

        public static void OnAnimationWorkspaceVisibleChanged(CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            if (f != null) f.Values.Set("AnimationWorkspaceVisible", !f.Values.Get("AnimationWorkspaceVisible", false));
        }

        public static void OnClosedContextMenu(CHslBaseFrame* frame) { Frame(frame)?.Values.Set("ContextMenuOpen", false); }

        public static void HimControl(int hwnd, uint message, uint wParam, uint lParam) { }
    }
}
