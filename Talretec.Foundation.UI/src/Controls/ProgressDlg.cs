/*
 * Runs a long job, supplied by an IProgressEngineSite, on a BackgroundWorker while a modal
 * progress window is shown. When Value is set to an in-range value while the dialog is not shown,
 * Show starts the worker on the site's Run and then blocks in ShowDialog. When the worker
 * finishes, RunWorkerCompleted calls Complete on success, sets DialogResult to end the modal loop
 * and records Result. The cancel button leads through impl_Canceled to CancelAsync and the site's
 * Cancel. The worker and the site are released after completion or Close.
 */
namespace Talretec.Controls
{
    using System;
    using System.ComponentModel;
    using Native;

    public sealed class ProgressDlg : IDisposable
    {
        #region Field

        private ProgressDlgImpl impl;
        private IProgressEngineSite progressEngineSite;
        BackgroundWorker worker;
        #endregion

        #region Constructors

        public ProgressDlg(Engine engine, int id, double val, IProgressEngineSite progressEngineSite, bool isDelayShow = false)
        {
            this.Engine = engine;
            impl = new ProgressDlgImpl(this.Engine, isDelayShow);

            // 사용자 취소를 사용한다면, 
            // HasCancel 속성을 설정하고 ....
            if (progressEngineSite != null && progressEngineSite.IsSupportCancel()) {
                // IsSupportCancel is asked here to show the cancel button and hook Canceled, and
                // it is asked again in Show to let the worker accept CancelAsync.
                impl.HasCancel = true;
                impl.Canceled += new System.Windows.RoutedEventHandler(impl_Canceled);
            }

            // Id is held at -1 while Value is first set, because the Value setter calls Show only
            // when Id is not -1. Without this, the initial value would start the worker before
            // progressEngineSite is assigned below.
            Id = -1;
            IsShow = false;
            Value = val;
            Result = false;
            Id = id;
            this.progressEngineSite = progressEngineSite;
            TryCanceled = false;
        }

        #endregion

        #region IDisposable 멤버


        public void Dispose()
        {
            Dispose(true);
        }

        bool disposed;

        /// <summary>
        /// Close and RunWorkerCompleted may already have disposed and nulled the worker and the
        /// site, so the null checks skip them here.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing) {
                // Managed 
                UnregisterEvent();
                Engine = null;

                if (worker != null) {
                    worker.Dispose();
                    worker = null;
                }

                if (progressEngineSite != null) {
                    progressEngineSite.Dispose();
                    progressEngineSite = null;
                }

