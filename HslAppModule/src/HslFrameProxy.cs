using System;
namespace HslAppModule
{
    /// <summary>
    /// The HslFrame proxy for IDisposable
    /// </summary>
    public partial class HslFrameProxy : IDisposable
    {
        /// <summary>
        /// The HslFrame pointer
        /// </summary>
        unsafe CHslFrame* m_Native;
        /// <summary>
        /// The HslFrame site interface
        /// </summary>
        IHslFrameSiteCli m_Site;
        /// <summary>
        /// The hslFrame site proxy
        /// </summary>
        unsafe HslFrameSiteProxy* m_NativeSite;
        /// <summary>
        /// The hslApp proxy
        /// </summary>
        HslAppProxy m_App;
        /// <summary>
        /// The HslTextFontHelper proxy
        /// </summary>
        HslTextFontHelper m_HslTextFontHelper;
        /// <summary>
        /// The hslTranslateManager proxy
        /// </summary>
        HslTranslateManager m_HslTranslateManager;
        /// <summary>
        /// The hslMarker proxy
        /// </summary>
        HslMarker m_Marker;
        /// <summary>
        /// The hslWorkspaceManager proxy
        /// </summary>
        HslWorkspaceManager m_WorkspaceManager;
        /// <summary>
        /// The hslUIImageManager proxy
        /// </summary>
        HslUIImageManager m_UIImageManager;
        /// <summary>
        /// The hslUIHelper proxy
        /// </summary>
        HslUIHelper m_UIHelper;
        /// <summary>
        /// The hslRehearsalManager proxy
        /// </summary>
        HslRehearsalManagerProxy m_RehearsalManager;
        /// <summary>
        /// The hslAutoSaveProxy 
        /// </summary>
        unsafe HslAutoSaveProxy* m_AutoSaveProxy;
        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe HslFrameProxy(HslAppProxy app)
        {
            // Only the translate manager, UI image manager and UI helper exist from construction;
            // the font helper, marker, workspace manager and rehearsal manager stay null here, so
            // their getters can return null.
            this.m_Native = null;
            this.m_Site = null;
            this.m_NativeSite = null;
            this.m_App = app;
            this.m_HslTextFontHelper = null;
            this.m_HslTranslateManager = new HslTranslateManager(this);
            this.m_Marker = null;
            this.m_WorkspaceManager = null;
            this.m_UIImageManager = new HslUIImageManager(this);
            this.m_UIHelper = new HslUIHelper(this);
            this.m_RehearsalManager = null;
            this.m_AutoSaveProxy = null;
        }
        /// <summary>
        /// Disposes each owned child proxy and nulls it, so a second call finds nothing left to
        /// dispose. The site and app references are only dropped, not disposed, because this frame
        /// does not own them.
        /// </summary>
        private void FreeManagedResource()
        {
            if (m_RehearsalManager != null)
            {
                m_RehearsalManager.Dispose();
                m_RehearsalManager = null;
            }

            if (m_Marker != null)
            {
                m_Marker.Dispose();
                m_Marker = null;
            }
            if (m_WorkspaceManager != null)
            {
                m_WorkspaceManager.Dispose();
                m_WorkspaceManager = null;
            }
            if (m_UIImageManager != null)
            {
                m_UIImageManager.Dispose();
                m_UIImageManager = null;
            }
            if (m_HslTranslateManager != null)
            {
                m_HslTranslateManager.Dispose();
                m_HslTranslateManager = null;
            }
            if (m_UIHelper != null)
            {
                m_UIHelper.Dispose();
                m_UIHelper = null;
            }
            if (m_HslTextFontHelper != null)
            {
                m_HslTextFontHelper.Dispose();
                m_HslTextFontHelper = null;
            }
            // The app proxy is shared by every frame, so releasing this reference must not dispose
            // it.
            m_Site = null;
            m_App = null;
        }

        #region IDisposable Members
        /// <summary>
        /// Releases all resources
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // A finalizer run skips the managed children, because they may already have been
            // finalized themselves.
            if (disposing)
            {
                // Managed children are released before the unmanaged side, so they are gone before
                // native state is freed.
                FreeManagedResource();
                FreeUnManagedResource();
            }
            else
            {
                FreeUnManagedResource();
            }
        }

