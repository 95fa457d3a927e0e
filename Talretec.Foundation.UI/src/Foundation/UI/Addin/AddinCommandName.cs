namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Values of the AddinJsonKey.CommandName key in the JSON an add-in and the app exchange
    /// (TalretecFrameEngine sends the service-mode ones; the app's OnReceiveAddinData switches on them).
    /// </summary>
    public static class AddinCommandName
    {
        public const string StartServiceFrameMode = "StartServiceFrameMode";
        public const string CloseServiceFrameMode = "CloseServiceFrameMode";
        public const string SavePDF = "SavePDF";
    }
}
