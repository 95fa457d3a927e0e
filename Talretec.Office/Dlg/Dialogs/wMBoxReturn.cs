namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Answers of Framework.*Message* (Windows names); the values are those of
    /// Talretec.Controls.Framework.
    /// </summary>
    public enum wMBoxReturn
    {
        IDOK = Talretec.Controls.Framework.IDOK,
        IDCANCEL = Talretec.Controls.Framework.IDCANCEL,
        IDABORT = Talretec.Controls.Framework.IDABORT,
        IDRETRY = Talretec.Controls.Framework.IDRETRY,
        IDIGNORE = Talretec.Controls.Framework.IDIGNORE,
        IDYES = Talretec.Controls.Framework.IDYES,
        IDNO = Talretec.Controls.Framework.IDNO,
    }
}
