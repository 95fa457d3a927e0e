using System;

namespace HanPhotoAppModule
{
    /// <summary>
    /// The app's handle on the native photo engine: one picture, its edits, zoom and view mode,
    /// and the workspace settings. Members return neutral defaults once the engine is gone.
    /// </summary>
    public unsafe class HanPhotoEngineSite : IDisposable
    {
        /// <summary>
        /// Set to null by Dispose. Every member checks it and, once it is null, returns a neutral
        /// value (false, 0 or 1.0) instead of calling the engine.
        /// </summary>
        unsafe CHanPhotoEngine* m_Native;

        /// <summary>
        /// Kept in a field for the engine's whole lifetime, so the callback object the engine was
        /// created with stays reachable from managed code.
        /// </summary>
        HanPhotoAppPropertyProxy m_Site;

        public HanPhotoEngineSite(IHanPhotoAppProperty appProperty)
        {
            m_Site = new HanPhotoAppPropertyProxy(appProperty);
            // The proxy must exist before Create, because Create receives it.
            m_Native = CHanPhotoEngine.Create(m_Site);
        }

        /// <summary>
        /// The caller does not own this pointer, and it must not be used after Dispose or
        /// finalization.
        /// </summary>
        unsafe public CHanPhotoEngine* GetNative()
        {
            return m_Native;
        }

        #region Dispose Pattern..

        /// <summary>
        /// Native memory is freed on both paths, including from the finalizer. Managed fields are
        /// cleared only when disposing, because a finalizer must not touch other managed objects.
        /// Setting m_Native to null makes a second call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                CHanPhotoEngine.Destroy(m_Native);
                m_Native = null;
            }
            if (disposing)
                m_Site = null;
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to free, so it is skipped.
            GC.SuppressFinalize(this);
        }

        ~HanPhotoEngineSite()
        {
            Dispose(false);
        }

        #endregion

        #region Image

        /// <summary>
        /// A null path or a destroyed engine returns false without calling in. The path is pinned
        /// only for the duration of the call, so the engine must copy it if it keeps it.
        /// </summary>
        public bool SetImage(string pathName)
        {
            if (m_Native == null || pathName == null)
                return false;
            fixed (char* path = pathName)
            {
                return m_Native->SetImage(path);
            }
        }

        public void GetFileInfo()
        {
            if (m_Native != null)
                m_Native->GetFileInfo();
        }

        public int GetPhotoError()
        {
            return m_Native != null ? m_Native->GetPhotoError() : 0;
        }

        public void SetPhotoError(int error)
        {
            if (m_Native != null)
                m_Native->SetPhotoError(error);
        }

        public void SetFinalImage()
        {
            if (m_Native != null)
                m_Native->SetFinalImage();
        }

        public bool GetApplyButtonSignal()
        {
            return m_Native != null ? m_Native->GetApplyButtonSignal() : false;
        }

        public bool GetResetButtonSignal()
        {
            return m_Native != null ? m_Native->GetResetButtonSignal() : false;
        }

        public void ResetSignal()
        {
            if (m_Native != null)
                m_Native->ResetSignal();
        }

        public bool ResetAfterImage()
        {
            return m_Native != null ? m_Native->ResetAfterImage() : false;
        }

        public void ResetBeforeImage()
        {
            if (m_Native != null)
                m_Native->ResetBeforeImage();
        }

        public void Undo()
        {
            if (m_Native != null)
                m_Native->Undo();
        }

        public void Redo()
        {
            if (m_Native != null)
                m_Native->Redo();
        }

        #endregion

        #region Zoom / View

        public double GetZoomRatio()
        {
            // Falls back to 1.0, not 0 like the other numeric getters.
            return m_Native != null ? m_Native->GetZoomRatio() : 1.0;
        }

        /// <summary>
        /// The zoom in per cent, as the zoom slider gives it.
        /// </summary>
        public void Zoom(double percent)
        {
            if (m_Native != null)
                m_Native->Zoom(percent);
        }

        public void ZoomIn()
        {
            if (m_Native != null)
                m_Native->ZoomIn();
        }

        public void ZoomOut()
        {
            if (m_Native != null)
                m_Native->ZoomOut();
        }

        public void ActualSize()
        {
            if (m_Native != null)
                m_Native->ActualSize();
        }

        public void FitWindow()
        {
            if (m_Native != null)
                m_Native->FitWindow();
        }

        public void SetViewMode(int mode)
        {
            if (m_Native != null)
                m_Native->SetViewMode(mode);
        }

        public int GetBeforeViewMode()
        {
            return m_Native != null ? m_Native->GetBeforeViewMode() : 0;
        }

        /// <summary>
        /// The window the engine draws the picture in, from the main view.
        /// </summary>
        public void SetViewHandle(IntPtr hwnd)
        {
            if (m_Native != null)
                m_Native->SetViewHandle(hwnd);
        }

        public void SetViewSize(int width, int height)
        {
            if (m_Native != null)
                m_Native->SetViewSize(width, height);
        }

        /// <summary>
        /// A message of the view window; true when the engine handled it.
        /// </summary>
        public bool ProcessMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // Without an engine, every message is reported as not handled.
            return m_Native != null ? m_Native->ProcessMessage(hwnd, msg, wParam, lParam) : false;
        }

        #endregion

        #region Transparency

        public double GetFeatherValue()
        {
            return m_Native != null ? m_Native->GetFeatherValue() : 0;
        }

        public void SetFeatherValue(double value)
        {
            if (m_Native != null)
                m_Native->SetFeatherValue(value);
        }

        public double GetToleranceValue()
        {
            return m_Native != null ? m_Native->GetToleranceValue() : 0;
        }

        public void SetToleranceValue(double value)
        {
            if (m_Native != null)
                m_Native->SetToleranceValue(value);
        }

        public bool GetContiguousValue()
        {
            return m_Native != null ? m_Native->GetContiguousValue() : false;
        }

        public void SetContiguousValue(bool value)
        {
            if (m_Native != null)
                m_Native->SetContiguousValue(value);
        }

        #endregion

        #region OutFocus

        public void InitOutFocus()
        {
            if (m_Native != null)
                m_Native->InitOutFocus();
        }

        public void SetBlurStyle(int style)
        {
            if (m_Native != null)
                m_Native->SetBlurStyle(style);
        }

        public void SetBlurIntensity(int intensity)
        {
            if (m_Native != null)
                m_Native->SetBlurIntensity(intensity);
        }

        public void SetFocusSize(int size)
        {
            if (m_Native != null)
                m_Native->SetFocusSize(size);
        }

        #endregion

        #region Straighten

        public void InitStraighten()
        {
            if (m_Native != null)
                m_Native->InitStraighten();
        }

        /// <summary>
        /// The ruler's angle in degrees.
        /// </summary>
        public void SetRadian(double angle)
        {
            if (m_Native != null)
                m_Native->SetRadian(angle);
        }

        #endregion
    }
}
