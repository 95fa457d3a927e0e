using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Base of the dialogs that edit a parameter set. The caller puts the set in Set before the
    /// dialog is shown and reads it back after OK; the dialog owns the set it holds and disposes
    /// it with itself, so a caller that keeps the set clears Set first.
    /// </summary>
    public class ParameterSetDlg : Dialog
    {
        private TalretecParameterSet set;
        private bool disposed;

        /// <summary>
        /// The layout is the named file of the dialog file map (UxXml\&lt;theme&gt;\Common\Dlg for
        /// the common dialogs, UxXml\&lt;theme&gt;\&lt;app&gt;\Dlg for an app's own).
        /// </summary>
        public ParameterSetDlg(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// For dialogs that also need the frame engine (frames, command manager); the dialog runs
        /// on the frame engine's control engine.
        /// </summary>
        public ParameterSetDlg(FrameEngine frameEngine, string uxXmlFile)
            : base(frameEngine.ControlEngine, uxXmlFile)
        {
            FrameEngine = frameEngine;
        }

        /// <summary>
        /// The frame engine given to the constructor; null for dialogs made from an engine only.
        /// </summary>
        protected FrameEngine FrameEngine { get; private set; }

        /// <summary>
        /// The dialog's parameter set. Setting a new set does not dispose the old one: the one
        /// who set it decides.
        /// </summary>
        public TalretecParameterSet Set
        {
            get { return set; }
            set { set = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed || IsCacheable)
            {
                base.Dispose(disposing);
                return;
            }
            if (disposing && set != null)
            {
                set.Dispose();
                set = null;
            }
            FrameEngine = null;
            disposed = true;
            base.Dispose(disposing);
        }
    }
}
