/*
 * Runs idle work a few times once the user interface goes quiet. A dispatcher hook marks the UI
 * busy after any operation not at idle priority, and a 30 ms idle-priority timer then spends one
 * tick re-arming the flag and calls HslApp.Instance.OnIdle on the next three. Init starts both;
 * End stops both.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Hsl
{
    public class HslIdleManager
    {
        /// <summary>
        /// Calls allowed per quiet spell; further ticks only raise the count until
        /// OperationCompleted resets it.
        /// </summary>
        private static int MAX_IDLE_COUNT = 3;
        /// <summary>
        /// Tick interval in milliseconds.
        /// </summary>
        private static int Time = 30;

        private DispatcherTimer m_Timer;
        private int m_IdleCount;
        private bool m_IsIdle = true;

        public HslIdleManager()
        {
            m_Timer = null;
            m_IsIdle = true;
            m_IdleCount = 0;
        }

        /// <summary>
        /// Starts monitoring the dispatcher and the idle timer.
        /// </summary>
        public void Init()
        {
            // WPF busyline monitoring, in case of WingMessageStop.
            Application.Current.Dispatcher.Hooks.OperationCompleted += new DispatcherHookEventHandler(OperationCompleted);

            // Idle priority lets ticks wait behind queued work, and the check in
            // OperationCompleted keeps them from counting as activity.
            m_Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(Time),
                                          DispatcherPriority.ApplicationIdle,
                                          new EventHandler(OnIdle),
                                          Application.Current.Dispatcher);

            m_Timer.Start();
        }

        public void End()
        {
            if (m_Timer != null)
            {
                Application.Current.Dispatcher.Hooks.OperationCompleted -= new DispatcherHookEventHandler(OperationCompleted);
                m_Timer.Stop();
                m_Timer = null;
            }
        }

        // Check busyline monitoring in WPF, in case of WingMessageStop.
        public void OperationCompleted(object sender, DispatcherHookEventArgs e)
        {
            if (e.Operation.Priority != DispatcherPriority.ApplicationIdle)
            {
                m_IsIdle = false;
                m_IdleCount = 0;
            }
        }

        // Client in response to system idle
        private void OnIdle(object sender, EventArgs e)
        {
            if (m_IsIdle)
            {
                if(m_IdleCount <  MAX_IDLE_COUNT)
                {
                    HslApp.Instance.OnIdle();
                }
                m_IdleCount++;
            }
            else
            {
                // Re-arm only, so idle work waits one more tick.
                m_IsIdle = true;
            }
        }
    }
}
