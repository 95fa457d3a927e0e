/*
 * Shows the web Q&A dialog modally and always returns true whatever the dialog's outcome.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

namespace Hwp.Actor
{
    class WebQnADlgActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            new WebQnADlg(HwpApp.ControlEngine).ShowDialog();
            return true;
        }
    }
}
