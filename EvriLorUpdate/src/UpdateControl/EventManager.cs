/*
 * Acts as the single shared notifier for the update run, with its static methods working on one
 * instance. The progress methods keep a current/max counter and write the ratio into whichever
 * UpdatePage progress bar matches Core.CoreRunUpdate.m_State. The step and process-id methods
 * build an UpdateControlEventArgs and fire Notify. SetMaxProgress has to run before the progress
 * calls, because it sets the denominator and resets the counter. EnableEvent can silence Notify
 * without detaching any handlers.
 */
using System;
namespace EvriLor.Update.UpdateControl
{
	class EventManager
	{
		private static EventManager m_this = new EventManager();
		private int m_maxProgress;
		private int m_currentProgress;
		
		public delegate void Event_Notify(UpdateControlEventArgs e);
		public event Event_Notify Notify;
		
		#region < Static Function >
		public static EventManager GetInstance()
		{
			return m_this;
		}

		public static void SetProgressIndeterminate(bool setIndeterminate)
		{
			if( Core.CoreRunUpdate.m_State == DoUpdateStep.Download )
			{
				UpdatePage.DownloadProgressIndeterminate = setIndeterminate;
			}
			else if( Core.CoreRunUpdate.m_State == DoUpdateStep.Apply )
			{
				UpdatePage.ApplyProgressIndeterminate = setIndeterminate;
			}
		}

		public static void SetMaxProgress(int max)
		{				
			m_this.m_maxProgress = max;
			m_this.m_currentProgress = 0;
		}

		/// <summary>
		/// With raise, the counter is cleared and current is added as an increment, so the counter
		/// ends at current (capped at max) and the bar is redrawn. Without raise, the value is only
		/// stored.
		/// </summary>
		public static void SetCurrentProgress(int current, bool raise)
		{			
			if(raise == false)
			{
				m_this.m_currentProgress = current;
			}
			else
			{
				m_this.m_currentProgress = 0;
				RaiseNotifyProgress(current);
			}
		}
		
		public static void RaiseNotifyProgress()
		{
			RaiseNotifyProgress(1);
		}

		public static void RaiseNotifyProgress(int add)
		{
			UpdateControlEventArgs e = new UpdateControlEventArgs();

			// The counter is clamped at max, so calls that overshoot keep the bar full. The ratio
			// uses double division, so a max of zero gives NaN instead of throwing.
			m_this.m_currentProgress += add;

			if(m_this.m_maxProgress < m_this.m_currentProgress)
			{
				m_this.m_currentProgress = m_this.m_maxProgress;
			}

			e.Result = UpdateServerResult.OK;
			e.State = UpdateControlEventArgs.States.Progress;
			e.Value = (double)m_this.m_currentProgress / (double)m_this.m_maxProgress;
			
			// For progress bar of WPF UI //
			if( Core.CoreRunUpdate.m_State == DoUpdateStep.Download )
			{
				UpdatePage.DownloadProgressValue = (((double)e.Value)*100);
			}
			else if( Core.CoreRunUpdate.m_State == DoUpdateStep.Apply )
			{
				// Apply fills 0–80 of the same bar and Finalize fills 80–100. For example, 5 of 10
				// during Finalize shows 80 + 0.5*20 = 90.
				UpdatePage.ApplyProgressValue = (((double)e.Value)*80);
			}
			else if( Core.CoreRunUpdate.m_State == DoUpdateStep.Finalize )
			{
				UpdatePage.ApplyProgressValue = 80 + (((double)e.Value)*20);
			}
		}

		public static void RaiseNotifyNextStep(DoUpdateStep step)
		{
			UpdateControlEventArgs e = new UpdateControlEventArgs();
			
			e.Result = UpdateServerResult.OK;
			e.State = UpdateControlEventArgs.States.Step;
			e.Value = step;
			
			m_this.RaiseNotifyEvent(e);
		}

		public static void RaiseNotifyExecuteProcessId(int processId)
		{
			UpdateControlEventArgs e = new UpdateControlEventArgs();
			
			e.Result = UpdateServerResult.OK;
			e.State = UpdateControlEventArgs.States.Step;
			
			// This reuses States.Step, so handlers tell a process id from a step by the type of
			// Value: int here, DoUpdateStep in RaiseNotifyNextStep.
			e.Value = processId;
			
			m_this.RaiseNotifyEvent(e);
			
		}
		#endregion

		// for Constructor //
		private EventManager(){}
		
		// for notify's control//
		private bool m_enable = true;
		// for enable's control//
		public void EnableEvent(bool enable)
		{
			m_enable = enable;
		}
		// get enable's control//
		public bool IsEnableEvent()
		{
			return m_enable;
		}

		#region < RiaiseNotifyEvent >
		// not update's Event //
		public bool RaiseNotifyEvent(UpdateControlEventArgs e)
		{
			// Returns false when no handler is attached or events are disabled, so callers can
			// tell the event reached no one.
			if(Notify != null && m_enable == true)	
			{
				Notify(e);
				return true;
			}
			return false;
		}

		public bool RaiseNotifyEvent(UpdateServerResult result, UpdateControlEventArgs.States state)
		{
			UpdateControlEventArgs e = new UpdateControlEventArgs();
			e.Result = result;
			e.State = state;
			return RaiseNotifyEvent(e);
		}

		public bool RaiseNotifyEvent(UpdateServerResult result, UpdateControlEventArgs.States state, bool userEvent)
		{
			UpdateControlEventArgs e = new UpdateControlEventArgs();
			e.Result = result;
			e.State = state;
			e.UserEvent = userEvent;
			return RaiseNotifyEvent(e);
		}
		#endregion
	}
}
