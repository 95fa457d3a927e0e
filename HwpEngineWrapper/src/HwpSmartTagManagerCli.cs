/*
 * A process-wide object reached only through Instance, since the constructor is private. Its one
 * operation, Notify, forwards view notifications by raising a counter on the view's native state,
 * and Dispose releases nothing.
 */
using System;
using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpSmartTagManagerCli : IDisposable
    {
        static HwpSmartTagManagerCli s_Instance = null;
        public static HwpSmartTagManagerCli Instance
		{
			get 
			{
				if (s_Instance == null) {
					s_Instance = new HwpSmartTagManagerCli();
				}
			
				return s_Instance;
			}
		}

		private HwpSmartTagManagerCli()
		{
		}
        
        /// <summary>
        /// Passes a view notification (scrolled, resized...) to the smart tags shown on the view.
        /// </summary>
        public unsafe void Notify(HwpViewProxy view, uint notifyType)
        {
            // A null proxy, or one with no native view, is ignored; otherwise every notify type
            // has the same effect, adding one to Redraws.
            if (view != null && view.GetNative() != null)
                HwpEngine.View(view.GetNative()).Redraws++;
        }

        ~HwpSmartTagManagerCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
	}
}
