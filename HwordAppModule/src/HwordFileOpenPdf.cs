namespace HwordAppModule
{
    /// <summary>
    /// Items of the PDF-open action's parameter set.
    /// </summary>
    public enum HwordFileOpenPdf
    {
        file_path = 1,
        temp_file_path = 2,
        passwd = 3,
    }
}
