namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A web view of the assistant (workspace, dialog or popup) that AIManager talks to.
    /// </summary>
    public interface IOfficeAIWidget
    {
        void SendMessage(string title, string msg, string url = null);

        void ReloadBrowser();

        void SetStatus(string status);

        void OpenURL(string url);

        AIWidgetType GetWidgetType();
    }
}
