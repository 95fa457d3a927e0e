/*
 * Owns a native draw template manager whose pointer starts out null. Releasing calls the common
 * template manager's Destroy on it, deletes its memory and clears the pointer. Both dispose modes
 * take this path, and repeated calls do nothing.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public partial class HslDrawTemplateMgr : IDisposable
    {
        public unsafe HslDrawTemplateMgr()
        {
            m_Native = null;
        }
        
        private unsafe void ReleaseNative()
        {
            CHslDrawTemplateMgr *drawTemplateMgrNativePtr = m_Native;
            if (drawTemplateMgrNativePtr != null)
            {
                // The manager is torn down through its CHslCommonTemplateMgr view before
                // Delete.Call frees its memory.
                CHslDrawTemplateMgr *drawTemplateManagerPtr = drawTemplateMgrNativePtr;
                ((CHslCommonTemplateMgr *)drawTemplateManagerPtr)->Destroy();
                Delete.Call((byte *)drawTemplateManagerPtr);
                m_Native = null;
            }
        }

        private void Destroy()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// Returns true only when the native call returns exactly 1; any other value gives false.
        /// There is no null check, so a native manager must have been set before this is called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LoadDownloadContents()
        {
            return ((CHslCommonTemplateMgr *)this.GetNative())->LoadDownloadContents() == 1;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseNative();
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
        private unsafe CHslDrawTemplateMgr *m_Native;
    }
}
