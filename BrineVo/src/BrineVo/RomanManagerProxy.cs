/*
 * Owns a native CTalretecRomanManager created by a factory in the constructor. Dispose or the
 * finalizer destructs it and then deletes it as a 4-byte block.
 */
using System;

namespace BrineVo
{
    public class RomanManagerProxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.Dictionary.CTalretecRomanManager* m_Native;

        public unsafe RomanManagerProxy()
        {
            m_Native = NativeMethods.RomanManager_Create();
        }

        ~RomanManagerProxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.Dictionary.CTalretecRomanManager* manager = m_Native;
            if (manager != null)
            {
                NativeMethods.RomanManager_Destruct(manager);
                NativeMethods.delete(manager, 4u);
                // Nulling the field makes repeated Dispose calls skip the release.
                m_Native = null;
            }
        }

        public unsafe bool IsSpellerDll()
        {
            return NativeMethods.RomanManager_IsSpellerDll(m_Native);
        }

        /// <summary>
        /// Close leaves the object allocated, and only Dispose frees it; after Dispose, both this
        /// method and IsSpellerDll pass a null pointer.
        /// </summary>
        public unsafe void Close()
        {
            NativeMethods.RomanManager_Close(m_Native);
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
