/*
 * Wraps a native translator session object that is created lazily. The constructor does nothing,
 * and every method reaches the native object through GetNative, which creates it on first use.
 * Boolean results turn any nonzero native value into true, and string results are converted from
 * native strings. Dispose deletes the object and clears the pointer, so a later call creates a
 * fresh one.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class TalretecTranslatorSessionUIProxy : IDisposable
    {
        unsafe TalretecTranslatorSessionUI* m_pNative;

        public TalretecTranslatorSessionUIProxy()
        {
        }
        
        /// <summary>
        /// Does nothing if no method has run yet, since the object is only created on demand.
        /// </summary>
        unsafe void NativeDispose()
        {
            if (m_pNative != null)
            {
                TalretecTranslatorSessionUI* native = m_pNative;
                TalretecTranslatorSessionUI.Delete(native);
                m_pNative = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Login()
        {
            // Any nonzero native result becomes true; the other boolean methods follow the same
            // pattern.
            int result = (GetNative()->Login() != 0) ? 1 : 0;
            return (result != 0);
        }

        public unsafe void Logout()
        {
            GetNative()->Logout();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsLogined()
        {
            int result = (GetNative()->IsLogined() != 0) ? 1 : 0;
            return (result != 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckValidSession()
        {
            int result = (GetNative()->CheckValidSession() != 0) ? 1 : 0;
            return (result != 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UpdateSession()
        {
            int result = (GetNative()->UpdateSession() != 0) ? 1 : 0;
            return (result != 0);
        }

        public unsafe string GetLoginUserId()
        {
            return AlbeNia.MarshalUtil.ToNetString(GetNative()->GetLoginUserId());
        }

        public unsafe string GetUserPaymentUrl()
        {
            return AlbeNia.MarshalUtil.ToNetString(GetNative()->GetUserPaymentUrl());
        }

        public unsafe string GetUserInfoUrl()
        {
            return AlbeNia.MarshalUtil.ToNetString(GetNative()->GetUserInfoUrl());
        }

        public unsafe string GetExpertTranslationUrl()
        {
            return AlbeNia.MarshalUtil.ToNetString(GetNative()->GetExpertTranslationUrl());
        }

        /// <summary>
        /// Creates the native object on the first call and returns the same pointer afterwards,
        /// until NativeDispose clears it.
        /// </summary>
        unsafe TalretecTranslatorSessionUI* GetNative()
        {
            if (m_pNative == null)
            {
                m_pNative = TalretecTranslatorSessionUI.Create();
            }
            return m_pNative;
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
