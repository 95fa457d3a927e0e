/*
 * Provides process-wide pause and abort control for worker threads. A ManualResetEvent works as a
 * gate: Hold closes it, Continue opens it, and WaitInterrupter blocks until it is open. Once abort
 * is set, Hold, Continue and WaitInterrupter do nothing until SetContinue clears the flag.
 */
using System.Threading;

namespace EvriLor.Update.UpdateControl
{
	class Interrupter
	{
		private readonly static int m_indexHold = 0;
		private static Interrupter m_this = new Interrupter();
		
		private bool m_abort = false;
		ManualResetEvent[] m_interrutpEvent = new ManualResetEvent[1];

		private Interrupter()
		{
			m_interrutpEvent[m_indexHold] = new ManualResetEvent(true);
			m_interrutpEvent[m_indexHold].Set(); 
		}
		
		#region < Function >
		public static void Hold()
		{
			if(IsAbort() == false)
			{
				m_this.m_interrutpEvent[m_indexHold].Reset();
			}
		}
		public static void Continue()
		{
			if(IsAbort() == false)
			{
				m_this.m_interrutpEvent[m_indexHold].Set();
			}
		}
		public static void SetContinue()
		{
			m_this.m_abort = false;
		}
		public static void WaitInterrupter()
		{
			if(IsAbort() == false)
			{
				WaitHandle[] eventArray = m_this.m_interrutpEvent;
				WaitHandle.WaitAny(eventArray);
			}
		}
		public static void SetAbort()
		{
			// Opens the gate before setting the flag. In the other order, Continue would be
			// skipped and threads blocked in WaitInterrupter would stay blocked.
			Continue();
			m_this.m_abort = true;
		}
		public static bool IsAbort()
		{
			return m_this.m_abort;
		}
		public static bool IsRunConditoinOK()
		{
			if( UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Abort )
				return false;
			
			return true;
		}
        public static bool IsAbortedRun_WithEvent()
        {
			if( UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Abort )
            {
                // The user is asked only once per abort. After they confirm, later calls return
                // true without showing a dialog.
                if ( UpdatePage.IsAlreadyAbortCheck == false )
                {
					if ( UpdatePage.MsgDialog( UpdateServerResult.UserAbortCheck ) == NoticeMsgBox.ButtonType.OK )
					{
						UpdateLog.WriteLog( "[Abort]", "Abort" );
						UpdatePage.IsAlreadyAbortCheck = true;
						return true;
					}
					else
					{
						// Declining puts the step back to the saved one so the run carries on.
						UpdatePage.CurrentUpdateStep = UpdatePage.UpdateStepSave;
					}
				}
				else
				{
					return true;
				}
            }
            return false;
        }
		#endregion
	}
}
