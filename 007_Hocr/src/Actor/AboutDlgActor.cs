/*
 * Shows the About dialog modally, disposes it on close, and always returns true, so the framework
 * update follows.
 */
using Talretec.Controls;
using Hocr.Dlg;

namespace Hocr.Actor
{
    class AboutDlgActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            using (AboutDlg dlg = new AboutDlg(HocrApp.ControlEngine))
            {
                dlg.ShowDialog();
            }

            return true;
        }
    }
}
