// Stand-in for the flat entry points and the app and frame objects of the native spreadsheet
// engine (HclEngine) that the HclAppModule wrapper calls: the app (HclGetApp), its frames and the
// managers a frame owns. Objects keep plain state (EngineStates.cs): a workbook is its cell
// texts (FrameNatives.cs saves and opens them as a plain listing, no spreadsheet format) and
// nothing is drawn. The DRM module refuses to register.
using System;
using System.Runtime.InteropServices;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public unsafe partial class HclNatives : TalretecOfficeUtil.Natives
    {
        protected HclNatives() { }

        static CHclApp* s_App;

        public static AppState App(CHclApp* app) => NativeState.Of<AppState>(app);
        public static FrameState Frame(CHclFrame* frame) => NativeState.Of<FrameState>(frame);

        // ---- app
        public static CHclApp* HclGetApp()
        {
            if (s_App == null) s_App = NativeState.New<CHclApp>(new AppState());
            return s_App;
        }

        public static void* GetHclAppInstance() => (void*)Marshal.GetHINSTANCE(typeof(HclNatives).Module);

        /// <summary>A new frame of the app, with a new workbook.</summary>
        public static CHclFrame* HclCreateFrame(CHclApp* app)
        {
            AppState state = App(app);
            if (state == null) return null;
            var frame = new FrameState { App = (IntPtr)app };
            frame.Doc.Reset("Book" + (state.Frames.Count + 1));
            CHclFrame* p = NativeState.New<CHclFrame>(frame);
            p->CTalretecOleFrame.state = p->state;
            state.Frames.Add((IntPtr)p);
            return p;
        }

        public static void HclDestroyFrame(CHclFrame* frame)
        {
            FrameState state = Frame(frame);
            if (state == null) return;
            App((CHclApp*)state.App)?.Frames.Remove((IntPtr)frame);
            NativeState.Free(frame);
        }

        // ---- sites the wrapper frees: the managed site's gcroot cell sits at +4
        static void FreeCell(void* site) { GcRootCell.Free(ref ((int*)site)[1]); }
        public static void _HclFrameProxy_HclViewScrollSiteProxy_Finalizing(HclAppModule.HclViewScrollSiteProxy* site) { FreeCell(site); }
        public static void _HclFrameProxy_HclViewSiteProxy_Finalizing(HclAppModule.HclViewSiteProxy* site) { FreeCell(site); }
        public static void _HclFrameProxy_HclPreviewSiteProxy_Finalizing(HclAppModule.HclPreviewSiteProxy* site) { FreeCell(site); }

        // ---- colours
        public static void SetRGB(CTalretecColor* color, uint rgb) { color->rgb = rgb & 0xFFFFFF; }
        public static uint ToUInt32(CTalretecColor* color) => color->rgb;

        // ---- COM reference counts of the frame UI objects: they live as long as their dialog
        public static uint ExternalAddRef(HclAppModule.FrameUIObject* owner) => 1;
        public static uint ExternalRelease(HclAppModule.FrameUIObject* owner) => 1;
        /// <summary>E_NOINTERFACE: the UI objects expose no further interface.</summary>
        public static int ExternalQueryInterface(HclAppModule.FrameUIObject* owner, _GUID* iid, void** ppvObj)
        {
            *ppvObj = null;
            return unchecked((int)0x80004002);
        }

        // ---- the frame's document list: a vector of 24-byte string records
        public static void TidyElementVector(std.ElementVector* vector)
        {
            void** words = (void**)vector;
            cmu(words[0]);
            words[0] = words[1] = words[2] = null;
        }
        public static void ConstructElement(uint place, StringVector* element)
        {
            Buffer.MemoryCopy(element, (void*)place, 24, 24);
        }
        public static void AppendElementWithGrowth(std.ElementVector* vector, uint last, StringVector* element)
        {
            int* words = (int*)vector;
            int count = (words[1] - words[0]) / 24;
            byte* storage = (byte*)@new((uint)((count * 2 + 1) * 24));
            if (count > 0) Buffer.MemoryCopy((void*)words[0], storage, count * 24, count * 24);
            Buffer.MemoryCopy(element, storage + count * 24, 24, 24);
            cmu((void*)words[0]);
            words[0] = (int)storage;
            words[1] = (int)(storage + (count + 1) * 24);
            words[2] = (int)(storage + (count * 2 + 1) * 24);
        }

        /// <summary>Frees a narrow string the engine returned.</summary>
        public static void bnj(sbyte* text) { cmu(text); }
    }
}

/// <summary>The engine's application object.</summary>
public unsafe partial struct CHclApp
{
    public int state;
    AppState S => NativeState.ByIndex<AppState>(state);

