using System.ComponentModel;

namespace Hcl
{
    /// <summary>
    /// Background worker for translation that can be stopped through StopWorker.
    /// </summary>
    public class HclTranslateWorker : BackgroundWorker
    {

        bool disposed;  //dispose 했는지 체크한다.

        public HclTranslateWorker()
        {
        }

        /// <summary>
        /// 자원 해지 여부만 기록한다.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call does nothing; this override only records the flag and does not
            // call the base Dispose.
            if (disposed) return;		//해지 중복 방지

            disposed = true;
        }


        /// <summary>
        /// 연결 중인 번역을 취소하고, 백그라운드 워커가 진행 중이면 중단시킨다.
        /// </summary>
        public void StopWorker()
        {
            HclFrame frame = (HclFrame)HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            // Only a session still connecting is aborted and its worker cancelled; in any other
            // state nothing is done.
            if (frame.FrameProxy.GetTranslateManager().GetTranslateState() == (int)HclAppModule.TranslateManager.TranslateState.TRANSLATE_STATE_CONNECTING)
            {
                frame.FrameProxy.GetTranslateManager().OnTranslateAbort();
                // 세션 취소 했으면 현 백그라운드 워커가 아직 진행되고 있다면 중단시킴 
                if (this.IsBusy && this.WorkerSupportsCancellation)
                {
                    // CancelAsync only sets CancellationPending; the work must check that flag
                    // itself to end.
                    this.CancelAsync();
                }
            }
        }
    }
}
