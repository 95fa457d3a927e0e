namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Which assistant view an IOfficeAIWidget is.
    /// </summary>
    public enum AIWidgetType
    {
        Undefined,
        Webview,
        Dialog,
        EditPopup,
    }
}
