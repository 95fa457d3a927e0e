/*
 * Owns a native ToHanjaManager obtained from a factory, which Dispose or the finalizer destructs
 * and then frees with a 28-byte delete. Open, Close, IsOpened and UpdateUserDic work on that
 * object. IsKsHanja and GetOutcastKsHanja are static native calls that do not use it.
 */
using System;

namespace BrineVo
{
    public class ToHanjaManagerProxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.ToHanjaManager* m_Native;

        public unsafe ToHanjaManagerProxy()
        {
            m_Native = NativeMethods.ToHanjaManager_Create();
        }

        ~ToHanjaManagerProxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.ToHanjaManager* manager = m_Native;
            if (manager != null)
            {
                NativeMethods.ToHanjaManager_Destruct(manager);
                NativeMethods.delete(manager, 28u);
                m_Native = null;
            }
        }

        public unsafe bool Open()
        {
            // Open passes the same fixed arguments on every call.
            return NativeMethods.ToHanjaManager_Open(m_Native, 0, 0, false, true);
        }

        /// <summary>
        /// Close does not free the object; only Dispose does.
        /// </summary>
        public unsafe void Close()
        {
            NativeMethods.ToHanjaManager_Close(m_Native);
        }

        public unsafe bool IsOpened()
        {
            return NativeMethods.ToHanjaManager_IsOpened(m_Native);
        }

        public unsafe void UpdateUserDic()
        {
            NativeMethods.ToHanjaManager_UpdateUserDic(m_Native);
        }

        public bool IsKsHanja(ushort hanja)
        {
            // Usable after Dispose, since no instance pointer is involved.
            return NativeMethods.ToHanjaManager_IsKsHanja(hanja);
        }

        public ushort GetOutcastKsHanja()
        {
            return NativeMethods.ToHanjaManager_GetOutcastKsHanja();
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
