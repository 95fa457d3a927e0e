namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What EditExt asks of the app's input method (given to EditExt.Start).
    /// </summary>
    public interface IEditExtSite
    {
        /// <summary>
        /// The keyboard layout the input method types with (0: the standard one of the language).
        /// </summary>
        int GetHimKeyboard();

        /// <summary>
        /// The symbol table and the Hanja dialogs (conversion, by radical, by meaning); what the
        /// user picks goes into the target's selection.
        /// </summary>
        void DoSymbolDlg(IContextMenuable target);

        void DoHanjaDlg(IContextMenuable target);

        void DoHanjaBusuDlg(IContextMenuable target);

        void DoHanjaMeanDlg(IContextMenuable target);
    }
}
