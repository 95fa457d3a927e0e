/*
 * Owns one native CValidateSN90 object for the proxy's lifetime: the constructor allocates and
 * constructs it, and Dispose or the finalizer destructs and frees it at most once through
 * ReleaseNative.
 */
using System;

namespace BrineVo
{
    public class CValidateSN90Proxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.CValidateSN90* m_Native;

        public unsafe CValidateSN90Proxy()
        {
            // A 1-byte block is requested and later freed with the same size; if allocation yields
            // null, no constructor runs and the proxy keeps a null pointer.
            TalretecOfficeUtil.CValidateSN90* memory = (TalretecOfficeUtil.CValidateSN90*)NativeMethods.@new(1u);
            TalretecOfficeUtil.CValidateSN90* created = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    created = NativeMethods.CValidateSN90_Construct(memory);
                }
                constructed = true;
            }
            finally
            {
                // constructed is still false only when CValidateSN90_Construct threw, so the raw
                // block is freed before the exception leaves the constructor.
                if (!constructed)
                {
                    NativeMethods.delete(memory, 1u);
                }
            }
            m_Native = created;
        }

        ~CValidateSN90Proxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.CValidateSN90* validator = m_Native;
            if (validator != null)
            {
                NativeMethods.CValidateSN90_Destruct(validator);
                NativeMethods.delete(validator, 1u);
                // Clearing the field makes a second Dispose call skip the release.
                m_Native = null;
            }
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
