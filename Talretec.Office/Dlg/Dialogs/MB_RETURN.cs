namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Answers of Framework.ShowMessageBox*; the values are those of Talretec.Controls.Framework.
    /// </summary>
    public enum MB_RETURN
    {
        MBR_OK = Talretec.Controls.Framework.IDOK,
        MBR_CANCEL = Talretec.Controls.Framework.IDCANCEL,
        MBR_ABORT = Talretec.Controls.Framework.IDABORT,
        MBR_RETRY = Talretec.Controls.Framework.IDRETRY,
        MBR_IGNORE = Talretec.Controls.Framework.IDIGNORE,
        MBR_YES = Talretec.Controls.Framework.IDYES,
        MBR_NO = Talretec.Controls.Framework.IDNO,
    }
}