        /// <summary>
        /// Releases all resources (Dispose the object after using)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources
        /// </summary>
        ~HslFrameProxy()
        {
            this.Dispose(false);
        }
        #endregion

        /// <summary>
        /// Gets the pointer of Native HslFrame
        /// </summary>
        ///<returns>The pointer of Native HslFrame</returns>
        public unsafe CHslFrame* GetNativeFrame()
        {
            return m_Native;
        }

        /// <summary>
        /// Gets the pointer of FrameSite
        /// </summary>
        ///<returns>The pointer of FrameSite</returns>
        public unsafe IntPtr GetFrameSite()
        {
            // Stays null when no native frame is attached, which yields IntPtr.Zero.
            IHslFrameSite* native = null;

            if (m_Native != null)
                native = (IHslFrameSite*)((byte*)m_Native + 0x48);

            IntPtr nativeObj = new IntPtr(native);

            return nativeObj;
        }

        /// <summary>
        /// Initializes the Native HslFrame
        /// </summary>
        ///<param name="native">The Native HslFrame</param>
        public unsafe void InitNative(CHslFrame* native)
        {
            this.m_Native = native;
        }

        public unsafe void ResultHImm()
        {
            // The arguments are passed through unchanged. Their meaning is defined by the native
            // HimControl call.
            Module1.HimControl(0, 5128u, 67584u, 0u);
        }

        /// <summary>
        /// Creates the HslShowPreview
        /// </summary>
        /// <returns>The HslShowPreview</returns>
        public unsafe HslShowPreviewProxy CreateNativeShowPreview(bool isRTL)
        {
            // Passes m_Native without a null check, unlike the other members, so InitNative must
            // have been called first.
            var showPreview = Module1.CreateNativeShowPreview(m_Native, isRTL);

            HslShowPreviewProxy addShowPreview = new HslShowPreviewProxy();
            addShowPreview.InitNative(showPreview);

            return addShowPreview;
        }

        /// <summary>
        /// Destroys the HslShowPreview
        /// </summary>
        public unsafe void DestroyShowPreview()
        {
            // Destroy calls are skipped when no native frame is attached, so they are harmless
            // before InitNative or after it.
            if (m_Native != null)
                Module1.DestroyShowPreview(m_Native);
        }

        /// <summary>
        /// Creates the HslPresenator
        /// </summary>
        /// <returns>The HslPresenator</returns>
        public unsafe HslPresenterProxy CreateNativePresentator()
        {
            var presentator = Module1.CreateNativePresentator(m_Native);

            HslPresenterProxy addPresentator = new HslPresenterProxy();
            addPresentator.InitNative(presentator);

            return addPresentator;
        }

        /// <summary>
        /// Destroys the HslPresenter
        /// </summary>
        public unsafe void DestroyPresentator()
        {
            if (m_Native != null)
                Module1.DestroyPresentator(m_Native);
        }

        /// <summary>
        /// Creates the HslShowControlManager
        /// </summary>
        /// <returns>The HslShowControlManager</returns>
        public unsafe HslShowControlManagerProxy CreateNativeShowControlManager()
        {
            var manager = Module1.CreateNativeShowControlManager(m_Native);

            HslShowControlManagerProxy proxy = new HslShowControlManagerProxy();
            proxy.InitNative(manager);

            return proxy;
        }

        /// <summary>
        /// Destroys the ShowControlManager
        /// </summary>
        public unsafe void DestroyShowControlManager()
        {
            if (m_Native != null)
                Module1.DestroyShowControlManager(m_Native);
        }

        /// <summary>
        /// Whether the slide is hidden
        /// </summary>
        /// <param name="pageIndex">Page index</param>
        /// <returns>true:The slide is hidden. false:The slide is not hidden.</returns>
        public unsafe bool IsSlideHide(int pageIndex)
        {
            if (m_Native != null)
            {
                // The base-frame part of the native object sits at byte offset 0x44. Every
                // CHslBaseFrame call in this class uses the same offset, so a layout change must
                // update all of them together.
                return Module1.IsSlideHide((CHslBaseFrame*)((byte*)m_Native + 0x44), pageIndex);
            }
            return false;
        }

