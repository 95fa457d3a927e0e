/*
 * Owns a sub-view pointer and its site pointer. Dispose and the finalizer both call Release,
 * whatever disposing says, and Dispose suppresses finalization so the finalizer does not call
 * Release again afterwards.
 */
using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
    // CHwpSubView의 Wrapping Class
    public partial class HwpSubViewCli : IDisposable
    {
        // CHwpSubView* 객체를 가짐.
        unsafe private IHwpSubView* m_pSubView;
        // CHwpSubViewSite* 객체를 가짐.
        unsafe private CHwpSubViewSite* m_pSubViewSite;

        ~HwpSubViewCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(Boolean disposing)
        {
            if (true == disposing)
            {
                Release();
            }
            else
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
