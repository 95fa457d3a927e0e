using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// Reads the cells of one column of the active sheet as text (for the text-to-columns
    /// preview).
    /// </summary>
    public class CellScanManagerProxy : IDisposable
    {
        unsafe CHclCellScanManager* m_Native;

        public unsafe CellScanManagerProxy(HclDocProxy doc)
        {
            m_Native = Module1.HclCreateCellScanManager(doc != null ? (CHclFrame*)doc.GetNativePointer() : null);
        }

        /// <summary>
        /// Scans rows startRow..endRow (zero based) of the column; returns the number of texts
        /// read, or a negative value when nothing could be scanned.
        /// </summary>
        public unsafe int Scan(int startRow, int endRow, int column, int flags)
        {
            return m_Native != null ? Module1.HclCellScan(m_Native, startRow, endRow, column, flags) : -1;
        }

        /// <summary>The text of the index-th scanned cell; null when there is none.</summary>
        public unsafe string GetScanText(int index)
        {
            if (m_Native == null)
                return null;
            ushort* text = Module1.HclGetCellScanText(m_Native, index);
            return text != null ? Marshal.PtrToStringUni((IntPtr)text) : null;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                Module1.HclDestroyCellScanManager(m_Native);
                m_Native = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CellScanManagerProxy()
        {
            Dispose(false);
        }
    }
}
