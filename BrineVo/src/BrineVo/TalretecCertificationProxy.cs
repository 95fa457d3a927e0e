/*
 * Owns a native certification object that is created in the constructor and deleted by
 * NativeDispose, and turns its results into managed types. CheckProductID maps the native integer
 * to CertifyProductType by position. The other checks turn any nonzero native result into true.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class TalretecCertificationProxy : IDisposable
    {
        /// <summary>
        /// Native results map to these members by order, from 0 for CERTIFI_PRODUCT_NULL to 6 for
        /// CERTIFI_PRODUCT_NETFFICE_EXPIRED; reordering or inserting members changes the mapping.
        /// </summary>
        public enum CertifyProductType
        {
            CERTIFI_PRODUCT_NULL,
            CERTIFI_PRODUCT_VALID,
            CERTIFI_PRODUCT_FAIL,
            CERTIFI_PRODUCT_TRIAL,
            CERTIFI_PRODUCT_NETFFICE_VALID,
            CERTIFI_PRODUCT_NETFFICE_FAIL,
            CERTIFI_PRODUCT_NETFFICE_EXPIRED,
        }

        unsafe TalretecCertification* m_Native;
        public unsafe TalretecCertificationProxy()
        {
            m_Native = TalretecCertification.CreateInstance();
        }
        
        unsafe void NativeDispose()
        {
            if (m_Native != null)
            {
                TalretecCertification* native = m_Native;
                TalretecCertification.Delete(native);
                m_Native = null;
            }
        }

        /// <summary>
        /// A missing or null argument counts as false, and the flag reaches native code as 1 or 0.
        /// A native result outside 0 to 6 is cast through as an unnamed enum value.
        /// </summary>
        public unsafe CertifyProductType CheckProductID([Optional] bool? bSkipCert)
        {
            if (bSkipCert.HasValue == false)
            {
                bSkipCert = false;
            }

            int bSkip = ((bool)bSkipCert) ? 1 : 0;
            return (CertifyProductType)m_Native->CheckProductID(bSkip);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ValidateProductID()
        {
            // Any nonzero native result, such as 2, becomes true.
            int result = (m_Native->ValidateProductID() != 0) ? 1 : 0;
            return result != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InvalidateProductID()
        {
            // The native call already returns a bool here, so converting it to 1 or 0 and back
            // just passes it on.
            int result = (m_Native->InvalidateProductID()) ? 1 : 0;
            return result != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsTrialProduct()
        {
            int result = (m_Native->IsTrialProduct() != 0) ? 1 : 0;
            return result != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsNetfficeFreemiumUser()
        {
            int result = (m_Native->IsNetfficeFreemiumUser() != 0) ? 1 : 0;
            return result != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsNetfficeProduct()
        {
            int result = (m_Native->IsNetfficeProduct() != 0) ? 1 : 0;
            return result != 0;
        }

        public unsafe int GetTransactionType()
        {
            return m_Native->GetTransactionType();
        }

        /// <summary>
        /// Deletes the native object whether disposing is true or false; NativeDispose nulls the
        /// pointer, so a second Dispose deletes nothing.
        /// </summary>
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
