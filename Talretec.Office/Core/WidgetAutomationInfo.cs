namespace Talretec.Office.Util
{
    /// <summary>
    /// What a widget added by an add-on module keeps as its View.AutomationInfo: the automation
    /// id of the add-on action the widget runs.
    /// </summary>
    public class WidgetAutomationInfo
    {
        public WidgetAutomationInfo(string aid)
        {
            Aid = aid;
        }

        public string Aid { get; private set; }
    }
}
