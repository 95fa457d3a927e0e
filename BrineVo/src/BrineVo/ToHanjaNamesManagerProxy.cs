/*
 * Owns a native ToHanjaNamesManager created by a factory in the constructor. Open, Close and
 * IsOpened forward to it, and Dispose or the finalizer destructs it and deletes it as a 4-byte
 * block.
 */
using System;

namespace BrineVo
{
    public class ToHanjaNamesManagerProxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.ToHanjaNamesManager* m_Native;

        public unsafe ToHanjaNamesManagerProxy()
        {
            m_Native = NativeMethods.ToHanjaNamesManager_Create();
        }

        ~ToHanjaNamesManagerProxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.ToHanjaNamesManager* manager = m_Native;
            if (manager != null)
            {
                NativeMethods.ToHanjaNamesManager_Destruct(manager);
                NativeMethods.delete(manager, 4u);
                // The cleared field lets repeated Dispose calls skip the release.
                m_Native = null;
            }
        }

        public unsafe bool Open()
        {
            // Open passes fixed arguments each time; none of these methods checks m_Native, so
            // after Dispose they pass null.
            return NativeMethods.ToHanjaNamesManager_Open(m_Native, 0, true);
        }

        public unsafe void Close()
        {
            NativeMethods.ToHanjaNamesManager_Close(m_Native);
        }

        public unsafe bool IsOpened()
        {
            return NativeMethods.ToHanjaNamesManager_IsOpened(m_Native);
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
