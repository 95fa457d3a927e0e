/*
 * Connects a native frame presenter to a managed presenter site. The native presenter is set
 * through InitNative and is not owned: releasing only detaches its site with
 * SetPresentatorSite(null). The native site proxy is owned. It is uninitialized and deleted first,
 * before the presenter is detached. Managed disposal also drops the managed site reference;
 * native-only disposal leaves it in place.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public class HslPresenterProxy : IDisposable
    {
        public unsafe HslPresenterProxy()
             {
                this.m_Native = null; 
                this.m_Site = null; 
                this.m_NativeSite = null;
        }
        private void Destroy(
          )
        {
            this.m_Site = null;
            this.ReleaseNative();
        }
        private unsafe void ReleaseNative()
        {
            this.FreeUnManagedResource();
            CHslFramePresentator *presentator = this.m_Native;
            if (presentator != null)
            {
                // Passing null detaches the site from the presenter before this object forgets the
                // presenter.
                presentator->SetPresentatorSite(null);
                this.m_Native = null;
            }
        }

        public unsafe CHslFramePresentator *GetNativePresenter()
        {
            return this.m_Native;
        }
        
        /// <summary>
        /// Overwrites the pointer without detaching or releasing any presenter set before.
        /// </summary>
        public unsafe void InitNative(
          CHslFramePresentator *native)
        {
            this.m_Native = native;
        }
        
        public IHslPresenterSiteCli GetPresenterSite()
        {
            return this.m_Site;
        }
        
        public void FreeManagedResource()
        { 
            this.m_Site = null; 
        }
        
        /// <summary>
        /// UnInit runs before the memory is deleted, and clearing m_NativeSite makes repeated calls
        /// do nothing. The method is public, so it can run ahead of disposal.
        /// </summary>
        public unsafe void FreeUnManagedResource()
        {
                HslPresenterSiteProxy* native = this.m_NativeSite;
                if (native != null)
                {
                    native->UnInit();
                    Delete.Call((byte*)native);
                    this.m_NativeSite = null;
                }
        }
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

        private unsafe CHslFramePresentator *m_Native;
        private IHslPresenterSiteCli m_Site;
        private unsafe HslPresenterSiteProxy *m_NativeSite;
        private HslFrameProxy m_Frame;
    }
}
