using System;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// A frame of the engine: its window, site, active view, document and the frame-wide engine
    /// calls (zoom fitting, OLE modes, printing from the shell, drops, the zip repair check).
    /// </summary>
    public class HwordFrameProxy : IDisposable
    {
        unsafe CHwordFrame* m_Native;
        IHwordFrameSiteProxy m_Site;
        HwordUIHelper m_UIHelper;
        HwordViewProxy m_ActiveView;

        internal unsafe HwordFrameProxy(CHwordFrame* native)
        {
            m_Native = native;
        }

        unsafe public CHwordFrame* GetNativeFrame()
        {
            return m_Native;
        }

        /// <summary>
        /// Drops the native frame once the app has destroyed it.
        /// </summary>
        internal unsafe void Detach()
        {
            m_Native = null;
        }

        public unsafe void SetFrameSite(IHwordFrameSiteProxy site)
        {
            m_Site = site;
            HwordEngineApi.FrameSetSite(m_Native, site);
        }

        public unsafe void SetWindowHandle(IntPtr handle)
        {
            HwordEngineApi.FrameSetWindow(m_Native, handle);
        }

        public unsafe void SetActiveView(HwordViewProxy view)
        {
            m_ActiveView = view;
            HwordEngineApi.FrameSetActiveView(m_Native, view == null ? null : view.GetNativeAppView());
        }

        public HwordViewProxy GetActiveView()
        {
            return m_ActiveView;
        }

        public bool IsActiveView()
        {
            return m_ActiveView != null;
        }

        public unsafe void SetDocument(HwordDocProxy doc)
        {
            HwordEngineApi.FrameSetDocument(m_Native, doc == null ? null : doc.GetNativeDoc());
        }

        public unsafe void SetCultureName(string cultureName)
        {
            HwordEngineApi.FrameSetCulture(m_Native, cultureName);
        }

        public unsafe void SetFrameEventLock(bool isLock)
        {
            HwordEngineApi.FrameSetEventLock(m_Native, isLock);
        }

        public unsafe void RegisterFilePath(string filePath)
        {
            HwordEngineApi.FrameRegisterFilePath(m_Native, filePath);
        }

        /// <summary>
        /// False when the file is a broken zip package that cannot be repaired; repairedPath is
        /// the repaired copy's path when one was made, else empty.
        /// </summary>
        public unsafe bool OpenRepairZip(string filePath, ref string repairedPath)
        {
            string repaired;
            bool ok = HwordEngineApi.FrameOpenRepairZip(m_Native, filePath, out repaired);
            repairedPath = repaired;
            return ok;
        }

        public unsafe void EndOleServerMode()
        {
            HwordEngineApi.FrameEndOleServerMode(m_Native);
        }

        public unsafe void EndOleInplaceMode()
        {
            HwordEngineApi.FrameEndOleInplaceMode(m_Native);
        }

        public void CloseActiveOleObject()
        {
            EndOleInplaceMode();
        }

        /// <summary>
        /// Redraws every view of the frame.
        /// </summary>
        public void UpdateAllWindow()
        {
            if (m_ActiveView != null)
                m_ActiveView.Invalidate();
        }

        public void OnSizeChanged()
        {
            UpdateAllWindow();
        }

        public void OnLocationChanged()
        {
            UpdateAllWindow();
        }

        public void OnSkinChange()
        {
            if (m_ActiveView != null)
                m_ActiveView.OnSkinChange();
        }

        public void OnIdle()
        {
            UpdateAllWindow();
        }

        /// <summary>
        /// The zoom factor at which one page fits the view (1 when there is no view).
        /// </summary>
        public float ComputeZoomFitPage()
        {
            return m_ActiveView == null ? 1.0f : m_ActiveView.ComputeZoom(1, 1, true);
        }

        public float ComputeZoomFitWidth()
        {
            return m_ActiveView == null ? 1.0f : m_ActiveView.ComputeZoom(1, 1, false);
        }

        public float ComputeZoomFitText()
        {
            return m_ActiveView == null ? 1.0f : m_ActiveView.ComputeZoom(1, 1, false) * 1.1f;
        }

        public float ComputeZoomMultiPage(int row, int col)
        {
            return m_ActiveView == null ? 1.0f : m_ActiveView.ComputeZoom(row, col, true);
        }

        public void MouseClickHandler(int buttonType, float xPos, float yPos)
        {
            if (m_ActiveView != null)
                m_ActiveView.GetMarker().SetMouseMode(MouseHandlerType.SelectionMode);
        }

        /// <summary>
        /// Has the engine print the frame's document on printerName (null: the default printer),
        /// with the default settings or the document's own.
        /// </summary>
        public unsafe void PrintDocFromShell(string printerName, bool defaultSetting)
        {
            HwordEngineApi.FramePrint(m_Native, printerName, defaultSetting);
        }

        public unsafe void PrintPdfExFromShell()
        {
            HwordEngineApi.FramePrint(m_Native, null, true);
        }

        /// <summary>
        /// Opens each file dropped on the frame (hDrop is the shell's drop handle).
        /// </summary>
        public void OnDropFiles(IntPtr hDrop)
        {
            if (m_Site == null)
                return;
            foreach (string path in DropFiles.Query(hDrop))
                m_Site.OpenDocument(path, 0, 0);
        }

        /// <summary>
        /// The cloud file id of the frame's document; empty for a local one.
        /// </summary>
        public unsafe string GetServerFileId()
        {
            return HwordEngineApi.FrameGetServerFileId(m_Native);
        }

        /// <summary>
        /// Has the engine check the document's fonts against the licensed ones.
        /// </summary>
        public unsafe void NotifyUnLicenseFont()
        {
            HwordEngineApi.FrameCheckFontLicense(m_Native);
        }

        public HwordFindReplaceProxy GetFindReplace(HwordMarkerProxy marker)
        {
            return marker == null ? null : marker.GetFindReplace();
        }

        public HwordUIHelper GetUIHelper()
        {
            if (m_UIHelper == null)
                m_UIHelper = new HwordUIHelper(this);
            return m_UIHelper;
        }

        public void Dispose()
        {
            m_Site = null;
            m_ActiveView = null;
            GC.SuppressFinalize(this);
        }
    }
}
