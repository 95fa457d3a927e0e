/*
 * Immutable record that pairs a control id and an event name with one of two handler kinds; each
 * constructor fills one delegate and sets the other to null.
 */
namespace Hwp.Dlg
{
    internal sealed class ControlEventHandlerItem
    {
        public ControlEventHandlerItem(string id, string eventName, ControlEventHandler handler)
        {
            this.ID = id;
            this.EventName = eventName;
            this.Handler = handler;
            this.HandlerWithParam = null;
        }

        /// <summary>
        /// Overload for handlers that take a parameter, so Handler stays null and callers can tell
        /// the two kinds apart by checking which delegate is set.
        /// </summary>
        public ControlEventHandlerItem(string id, string eventName, ControlEventHandlerWithParam handlerWithParam)
        {
            this.ID = id;
            this.EventName = eventName;
            this.Handler = null;
            this.HandlerWithParam = handlerWithParam;
        }

        public string ID { get; private set; }

        public string EventName { get; private set; }

        public ControlEventHandler Handler { get; private set; }

        public ControlEventHandlerWithParam HandlerWithParam { get; private set; }
    }
}
