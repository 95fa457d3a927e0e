using System;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The managed side of a native engine's progress site (Talretec::IProgressEngineSite*) for
    /// the framework's ProgressDlg. The engine does its job itself and drives the dialog through
    /// ProgressDlg updates of the dialog's id (a value above 100 closes it); the site's Run hands
    /// the native pointer to Complete as the job's result. The native site is not owned here.
    /// </summary>
    internal sealed class NativeProgressEngineSite : ProgressDlg.IProgressEngineSite
    {
        private IntPtr nativeSite;

        public NativeProgressEngineSite(IntPtr nativeSite)
        {
            this.nativeSite = nativeSite;
        }

        public int Id { get; set; }

        /// <summary>
        /// The dialog offers no cancel button: a native job stops only by itself.
        /// </summary>
        public bool IsSupportCancel()
        {
            return false;
        }

        /// <summary>
        /// Not reached, since IsSupportCancel is false; a cancel request forgets the site.
        /// </summary>
        public void Cancel()
        {
            this.nativeSite = IntPtr.Zero;
        }

        public IntPtr Run()
        {
            return this.nativeSite;
        }

        /// <summary>
        /// The job ended: the site is released, the engine keeps the native object.
        /// </summary>
        public void Complete(IntPtr param)
        {
            this.nativeSite = IntPtr.Zero;
        }

        public void Dispose()
        {
            this.nativeSite = IntPtr.Zero;
        }
    }
}
