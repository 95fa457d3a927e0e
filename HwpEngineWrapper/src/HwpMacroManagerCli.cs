/*
 * A process-wide placeholder reached only through Instance, since the constructor is private; the
 * first read creates the object, and Dispose and the finalizer release nothing.
 */
using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpMacroManagerCli : IDisposable
	{
        static HwpMacroManagerCli s_Instance = null;
        public static HwpMacroManagerCli Instance
		{
			get 
			{
				if (s_Instance == null) {
					s_Instance = new HwpMacroManagerCli();
				}
			
				return s_Instance;
			}
		}

		private HwpMacroManagerCli()
		{
		}
        
        ~HwpMacroManagerCli()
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
            // SuppressFinalize after Dispose keeps the finalizer from calling Dispose(false)
            // again.
            GC.SuppressFinalize(this);
        }
	}
}
