namespace HslAppModule
{
    /// <summary>The installed printers the native printer manager keeps, by name.</summary>
    public partial class HslPrinterManager
    {
        public unsafe HslPrinterManager()
        {
            m_Native = Module1.GetHslPrinterManager();
        }

        /// <summary>The printer with the name; null when it is not installed.</summary>
        public unsafe HslPrinter FindPrinter(string printerName)
        {
            if (m_Native == null || printerName == null)
                return null;

            fixed (char* name = printerName)
            {
                CHslPrinter* printer = Module1.FindPrinter(m_Native, (ushort*)name);
                return (printer != null) ? new HslPrinter(printer) : null;
            }
        }

        public unsafe void SetActivePrinter(string printerName)
        {
            if (m_Native == null || printerName == null)
                return;

            fixed (char* name = printerName)
            {
                Module1.SetActivePrinter(m_Native, (ushort*)name);
            }
        }

        /// <summary>Whether the named printer can print to PDF.</summary>
        public unsafe bool IsEnabledPrintToPDF(string printerName)
        {
            if (m_Native == null || printerName == null)
                return false;

            fixed (char* name = printerName)
            {
                return Module1.IsEnabledPrintToPDF(m_Native, (ushort*)name);
            }
        }

        /// <summary>Whether the page range text (for example "1-3,5") only names pages from startIndex to endIndex.</summary>
        public unsafe bool IsValidCheckPageNumber(string range, int startIndex, int endIndex)
        {
            if (range == null)
                return false;

            fixed (char* text = range)
            {
                return Module1.IsValidCheckPageNumber((ushort*)text, startIndex, endIndex);
            }
        }
    }
}
