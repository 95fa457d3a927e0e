using std;
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	/// <summary>
	/// Hwp 엔진의 최상위 Instance.
	/// </summary>	
	public class HwpEngineSiteCli : IDisposable
	{
        static HwpEngineSiteCli s_instance = null;
        /// <summary>
        /// Returns one shared instance for the whole process, created on the first call. The
        /// private constructor prevents other instances.
        /// </summary>
        static public HwpEngineSiteCli GetInstance()
        {
            if (s_instance == null) {
                s_instance = new HwpEngineSiteCli();
            }

            return s_instance;
        }

        private HwpEngineSiteCli()
        {
        }

        ~HwpEngineSiteCli()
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
