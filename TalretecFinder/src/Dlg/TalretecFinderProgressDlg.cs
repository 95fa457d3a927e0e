using System;
using System.Collections.Generic;
using System.ComponentModel;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace TalretecFinder.Dlg
{
    /// <summary>
    /// Indexes the folders of the list with progress. The native indexing thread posts its
    /// progress to the frame window, whose handler passes it on here (OnIndexerMessage). Cancel
    /// stops the thread; the dialog closes when the thread has ended.
    /// </summary>
    public sealed class TalretecFinderProgressDlg : Dialog
    {
        private Label curPathLabel;
        private Progress progress;
        private DialogButton cancelButton;
        private bool isStarted;
        private bool disposed;

        public TalretecFinderProgressDlg(Engine engine)
            : base(engine, "hncfinder_progress_dlg.xml")
        {
            this.Closing += new CancelEventHandler(Dialog_Closing);
        }

        /// <summary>
        /// Raised when indexing starts, so the view locks its inputs.
        /// </summary>
        public event Action ChangeToIndexing;

        /// <summary>
        /// Raised with this dialog when indexing has ended, finished or stopped.
        /// </summary>
        public event Action<object> ChangeToIndexingFinished;

        /// <summary>
        /// Raised after a finished indexing that a search was waiting for.
        /// </summary>
        public event Action ShowSearchData;

        /// <summary>
        /// True when the user stopped the indexing before it finished.
        /// </summary>
        public bool IsSuspended { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.Closing -= new CancelEventHandler(Dialog_Closing);
                if (TalretecFinderApp.Instance.ProgressDlg == this)
                {
                    TalretecFinderApp.Instance.ProgressDlg = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.curPathLabel = Find("IDC_CurPath", true) as Label;
            this.progress = Find("IDC_IndexProgress", true) as Progress;
            this.cancelButton = Find("IDC_Cancel", true) as DialogButton;

            if (this.progress != null)
            {
                this.progress.Min = 0;
                this.progress.Max = 1;
                this.progress.Cur = 0;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (this.isStarted)
            {
                return;
            }
            this.isStarted = true;

            // The thread posts to the frame window, which hands the messages to this dialog.
            TalretecFinderApp.Instance.ProgressDlg = this;
            ChangeToIndexing?.Invoke();

            List<string> folderDirList = TalretecFinderApp.RecentManager.GetIndexedFolderDirList() ?? new List<string>();
            IntPtr hwnd = TalretecFinderApp.Instance.FrameWindow.GetWindowHandle(true);
            if (!TalretecFinderApp.Instance.FinderManagerProxy.StartIndexThread(folderDirList, hwnd))
            {
                this.IsSuspended = true;
                Finish();
            }
        }

        protected override bool OnCheckValidateValue()
        {
            return MainPanel == null || base.OnCheckValidateValue();
        }

        /// <summary>
        /// While indexing, Cancel stops the thread; its end message closes the dialog.
        /// </summary>
        protected override void OnCancel()
        {
            if (TalretecFinderApp.Instance.FinderManagerProxy.IsIndexingState())
            {
                RequestStop();
                return;
            }

            base.OnCancel();
        }

        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            if (TalretecFinderApp.Instance.FinderManagerProxy.IsIndexingState())
            {
                RequestStop();
                e.Cancel = true;
            }
        }

        private void RequestStop()
        {
            this.IsSuspended = true;
            if (this.cancelButton != null)
            {
                this.cancelButton.IsEnabled = false;
            }
            TalretecFinderApp.Instance.FinderManagerProxy.StopIndexThread();
        }

        /// <summary>
        /// One of the indexer's Def.WM_* messages, as the frame window received it.
        /// </summary>
        public void OnIndexerMessage(int msg, IntPtr wParam)
        {
            switch (msg)
            {
                case Def.WM_PROGRESS_RANGE_SET:
                    if (this.progress != null)
                    {
                        this.progress.Max = Math.Max(1, wParam.ToInt32());
                    }
                    break;
                case Def.WM_PROGRESS_CHANGED:
                    if (this.progress != null)
                    {
                        this.progress.Cur = wParam.ToInt32();
                    }
                    break;
                case Def.WM_CURPATH_CHANGED:
                    if (this.curPathLabel != null)
                    {
                        this.curPathLabel.Caption = TalretecFinderApp.Instance.FinderManagerProxy.GetIndexingPath() ?? string.Empty;
                    }
                    break;
                case Def.WM_INDEXING_COMPLETED:
                    // wParam is 1 when every folder was indexed, 0 when the thread was stopped.
                    if (wParam == IntPtr.Zero)
                    {
                        this.IsSuspended = true;
                    }
                    Finish();
                    break;
            }
        }

        /// <summary>
        /// Closes, gives the view its inputs back and runs the search that waited for the index.
        /// </summary>
        private void Finish()
        {
            TalretecFinderApp.Instance.ProgressDlg = null;
            base.OnOK();

            ChangeToIndexingFinished?.Invoke(this);
            if (this.IsSuspended == false && TalretecFinderApp.Instance.View.IsSearching)
            {
                ShowSearchData?.Invoke();
            }
            else
            {
                TalretecFinderApp.Instance.View.IsSearching = false;
            }
        }
    }
}
