using System;
using System.Collections.Generic;
using System.Timers;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// 타이머 클래스
    /// </summary>
    public class HosiActionTimer : IDisposable
    {
        System.Timers.Timer timer;
        private bool disposedValue;
        public IHosiProtocol Protocol { get; private set; }
        public Dictionary<string, object> Storage { get; private set; }
        public string FileName { get; private set; }

        #region ctor & destructor
        /// <summary>
        /// Protocol, Storage and FileName are handed unchanged to HosiUtils.RunAction on every
        /// tick.
        /// </summary>
        public HosiActionTimer(IHosiProtocol protocol, Dictionary<string, object> storage, string fileName = "")
        {
            timer = new System.Timers.Timer();
            this.Protocol = protocol;
            this.Storage = storage;
            this.FileName = fileName;
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (timer != null)
                    {
                        // Stopped before disposal so no further Elapsed runs are started.
                        // disposedValue makes repeat calls no-ops.
                        timer.Stop();
                        timer.Dispose();
                    }
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        public void Dispose()
        {
            // 이 코드를 변경하지 마세요. Dispose(disposing As Boolean) 메서드에 정리 코드를 입력하세요.
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// 타이머 시작
        /// </summary>
        /// <param name="interval">타이머 주기</param>
        public void StartTimer(double interval)
        {
            // interval is in seconds, so 2.5 becomes 2500 ms. Timer rejects zero or negative
            // values; RunProtocol only starts timers for positive intervals. Every call adds one
            // more Elapsed subscription.
            timer.Interval = interval * 1000;
            timer.Elapsed += OnTimedEvent;
            timer.Start();
        }

        /// <summary>
        /// 타이머 종료
        /// </summary>
        public void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Hosi동작을 호출하는 주체
        /// </summary>
        /// <param name="source">타이머 객체</param>
        /// <param name="e"></param>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread and repeats each interval until StopTimer or Dispose.
            HosiUtils.RunAction(this.Protocol, this.Storage, this.FileName);
        }
    }
}
