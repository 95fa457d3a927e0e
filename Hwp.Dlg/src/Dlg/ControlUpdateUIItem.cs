/*
 * Immutable record linking a control id and event name to an update tag and a ControlUpdateUI
 * delegate; all four values are fixed by the constructor through private setters.
 */
namespace Hwp.Dlg
{
    internal sealed class ControlUpdateUIItem
    {
        public ControlUpdateUIItem(string id, string eventName, string updateTag, ControlUpdateUI updateUI)
        {
            this.ID = id;
            this.EventName = eventName;
            this.UpdateTag = updateTag;
            this.UpdateUI = updateUI;
        }

        public string ID { get; private set; }

        public string EventName { get; private set; }

        public string UpdateTag { get; private set; }

        public ControlUpdateUI UpdateUI { get; private set; }
    }
}
