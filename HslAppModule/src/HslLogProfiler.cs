/*
 * Keeps one shared, lazily created instance of a disposable class whose Dispose does nothing
 * beyond suppressing finalization. The protected constructor sends outside callers through
 * GetInstance.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;


namespace HslAppModule
{
    public partial class HslLogProfiler : IDisposable
    {
        protected HslLogProfiler()
        {
        }

        private static HslLogProfiler s_instance = null;

        public static HslLogProfiler GetInstance()
        {
            // The object is built on the first call and reused afterwards. Dispose never resets
            // s_instance, so later calls return the same disposed object.
            if (s_instance == null)
            {
                s_instance = new HslLogProfiler();
            }
            return s_instance;
        }

        #region HandleProcessCorruptedStateExceptions	

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