    public void SetOfficeFrameworkSite(TalretecOfficeUtil.IOfficeFrameworkSite* site) { if (S != null) S.OfficeFrameworkSite = (IntPtr)site; }
    public void InitInstance(bool embedded, bool automated, int automationMode, void* instance,
        Talretec.Shape.IShapeEngineResSite* shape, Talretec.Shape.UI.IUIEngineResSite* ui, Talretec.Shape.Editor.IEditorResSite* editor,
        Talretec.Shape.Table.ITableResSite* table, Talretec.Shape.Chart.IChartResSite* chart, Talretec.Shape.Diagram.IDiagramEngineResSite* diagram)
    {
        AppState s = S;
        if (s == null) return;
        s.Embedded = embedded;
        s.Automated = automated;
        s.AutomationMode = automationMode;
        s.Initialized = true;
    }
    public void DelayInitializeInstance() { if (S != null) S.DelayInitialized = true; }
    /// <summary>No class factory is registered with COM here: E_FAIL.</summary>
    public int RegisterClassObjects(uint context, uint flags) => unchecked((int)0x80004005);
    public void Suspend(int suspend) { if (S != null) S.Suspended = suspend != 0; }
    public void RegisterDocObject() { }
    /// <summary>Registering the COM server needs the system registry of an installed product: refused.</summary>
    public int RegisterServer(char register) => 0;
    /// <summary>The DRM module is not available: refused.</summary>
    public int RegisterDRMModule() => 0;
    public void DestoryMemory() { }
    public void SetViewerMode(bool viewer) { if (S != null) S.ViewerMode = viewer; }
}

/// <summary>The OLE frame part of a frame.</summary>
public struct CTalretecOleFrameBase
{
    public int state;
    public void LayoutUpdated() { NativeState.ByIndex<FrameState>(state)?.Values.Set("LayoutUpdated", true); }
}

/// <summary>The engine's frame: a window on one workbook.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe partial struct CHclFrame
{
    public int state;
    public CTalretecOleFrameBase CTalretecOleFrame;
    FrameState S => NativeState.ByIndex<FrameState>(state);

    /// <summary>No auto-saved copies are kept by the stand-in, so there is nothing to load.</summary>
    public int LoadAutoSaveFiles(char skip) => 0;
    /// <summary>While a preview page shows, tells its page again: the frame shows the preview's layout (and its field) only after the preview action.</summary>
    public void OnActivate(int active)
    {
        if (S == null) return;
        S.Active = active != 0;
        if (S.Active && S.Doc.PreviewPage >= 0) MovePreview(S, S.Doc.PreviewPage, false);
    }
    public int OnClosingFrame(int option) => S == null ? 1 : (S.Closed = true) ? 1 : 0;
    public int OnBeforeClose() => 1;
    public bool GetEqBarVisibleFlag() => S?.EqBarVisible ?? true;
    public bool SetEqBarVisibleFlag(bool visible) { if (S == null) return false; S.EqBarVisible = visible; return true; }
    public bool GetStatusBarVisibleFlag() => S?.StatusBarVisible ?? true;
    public bool SetStatusBarVisibleFlag(bool visible) { if (S == null) return false; S.StatusBarVisible = visible; return true; }
    public bool GetSheetTabsVisibleFlag() => S?.SheetTabsVisible ?? true;
    public bool SetSheetTabsVisibleFlag(bool visible) { if (S == null) return false; S.SheetTabsVisible = visible; return true; }
    public bool GetHScrollBarVisibleFlag() => S?.HScrollVisible ?? true;
    public bool SetHScrollBarVisibleFlag(bool visible) { if (S == null) return false; S.HScrollVisible = visible; return true; }
    public bool GetVScrollBarVisibleFlag() => S?.VScrollVisible ?? true;
    public bool SetVScrollBarVisibleFlag(bool visible) { if (S == null) return false; S.VScrollVisible = visible; return true; }
    public void SetActiveAppView(CHclFrameAppView* view) { if (S != null) S.ActiveAppView = (IntPtr)view; }
    public void InvalidateView() { S?.Values.Set("Invalidated", true); }
    public void OnSizeChanged(int width, int height) { if (S != null) { S.Width = width; S.Height = height; } }
    public int OnSplitVert(int x) { if (S == null) return 0; S.SplitX = x; return 1; }
    public int OnSplitHorz(int y) { if (S == null) return 0; S.SplitY = y; return 1; }
    public int OnMergeHorz() { if (S == null || S.SplitY == 0) return 0; S.SplitY = 0; return 1; }
    public int OnMergeVert() { if (S == null || S.SplitX == 0) return 0; S.SplitX = 0; return 1; }
    public bool GetRunningPickRangeDialog(int includeFuncParamsDlg) => S?.Values.Get("PickRange", false) ?? false;
    public bool IsEditingCell() => S?.Doc.EditingInCell ?? false;
    public int GetShortCutMode() => S?.ShortCutMode ?? -1;
    public int OleCloseInplaceItem() => 0;
    /// <summary>No plug-in modules are installed with the stand-in.</summary>
    public bool RegisterStartPluginActionModule() { if (S == null) return false; S.PluginActionsRegistered = true; return true; }
    public bool RegisterStartPluginWorkspaceModule() { if (S == null) return false; S.PluginWorkspacesRegistered = true; return true; }
    public void OnMenuTabChanged() { S?.Values.Set("MenuTabChanged", true); }
    public bool RegisterXllActionModule() { if (S == null) return false; S.XllRegistered = true; return true; }
    public bool UnRegisterXllActionModule() { if (S == null || !S.XllRegistered) return false; S.XllRegistered = false; return true; }
    public HclUIImageManager* GetUIImageManager()
    {
        FrameState s = S;
        return s == null ? null : NativeState.Owned<HclUIImageManager>(ref s.UIImageManager, () => new Values());
    }
    public CHclTranslateManager* GetTranslateManager()
    {
        FrameState s = S;
        return s == null ? null : NativeState.Owned<CHclTranslateManager>(ref s.TranslateManager, () => new Values());
    }
    public DocState Doc => S?.Doc;
}
