/*
 * Wraps the native certification vendor helper returned by its factory getter and forwards abort,
 * the network and license checks, and the response code as ints. Dispose deletes the native object
 * through NativeDispose whether or not disposing is set, and clears the pointer so a repeated
 * Dispose deletes nothing.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class TalretecCertificationVendorUtilProxy : IDisposable
    {
        unsafe TalretecCertificationVendorUtil* m_Native;

        public unsafe TalretecCertificationVendorUtilProxy()
        {
            m_Native = TalretecCertificationVendorUtil.GetCertificationVendorUtil();
        }

        unsafe void NativeDispose()
        {
            if (m_Native != null)
            {
                TalretecCertificationVendorUtil* native = m_Native;
                TalretecCertificationVendorUtil.Delete(native);
                m_Native = null;
            }
        }

        public unsafe void Abort()
        {
            m_Native->Abort();
        }

        public unsafe int CheckNetworkState()
        {
            // The native network and license results are cast to int; what each value means is
            // defined on the native side.
            return (int)m_Native->CheckNetworkState();
        }

        public unsafe int CheckLicense()
        {
            return (int)m_Native->CheckLicense();
        }

        public unsafe int GetResponseCode()
        {
            return m_Native->GetResponseCode();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            NativeDispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
