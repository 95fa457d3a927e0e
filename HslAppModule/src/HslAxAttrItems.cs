/*
 * Wraps a native attribute item collection and hands out managed HslAxAttrItem wrappers for its
 * entries. The collection pointer is not owned: disposal only clears it. The native collection
 * must therefore stay valid while this object, and any items it returned, are in use.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public partial class HslAxAttrItems : IDisposable
    {

        public unsafe HslAxAttrItems(CHslAxAttrItems *native) { m_Native = native; }

        private unsafe void Destroy()
        {  
            if (m_Native != null)
            {
               this.m_Native = null;
            }
        }

        private unsafe void ReleaseNative()
        {
            if (this.m_Native != null)
            {
                this.m_Native = null;
            }
        }
        
        /// <summary>
        /// A null collection counts as empty, so a caller looping from 0 to GetCount minus 1 does
        /// nothing.
        /// </summary>
        public unsafe int GetCount()
        {
            CHslAxAttrItems *axAttrItemsNativePtr = this.m_Native;
            if (axAttrItemsNativePtr == null)
            {
                return 0;
            }
            return axAttrItemsNativePtr->GetCount();
        }

        /// <summary>
        /// Creates a new wrapper on every call, so two calls with the same index give distinct
        /// objects around the same native record. Returns null when no collection is wrapped or the
        /// native lookup returns null. Any range check on index is left to GetAxAttrItem.
        /// </summary>
        public unsafe HslAxAttrItem GetData(int index)
        {
            tagAX_ATTR_ITEM *item;
            CHslAxAttrItems *axAttrItemsNativePtr = this.m_Native;
            if (axAttrItemsNativePtr == null)
            {
                return null;
            }
            item = axAttrItemsNativePtr->GetAxAttrItem(index);
            if (item == null)
            {
                return null;
            }
            return new HslAxAttrItem(item);
        }

        public unsafe CHslAxAttrItems *GetNative()
        {
            return this.m_Native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
            else
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private unsafe CHslAxAttrItems *m_Native;
    }
}
