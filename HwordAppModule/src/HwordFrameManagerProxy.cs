/*
 * Declares the managed contract a frame manager site answers (frame count, active frame, lookup by
 * index or native handle, neighbours of a handle, creating a frame proxy) and a disposable proxy
 * holding that managed site alongside native site and manager pointers. Explicit disposal and
 * finalization both run Dispose(bool), which releases the strong reference either way.
 */
using HwordAppModuleApi;
using HWPVwMgr;
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    public interface IHwordFrameManagerSiteProxy
    {
        int GetCount();
        HwordFrameProxy GetActiveFrame();
        HwordFrameProxy GetFrame(int index);
        HwordFrameProxy CreateFrameProxy();
        /// <summary>
        /// Handle-based lookups let callers holding only a native handle find a frame's position or
        /// its neighbours.
        /// </summary>
        int GetFrameIndex(nint handle);
        HwordFrameProxy GetNextFrameProxy(nint handle);
        HwordFrameProxy GetPreFrameProxy(nint handle);
    }

    public partial class HwordFrameManagerProxy : System.IDisposable
    {
        /// <summary>
        /// 托管层代理方法接口
        /// </summary>
        private IHwordFrameManagerSiteProxy m_Site = null;

        /// <summary>
        /// 原生层站点的封送代理指针
        /// </summary>
        private unsafe HwordFrameManagerSiteProxy* m_NativeSite = null;

        /// <summary>
        /// 原生层指针
        /// </summary>
        private unsafe HwordFrameManager* m_Native = null;

        #region 构造和析构
        /// <summary>
        /// 释放资源
        /// </summary>
        private void ReleaseResources()
        {
            // This is the same release step that Dispose(bool) performs.
            ReleaseStrongReference();
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~HwordFrameManagerProxy()
        {
            // The finalizer passes false but reaches the same release call as explicit disposal.
            Dispose(false);
        }

        /// <summary>
        /// 释放和清理托管和非托管资源
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the strong reference, so the finalizer and Dispose() clean up
            // identically.
            if (disposing)
            {
                //释放掉托管的代理资源
                ReleaseStrongReference();
            }
            else
            {
                //释放掉托管的代理资源
                ReleaseStrongReference();
            }
        }

        /// <summary>
        /// 手动释放和清理托管和非托管资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after release keeps the finalizer from running
            // Dispose(false) a second time.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
