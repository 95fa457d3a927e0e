/*
 * Owns a native property container and exposes its attribute items through a lazily built
 * HslAxAttrItems wrapper. The first GetCount or GetProperty call creates that wrapper from the
 * container's item list, and later calls reuse it. Release first disposes the wrapper, which only
 * forgets its pointer. It then tells the container to clear its items and deletes it. Once
 * released, the count and property accessors return 0 or null.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public class HslAxObjectPropertyContainer : IDisposable
    {
        public unsafe HslAxObjectPropertyContainer(CHslAxPropertyContainer *native)
        {
                 m_Native = native; 
                 m_AttrItems = null; 
        }

        /// <summary>
        /// Managed path: drop the cached wrapper first so it no longer refers into the item list,
        /// then delete the native container.
        /// </summary>
        private void Destroy()
        {
            HslAxAttrItems attrItems = this.m_AttrItems;
            if (attrItems != null)
            {
                attrItems.Dispose();
                this.m_AttrItems = null;
            }
            this.ReleaseNative();
        }

        private unsafe void ReleaseNative()
        {
            CHslAxPropertyContainer *axPropertyContainerNativePtr = this.m_Native;
            if (axPropertyContainerNativePtr != null)
            {
                CHslAxPropertyContainer *caxPropertyContainerNativePtr = axPropertyContainerNativePtr;
                // The native items are cleared before the container is deleted, and m_Native is
                // nulled afterwards so a second call does nothing.
                caxPropertyContainerNativePtr->ClearAxAttrItems();
                Delete.Call((byte *)caxPropertyContainerNativePtr);
                this.m_Native = null;
            }
        }
        
        public unsafe int GetCount()
        {
            if (this.m_Native == null)
            {
                return 0;
            }
            // If GetAttrItems returned null, the wrapper still exists but reports 0 and returns
            // null for every lookup.
            if (this.m_AttrItems == null)
            {
                this.InitAttrItems();
            }
            return this.m_AttrItems.GetCount();
        }
        
        public unsafe HslAxAttrItem GetProperty(
          string attrItemName)
        {
            if (this.m_Native == null)
            {
                return null;
            }
            if (this.m_AttrItems == null)
            {
                this.InitAttrItems();
            }
            return this.m_AttrItems.GetData(attrItemName);
        }

        public unsafe HslAxAttrItem GetProperty(
          int index)
        {
            if (this.m_Native == null)
            {
                return null;
            }
            if (this.m_AttrItems == null)
            {
                this.InitAttrItems();
            }
            return this.m_AttrItems.GetData(index);
        }
        
        /// <summary>
        /// Always returns an empty string and reads no native data.
        /// </summary>
        public string GetAttrBaseName()
        {
            return "";
        }
        
        private unsafe void InitAttrItems()
        {
            CHslAxPropertyContainer *axPropertyContainerNativePtr = this.m_Native;
            if (axPropertyContainerNativePtr != null)
            {
                this.m_AttrItems = new HslAxAttrItems(axPropertyContainerNativePtr->GetAttrItems());
            }
        }

        private unsafe CHslAxPropertyContainer *GetNative()
        {
            return this.m_Native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false, the managed wrapper is left alone and only the native
            // container is released.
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
        private unsafe CHslAxPropertyContainer *m_Native;
        private HslAxAttrItems m_AttrItems;
    }
}
