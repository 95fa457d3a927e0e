namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Message box styles for Framework.ShowMessageBox*: a button set combined with | and an icon.
    /// The values are those of Talretec.Controls.Framework.
    /// </summary>
    public enum MB_TYPE
    {
        MB_OK = Talretec.Controls.Framework.MB_OK,
        MB_OKCANCEL = Talretec.Controls.Framework.MB_OKCANCEL,
        MB_ABORTRETRYIGNORE = Talretec.Controls.Framework.MB_ABORTRETRYIGNORE,
        MB_YESNOCANCEL = Talretec.Controls.Framework.MB_YESNOCANCEL,
        MB_YESNO = Talretec.Controls.Framework.MB_YESNO,
        MB_RETRYCANCEL = Talretec.Controls.Framework.MB_RETRYCANCEL,
        MB_ICONERROR = Talretec.Controls.Framework.MB_ICONERROR,
        MB_ICONQUESTION = Talretec.Controls.Framework.MB_ICONQUESTION,
        MB_ICONEXCLAMATION = Talretec.Controls.Framework.MB_ICONWARNING,
        MB_ICONWARNING = Talretec.Controls.Framework.MB_ICONWARNING,
        MB_ICONINFORMATION = Talretec.Controls.Framework.MB_ICONINFORMATION,
    }
}
