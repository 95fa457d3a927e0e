namespace HslAppModule
{
    public partial class HslPrinter
    {
        /// <summary>Whether the printer is the suite's own print-to-PDF printer with the PDF view chosen.</summary>
        public unsafe bool IsSelectedExtPrintToPDF()
        {
            return m_Native != null && Module1.IsSelectedExtPrintToPDF(m_Native);
        }
    }
}
