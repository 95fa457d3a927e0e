using System;
using BrineVo;
using HwpEngineNative;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpApp의 Wrapping Class: the engine's application — its start with the app's resource
    /// sites, its frames (made through the frame manager site), idle work, errors and the
    /// registrations it makes at start.
    /// </summary>
    public class HwpAppProxy : IDisposable
    {
        static HwpAppProxy s_instance = null;

        public static HwpAppProxy GetInstance()
        {
            if (s_instance == null)
                s_instance = new HwpAppProxy();
            return s_instance;
        }

        unsafe CHwpApp* m_Native;
        IHwpFrameManagerUISiteCli m_FrameManagerSite;

        private unsafe HwpAppProxy()
        {
            m_Native = HwpEngine.GetApp();
        }

        unsafe AppState State
        {
            get { return HwpEngine.App(m_Native); }
        }

        /// <summary>
        /// Wraps each managed site in its native site and hands them to the engine; a null
        /// framework site leaves the engine uncreated, so InitInstance then fails.
        /// </summary>
        public void CreateInstance(IHwpFrameManagerUISiteCli frameManagerSite, IOfficeFrameworkSiteCli officeFrameworkSite,
            IShapeEngineResSiteCli shapeEngineResSite, IEditorResSiteCli editorResSite, IUIEngineResSiteCli uiEngineResSite,
            IChartResSiteCli chartResSite)
        {
            m_FrameManagerSite = frameManagerSite;
            if (officeFrameworkSite == null)
                return;
            AppState state = State;
            state.FrameManagerSite = frameManagerSite;
            state.OfficeFrameworkSite = SiteCreator.CreateOfficeFrameworkSite(officeFrameworkSite);
            state.ShapeResSite = SiteCreator.CreateShapeEngineResSite(shapeEngineResSite);
            state.EditorResSite = SiteCreator.CreateEditorResSite(editorResSite);
            state.UIResSite = SiteCreator.CreateUIEngineResSite(uiEngineResSite);
            state.ChartResSite = SiteCreator.CreateChartResSite(chartResSite);
            state.Created = true;
        }

        /// <summary>
        /// The office clipboard list registers as a clipboard site; the engine fills it.
        /// </summary>
        public void RegisterClipboardSite(object clipboard)
        {
            if (clipboard != null && !State.ClipboardSites.Contains(clipboard))
                State.ClipboardSites.Add(clipboard);
        }

        public void UnregisterClipboardSite(object clipboard)
        {
            State.ClipboardSites.Remove(clipboard);
        }

        public unsafe bool InitInstance(bool embedded, bool singleProcess)
        {
            return HwpEngine.AppInitInstance(m_Native, embedded, singleProcess);
        }

        public unsafe bool PostInitInstance()
        {
            return HwpEngine.AppPostInitInstance(m_Native);
        }

        public unsafe void ExitInstance()
        {
            HwpEngine.AppExitInstance(m_Native);
            if (m_FrameManagerSite != null)
                m_FrameManagerSite.OnExit();
        }

        /// <summary>
        /// Keeps the manager the engine's dialogs go through.
        /// </summary>
        public void SetXControlManager(object manager)
        {
            State.XControlManager = manager;
        }

        /// <summary>
        /// Asks the frame manager for a new app frame and returns its engine frame.
        /// </summary>
        public HwpFrameProxy CreateNewFrame()
        {
            return m_FrameManagerSite == null ? null : m_FrameManagerSite.OnCreateFrame();
        }

        public void EnableAllWindows(bool enable)
        {
            if (m_FrameManagerSite != null)
                m_FrameManagerSite.OnEnableAllWindows(enable);
        }

        public void RegisterServer(bool register)
        {
            State.ServerRegistered = register;
        }

        public void RegisterClassObjects()
        {
            State.ClassObjectsRegistered = true;
        }

        public void RegisterDocObject()
        {
            State.DocObjectRegistered = true;
        }

        public void RegisterDRMModule()
        {
            State.DrmRegistered = true;
        }

        public void InitOleInplaceAction()
        {
            State.OleInplaceActionReady = true;
        }

        public void CreateClipboardViewer()
        {
            State.ClipboardViewer = true;
        }

        public void HwpAppBeginClosing()
        {
            State.Closing = true;
        }

        public unsafe bool OnIdle(int count)
        {
            return HwpEngine.AppOnIdle(m_Native, count);
        }

        /// <summary>
        /// Reports the last error once and clears it.
        /// </summary>
        public void ProcessError()
        {
            AppState state = State;
            if (state.LastError != 0)
                state.Errors++;
            state.LastError = 0;
        }

        public void SetLastError(int error)
        {
            State.LastError = error;
        }

        public int GetLastError()
        {
            return State.LastError;
        }

        public void ClearLastError()
        {
            State.LastError = 0;
        }

        /// <summary>
        /// -1 while the engine is idle, as the app's frames and updaters read it; 1 while it is closing.
        /// </summary>
        public int IsCrtBusy()
        {
            return State.Closing ? 1 : -1;
        }

        public void Dispose()
        {
            m_FrameManagerSite = null;
            GC.SuppressFinalize(this);
        }
    }
}
