/*
 * Managed proxies hold raw pointers to native preview, view, selection and catalog objects and
 * release them through IDisposable. In each proxy, both Dispose() and the finalizer path of
 * Dispose(bool) end in one private release routine. That routine nulls every pointer field. The
 * owned native objects among them are first passed to Module1.delete with a byte size, and site
 * objects also go through a Module1 finalizing hook before that, so a repeated call finds null and
 * skips them. ScrollInfo carries scroll bar values for the scroll site interface, and the
 * selection and catalog proxies are created lazily as shared instances through GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Interop;

namespace HclAppModule
{
    public partial class HclPreviewProxy : IDisposable
    {
        /// <summary>
        /// Native preview interface pointer; the release routine only clears this field and never
        /// deletes the object it points to.
        /// </summary>
        private unsafe IHclPreviewView* m_Native;
        /// <summary>
        /// Preview site owned by this proxy: on release it is passed to the finalizing hook and
        /// then deleted with a size of 16 bytes.
        /// </summary>
        private unsafe HclPreviewSiteProxy* m_NativeSite;
        /// <summary>
        /// Scroll site owned by this proxy, finalized and deleted with a size of 8 bytes on
        /// release.
        /// </summary>
        private unsafe HclViewScrollSiteProxy* m_NativeViewScrollSite;
        private HclFrameProxy m_Frame;

        /// <summary>
        /// 构造函数初期化任务.
        /// </summary>
        public unsafe HclPreviewProxy(HclFrameProxy frame)
        {
            // All native pointers start null, so releasing a proxy whose sites were never attached
            // only clears the frame reference.
            m_Native = null;
            m_NativeSite = null;
            m_NativeViewScrollSite = null;
            m_Frame = frame;
        }

        /// <summary>
        /// <para>析构函数.</para>
        /// </summary>
        ~HclPreviewProxy()
        {
            // The finalizer takes the same release routine as explicit disposal, so sites left
            // undisposed are still deleted when the object is collected.
            Dispose(false);
        }

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After explicit release nothing is left for the finalizer to free, so it is
            // suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                _Free_1_0();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private unsafe void _Free_1_0()
        {
            // The frame reference and the view pointer are only dropped here, not deleted.
            m_Frame = null;
            m_Native = null;

            if (m_NativeSite != null)
            {
                // The hook and delete both act on this copy; the field is nulled afterwards, so a
                // second Dispose skips this block instead of deleting the same address again.
                var nTempNativeSite = m_NativeSite;
                Module1._HclFrameProxy_HclPreviewSiteProxy_Finalizing(nTempNativeSite);
                Module1.delete(nTempNativeSite, 16u);
                m_NativeSite = null;
            }

            // Same pattern as the site block above, using the scroll site's hook and its size of 8
            // bytes.
            if (m_NativeViewScrollSite != null)
            {
                HclViewScrollSiteProxy* nTempNativeViewScrollSite = m_NativeViewScrollSite;
                Module1._HclFrameProxy_HclViewScrollSiteProxy_Finalizing(nTempNativeViewScrollSite);
                Module1.delete(nTempNativeViewScrollSite, 8u);
                m_NativeViewScrollSite = null;
            }
        }

        /// <summary>
        /// 获取架构.
        /// </summary>
        public HclFrameProxy GetFrame()
        {
            return m_Frame;
        }
    }

    /// <summary>
    /// Mutable holder of one scroll bar's range, page size, position and tracking position, passed
    /// to GetScrollInfo and SetScrollInfo of IHclViewScrollSiteCli.
    /// </summary>
    public class ScrollInfo
    {
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;

        // The default constructor
        public ScrollInfo()
        {
            // Every value starts at zero, which describes an empty range at position zero.
            nMin = 0;
            nMax = 0;
            nPage = 0;
            nPos = 0;
            nTrackPos = 0;
        }
    }


    public partial class HclViewProxy : IDisposable
    {
        /// <summary>
        /// Ownership matches the preview proxy: the view pointer is only cleared, while the site
        /// and the scroll site are finalized and deleted.
        /// </summary>
        private unsafe IHclView* m_Native;
        private unsafe HclViewSiteProxy* m_NativeSite;
        private unsafe HclViewScrollSiteProxy* m_NativeViewScrollSite;
        private HclFrameProxy m_Frame;

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                _Free_1_0();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private unsafe void _Free_1_0()
        {
            m_Frame = null;
            m_Native = null;

            if (m_NativeSite != null)
            {
                var nTempNativeSite = m_NativeSite;
                // Uses the view-site finalizing hook rather than the preview one, with the same
                // size of 16 bytes.
                Module1._HclFrameProxy_HclViewSiteProxy_Finalizing(nTempNativeSite);
                Module1.delete(nTempNativeSite, 16u);
                m_NativeSite = null;
            }

            if (m_NativeViewScrollSite != null)
            {
                var nTempNativeViewScrollSite = m_NativeViewScrollSite;
                Module1._HclFrameProxy_HclViewScrollSiteProxy_Finalizing(nTempNativeViewScrollSite);
                Module1.delete(nTempNativeViewScrollSite, 8u);
                m_NativeViewScrollSite = null;
            }
        }

        /// <summary>
        /// 取得滚动指针
        /// </summary>
        public unsafe IHclViewScroll* GetViewScroll()
        {
            // Hands out the owned scroll site reinterpreted as the IHclViewScroll interface. The
            // pointer becomes null once the proxy is released, so callers must not keep it past
            // Dispose.
            return (IHclViewScroll*)m_NativeViewScrollSite;
        }

        /// <summary>
        /// 取得架构
        /// </summary>
        public HclFrameProxy GetFrame()
        {
            return m_Frame;
        }
    }


    /// <summary>
    /// Tree node for a shape, made of an id, a selection flag and nested child nodes.
    /// </summary>
    public class HclShapeIdData : IDisposable
    {
        public uint shapeID;
        public bool IsSelected;
        /// <summary>
        /// The constructor does not create this list, so it stays null until assigned.
        /// </summary>
        public List<HclShapeIdData> child;
        public HclShapeIdData()
        {
            shapeID = 0;
        }

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                // The finalizer path calls a separate routine from the one used for explicit
                // disposal.
                _Free_1_1();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private void _Free_1_0()
        {
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private void _Free_1_1()
        {
        }
    }

    public partial class HclWSSelectObjectProxy : IDisposable
    {
        /// <summary>
        /// Owned native selection object, deleted with a size of 4 bytes on release.
        /// </summary>
        private unsafe IHclWSSelectObjectBase* m_EngineWSItem;
        /// <summary>
        /// Shared instance, created on the first GetInstance call.
        /// </summary>
        private static HclWSSelectObjectProxy s_Instance = null;

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                _Free_1_0();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private unsafe void _Free_1_0()
        {
            IHclWSSelectObjectBase* changeName = m_EngineWSItem;
            if (changeName != null)
            {
                // The field is nulled right after delete, so a repeated Dispose does not delete
                // the same object twice.
                Module1.delete(changeName, 4u);
                m_EngineWSItem = null;
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static HclWSSelectObjectProxy GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new HclWSSelectObjectProxy();
            }
            return s_Instance;
        }

        /// <summary>
        /// 获取工作空间选中项目的本机实例.
        /// </summary>
        /// <returns>对象选中项目的本机实例.</returns>
        private unsafe IHclWSSelectObjectBase* _GetEngineWSItem()
        {
            // Returns the stored pointer as is; it is null once the release routine has run.
            return m_EngineWSItem;
        }
    }
    public partial class HclWSUserCatalogProxy : IDisposable
    {
        /// <summary>
        /// Owned native catalog list, deleted with a size of 4 bytes on release.
        /// </summary>
        private unsafe IHclWSUserCatalogs* m_Native;
        private static HclWSUserCatalogProxy s_Instance = null;

        /// <summary>
        /// 明确释放.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放操作.
        /// </summary>
        /// <param name="isDispose">是否明确释放.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDispose)
        {
            if (isDispose)  //提供对象实例显式释放时的操作, 是否释放对象使用资源.
            {
                //可释放对象是实现了接口IDisposable的对象
                //释放对象资源
                _Free_1_0();
            }
            else            //保证在实例未能明确释放分配资源时对其分配资源进行释放.
            {
                _Free_1_0();
            }
        }

        /// <summary>
        /// 释放对象资源.
        /// </summary>
        private unsafe void _Free_1_0()
        {
            IHclWSUserCatalogs* catalogs = m_Native;
            if (catalogs != null)
            {
                // Deletes the catalog list, then clears the field so later releases skip it.
                Module1.delete(catalogs, 4u);
                m_Native = null;
            }
        }

        /// <summary>
        /// Same lazy creation as the selection proxy: the first call creates the instance and later
        /// calls return it.
        /// </summary>
        public static HclWSUserCatalogProxy GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new HclWSUserCatalogProxy();
            }
            return s_Instance;
        }
    }

}
