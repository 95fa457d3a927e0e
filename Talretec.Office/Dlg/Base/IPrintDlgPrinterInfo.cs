namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What a print dialog asks the app about the printer chosen in it.
    /// </summary>
    public interface IPrintDlgPrinterInfo
    {
        /// <summary>
        /// True once the app knows the chosen printer.
        /// </summary>
        bool IsExistPrinterInfo();

        bool IsSelectedExtPrintToPDF();

        /// <summary>
        /// The most copies the printer's driver takes; 0 when unknown.
        /// </summary>
        int GetMaxCopies();
    }
}
