using System;

namespace HslAppModule
{
    /// <summary>
    /// The HslPrinterManager proxy for IDisposable
    /// </summary>
    public partial class HslPrinterManager : IDisposable
    {
        /// <summary>
        /// The HslPrinterManager pointer
        /// </summary>
        unsafe CHslPrinterManager* m_Native;

        /// <summary>
        /// There is no constructor setting m_Native, so it stays null, and InitDevModes does
        /// nothing.
        /// </summary>
        private unsafe void FreeManagedResource()
        {
            if (m_Native != null)
                m_Native = null;
        }

        private unsafe void FreeUnManagedResource()
        {
            if (m_Native != null)
                m_Native = null;
        }

        /// <summary>
        /// Initializes the resource for all printers
        /// </summary>
        public unsafe void InitDevModes()
        {
            if (m_Native != null)
                Module1.HslPrinterManager_InitDevModes(m_Native);
        }

        /// <summary>
        /// Releases all resources
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                FreeManagedResource();
            }
            else
            {
                FreeUnManagedResource();
            }
        }

        /// <summary>
        /// Releases all resources (Dispose the object after using)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources
        /// </summary>
        ~HslPrinterManager()
        {
            this.Dispose(false);
        }
    }
}
