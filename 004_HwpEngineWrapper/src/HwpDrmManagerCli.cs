using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpDRMManagerCli : IDisposable
	{
        static HwpDRMManagerCli s_Instance = null;
		/// <summary>
		/// Created lazily on first access, and the same instance is returned afterwards.
		/// </summary>
		public static HwpDRMManagerCli Instance
		{
			get 
			{
				if (s_Instance == null) {
					s_Instance = new HwpDRMManagerCli();
				}
			
				return s_Instance;
			}
		}

		private HwpDRMManagerCli()
		{
		}

        ~HwpDRMManagerCli()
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