        /// <summary>
        /// Whether the comment view has the focus
        /// </summary>
        /// <returns>true: The focus. false:not the focus.</returns>
        public unsafe bool IsFocusCommentView()
        {
            if (m_Native == null)
                return false;

            return (Module1.IsFocusCommentView((CHslBaseFrame*)((byte*)m_Native + 0x44)) != 0);
        }

        /// <summary>
        /// Inserts a new page
        /// </summary>
        /// <returns>Index of the new slide</returns>
        public unsafe int NewDocument()
        {
            // Returns -1 when no native frame is attached, so callers can tell this apart from a
            // valid slide index.
            if (m_Native == null)
                return -1;

            return Module1.NewDocument((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Inserts a new page with Drameza theme
        /// </summary>
        /// <returns>Index of the new slide</returns>
        public unsafe int NewDocumentDramezaTheme()
        {
            if (m_Native == null)
                return -1;

            return Module1.NewDocumentDramezaTheme((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Closes current document
        /// </summary>
        public unsafe void CloseDocument()
        {
            if (m_Native != null)
                Module1.CloseDocument((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Sets window handle
        /// </summary>
        public unsafe void SetWindowHandle(IntPtr handle)
        {
            if (m_Native != null)
                Module1.SetWindowHandle((CHslBaseFrame*)((byte*)m_Native + 0x44), (HWND__*)handle.ToPointer());
        }

        public unsafe void SetLoaded(bool isLoaded)
        {
            if (m_Native != null)
                Module1.SetLoaded((CHslBaseFrame*)((byte*)m_Native + 0x44), isLoaded);
        }

        /// <summary>
        /// Updates the presenter's layout
        /// </summary>
        public unsafe void UpdatePresenterLayout()
        {
            if (m_Native != null)
                Module1.UpdatePresenterLayout((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Performs idle tasks 
        /// </summary>
        public unsafe void OnIdle()
        {
            if (m_Native != null)
                Module1.OnIdle((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Executes slide show
        /// </summary>
        /// <param name="showMode">Slideshow mode </param>
        /// <param name="hParent">The parent window </param>
        /// <param name="nTitleBarSize">The TitleBar height size</param>
        /// <returns>The IntPtr of the slide show window</returns>
        public unsafe IntPtr ExecuteRunShow(int showMode, IntPtr hParent, int nTitleBarSize)
        {
            // Returns IntPtr.Zero when there is no native frame or when the native call creates no
            // window.
            IntPtr result = IntPtr.Zero;

            if (m_Native != null)
            {
                // The native call takes the parent window before the show mode, which is the
                // reverse of this method's parameter order.
                var native = Module1.ExecuteRunShow((CHslBaseFrame*)((byte*)m_Native + 0x44), (HWND__*)hParent.ToPointer(), showMode, nTitleBarSize);

                if (native != null)
                {
                    result = new IntPtr(native);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets UIHelper proxy
        /// </summary>
        /// <returns>The UIHelper proxy</returns>
        public HslUIHelper GetUIHelper()
        {
            return m_UIHelper;
        }

        /// <summary>
        /// Gets UIImageManager proxy
        /// </summary>
        /// <returns>The UIImageManager proxy</returns>
        public HslUIImageManager GetUIImageManager()
        {
            return m_UIImageManager;
        }

        /// <summary>
        /// Gets CHslMarker proxy
        /// </summary>
        /// <returns>The CHslMarker proxy</returns>
        public HslMarker GetMarker()
        {
            return m_Marker;
        }

        /// <summary>
        /// Gets TextFontHelper proxy
        /// </summary>
        /// <returns>The TextFontHelper proxy</returns>
        public HslTextFontHelper GetTextFontHelper()
        {
            return m_HslTextFontHelper;
        }

        /// <summary>
        /// Gets TranslateManager proxy
        /// </summary>
        /// <returns>The TranslateManager proxy</returns>
        public HslTranslateManager GetTranslateManager()
        {
            return m_HslTranslateManager;
        }

        /// <summary>
        /// Gets the normal view property
        /// </summary>
        /// <returns>property</returns>
        public unsafe bool GetNormalViewProperty(BriraTor.TalretecParameterSet set)
        {
            // Returns false both when no native frame is attached and when it has no layout
            // manager, so the caller cannot tell these cases from a false property.
            if (m_Native == null)
                return false;

            CHslLayoutManager* layoutMgr = Module1.GetLayoutManager((CHslBaseFrame*)((byte*)m_Native + 0x44));
            if (layoutMgr == null)
                return false;

            CTalretecParameterSet* paraSet = (CTalretecParameterSet*)set.GetNative();

            return Module1.GetProperty(layoutMgr, paraSet);
        }

        /// <summary>
        /// Changes the normal view property
        /// </summary>
        /// <returns>Success:true Fail:false</returns>
        public unsafe bool SetNormalViewProperty(BriraTor.TalretecParameterSet set)
        {
            if (m_Native == null)
                return false;

            CHslLayoutManager* layoutMgr = Module1.GetLayoutManager((CHslBaseFrame*)((byte*)m_Native + 0x44));
            if (layoutMgr == null)
                return false;

            CTalretecParameterSet* paraSet = (CTalretecParameterSet*)set.GetNative();

            return Module1.SetProperty(layoutMgr, paraSet);

        }

        /// <summary>
        /// Gets the short cut mode
        /// </summary>
        /// <returns>Slide short cut mode</returns>
        public unsafe int GetShortCutMode()
        {
            // Returns -1 when no native frame is attached.
            if (m_Native == null)
                return -1;

            return Module1.GetShortCutMode((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Changed theme
        /// </summary>
        public unsafe void ChangedTheme()
        {
            if (m_Native != null)
                Module1.ChangedTheme((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Create the font list
        /// </summary>
        public unsafe void CreateFontList()
        {
            // Does not depend on m_Native, so it can run before InitNative.
            Module1.CreateFontList((CHslTextFontNames*)Module1.GetHslTextFontNames());
        }

        /// <summary>
        /// Determines whether it is available to insert the object.
        /// </summary>
        /// <returns>true if it is available to insert, otherwise return false</returns>
        public unsafe bool IsAvailableInsertObject()
        {
            if (m_Native == null)
                return false;

            return Module1.IsAvailableInsertObject((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Updates changed position
        /// </summary>
        public unsafe void UpdateChangedPosition()
        {
            // Despite its name, this method forwards to DrawLastVecLine.
            if (m_Native != null)
								Module1.DrawLastVecLine((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool SaveAutoSaveDocument()
        {
            if (m_Native == null)
                return false;

            // The native result is treated as a flag, where any non-zero value means success.
            return (Module1.SaveAutoSaveDocument((CHslBaseFrame*)((byte*)m_Native + 0x44)) != 0) ? true : false;
        }

        public unsafe bool SaveAutoSaveDocument_DramezaSpace()
        {
            if (m_Native == null)
                return false;

            return (Module1.SaveAutoSaveDocument_DramezaSpace((CHslBaseFrame*)((byte*)m_Native + 0x44)) != 0) ? true : false;
        }

        /// <summary>
        /// The attribute lets the catch below handle corrupted-state exceptions such as access
        /// violations, so a failing plug-in registration returns false instead of ending the
        /// process.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public unsafe bool RegisterStartPluginActionModule()
        {
            if (m_Native == null)
                return false;

            try
            {
                byte result = (byte)(Module1.RegisterStartPluginActionModule(m_Native) ? 1 : 0);
                return result != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public unsafe bool RegisterStartPluginWorkspaceModule()
        {
            if (m_Native == null)
                return false;

            try
            {
                byte result = (byte)(Module1.RegisterStartPluginWorkspaceModule(m_Native) ? 1 : 0);
                return result != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public unsafe void OnAnimationWorkspaceVisibleChanged()
        {
            if (m_Native != null)
                Module1.OnAnimationWorkspaceVisibleChanged((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Resets the translate data
        /// </summary>
        public void ResetTranslateData()
        {
            // The translate manager is null after disposal, so this call then does nothing.
            if (m_HslTranslateManager != null)
            {
                m_HslTranslateManager.OnTranslateReset();
            }
        }

        public unsafe void OnClosedContextMenu()
        {
            if (m_Native != null)
            {
                Module1.OnClosedContextMenu((CHslBaseFrame*)((byte*)m_Native + 0x44));
            }
        }
    }
}
