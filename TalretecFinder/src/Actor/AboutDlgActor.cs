/*
 * Runs the about dialog modally, disposing it afterwards.
 */
using TalretecFinder.Dlg;
using System.Windows.Forms;

namespace TalretecFinder.Actor
{
    class AboutDlgActor : TalretecFinderActor
    {
        #region Methods

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            AboutDlg dlg = new AboutDlg(TalretecFinderApp.ControlEngine);
            dlg.ShowDialog();
            // Modal forms stay undisposed after closing, so release it here.
            dlg.Dispose();

            return true;
        }

        #endregion
    }
}
