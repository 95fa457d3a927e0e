using System;
using BrineVo;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// The Hword app proxy: wraps the native app, the native sites made from the app's managed
    /// resource sites, and the app site the engine calls back.
    /// </summary>
    public class HwordAppProxy : IDisposable
    {
        unsafe CHwordApp* m_Native;
        IntPtr m_OfficeFrameworkSite, m_ShapeEngineResSite, m_UIEngineResSite, m_EditorResSite, m_ChartResSite, m_DiagramEngineResSite;
        IHwordAppSiteProxy m_Site;

        /// <summary>
        /// Wraps each managed site in its native site, gets the native app and hands it the framework
        /// site; a null framework site leaves the proxy without a native instance.
        /// </summary>
        public unsafe HwordAppProxy(IOfficeFrameworkSiteCli officeFrameworkSite, IShapeEngineResSiteCli shapeEngineResSite, IUIEngineResSiteCli uiEngineResSite,
            IEditorResSiteCli editorResSite, IChartResSiteCli chartResSite, IDiagramEngineResSiteCli diagramEngineResSite)
        {
            if (officeFrameworkSite == null)
                return;
            m_OfficeFrameworkSite = SiteCreator.CreateOfficeFrameworkSite(officeFrameworkSite);
            m_ShapeEngineResSite = SiteCreator.CreateShapeEngineResSite(shapeEngineResSite);
            m_UIEngineResSite = SiteCreator.CreateUIEngineResSite(uiEngineResSite);
            m_EditorResSite = SiteCreator.CreateEditorResSite(editorResSite);
            m_ChartResSite = SiteCreator.CreateChartResSite(chartResSite);
            m_DiagramEngineResSite = SiteCreator.CreateDiagramEngineResSite(diagramEngineResSite);
            m_Native = HwordEngineApi.HwordGetApp();
            HwordEngineApi.HwordAppSetOfficeFrameworkSite(m_Native, m_OfficeFrameworkSite);
        }

        public unsafe bool IsValidNativeInstance()
        {
            return m_Native != null;
        }

        public unsafe void SetAppSite(IHwordAppSiteProxy site)
        {
            m_Site = site;
            HwordEngineApi.HwordAppSetSite(m_Native, site);
        }

        public unsafe void InitInstance()
        {
            HwordEngineApi.HwordAppInitInstance(m_Native);
        }

        public unsafe bool PostInitInstance()
        {
            return HwordEngineApi.HwordAppPostInitInstance(m_Native) != 0;
        }

        public unsafe void ExitInstance()
        {
            if (m_Native != null)
                HwordEngineApi.HwordAppExitInstance(m_Native);
        }

        public unsafe void ClearMemory()
        {
            HwordEngineApi.HwordAppClearMemory(m_Native);
        }

        public unsafe void RegisterDRMModule()
        {
            HwordEngineApi.HwordAppRegisterDRMModule(m_Native);
        }

        public unsafe void RegisterClipboardSite(object clipboard)
        {
            HwordEngineApi.HwordAppRegisterClipboardSite(m_Native, clipboard);
        }

        public unsafe void UnregisterClipboardSite(object clipboard)
        {
            HwordEngineApi.HwordAppUnregisterClipboardSite(m_Native, clipboard);
        }

        public unsafe void OnChangeSkin()
        {
            HwordEngineApi.HwordAppChangeSkin(m_Native);
        }

        /// <summary>
        /// Creates a native frame registered with the app and wraps it.
        /// </summary>
        public unsafe HwordFrameProxy CreateNewFrame()
        {
            CHwordFrame* frame = HwordEngineApi.HwordAppCreateFrame(m_Native);
            if (frame == null)
                return null;
            return new HwordFrameProxy(frame);
        }

        /// <summary>
        /// Removes the frame from the app; the proxy's native frame is freed with it.
        /// </summary>
        public unsafe void DestroyFrame(HwordFrameProxy frame)
        {
            if (frame == null || frame.GetNativeFrame() == null)
                return;
            HwordEngineApi.HwordAppDestroyFrame(m_Native, frame.GetNativeFrame());
            frame.Detach();
        }

        public void Dispose()
        {
            m_Site = null;
            GC.SuppressFinalize(this);
        }
    }
}
