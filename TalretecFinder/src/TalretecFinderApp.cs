using System;
using Talretec.Controls.Views;
using TalretecFinder.Dlg;

namespace TalretecFinder
{
    /// <summary>
    /// The frame window's messages: a second launch's open request and the native indexer's
    /// Def.WM_* messages.
    /// </summary>
    partial class TalretecFinderApp
    {
        /// <summary>
        /// The progress dialog of the indexing that runs; null when none does.
        /// </summary>
        public TalretecFinderProgressDlg ProgressDlg { get; set; }

        private void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg == TalretecFinderAppMain.UM_FILE_OPEN)
            {
                // The parameter is the second launch's thread ID, or zero when it passed nothing.
                this.OpenFromOtherInstance(e.IParam.ToInt64());
                e.Handled = true;
                return;
            }

            switch (e.Msg)
            {
                case Def.WM_PROGRESS_RANGE_SET:
                case Def.WM_PROGRESS_CHANGED:
                case Def.WM_CURPATH_CHANGED:
                case Def.WM_INDEXING_COMPLETED:
                    if (this.ProgressDlg != null)
                    {
                        this.ProgressDlg.OnIndexerMessage(e.Msg, e.WParam);
                    }
                    e.Handled = true;
                    break;
                case Def.WM_COUNTRESULT_COMPLETED:
                    // The search's lists are full: the status shows the count of the tab in view.
                    if (this.View != null && this.View.IsSearched && this.View.CurListView != null)
                    {
                        this.View.UpdateStatus(string.Format(StringManager.GetString("IDS_StatusComplete"),
                            string.Format("{0:n0}", this.View.CurListView.RowCount)));
                    }
                    e.Handled = true;
                    break;
            }
        }
    }
}
