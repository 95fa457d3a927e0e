/*
 * Owns a 4-byte native table auto-fill helper. The constructor constructs it, Dispose or the
 * finalizer destructs and frees it, and LoadData forwards to it in between.
 */
using System;

namespace BrineVo
{
    public class TableAutoFillDlgProxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.TableAutoFillUtil* m_Native;

        public unsafe TableAutoFillDlgProxy()
        {
            TalretecOfficeUtil.TableAutoFillUtil* memory = (TalretecOfficeUtil.TableAutoFillUtil*)NativeMethods.@new(4u);
            TalretecOfficeUtil.TableAutoFillUtil* created = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    created = NativeMethods.TableAutoFillUtil_Construct(memory);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // Freed only if TableAutoFillUtil_Construct threw; a null allocation leaves
                    // m_Native null instead.
                    NativeMethods.delete(memory, 4u);
                }
            }
            m_Native = created;
        }

        ~TableAutoFillDlgProxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.TableAutoFillUtil* util = m_Native;
            if (util != null)
            {
                NativeMethods.TableAutoFillUtil_Destruct(util);
                NativeMethods.delete(util, 4u);
                // Clearing the field makes a later Dispose skip the release.
                m_Native = null;
            }
        }

        public unsafe bool LoadData()
        {
            // There is no null check, so after Dispose, or after a null allocation, the native
            // call receives a null pointer.
            return NativeMethods.TableAutoFillUtil_LoadData(m_Native);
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
