/*
 * HslRulerLineStartPos is a plain holder for first-line and other-line start positions, both zero
 * until set. HslRulerProxy gets its native ruler from InitRuler, built from the view proxy and
 * style. Every dispose path only clears that pointer and never releases the ruler.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;


namespace HslAppModule
{
    public class HslRulerLineStartPos
    {
        public float FirstLine = 0;
        public float OtherLine = 0;
        public HslRulerLineStartPos()
        {

        }
    }


    unsafe public partial class HslRulerProxy : System.IDisposable
    {
        private IHslRuler *m_Native = null;

        public unsafe HslRulerProxy(HslViewProxy viewProxy, int style)
        {
            // The field is null while InitRuler runs, so any read of it during construction sees
            // null.
            m_Native = null;
            m_Native = InitRuler(viewProxy, style);
		}


        private void DisposeManaged()
        {
			if (m_Native != null)
				m_Native = null;
        }
        private void DisposeNative()
        {
			if (m_Native != null)
				m_Native = null;
        }
        private unsafe IHslRuler *GetNative()
        {
             return m_Native;
        }
		#region HandleProcessCorruptedStateExceptions	

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Native != null)
					m_Native = null;
			}
			else
			{
				if (m_Native != null)
					m_Native = null;
			}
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
