namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The picture an entry of the printer list shows.
    /// </summary>
    public enum PrinterImage
    {
        Printer = 0,
        DefaultPrinter = 1,
        NetworkPrinter = 2,
        VirtualPrinter = 3,
        File = 4
    }
}
