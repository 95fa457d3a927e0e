namespace Hwp.Dlg
{
    /// <summary>
    /// One tab of a property sheet: its id matches its tab item's id. The sheet sets it up when
    /// its tab is first shown, tells it when it is left or shown again, lets it veto OK, and
    /// confirms it after OK.
    /// </summary>
    public abstract class PropertyPage : DialogPage
    {
        public abstract override string GetId();

        /// <summary>
        /// OK on the sheet while this page is shown; false keeps the dialog open.
        /// </summary>
        public virtual bool OnApply()
        {
            return true;
        }

        /// <summary>
        /// The sheet's OK went through: the values are in the parameter set.
        /// </summary>
        public virtual void OnConfirmed()
        {
        }

        /// <summary>
        /// Another tab is being shown.
        /// </summary>
        public virtual void OnKillActive()
        {
        }

        /// <summary>
        /// This tab has been shown.
        /// </summary>
        public virtual void OnSetActive()
        {
            UpdateUI(DialogActivated);
        }
    }
}
