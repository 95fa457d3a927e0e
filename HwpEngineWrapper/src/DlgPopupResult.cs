namespace HwpEngineWrapper
{
    /// <summary>
    /// What an engine dialog (HwpAction.PopupDlg) answers.
    /// </summary>
    public static class DlgPopupResult
    {
        public const int Ok = 1;
        public const int Cancel = 2;
    }
}
