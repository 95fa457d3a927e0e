/*
 * A process-wide pause and abort gate built on one ManualResetEvent owned by a static singleton.
 * Hold resets the event so that callers of WaitInterrupter block, and Continue sets it again.
 * SetAbort releases any blocked waiters and raises a flag that makes Hold, Continue and
 * WaitInterrupter do nothing until SetContinue clears it. IsRunConditoinOK first waits at the gate
 * and then reports whether an abort was raised. IsAbortedRun_WithEvent writes an abort log entry
 * when that check fails.
 */
using System.Threading;

namespace EvreRio
{
	#region Interrupter : Hold, Wait
	internal class Interrupter
	{
		// Static memberes
		private static readonly int m_indexHold = 0;

		// Non-static memberes
		private ManualResetEvent[] m_interrutpEvent = new ManualResetEvent[1];
		private bool m_abort = false;
		
		private Interrupter()
		{
			// The event starts signaled, so waiters pass straight through until Hold is called.
			m_interrutpEvent[Interrupter.m_indexHold] = new ManualResetEvent(true);
			m_interrutpEvent[Interrupter.m_indexHold].Set();
		}
		
		// Interface

		public static void Hold()
		{
			if(IsAbort() == false) m_this.m_interrutpEvent[Interrupter.m_indexHold].Reset();
		}

		public static void Continue()
		{
			if(IsAbort() == false) m_this.m_interrutpEvent[Interrupter.m_indexHold].Set();
		}

		public static void SetContinue()
		{
			m_this.m_abort = false;
		}
		
		public static void WaitInterrupter()
		{
			if(IsAbort() == false)
			{
				WaitHandle[] pHandle = m_this.m_interrutpEvent;
				WaitHandle.WaitAny(pHandle);
			}
		}

		public static void SetAbort()
		{
			// Continue has to run before the flag is raised, because once m_abort is true Continue
			// skips Set and blocked waiters would never be released.
			Interrupter.Continue();
			m_this.m_abort = true;
		}

		public static bool IsAbort()
		{
			return m_this.m_abort;
		}

        public static bool IsRunConditoinOK()
        {
            Interrupter.WaitInterrupter();
            if (Interrupter.IsAbort() == true)
            {
                return false;
            }

            return true;
        }
        
        public static bool IsAbortedRun_WithEvent()
        {
            if (!IsRunConditoinOK())
            {
                UpdateLog.WriteLog("[Abort]", "Abort");
                return true;
            }
            return false;
        }
        
        // Static member.
        private static Interrupter m_this = new Interrupter();
	}
	#endregion
}
