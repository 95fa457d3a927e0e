/*
 * Shows the usage-data consent dialog from its XML layout and, once it opens, wires its "More"
 * button to open a second, modal dialog owned by this one. The answer itself is carried only by
 * how the dialog closes.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks whether usage data may be collected and sent. OK (agree) closes with true, Cancel
    /// (decline) with false; the caller stores the answer. "More" shows what is collected.
    /// </summary>
    public class UsabilityDataDlg : Dialog
    {
        private Button moreViewButton;
        private bool disposed;

        public UsabilityDataDlg(Engine engine)
            : base(engine, "common_usability_data_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (moreViewButton != null)
                {
                    moreViewButton.Commanding -= new EventHandler(moreViewButton_Commanding);
                    moreViewButton = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The button is found and hooked only once, so a repeated OnInitDialog does not attach
            // the handler twice.
            if (moreViewButton == null)
            {
                moreViewButton = Find("IDC_MoreView") as Button;
                if (moreViewButton != null)
                {
                    moreViewButton.Commanding += new EventHandler(moreViewButton_Commanding);
                }
            }
        }

        private void moreViewButton_Commanding(object sender, EventArgs e)
        {
            // Each click builds, shows modally and then disposes a fresh MoreViewDlg, with this
            // dialog as its owner.
            MoreViewDlg dlg = new MoreViewDlg(Engine);
            dlg.SetOwner(this);
            dlg.ShowDialog();
            dlg.Dispose();
        }
    }
}
