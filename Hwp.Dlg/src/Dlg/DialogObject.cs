using System;

using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// Base of the helpers of a page-based dialog (controls, control groups, event manager,
    /// binder, dialog settings): each works on the dialog it was made for, and drops it when
    /// disposed.
    /// </summary>
    public abstract class DialogObject : IDisposable
    {
        protected DialogObject(Dialog dialog)
        {
            Dialog = dialog;
        }

        /// <summary>
        /// The dialog whose controls and parameter set this object works on.
        /// </summary>
        public Dialog Dialog { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Dialog = null;
        }
    }
}
