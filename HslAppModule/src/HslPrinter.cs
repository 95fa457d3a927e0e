/*
 * Reads and drives a native printer object whose pointer the caller supplies. Printer, driver,
 * port and comment strings are converted to managed strings with MarshalUtil, and the settings
 * methods forward to native calls. Every dispose path only clears the pointer and never frees the
 * printer, so its lifetime stays with the caller. Most methods return null or 0, or do nothing,
 * once the pointer is null. GetStatus, IsReady, DoPrinterPropertyDlg and SetVirtualPrinter
 * dereference it directly and need a live pointer.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using AlbeNia;


namespace HslAppModule
{
    unsafe public partial class HslPrinter : System.IDisposable{
        private CHslPrinter*
		    m_Native = null;
        public  HslPrinter(CHslPrinter* native)
        {
            m_Native = native;        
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
        public unsafe string GetPrinterName( )
        {
            CHslPrinter* _this = m_Native;
			if (_this == null)
				return null;
			return MarshalUtil.ToNetString(_this->m_PrinterName);
        }

        public unsafe string GetDriverName( )
        {
            CHslPrinter* _this = m_Native;
			if (_this == null)
				return null;
			return MarshalUtil.ToNetString(_this->m_DriverName);
        }

        public unsafe string GetPortName( )
        {
            CHslPrinter* _this = m_Native;
			if (_this == null)
				return null;
			return MarshalUtil.ToNetString(_this->m_PortName);
        }

        public unsafe string GetComment( )
        {
            CHslPrinter* _this = m_Native;
			if (_this == null)
				return null;
			return MarshalUtil.ToNetString(_this->m_Comment);
        }

        public unsafe uint GetStatus( )
        {
            return (uint)(m_Native->m_Status);
        }

        public unsafe bool IsReady( )
        {
            // Ready means a status of exactly zero. Any other status value reports not ready.
            return (byte)(m_Native->m_Status == 0 ? 1 : 0) != 0;
        }

        public unsafe int DoPrinterPropertyDlg(IntPtr parentWindowHandle)        
		{
            // The handle is reinterpreted as a native window pointer without checks, so
            // IntPtr.Zero becomes a null parent window.
            HWND__* parentWindow = (HWND__*)parentWindowHandle.ToPointer();
            return m_Native->DoPrinterPropertyDlg(parentWindow);
		}

		public unsafe void SetVirtualPrinter(bool isVirtual, int index, short defaultSource)
		{
			// The bool becomes the 1/0 integer flag the native call takes.
			m_Native->SetVirtualPrinter(isVirtual ? 1 : 0, index, defaultSource);
		}

		public unsafe int GetMaxCopies()        
		{
            CHslPrinter* _this = m_Native;
			if (_this == null)
				return 0;
			return (int)_this->GetMaxCopies();
		}

		public unsafe void CommitDevMode()		
		{
            CHslPrinter* _this = m_Native;
			if (_this != null)
				_this->CommitDevMode();
		}

		public unsafe void SetProperty(bool isPDF, bool isCollate, int copies)        
		{
            CHslPrinter* _this = m_Native;
			if (_this != null)
			{
				_this->SetPDFView(isPDF ? 1 : 0);
				_this->SetCollate(isCollate);
				// Copies are cast to short, so values above 32767 wrap. For example, 40000 becomes
				// -25536.
				_this->SetCopies((short)copies);
			}
		}

		/// <summary>
		/// Returns the default orientation and writes the default source through the ref parameter.
		/// When the pointer is null it returns 0 and leaves defaultSource unchanged.
		/// </summary>
		public unsafe short GetDefaultSource(ref short defaultSource)		
		{
			CHslPrinter *_this = m_Native;
			if (_this == null)
				return 0;
			short defaultOrientation = (short)_this->m_DefaultOrientation;
			defaultSource = (short)_this->m_DefaultSource;
			return defaultOrientation;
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
