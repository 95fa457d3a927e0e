/*
 * Forwards calls to a native CHslShowControlManager pointer stored through InitNative. These calls
 * are queries for the running state, page count, view size and page indices, plus input events
 * through DispatchEvent. The proxy also holds a managed site interface and a native site proxy
 * pointer. FreeUnManagedResource uninitialises and deletes that site proxy. Dispose(true) clears
 * the managed site and then calls ReleaseNative, while Dispose(false) calls ReleaseNative alone.
 * ReleaseNative frees the site proxy, detaches the manager's site and forgets the manager pointer.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public partial class HslShowControlManagerProxy : IDisposable
    {
        /// <summary>
        /// All three references start null, so every getter returns its fallback until InitNative
        /// supplies a manager.
        /// </summary>
        public unsafe HslShowControlManagerProxy()
        {
            m_Native = null;
            m_Site = null;
            m_NativeSite = null;
        }
        /// <summary>
        /// The managed site is cleared before the native teardown, which is the same as calling
        /// FreeManagedResource and then ReleaseNative.
        /// </summary>
        private void Destroy()
        { 
            this.m_Site = null; 
            this.ReleaseNative();
        }

        private unsafe void ReleaseNative()
        {  
            // As with the presenter, the site proxy is freed before the manager's site is reset to
            // null, and the manager itself is never deleted.
            this.FreeUnManagedResource();
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                // Passing null detaches the site from the manager; m_Native is cleared only after
                // that call, so the manager is still reachable while it happens.
                showControlManager->SetSiteShowControlManager(null);
                this.m_Native = null;
            }
        }
        
        public unsafe CHslShowControlManager *GetNativeShowControlManager()
        {
            return this.m_Native;
        }

        /// <summary>
        /// Stores the pointer as given with no null check, so passing null returns every getter to
        /// its fallback value.
        /// </summary>
        public unsafe void InitNative(
          CHslShowControlManager *native)
        {
            this.m_Native = native;
        }
        
        public IHslShowControlManagerSiteCli GetShowControlManagerSite()
        {
            return this.m_Site;
        }
        
        /// <summary>
        /// Clears only the managed site; the native site proxy stays allocated until
        /// FreeUnManagedResource or ReleaseNative runs.
        /// </summary>
        public void FreeManagedResource()
        {
            this.m_Site = null;
        }
        
        public unsafe void FreeUnManagedResource()
        {
            HslShowControlManagerSiteProxy*native = this.m_NativeSite;
            if (native != null)
            {
                // UnInit runs while the object still exists, before Delete frees its memory.
                native->UnInit();
                Delete.Call((byte*)native);
                // Nulling the pointer makes any repeat call do nothing, including the one
                // ReleaseNative makes after an earlier explicit free.
                this.m_NativeSite = null;
            }
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsShowRunning() 
        {
            // Every getter returns 0 or false when no native manager is attached, which callers
            // cannot tell apart from a real zero.
            CHslShowControlManager*showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                // The bool-to-byte-to-bool round trip yields exactly the native result.
                return (byte)(showControlManager->IsShowRunning() ? 1 : 0) != 0;
            }
            return false;
        }
        
        public unsafe int GetPageCount()
        {
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                return showControlManager->GetPageCount();
            }
            return 0;
        }
        
        /// <summary>
        /// The isWidth flag is passed through unchanged, and 0 comes back when no manager is
        /// attached.
        /// </summary>
        public unsafe int GetViewSize([MarshalAs(UnmanagedType.U1)] bool isWidth)
        {
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                return showControlManager->GetViewSize(isWidth);
            }
            return 0;
        }
        
        public unsafe int GetWorkingPageIndex()
        {
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                return showControlManager->GetWorkingPageIndex();
            }
            return 0;
        }
        
        public unsafe int GetShowBeginIndex()
        {
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                return showControlManager->GetShowBeginIndex();
            }
            return 0;
        }
        
        /// <summary>
        /// Events are dropped silently while no native manager is attached; coordinates are passed
        /// through unchanged.
        /// </summary>
        public unsafe void DispatchEvent(int eventType, int x, int y)
        {
            CHslShowControlManager *showControlManager = this.m_Native;
            if (showControlManager != null)
            {
                showControlManager->DispatchEvent(eventType, x, y);
            }
        }
        /// <summary>
        /// The public Dispose passes true, taking the Destroy branch, which releases both the
        /// managed site and the native pointers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private unsafe CHslShowControlManager *m_Native;
        private IHslShowControlManagerSiteCli m_Site;
        /// <summary>
        /// This is the native site proxy owned by this class; only FreeUnManagedResource deletes
        /// it, and ReleaseNative reaches it through that method.
        /// </summary>
        private unsafe HslShowControlManagerSiteProxy *m_NativeSite;
        private HslFrameProxy m_Frame;
    }
}
