/*
 * Event data telling HotKeyRun handlers which input helper a hot key requested, fixed at
 * construction.
 */
using System;

namespace Talretec.Controls.Native
{
    public class EditExtEventArgs : EventArgs
    {
        public EditExtEventArgs(EditExtEventType eventType)
        {
            this.EventType = eventType;
        }

        public EditExtEventType EventType { get; private set; }
    }
}