                if (impl != null) {
                    impl.Dispose();
                    impl = null;
                }
            }
            disposed = true;
        }

        #endregion

        private void UnregisterEvent()
        {
            if (worker != null) {
                worker.DoWork -= new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            }

            if (impl != null) {
                impl.Canceled -= new System.Windows.RoutedEventHandler(impl_Canceled);
            }
        }


        /// <summary>
        /// CancelAsync only sets CancellationPending and does not interrupt the site's Run, so
        /// worker_DoWork checks the flag after Run returns. TryCanceled stops Show from opening the
        /// dialog again once it has been closed.
        /// </summary>
        private void impl_Canceled(object sender, System.Windows.RoutedEventArgs e)
        {
            if (worker.WorkerSupportsCancellation) {
                worker.CancelAsync();
                impl.HasCancel = false;

                TryCanceled = true;

                progressEngineSite.Cancel();
            }
        }

        void Show()
        {
            if (TryCanceled && IsShow == false) {
                return;
            }

            worker = new BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);


            // 사용자 취소를 사용한다면,
            // WorkerSupportsCancellation 속성을 설정한다.;
            if (progressEngineSite != null) {
                if (progressEngineSite.IsSupportCancel()) {
                    worker.WorkerSupportsCancellation = true;
                }
            }

            if (worker.IsBusy == false) {
                worker.RunWorkerAsync();
            }

            // IsShow is set before the modal loop so RunWorkerCompleted knows to end it. Invoke is
            // synchronous and ShowDialog is modal, so Show, and the Value setter that called it,
            // return only after the window closes.
            IsShow = true;
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(delegate () {
                if (impl.Visibility != System.Windows.Visibility.Visible) {
                    impl.ShowDialog();
                }
            }));
        }

        /// <summary>
        /// Handlers are detached before the worker is disposed, so a worker that is still running
        /// no longer reaches worker_RunWorkerCompleted.
        /// </summary>
        void Close()
        {
            IsShow = false;
            impl.Close();
            impl.HasCancel = false;


            if (worker != null) {
                worker.DoWork -= new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.Dispose();
                worker = null;
            }

            if (progressEngineSite != null) {
                progressEngineSite.Dispose();
                progressEngineSite = null;
            }
        }

        #region Event handler

        /// <summary>
        /// Runs on a thread-pool thread. Setting e.Cancel makes the completion handler see
        /// Cancelled, so it skips Complete and Result.
        /// </summary>
        void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = progressEngineSite.Run();

            if (worker != null) {
                if (worker.CancellationPending == true) {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Reading e.Result after a cancel or an error would throw, and the same condition that
        /// guards Complete prevents that. For example, a cancel during Run gives Cancelled true, so
        /// Complete is skipped, DialogResult becomes false and Result stays false.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (progressEngineSite != null) {
                if (e.Cancelled == false && e.Error == null) {
                    progressEngineSite.Complete((IntPtr)e.Result);
                }

                // Only a shown dialog has a modal loop to end. Invoke waits until the UI thread
                // has applied DialogResult before the cleanup below runs.
                if (this.IsShow) {
                    System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(delegate () {
                        if (this.Impl != null) {
                            // Setting DialogResult closes the modal window and ends ShowDialog;
                            // true means the job finished, false means it was cancelled or failed.
                            this.Impl.DialogResult = !e.Cancelled && e.Error == null;
                        }
                    }));
                }

                if (e.Cancelled == false && e.Error == null) {
                    Result = true;
                }
            }


            if (worker != null) {
                worker.DoWork -= new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.Dispose();
                worker = null;
            }

            if (progressEngineSite != null) {
                progressEngineSite.Dispose();
                progressEngineSite = null;
            }
        }


        #endregion

        #region Properties

        Engine Engine { get; set; }
        public System.Windows.Window Impl { get { return impl; } }

        public int Id { get; private set; }

        /// <summary>
        /// Reads go straight to impl, while writes are queued on impl's dispatcher and return at
        /// once. The null check covers a Dispose that releases impl before the queued write runs.
        /// Title follows the same pattern.
        /// </summary>
        public string Message
        {
            get {
                return impl.Message;
            }
            set {
                impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                    if (impl != null) {
                        impl.Message = value;
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        public string Title
        {
            get {
                return impl.Title;
            }

            set {
                impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                    if (impl != null) {
                        impl.Title = value;
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Value is treated as a percentage, with special cases. A value below -1 resets the bar to
        /// 0 and closes the dialog, and a value above 100 shows 100, closes the dialog and sets
        /// Result. Exactly -1 is passed on unchanged, and any other value, including a fraction
        /// between -1 and 0, is shown as is. For example, 150 closes the dialog with Result true,
        /// while -2 closes it and leaves Result unchanged.
        /// </summary>
        public double Value
        {
            get {
                return impl.Value;
            }
            set {
                if (value < -1) {
                    impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                        if (impl != null) {
                            impl.Value = 0;

                            Close();
                        }
                    }), System.Windows.Threading.DispatcherPriority.Send);

                    return;
                }

                if (value == -1) {
                    impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                        if (impl != null) {
                            impl.Value = -1;
                        }
                    }), System.Windows.Threading.DispatcherPriority.Send);

                    if (IsShow == false && Id != -1) {
                        Show();
                    }
                } else if (100 < value) {
                    impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                        if (impl != null) {
                            impl.Value = 100;
                            Close();

                            // Result is set inside the queued call, after Close, so it is not yet
                            // true when the setter returns.
                            Result = true;
                        }
                    }), System.Windows.Threading.DispatcherPriority.Send);

                } else {
                    impl.Dispatcher.BeginInvoke(new System.Action(delegate () {
                        if (impl != null) {
                            impl.Value = value;
                        }
                    }), System.Windows.Threading.DispatcherPriority.Send);

                    if (IsShow == false && Id != -1) {
                        Show();
                    }
                }
            }
        }

        /// <summary>
        /// IsShow is true from Show until Close. TryCanceled stays true once the user has
        /// cancelled.
        /// </summary>
        bool IsShow { get; set; }
        public bool Result { get; private set; }
        bool TryCanceled { get; set; }

        #endregion

        /// <summary>
        /// 프로그레스 다이얼로그와 연동하여 거대한 작업을 시킬때 사용하는 인터페이스.
        /// </summary>
        public interface IProgressEngineSite : System.IDisposable
        {
            #region Properties
            /// <summary>
            /// ProgressDlg itself never reads or sets the site's Id.
            /// </summary>
            int Id { get; set; }
            #endregion

            /// <summary>
            /// IsSupportCancel decides both the cancel button and WorkerSupportsCancellation. Run
            /// is called on the worker thread, and Complete receives Run's return value only after
            /// a run that was neither cancelled nor failed. Cancel comes from the cancel button
            /// handler, and ProgressDlg disposes the site when the job ends or the dialog closes.
            /// </summary>
            bool IsSupportCancel();
            void Cancel();

            IntPtr Run();
            void Complete(IntPtr param);
        }
    }

}
