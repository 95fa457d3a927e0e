using System;
using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpSmartTagManagerCli : IDisposable
    {
        static HwpSmartTagManagerCli s_Instance = null;
        /// <summary>
        /// Returns the single cached instance, created on first use.
        /// </summary>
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
