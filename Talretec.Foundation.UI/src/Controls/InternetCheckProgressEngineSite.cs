/*
 * Checks whether a URL can be reached while a progress dialog is shown, and records the outcome in
 * EnableWebResult. ProgressDlg calls Run on its worker thread, and Run calls WinINet's
 * InternetCheckConnection. When that check fails, or when the user cancels, the site asks
 * Engine.Framework.ProgressDlgUsingKey to close the dialog with -2. A single lock guards the
 * cancel and disposed flags, and Run skips its close request once either flag is set.
 */
namespace Talretec.Controls
{
    using System;
    using Controls.Native;    // NativeMethods

    // 인터넷 프로그래스다이얼로그 대리자.
    // generic Engine Framework 에 사용되는 컴포넌트.
    // 사용자 취소를 사용할 수 있다.
    class InternetCheckProgressEngineSite : ProgressDlg.IProgressEngineSite
    {
        #region Field

        /// <summary>
        /// Guards isCanceled and disposed. Run holds it across its flag check and close request, so
        /// Dispose cannot clear Engine in between, because Dispose takes the same lock to do that.
        /// </summary>
        object thisLock = new object();
        #endregion

        public InternetCheckProgressEngineSite(Engine engine, string url, string message, string title)
        {
            this.Engine = engine;

            Url = url;

            Message = message;
            Title = title;

            // Starts as Success, and only Cancel and a failed check in Run change it, so a
            // reachable URL leaves it at Success.
            EnableWebResult = EnableWebState.Success;
            IsCanceled = false;
        }

        #region Properties

        public bool IsCanceled
        {
            get {
                lock (thisLock) {
                    return isCanceled;
                }
            }

            set {
                lock (thisLock) {
                    isCanceled = value;
                }
            }
        }

        bool isCanceled;



        Engine Engine { get; set; }
        string Url { get; set; }

        string Message { get; set; }

        string Title { get; set; }

        // 프로그래스 다이얼로그 작업의 웹 연결 결과 상태
        public EnableWebState EnableWebResult { get; set; }

        #endregion

        #region IDisposable 멤버

        public bool Disposed
        {
            get {
                lock (thisLock) {
                    return disposed;
                }
            }

            set {
                lock (thisLock) {
                    disposed = value;
                }
            }
        }

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The Disposed flag makes a second call return at once. After the fields are cleared, Run
        /// sees Disposed and sends no further close request.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) {
                return;
            }
            lock (thisLock) {
                if (disposing) {
                    // dispose managed resources
                    Engine = null;
                    Url = null;
                    Message = null;
                    Title = null;
                }
            }

            Disposed = true;
        }
        #endregion

        #region ProgressDlg.IProgressEngineSite 멤버

        public int Id { get; set; }

        bool ProgressDlg.IProgressEngineSite.IsSupportCancel()
        {
            // 사용자의 움직임을 지원하며,
            // 지원 여부의 진행 대화 상자의 사용자 동작을 결정합니다.
            return true;
        }

        void ProgressDlg.IProgressEngineSite.Cancel()
        {
            IsCanceled = true;
            // The result is marked as cancelled before the close request, so the outcome is
            // already recorded when the dialog goes away.
            EnableWebResult = EnableWebState.Cancel;
            //프로그래스 다이얼 로그를 닫는다
            Engine.Framework.ProgressDlgUsingKey(Id, Message, Title, -2);
        }

        //Progress Dialog에서 호출됩니다
        IntPtr ProgressDlg.IProgressEngineSite.Run()
        {

            int dcid = 1;
            // 프로그래스 대화 상자 작업을 수행합니다.
            bool retValue = NativeMethods.InternetCheckConnection(Url, dcid, 0);

            if (retValue == false) {
                EnableWebResult = EnableWebState.Fail;
                lock (thisLock) {
                    // IsCanceled and Disposed take thisLock again inside this block, which does
                    // not block because the lock is re-entrant on the same thread. A cancelled run
                    // has already asked for the close through Cancel, so the close is not
                    // requested twice.
                    if (IsCanceled == false && Disposed == false) {
                        //프로그래스 다이얼 로그를 닫는다
                        Engine.Framework.ProgressDlgUsingKey(Id, Message, Title, -2);
                    }
                }
            }

            // The return value is always IntPtr.Zero, and Complete ignores it; callers read the
            // outcome from EnableWebResult.
            return IntPtr.Zero;

        }



        void ProgressDlg.IProgressEngineSite.Complete(IntPtr param)
        {
        }

        #endregion

    }
}
