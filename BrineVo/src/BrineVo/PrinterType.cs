namespace BrineVo
{
    /// <summary>
    /// Kind of an entry in the printer list, as the native printer-list helper reports it.
    /// </summary>
    public enum PrinterType
    {
        PRT_Virtual_Printer = 1,
    }
}
