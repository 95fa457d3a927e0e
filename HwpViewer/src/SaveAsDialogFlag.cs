namespace Hwp
{
    /// <summary>
    /// Format flags of the save dialog (the attr of HwpFrame.DoSaveFileDlg); the save actors OR
    /// their own format bits onto these.
    /// </summary>
    public static class SaveAsDialogFlag
    {
        public const uint FF_NONE = 0u;
    }
}
