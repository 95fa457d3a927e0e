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
    }
}
